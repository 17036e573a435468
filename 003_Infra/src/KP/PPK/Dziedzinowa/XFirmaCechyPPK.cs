// Klasa dziedzinowa tabeli XFirmaCechyPPK (instytucje finansowe PPK, z którymi firma zawarła umowy;
// numer umowy o prowadzenie PPK i kontakt do osoby uprawnionej; aktywna - domyślna dla naliczeń
// i zgłoszeń). Brakowała w częściach; pola i metody z wywołań
// (CntrlPPK, FrmUczestnicyPPK, CntrlListaPlac, CntrlKPZATR_UC_UMOWA).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.KP.PPK.PolaPPK;

namespace Infra.KP.PPK
{
    [InitDb]
    public class XFirmaCechyPPK
    {
        private static DostepBd baza;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "IdPPK, NazwaPPK, NrUmowyPPK, FirmaKontakt, DataUruchomienia, Aktywny, Oper, DataCzas";

        public string idPPK;
        public string nazwaPPK;
        public string nrUmowyPPK;
        public string firmaKontakt;
        public DateTime? dataUruchomienia;
        public bool? aktywny;
        public string oper;
        public DateTime? dataCzas;

        /// <summary>Obiekt z wiersza tabeli XFirmaCechyPPK.</summary>
        public static XFirmaCechyPPK DataRow2XFirmaCechyPPK(DataRow dr)
        {
            return new XFirmaCechyPPK
            {
                idPPK = Napis(dr, "IdPPK"),
                nazwaPPK = Napis(dr, "NazwaPPK"),
                nrUmowyPPK = Napis(dr, "NrUmowyPPK"),
                firmaKontakt = Napis(dr, "FirmaKontakt"),
                dataUruchomienia = Dt(dr, "DataUruchomienia"),
                aktywny = Bool(dr, "Aktywny"),
                oper = Napis(dr, "Oper"),
                dataCzas = Dt(dr, "DataCzas"),
            };
        }

        private static XFirmaCechyPPK Pierwszy(string warunek, params object[] parametry)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XFirmaCechyPPK " + warunek, parametry);
            return dt.Rows.Count == 0 ? null : DataRow2XFirmaCechyPPK(dt.Rows[0]);
        }

        /// <summary>Instytucja o identyfikatorze; brak - null.</summary>
        public static XFirmaCechyPPK DajObiekt(string idPPK)
        {
            return Pierwszy("where IdPPK=@0", Tekst(idPPK));
        }

        /// <summary>Aktywna instytucja (pierwsza wg identyfikatora); brak - null.</summary>
        public static XFirmaCechyPPK DajObiektAktywny()
        {
            return Pierwszy("where Aktywny=1 order by IdPPK");
        }

        /// <summary>Instytucje do tabeli XFirmaCechyPPK zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechyPPK order by IdPPK", "XFirmaCechyPPK", ds);
        }

        /// <summary>Instytucje do siatki słownika: aktywne na początku.</summary>
        public static DataSet DajWszystkoDoGrida(DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from XFirmaCechyPPK order by Aktywny desc, IdPPK", "XFirmaCechyPPK", ds);
        }

        private object[] Wartosci()
        {
            return Razem(Tekst(idPPK), Tekst(nazwaPPK), Tekst(nrUmowyPPK), Tekst(firmaKontakt), Data(dataUruchomienia), Bit(aktywny), Tekst(oper));
        }

        /// <summary>Dopisuje instytucję; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XFirmaCechyPPK (" + Kolumny + ") values (" + Parametry(7) + ", GetDate())", Wartosci());
            return true;
        }

        /// <summary>Zapisuje dane instytucji o identyfikatorze idPPK.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XFirmaCechyPPK set NazwaPPK=@1, NrUmowyPPK=@2, FirmaKontakt=@3, DataUruchomienia=@4, Aktywny=@5, Oper=@6, DataCzas=GetDate() where IdPPK=@0", Wartosci());
            return true;
        }

        /// <summary>Usuwa instytucję.</summary>
        public void Usun()
        {
            baza.PolBezW("delete from XFirmaCechyPPK where IdPPK=@0", Tekst(idPPK));
        }
    }
}
