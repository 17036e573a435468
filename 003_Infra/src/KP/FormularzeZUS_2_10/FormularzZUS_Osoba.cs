/*
 * Holds one person's identification data and builds the t_DAU block from it. Only one kind of
 * identifier is sent: PESEL when present, else NIP, else the document kind with its series and
 * number. Name and birth date are filled in every case.
 */
using System;
using Infra.KP.ZUSKedu_2_10;

namespace Infra.KP.FormularzeZUS_2_10
{
    public class FormularzZUS_Osoba
    {
        public string pesel;
        public string nip;
        public string rodzajDokumentu;
        public string seria_nrDokumentu;
        public string typIdentyfikatora;
        public string identyfikator;
        public string nazwisko;
        public string imiePierwsze;
        public DateTime dataUrodzenia;



        public string RodzajDokumentu
        {
            // Only "DO", in any case, gives "1"; null or any other kind gives an empty string,
            // which DajStr later turns into null.
            get {if(rodzajDokumentu != null && rodzajDokumentu.ToUpper()=="DO") return "1"; else return ""; }
            set { rodzajDokumentu = value; }
        }

        public t_DAU DAU
        {
            get
            {
                t_DAU dau = new t_DAU();
                dau.p1 = DajStr(pesel);
                dau.p2 = DajStr(nip);
                // A non-blank PESEL clears the NIP and document fields, so the p2 read just above
                // is discarded.
                if (dau.p1 != null && dau.p1 != "")
                {
                    dau.p2 = null;
                    dau.p3 = null;
                    dau.p4 = null;
                }
                else
                {
                    if (dau.p2!= null && dau.p2 != "")
                    {
                        dau.p3 = null;
                        dau.p4 = null;
                    }
                    else
                    {
                        dau.p3 = DajStr(RodzajDokumentu,1);
                        dau.p4 = DajStr(seria_nrDokumentu);
                    }
                }
                dau.p5 = DajStr(nazwisko);
                dau.p6 = DajStr(imiePierwsze);
                dau.p7 = dataUrodzenia;
                // A birth date left at its default (year 1), or any date in or before 1900, is
                // left out of the XML.
                dau.p7Specified = dau.p7.Year > 1900;
                return dau;
            }
        }

        private string DajStr(string wartosc)
        {
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Trim();
            else
                return null;
        }
        private string DajStr(string wartosc, int maxDlugosc)
        {
            if (wartosc != null && wartosc.Trim() != "")
                return wartosc.Replace("-", "").PadRight(maxDlugosc + 20).Substring(0, maxDlugosc).Trim();
            else
                return null;
        }


    }
}
