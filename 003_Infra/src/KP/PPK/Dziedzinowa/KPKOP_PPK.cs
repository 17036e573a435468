// Klasa dziedzinowa tabeli KPKOP_PPK (zdarzenia uczestnika PPK: rejestracja, zmiana deklaracji,
// zmiana kontaktu, odmowa, rezygnacja, wznowienie, koniec zatrudnienia; Zgloszono - przekazane do
// instytucji). Brakowała w częściach; pola i metody z wywołań (CntrlPPK, FrmUczestnicyPPK, pliki
// wymiany PPK, CntrlListaPlac, CntrlKPZATR_UC_UMOWA). Wczytania do zbioru danych dokładają
// NazwiskoImie i Wiek (w latach, na dziś) z kartoteki osobowej XKP.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using static Infra.KP.PPK.PolaPPK;

namespace Infra.KP.PPK
{
    /// <summary>
    /// Maps one KPKOP_PPK row to public nullable fields. Static queries either return one object or
    /// fill a DataSet, and instance methods insert or delete a row by its four-column key.
    /// </summary>
    [InitDb]
    public class KPKOP_PPK : ICloneable
    {
        /// <summary>
        /// Shared by every static and instance method; until SetBaza is called it is null, and any
        /// query throws NullReferenceException.
        /// </summary>
        private static DostepBd baza;

        /// <summary>Ustawia obiekt bazy na rzecz klasy.</summary>
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>
        /// Order matters: Wartosci supplies values in exactly this order for all columns but the
        /// last, and Dopisz fills DataCzas with GetDate().
        /// </summary>
        internal const string Kolumny = "NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, IndywWplataDodatProcent, FirmaDodProcent, FirmaDodProcOpis, RachunekPPK, IdEPPK, DataWystapienia, PrzyczynaWystapienia, DataAutoWznowienia, KontaktTelefon, KontaktEMail, Aktywny, Zgloszono, NrEksportu, DataEksportu, DataZapisuKStale, Oper, DataCzas";

        /// <summary>
        /// The left outer join keeps entries with no XKP row in XKOP; for those, NazwiskoImie is a
        /// single space from the two coalesced empty strings and Wiek is null. Wiek divides the
        /// datediff result by 365.25, the average year length with leap days, and floors it.
        /// </summary>
        private const string ZOsoba = "select P.NrEwid, P.IdPPK, P.DataPrzystapieniaZmiany, P.Zdarzenie, P.Data1Naliczenia, P.CzyIndywWplata, P.IndywWplataProcent, P.IndywWplataDodatProcent, P.FirmaDodProcent, P.FirmaDodProcOpis, P.RachunekPPK, P.IdEPPK, P.DataWystapienia, P.PrzyczynaWystapienia, P.DataAutoWznowienia, P.KontaktTelefon, P.KontaktEMail, P.Aktywny, P.Zgloszono, P.NrEksportu, P.DataEksportu, P.DataZapisuKStale, P.Oper, P.DataCzas,"
            + " concat(coalesce(K.Nazwisko, ''), ' ', coalesce(K.Imie1, '')) as NazwiskoImie, floor(datediff(GetDate(), K.DataUrodz) / 365.25) as Wiek"
            + " from KPKOP_PPK P left outer join XKOP K on K.SySlow='XKP' and K.NrEwid=P.NrEwid ";

        /// <summary>
        /// Appended after each caller's condition, so a condition passed to DoZbioru must not carry
        /// its own order by.
        /// </summary>
        private const string Porzadek = " order by P.NrEwid, P.IdPPK, P.DataPrzystapieniaZmiany, P.Zdarzenie";

        /// <summary>
        /// Each field is nullable so that a NULL column can be held as null.
        /// </summary>
        public int? nrEwid;
        public string idPPK;
        public DateTime? dataPrzystapieniaZmiany;
        public string zdarzenie;
        public DateTime? data1Naliczenia;
        public bool? czyIndywWplata;
        public decimal? indywWplataProcent;
        public decimal? indywWplataDodatProcent;
        public decimal? firmaDodProcent;
        public string firmaDodProcOpis;
        public string rachunekPPK;
        public string idEPPK;
        public DateTime? dataWystapienia;
        public char? przyczynaWystapienia;
        public DateTime? dataAutoWznowienia;
        public string kontaktTelefon;
        public string kontaktEMail;
        public bool? aktywny;
        /// <summary>
        /// Read as a bit; DajOstatniaZmiane sorts on it, and DajOstatniaZgloszonaZmianeDeklaracji
        /// keeps only rows where it is 1.
        /// </summary>
        public bool? zgloszono;
        public int? nrEksportu;
        public DateTime? dataEksportu;
        public DateTime? dataZapisuKStale;
        public string oper;
        /// <summary>
        /// Read back here but not among the Wartosci values; the database sets it on insert.
        /// </summary>
        public DateTime? dataCzas;

        /// <summary>Kopia wpisu (do zapisania zmienionego zdarzenia obok poprzedniego).</summary>
        public object Clone() { return MemberwiseClone(); }

        /// <summary>Obiekt z wiersza tabeli KPKOP_PPK.</summary>
        public static KPKOP_PPK DataRow2KPKOP_PPK(DataRow dr)
        {
            // Reads one column per field by the names in Kolumny; the extra NazwiskoImie and Wiek
            // columns from ZOsoba are not read into the object.
            return new KPKOP_PPK
            {
                nrEwid = Int(dr, "NrEwid"),
                idPPK = Napis(dr, "IdPPK"),
                dataPrzystapieniaZmiany = Dt(dr, "DataPrzystapieniaZmiany"),
                zdarzenie = Napis(dr, "Zdarzenie"),
                data1Naliczenia = Dt(dr, "Data1Naliczenia"),
                czyIndywWplata = Bool(dr, "CzyIndywWplata"),
                indywWplataProcent = Dec(dr, "IndywWplataProcent"),
                indywWplataDodatProcent = Dec(dr, "IndywWplataDodatProcent"),
                firmaDodProcent = Dec(dr, "FirmaDodProcent"),
                firmaDodProcOpis = Napis(dr, "FirmaDodProcOpis"),
                rachunekPPK = Napis(dr, "RachunekPPK"),
                idEPPK = Napis(dr, "IdEPPK"),
                dataWystapienia = Dt(dr, "DataWystapienia"),
                przyczynaWystapienia = Znak(dr, "PrzyczynaWystapienia"),
                dataAutoWznowienia = Dt(dr, "DataAutoWznowienia"),
                kontaktTelefon = Napis(dr, "KontaktTelefon"),
                kontaktEMail = Napis(dr, "KontaktEMail"),
                aktywny = Bool(dr, "Aktywny"),
                zgloszono = Bool(dr, "Zgloszono"),
                nrEksportu = Int(dr, "NrEksportu"),
                dataEksportu = Dt(dr, "DataEksportu"),
                dataZapisuKStale = Dt(dr, "DataZapisuKStale"),
                oper = Napis(dr, "Oper"),
                dataCzas = Dt(dr, "DataCzas"),
            };
        }

        /// <summary>
        /// Takes only the first row, so a condition that can match several rows needs its own order
        /// by; columns are named bare because this query has no join.
        /// </summary>
        private static KPKOP_PPK Pierwszy(string warunek, params object[] parametry)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from KPKOP_PPK " + warunek, parametry);
            return dt.Rows.Count == 0 ? null : DataRow2KPKOP_PPK(dt.Rows[0]);
        }

        /// <summary>
        /// Conditions here must prefix columns with P, because NrEwid exists in both KPKOP_PPK and
        /// XKOP and a bare name would be ambiguous; the result fills table KPKOP_PPK of ds.
        /// </summary>
        private static DataSet DoZbioru(string warunek, DataSet ds, params object[] parametry)
        {
            return baza.PolDajDS_DA(ZOsoba + warunek + Porzadek, "KPKOP_PPK", ds, parametry);
        }

        /// <summary>Wpis o kluczu; brak - null.</summary>
        public static KPKOP_PPK DajObiekt(int nrEwid, string idPPK, DateTime dataPrzystapieniaZmiany, string zdarzenie)
        {
            return Pierwszy("where NrEwid=@0 AND IdPPK=@1 AND DataPrzystapieniaZmiany=@2 AND Zdarzenie=@3",
                Razem(Liczba(nrEwid), Tekst(idPPK), Data(dataPrzystapieniaZmiany), Tekst(zdarzenie)));
        }

        /// <summary>Najpóźniejszy wpis osoby w instytucji (przy tej samej dacie - zgłoszony); brak - null.</summary>
        public static KPKOP_PPK DajOstatniaZmiane(int nrEwid, string idPPK)
        {
            // Among rows with the same latest date, reported ones (Zgloszono 1) come first, so an
            // unreported entry on that date is returned only when no reported one exists.
            return Pierwszy("where NrEwid=@0 AND IdPPK=@1 order by DataPrzystapieniaZmiany desc, Zgloszono desc", Razem(Liczba(nrEwid), Tekst(idPPK)));
        }

        /// <summary>
        /// Najpóźniejsza zgłoszona deklaracja wpłat osoby (zdarzenie REJESTRACJA lub ZMIANA) sprzed
        /// daty; brak - null.
        /// </summary>
        public static KPKOP_PPK DajOstatniaZgloszonaZmianeDeklaracji(string idPPK, int nrEwid, DateTime data)
        {
            // The strict less-than leaves out a declaration dated exactly on data; an entry made
            // on that same day is not taken.
            return Pierwszy("where IdPPK=@0 AND NrEwid=@1 AND DataPrzystapieniaZmiany<@2 AND Zgloszono=1 AND Zdarzenie in ('REJESTRACJA', 'ZMIANA') order by DataPrzystapieniaZmiany desc",
                Razem(Tekst(idPPK), Liczba(nrEwid), Data(data)));
        }

        /// <summary>Wszystkie wpisy instytucji.</summary>
        public static DataSet DajWszystkoDlaIdPPK(string idPPK, DataSet ds)
        {
            return DoZbioru("where P.IdPPK=@0", ds, Tekst(idPPK));
        }

        /// <summary>Wszystkie wpisy osoby w instytucji.</summary>
        public static DataSet DajWszystkoDlaIdPPK(string idPPK, int nrEwid, DataSet ds)
        {
            return DoZbioru("where P.IdPPK=@0 AND P.NrEwid=@1", ds, Razem(Tekst(idPPK), Liczba(nrEwid)));
        }

        /// <summary>Ostatni wpis (najpóźniejsza data) każdej osoby instytucji.</summary>
        public static DataSet DajOstatnieWpisyDlaIdPPK(string idPPK, DataSet ds)
        {
            // The correlated subquery finds each person's largest date; if several events share
            // that date, all of them are returned.
            return DoZbioru("where P.IdPPK=@0 AND P.DataPrzystapieniaZmiany=(select max(O.DataPrzystapieniaZmiany) from KPKOP_PPK O where O.IdPPK=P.IdPPK AND O.NrEwid=P.NrEwid)", ds, Tekst(idPPK));
        }

        /// <summary>Wpisy instytucji o zdarzeniu.</summary>
        public static DataSet DajWszystkoDlaZdarzenia(string idPPK, string zdarzenie, DataSet ds)
        {
            return DoZbioru("where P.IdPPK=@0 AND P.Zdarzenie=@1", ds, Razem(Tekst(idPPK), Tekst(zdarzenie)));
        }

        /// <summary>Wpisy osoby w instytucji o zdarzeniu.</summary>
        public static DataSet DajWszystkoDlaOsobyZdarzenia(string idPPK, int nrEwid, string zdarzenie, DataSet ds)
        {
            return DoZbioru("where P.IdPPK=@0 AND P.NrEwid=@1 AND P.Zdarzenie=@2", ds, Razem(Tekst(idPPK), Liczba(nrEwid), Tekst(zdarzenie)));
        }

        /// <summary>Wpisy instytucji wg numeru eksportu i zakresu daty eksportu (null - bez warunku).</summary>
        public static DataSet DajWszystkoDlaIdPPKNrEksportuDataEksportu(string idPPK, int? nrEksportu, DateTime? dataEksportuOd, DateTime? dataEksportuDo, DataSet ds)
        {
            // A null filter makes its IS NULL test true and drops that condition; both date bounds
            // are inclusive.
            return DoZbioru("where P.IdPPK=@0 AND (@1 IS NULL OR P.NrEksportu=@1) AND (@2 IS NULL OR P.DataEksportu>=@2) AND (@3 IS NULL OR P.DataEksportu<=@3)", ds,
                Razem(Tekst(idPPK), Liczba(nrEksportu), Data(dataEksportuOd), Data(dataEksportuDo)));
        }

        /// <summary>Usuwa wszystkie wpisy instytucji.</summary>
        public static void UsunDlaIdPPK(string idPPK)
        {
            // Removes the entries of every person of that institution at once.
            baza.PolBezW("delete from KPKOP_PPK where IdPPK=@0", Tekst(idPPK));
        }

        /// <summary>
        /// Returns 23 values matching the first 23 columns of Kolumny; a new column needs a value
        /// here in the same position.
        /// </summary>
        private object[] Wartosci()
        {
            return Razem(Liczba(nrEwid), Tekst(idPPK), Data(dataPrzystapieniaZmiany), Tekst(zdarzenie), Data(data1Naliczenia), Bit(czyIndywWplata),
                Kwota(indywWplataProcent), Kwota(indywWplataDodatProcent), Kwota(firmaDodProcent), Tekst(firmaDodProcOpis), Tekst(rachunekPPK), Tekst(idEPPK),
                Data(dataWystapienia), Znak(przyczynaWystapienia), Data(dataAutoWznowienia), Tekst(kontaktTelefon), Tekst(kontaktEMail), Bit(aktywny),
                Bit(zgloszono), Liczba(nrEksportu), Data(dataEksportu), Data(dataZapisuKStale), Tekst(oper));
        }

        /// <summary>Dopisuje wpis; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            // Parametry(23) pairs with the 23 values from Wartosci, and GetDate() fills the
            // twenty-fourth column, DataCzas.
            baza.PolBezW("insert into KPKOP_PPK (" + Kolumny + ") values (" + Parametry(23) + ", GetDate())", Wartosci());
            // Returns true whenever PolBezW returns, so the result does not signal failure.
            return true;
        }

        /// <summary>Usuwa wpis.</summary>
        public void Usun()
        {
            // Deletes by the same four key columns that DajObiekt reads; a Clone whose key fields
            // were changed deletes the row with the new key, not the original.
            baza.PolBezW("delete from KPKOP_PPK where NrEwid=@0 AND IdPPK=@1 AND DataPrzystapieniaZmiany=@2 AND Zdarzenie=@3",
                Razem(Liczba(nrEwid), Tekst(idPPK), Data(dataPrzystapieniaZmiany), Tekst(zdarzenie)));
        }
    }
}
