// Klasa dziedzinowa tabeli PPKSkladki (składki PPK naliczone z list płac miesiąca (części podstawowe i dodatkowe pracodawcy i uczestnika); RejestrLP - rejestr list płac, PodstSkladkaObnizona
// '1' - obniżona wpłata podstawowa uczestnika). Brakowała w częściach; pola i metody z wywołań
// (CntrlPPK, FrmUczestnicyPPK, CntrlListaPlac, pliki wymiany PPK).
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.Typy;
using static Infra.KP.PPK.PolaPPK;

namespace Infra.KP.PPK
{
    [InitDb]
    public class PPKSkladki
    {
        private static DostepBd baza;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        internal const string Kolumny = "IdPPK, NrEwid, Rok, mies, RejestrLP, SkladkaPodZak, SkladkaPodUcz, SkladkaDodZak, SkladkaDodUcz, PodstawaSkladek, PodstSkladkaObnizona, DataObliczeniaPodatku, DataPrzekazaniaPliku, Oper, DataCzas";

        public string idPPK;
        public int? nrEwid;
        public int? rok;
        public int? mies;
        public char? rejestrLP;
        public decimal? skladkaPodZak;
        public decimal? skladkaPodUcz;
        public decimal? skladkaDodZak;
        public decimal? skladkaDodUcz;
        public decimal? podstawaSkladek;
        public char? podstSkladkaObnizona;
        public DateTime? dataObliczeniaPodatku;
        public DateTime? dataPrzekazaniaPliku;
        public string oper;
        public DateTime? dataCzas;

        /// <summary>Obiekt z wiersza tabeli PPKSkladki.</summary>
        public static PPKSkladki DataRow2PPKSkladki(DataRow dr)
        {
            return new PPKSkladki
            {
                idPPK = Napis(dr, "IdPPK"),
                nrEwid = Int(dr, "NrEwid"),
                rok = Int(dr, "Rok"),
                mies = Int(dr, "mies"),
                rejestrLP = Znak(dr, "RejestrLP"),
                skladkaPodZak = Dec(dr, "SkladkaPodZak"),
                skladkaPodUcz = Dec(dr, "SkladkaPodUcz"),
                skladkaDodZak = Dec(dr, "SkladkaDodZak"),
                skladkaDodUcz = Dec(dr, "SkladkaDodUcz"),
                podstawaSkladek = Dec(dr, "PodstawaSkladek"),
                podstSkladkaObnizona = Znak(dr, "PodstSkladkaObnizona"),
                dataObliczeniaPodatku = Dt(dr, "DataObliczeniaPodatku"),
                dataPrzekazaniaPliku = Dt(dr, "DataPrzekazaniaPliku"),
                oper = Napis(dr, "Oper"),
                dataCzas = Dt(dr, "DataCzas"),
            };
        }

        /// <summary>Wiersze instytucji za miesiąc z rejestru list płac.</summary>
        public static DataSet DajWszystkoDlaIdPPKRokMiesiacRejestrLp(string idPPK, int rok, int mies, char rejestrLP, DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from PPKSkladki where IdPPK=@0 AND Rok=@1 AND mies=@2 AND RejestrLP=@3 order by NrEwid", "PPKSkladki", ds,
                Razem(Tekst(idPPK), Liczba(rok), Liczba(mies), Znak(rejestrLP)));
        }

        /// <summary>Usuwa wiersze instytucji za miesiąc z rejestru list płac (ponowne naliczenie miesiąca).</summary>
        public static void UsunDlaIdPPKRokMiesiacRejestrLp(string idPPK, int rok, int mies, char rejestrLP)
        {
            baza.PolBezW("delete from PPKSkladki where IdPPK=@0 AND Rok=@1 AND mies=@2 AND RejestrLP=@3",
                Razem(Tekst(idPPK), Liczba(rok), Liczba(mies), Znak(rejestrLP)));
        }

        /// <summary>
        /// Przekazane instytucji, a jeszcze nieopodatkowane wiersze osoby do miesiąca włącznie z rejestru list płac.
        /// </summary>
        public static DataSet DajPrzekazaneBezPodatku(string idPPK, int nrEwid, int mies, int rok, char rejestrLP, DataSet ds)
        {
            return baza.PolDajDS_DA("select " + Kolumny + " from PPKSkladki where IdPPK=@0 AND NrEwid=@1 AND Rok*100+mies<=@2 AND DataPrzekazaniaPliku IS NOT NULL AND DataObliczeniaPodatku IS NULL AND RejestrLP=@3 order by DataPrzekazaniaPliku", "PPKSkladki", ds,
                Razem(Tekst(idPPK), Liczba(nrEwid), Liczba(rok * 100 + mies), Znak(rejestrLP)));
        }

        /// <summary>Dopisuje wiersz; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into PPKSkladki (" + Kolumny + ") values (" + Parametry(14) + ", GetDate())",
                Razem(Tekst(idPPK), Liczba(nrEwid), Liczba(rok), Liczba(mies), Znak(rejestrLP), Kwota(skladkaPodZak), Kwota(skladkaPodUcz), Kwota(skladkaDodZak),
                    Kwota(skladkaDodUcz), Kwota(podstawaSkladek), Znak(podstSkladkaObnizona), Data(dataObliczeniaPodatku), Data(dataPrzekazaniaPliku), Tekst(oper)));
            return true;
        }

        /// <summary>Zapisuje kwoty, daty i operatora wiersza.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update PPKSkladki set SkladkaPodZak=@0, SkladkaPodUcz=@1, SkladkaDodZak=@2, SkladkaDodUcz=@3, PodstawaSkladek=@4, PodstSkladkaObnizona=@5, DataObliczeniaPodatku=@6, DataPrzekazaniaPliku=@7, Oper=@8, DataCzas=GetDate() where IdPPK=@9 AND NrEwid=@10 AND Rok=@11 AND mies=@12 AND RejestrLP=@13",
                Razem(Kwota(skladkaPodZak), Kwota(skladkaPodUcz), Kwota(skladkaDodZak), Kwota(skladkaDodUcz), Kwota(podstawaSkladek), Znak(podstSkladkaObnizona),
                    Data(dataObliczeniaPodatku), Data(dataPrzekazaniaPliku), Tekst(oper), Tekst(idPPK), Liczba(nrEwid), Liczba(rok), Liczba(mies), Znak(rejestrLP)));
            return true;
        }

        private const string Wplaty = "select IdPPK, NrEwid, Rok, mies, RejestrLP, '{0}' as RodzajWplaty, SkladkaPodZak, SkladkaPodUcz, SkladkaDodZak, SkladkaDodUcz, PodstawaSkladek, PodstSkladkaObnizona, DataObliczeniaPodatku, DataPrzekazaniaPliku, Oper, DataCzas from {1} where IdPPK=@0 AND (@1 IS NULL OR RejestrLP=@1) AND {2}";

        private static DataSet DajWplaty(string warunek, DataSet ds, params object[] parametry)
        {
            string sql = string.Format(Wplaty, "SKLADKA", "PPKSkladki", warunek) + " union all " + string.Format(Wplaty, "KOREKTA", "PPKKorekty", warunek)
                + " order by NrEwid, Rok, mies, RejestrLP, RodzajWplaty";
            return baza.PolDajDS_DA(sql, "PPKWplaty", ds, parametry);
        }

        /// <summary>
        /// Składki i korekty instytucji razem, jako wpłaty (RodzajWplaty SKLADKA / KOREKTA), z
        /// rejestru (null - wszystkie) i miesiąca (null - wszystkie).
        /// </summary>
        public static DataSet DajSkladkiIKorektyJakoWplatyDlaIdPPK(string idPPK, char? rejestrLP, RokMiesiac? rokMiesiac, DataSet ds)
        {
            int? rm = rokMiesiac.HasValue ? rokMiesiac.Value.Rok * 100 + rokMiesiac.Value.Miesiac : (int?)null;
            return DajWplaty("(@2 IS NULL OR Rok*100+mies=@2)", ds, Razem(Tekst(idPPK), Znak(rejestrLP), Liczba(rm)));
        }

        /// <summary>Składki i korekty instytucji jako wpłaty, przekazane w roku.</summary>
        public static DataSet DajSkladkiIKorektyJakoWplatyDlaIdPPKRokDatyPrzekazania(string idPPK, char? rejestrLP, int rok, DataSet ds)
        {
            return DajWplaty("DataPrzekazaniaPliku>=@2 AND DataPrzekazaniaPliku<@3", ds,
                Razem(Tekst(idPPK), Znak(rejestrLP), Data(new DateTime(rok, 1, 1)), Data(new DateTime(rok + 1, 1, 1))));
        }
            /// <summary>
        /// Przy zamknięciu listy płac: przekazany instytucji, a jeszcze nieopodatkowany wiersz osoby z rejestru do miesiąca wypłaty,
        /// przekazany w dniu zapisanym w numerze dokumentu składnika S5PPK (data przekazania jako tekst); brak lub inny numer - null.
        /// </summary>
        public static PPKSkladki DajObiektDlaZamknieciaListyPPK(int nrEwid, char rejestrLP, DateTime dataWyplaty, string nrDokumZrodlo)
        {
            DateTime dataPrzekazania;
            if (!DateTime.TryParse(nrDokumZrodlo, out dataPrzekazania)) return null;
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from PPKSkladki where NrEwid=@0 AND RejestrLP=@1 AND Rok*100+mies<=@2 AND DataObliczeniaPodatku IS NULL AND DataPrzekazaniaPliku>=@3 AND DataPrzekazaniaPliku<@4 order by Rok, mies",
                Razem(Liczba(nrEwid), Znak(rejestrLP), Liczba(dataWyplaty.Year * 100 + dataWyplaty.Month), Data(dataPrzekazania.Date), Data(dataPrzekazania.Date.AddDays(1))));
            return dt.Rows.Count == 0 ? null : DataRow2PPKSkladki(dt.Rows[0]);
        }
    }
}
