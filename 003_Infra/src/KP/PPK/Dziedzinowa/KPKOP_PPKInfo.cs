// Klasa dziedzinowa tabeli KPKOP_PPKInfo (dane identyfikacyjne uczestnika PPK przekazywane
// instytucji: nazwisko, PESEL, dokument, adresy), zapamiętywane przy pierwszym eksporcie osoby.
// Brakowała w częściach; pola z inicjalizatora w PlikiWymiany.Wspolne.Dane i odczytów plików wymiany.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.KP.PPK.PolaPPK;

namespace Infra.KP.PPK
{
    /// <summary>
    /// Maps one KPKOP_PPKInfo row to public nullable fields; the table is read whole into a DataSet
    /// or added to one row at a time, with no update or delete here.
    /// </summary>
    [InitDb]
    public class KPKOP_PPKInfo
    {
        /// <summary>
        /// Must be set through SetBaza before DajWszystko or Dopisz; while it is null, both throw
        /// NullReferenceException.
        /// </summary>
        private static DostepBd baza;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Order matters: Dopisz passes values in this order for the first 27 columns and fills the
        /// last one, DataCzas, with GetDate(). Column spellings such as AdkoresNrMieszkania and
        /// AdSKorespKraj must stay as written, because DataRow2KPKOP_PPKInfo reads the same names.
        /// </summary>
        internal const string Kolumny = "NrEwid, Nazwisko, Imie, Imie2, PESEL, Plec, NrKadrowy, Obywatelstwo, NrDokTozsamosci, TypDokTozsamosciXkop, AdStalyUlica, AdStalyNrDomu, AdStalyNrMieszkania, AdStalyKodPocztowy, AdStalyMiejscowosc, AdStalyPoczta, AdStalyKraj, AdKorespUlica, AdKorespNrDomu, AdkoresNrMieszkania, AdSKorespKodPocztowy, AdSKorespMiejscowosc, AdKorespPoczta, AdSKorespKraj, InneInformacje, DataUrodzenia, Oper, DataCzas";

        /// <summary>
        /// Identifies the person; DajWszystko sorts by it.
        /// </summary>
        public int? nrEwid;
        public string nazwisko;
        public string imie;
        public string imie2;
        public string pESEL;
        /// <summary>
        /// A single character, read through Znak and written through Znak.
        /// </summary>
        public char? plec;
        public string nrKadrowy;
        public string obywatelstwo;
        public string nrDokTozsamosci;
        public string typDokTozsamosciXkop;
        public string adStalyUlica;
        public string adStalyNrDomu;
        public string adStalyNrMieszkania;
        public string adStalyKodPocztowy;
        public string adStalyMiejscowosc;
        public string adStalyPoczta;
        public string adStalyKraj;
        public string adKorespUlica;
        public string adKorespNrDomu;
        /// <summary>
        /// Field names follow the column names, with the same spelling, one field per column.
        /// </summary>
        public string adkoresNrMieszkania;
        public string adSKorespKodPocztowy;
        public string adSKorespMiejscowosc;
        public string adKorespPoczta;
        public string adSKorespKraj;
        public string inneInformacje;
        /// <summary>
        /// Read through Dt and written through Data.
        /// </summary>
        public DateTime? dataUrodzenia;
        public string oper;
        /// <summary>
        /// Set by the database on insert and only read here.
        /// </summary>
        public DateTime? dataCzas;

        /// <summary>Obiekt z wiersza tabeli KPKOP_PPKInfo.</summary>
        public static KPKOP_PPKInfo DataRow2KPKOP_PPKInfo(DataRow dr)
        {
            // One assignment per column of Kolumny, under the same names; a new column needs a
            // field, an entry here and a value in Dopisz.
            return new KPKOP_PPKInfo
            {
                nrEwid = Int(dr, "NrEwid"),
                nazwisko = Napis(dr, "Nazwisko"),
                imie = Napis(dr, "Imie"),
                imie2 = Napis(dr, "Imie2"),
                pESEL = Napis(dr, "PESEL"),
                plec = Znak(dr, "Plec"),
                nrKadrowy = Napis(dr, "NrKadrowy"),
                obywatelstwo = Napis(dr, "Obywatelstwo"),
                nrDokTozsamosci = Napis(dr, "NrDokTozsamosci"),
                typDokTozsamosciXkop = Napis(dr, "TypDokTozsamosciXkop"),
                adStalyUlica = Napis(dr, "AdStalyUlica"),
                adStalyNrDomu = Napis(dr, "AdStalyNrDomu"),
                adStalyNrMieszkania = Napis(dr, "AdStalyNrMieszkania"),
                adStalyKodPocztowy = Napis(dr, "AdStalyKodPocztowy"),
                adStalyMiejscowosc = Napis(dr, "AdStalyMiejscowosc"),
                adStalyPoczta = Napis(dr, "AdStalyPoczta"),
                adStalyKraj = Napis(dr, "AdStalyKraj"),
                adKorespUlica = Napis(dr, "AdKorespUlica"),
                adKorespNrDomu = Napis(dr, "AdKorespNrDomu"),
                adkoresNrMieszkania = Napis(dr, "AdkoresNrMieszkania"),
                adSKorespKodPocztowy = Napis(dr, "AdSKorespKodPocztowy"),
                adSKorespMiejscowosc = Napis(dr, "AdSKorespMiejscowosc"),
                adKorespPoczta = Napis(dr, "AdKorespPoczta"),
                adSKorespKraj = Napis(dr, "AdSKorespKraj"),
                inneInformacje = Napis(dr, "InneInformacje"),
                dataUrodzenia = Dt(dr, "DataUrodzenia"),
                oper = Napis(dr, "Oper"),
                dataCzas = Dt(dr, "DataCzas"),
            };
        }

        /// <summary>Dane wszystkich osób do tabeli KPKOP_PPKInfo zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            // Reads every person with no filter, ordered by NrEwid, into table KPKOP_PPKInfo of
            // ds.
            return baza.PolDajDS_DA("select " + Kolumny + " from KPKOP_PPKInfo order by NrEwid", "KPKOP_PPKInfo", ds);
        }

        /// <summary>Dopisuje dane osoby; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // The 27 values follow Kolumny order from NrEwid to Oper, and Parametry(27) pairs with
            // them; reordering either list puts values into the wrong columns.
            baza.PolBezW("insert into KPKOP_PPKInfo (" + Kolumny + ") values (" + Parametry(27) + ", GetDate())",
                Razem(Liczba(nrEwid), Tekst(nazwisko), Tekst(imie), Tekst(imie2), Tekst(pESEL), Znak(plec), Tekst(nrKadrowy), Tekst(obywatelstwo), Tekst(nrDokTozsamosci), Tekst(typDokTozsamosciXkop), Tekst(adStalyUlica), Tekst(adStalyNrDomu), Tekst(adStalyNrMieszkania), Tekst(adStalyKodPocztowy), Tekst(adStalyMiejscowosc), Tekst(adStalyPoczta), Tekst(adStalyKraj), Tekst(adKorespUlica), Tekst(adKorespNrDomu), Tekst(adkoresNrMieszkania), Tekst(adSKorespKodPocztowy), Tekst(adSKorespMiejscowosc), Tekst(adKorespPoczta), Tekst(adSKorespKraj), Tekst(inneInformacje), Data(dataUrodzenia), Tekst(oper)));
            // Returns true whenever PolBezW returns, so the result carries no failure signal.
            return true;
        }
    }
}
