// Klasa dziedzinowa tabeli XKOP (kartoteka osobowa: rejestr SySlow, np. XKP, numer ewidencyjny, dane
// osobowe i adresy: stały St, tymczasowy T, korespondencyjny K). Brakowała w częściach; pola z przypisań
// (GenerSQL ImportMagic.GenerXKop, okna XKOPEWOS), metody z wywołań (okna wyboru osób, KP, PPK, ZUS,
// GenerSQL). XKOPBase niesie pola (wskaźnik polimorficzny, jak KPLimityBase), XKOP - operacje.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Pola osoby (tabela XKOP); klucz: SySlow, NrEwid.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XKOPBase : KlasaDziedzinowa
    {
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        protected static Uprawnienia upr = null;

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XKOP w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, NrEwid, Nazwisko, Imie1, Imie2, NazwaSkr, Status, PESEL, NIP, Plec, DataUrodz, NrAkt, NrUS, "
            + "AdStKraj, AdStNrMiasta, AdStNrPoczta, AdStKod, AdStUlica, AdStNrDomu, AdStNrMiesz, "
            + "AdTKraj, AdTNrMiasta, AdTNrPoczta, AdTKod, AdTUlica, AdTNrDomu, AdTNrMiesz, "
            + "AdKKraj, AdKNrMiasta, AdNrKPoczta, AdKKod, AdKUlica, AdKNrDomu, AdKNrMiesz, "
            + "DataZaloz, OperZaloz, ZgodaNaPrzetw, ZrodloInfor, Oper, DataCzas";

        public string sySlow = XKOP.DefaultSymbolXNagObEw;
        public int nrEwid = 0;
        public string nazwisko = "";
        public string imie1 = "";
        public string imie2 = "";
        public string nazwaSkr = "";
        /// <summary>Status osoby: P pracownik, U uczeń, T tymczasowy, S stażysta, O obcy; A... - archiwalny.</summary>
        public string status = "";
        public string pESEL = "";
        public string nIP = "";
        public string plec = "";
        public DateTime dataUrodz = XKPConst.DataZerowa;
        public string nrAkt = "";
        public string nrUS = "";
        public string adStKraj = "";
        public int adStNrMiasta = 0;
        public int adStNrPoczta = 0;
        public string adStKod = "";
        public string adStUlica = "";
        public string adStNrDomu = "";
        public string adStNrMiesz = "";
        public string adTKraj = "";
        public int adTNrMiasta = 0;
        public int adTNrPoczta = 0;
        public string adTKod = "";
        public string adTUlica = "";
        public string adTNrDomu = "";
        public string adTNrMiesz = "";
        public string adKKraj = "";
        public int adKNrMiasta = 0;
        public int adNrKPoczta = 0;
        public string adKKod = "";
        public string adKUlica = "";
        public string adKNrDomu = "";
        public string adKNrMiesz = "";
        public DateTime dataZaloz = XKPConst.DataZerowa;
        public string operZaloz = "";
        /// <summary>Zgoda na przetwarzanie danych: '1' jest, '0' brak, ' ' nie określono.</summary>
        public char zgodaNaPrzetw = ' ';
        public string zrodloInfor = "";
        public string oper = "";
        public DateTime dataCzas = XKPConst.DataZerowa;

        /// <summary>Wczytuje wszystkie osoby do tabeli "XKOP" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XKOP order by SySlow, NrEwid", "XKOP", ds);
            return XKOP.UstawKlucz(ds, "XKOP");
        }
    }

    /// <summary>
    /// Osoba kartoteki (tabela XKOP) z operacjami odczytu i zapisu.
    /// </summary>
    public partial class XKOP : XKOPBase, IKlasaDziedzinowa, IDajWszystko
    {
        /// <summary>Rejestr osób domyślny (kadry-płace).</summary>
        public static string DefaultSymbolXNagObEw { get { return XKPConst.SymbolXNagObEw; } }

        public XKOP() { }

        public XKOP(int nrEwid, string sySlow)
        {
            this.nrEwid = nrEwid;
            this.sySlow = sySlow;
        }

        #region Zapytania

        internal static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }
        internal static object[] Liczba(int i) { return new object[] { i, DbType.Int32, 4 }; }
        private static object[] Data(DateTime d) { return d <= XKPConst.DataZerowa ? new object[] { DBNull.Value, DbType.DateTime, 8 } : new object[] { d, DbType.DateTime, 8 }; }
        internal static object[] Razem(params object[][] czesci)
        {
            List<object> w = new List<object>();
            foreach (object[] c in czesci) w.AddRange(c);
            return w.ToArray();
        }

        /// <summary>Klucz (SySlow, NrEwid) tabeli zbioru danych, żeby działało Rows.Find.</summary>
        internal static DataSet UstawKlucz(DataSet ds, string tabela)
        {
            DataTable t = ds.Tables[tabela];
            if (t != null && t.Columns.Contains("SySlow") && t.Columns.Contains("NrEwid") && t.PrimaryKey.Length == 0)
                t.PrimaryKey = new DataColumn[] { t.Columns["SySlow"], t.Columns["NrEwid"] };
            return ds;
        }

        /// <summary>Osoby rejestru jako słownik rodzaju "O" (CntrlRefleksja).</summary>
        public DataSet DajWszystkoOkresO(DataSet ds, string sySlow) { return DajWszystko(ds, sySlow); }

        public string I_DajKlucz() { return nrEwid.ToString(); }
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) { string[] c = (klucz ?? "").Split('\n'); int n; return int.TryParse(c[0], out n) ? DajObiekt(c.Length > 1 ? c[1] : sySlow, n) : null; }
        public bool I_SprawdzPoprawnosc(string klucz) { return I_PobierzObiekt(klucz) != null; }
        public string I_PobierzOpis(string klucz) { XKOP o = I_PobierzObiekt(klucz) as XKOP; return o == null ? "" : (o.nazwisko + " " + o.imie1).Trim(); }

        /// <summary>Wczytuje osoby rejestru do tabeli "XKOP" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds, string sySlow)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XKOP where SySlow=@0 order by NrEwid", "XKOP", ds, Tekst(sySlow));
            return UstawKlucz(ds, "XKOP");
        }

        /// <summary>Wczytuje osoby rejestru o statusie zaczynającym się od podanego (pusty - wszystkie).</summary>
        public static DataSet DajWszystko(DataSet ds, string sySlow, string status)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XKOP where SySlow=@0 AND Status like @1 order by NrEwid", "XKOP", ds,
                Razem(Tekst(sySlow), Tekst((status ?? "") + "%")));
            return UstawKlucz(ds, "XKOP");
        }

        /// <summary>
        /// Zapytanie osób rejestru do okien wyboru: kolumny XKOP i kod komórki organizacyjnej z ostatniego
        /// zatrudnienia lub aneksu umowy o pracę (KPKHP; zapis zakończenia nie niesie komórki) jako _KomorkaKod.
        /// </summary>
        private const string ZapytanieWyboru = "select x.*, (select max(h.Komorka) from KPKHP h where h.NrEwid=x.NrEwid AND h.TypUmowy='1' "
            + "AND h.DataZmiany=(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=x.NrEwid AND h2.TypUmowy='1' AND h2.TypZmiany in ('U','A'))) as _KomorkaKod "
            + "from XKOP x where x.SySlow=@0";

        /// <summary>Wczytuje osoby rejestru (z kodem komórki) do tabeli okna wyboru osób.</summary>
        public static DataSet DajXKOPEWOSwgDS(DataSet ds, string tabela, string sySlow)
        {
            baza.PolDajDS_DA(ZapytanieWyboru + " order by x.NrEwid", tabela, ds, Tekst(sySlow));
            return UstawKlucz(ds, tabela);
        }

        /// <summary>Wczytuje jedną osobę (z kodem komórki) do tabeli okna wyboru osób (odświeżenie wiersza).</summary>
        public static DataSet DajXKOPEWOSwgDS(DataSet ds, string tabela, string sySlow, int nrEwid)
        {
            baza.PolDajDS_DA(ZapytanieWyboru + " AND x.NrEwid=@1", tabela, ds, Razem(Tekst(sySlow), Liczba(nrEwid)));
            return UstawKlucz(ds, tabela);
        }

        /// <summary>Wczytuje osoby rejestru do tabeli okna list osobowych (OKPEWOS).</summary>
        public static DataSet DajOKPEWOS(DataSet ds, string tabela, string sySlow)
        {
            return DajXKOPEWOSwgDS(ds, tabela, sySlow);
        }

        /// <summary>Wypełnia tabelę listy osób (rejestr, numer, nazwisko, imiona, PESEL, status) osobami rejestru XKP.</summary>
        public static void DajOsobyDoListyOsob(DataTable dt)
        {
            DataSet ds = dt.DataSet;
            bool wlasny = ds == null;
            if (wlasny) { ds = new DataSet(); ds.Tables.Add(dt); }
            baza.PolDajDS_DA("select SySlow, NrEwid, Nazwisko, Imie1, Imie2, PESEL, Status from XKOP where SySlow=@0 order by Nazwisko, Imie1, NrEwid",
                dt.TableName, ds, Tekst(DefaultSymbolXNagObEw));
            if (wlasny) ds.Tables.Remove(dt);
        }

        /// <summary>Nazwiska i imiona osób rejestru o podanych numerach (wszystkich, gdy numerów nie podano).</summary>
        public static DSXKOPNazwiskoImiona DajNazwiskoImiona(string sySlow, params int[] nrEwid)
        {
            DSXKOPNazwiskoImiona ds = new DSXKOPNazwiskoImiona();
            string warunek = "";
            if (nrEwid != null && nrEwid.Length > 0)
            {
                List<string> numery = new List<string>();
                foreach (int n in nrEwid) numery.Add(n.ToString());
                warunek = " AND NrEwid in (" + string.Join(",", numery.ToArray()) + ")";
            }
            baza.PolDajDS_DA("select SySlow, NrEwid, Nazwisko, Imie1, Imie2 from XKOP where SySlow=@0" + warunek, ds.XKOP.TableName, ds, Tekst(sySlow));
            return ds;
        }

        /// <summary>Osoba o kluczu; brak - null.</summary>
        public static XKOP DajObiekt(string sySlow, int nrEwid)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XKOP where SySlow=@0 AND NrEwid=@1", Razem(Tekst(sySlow), Liczba(nrEwid)));
            return dt.Rows.Count == 0 ? null : DataRow2XKOP(dt.Rows[0]);
        }

        /// <summary>Pierwsza (wg numeru) osoba rejestru o numerze PESEL; brak - null.</summary>
        public static XKOP DajObiektPoPesel(string sySlow, string pesel)
        {
            DataTable dt = baza.PolDajDT_DA("select " + Kolumny + " from XKOP where SySlow=@0 AND PESEL=@1 order by NrEwid", Razem(Tekst(sySlow), Tekst(pesel)));
            return dt.Rows.Count == 0 ? null : DataRow2XKOP(dt.Rows[0]);
        }

        public static bool CzyIstnieje(string sySlow, int nrEwid)
        {
            return baza.PolDajInt("select count(*) from XKOP where SySlow=@0 AND NrEwid=@1", Razem(Tekst(sySlow), Liczba(nrEwid))) > 0;
        }

        public static bool CzyIstniejePesel(string sySlow, string pesel)
        {
            return baza.PolDajInt("select count(*) from XKOP where SySlow=@0 AND PESEL=@1", Razem(Tekst(sySlow), Tekst(pesel))) > 0;
        }

        /// <summary>Liczba osób w kartotece (wszystkich rejestrów).</summary>
        public static int LiczbaRekordow()
        {
            return baza.PolDajInt("select count(*) from XKOP");
        }

        /// <summary>
        /// Pierwszy wolny numer ewidencyjny rejestru: o jeden większy od największego, a w pustym rejestrze
        /// początek zakresu numerów nagłówka obiektu ewidencyjnego (XNagObEw.ZakresOd), bez niego 1.
        /// </summary>
        public static int DajWolnyNrEwid(string sySlow)
        {
            int najwiekszy = baza.PolDajInt("select coalesce(max(NrEwid), 0) from XKOP where SySlow=@0", Tekst(sySlow));
            if (najwiekszy > 0) return najwiekszy + 1;
            XNagObEw nag = XNagObEw.DajXNagObEw(sySlow);
            int od;
            if (nag != null && int.TryParse(nag.ZakresOd, out od) && od > 0) return od;
            return 1;
        }

        /// <summary>"Nazwisko Imie1" osoby; brak osoby - pusty napis.</summary>
        public static string DajNazwiskoIImie1(string sySlow, int nrEwid)
        {
            XKOP o = DajObiekt(sySlow, nrEwid);
            return o == null ? "" : (o.nazwisko + " " + o.imie1).Trim();
        }

        /// <summary>"Nazwisko Imie1 Imie2" osoby; brak osoby - pusty napis.</summary>
        public static string DajStringNazwiskoImiona(string sySlow, int nrEwid)
        {
            XKOP o = DajObiekt(sySlow, nrEwid);
            return o == null ? "" : (o.nazwisko + " " + o.imie1 + " " + o.imie2).Trim();
        }

        /// <summary>Zapisuje sam status osoby.</summary>
        public static bool UstawStatusOsoby(int nrEwid, string sySlow, string status)
        {
            baza.PolBezW("update XKOP set Status=@0 where SySlow=@1 AND NrEwid=@2", Razem(Tekst(status), Tekst(sySlow), Liczba(nrEwid)));
            return true;
        }

        private static string Str(DataRow dr, string kol) { return dr.Table.Columns.Contains(kol) && !dr.IsNull(kol) ? Convert.ToString(dr[kol]).Trim() : ""; }
        private static int Int(DataRow dr, string kol) { return dr.Table.Columns.Contains(kol) && !dr.IsNull(kol) ? Convert.ToInt32(dr[kol]) : 0; }
        private static DateTime Dat(DataRow dr, string kol) { return dr.Table.Columns.Contains(kol) && !dr.IsNull(kol) ? Convert.ToDateTime(dr[kol]) : XKPConst.DataZerowa; }

        /// <summary>Obiekt z wiersza (kolumny jak w tabeli XKOP); brakujące kolumny zostawiają pole puste.</summary>
        public static XKOP DataRow2XKOP(DataRow dr)
        {
            if (dr == null) return null;
            XKOP k = new XKOP();
            k.sySlow = Str(dr, "SySlow"); k.nrEwid = Int(dr, "NrEwid");
            k.nazwisko = Str(dr, "Nazwisko"); k.imie1 = Str(dr, "Imie1"); k.imie2 = Str(dr, "Imie2"); k.nazwaSkr = Str(dr, "NazwaSkr");
            k.status = Str(dr, "Status"); k.pESEL = Str(dr, "PESEL"); k.nIP = Str(dr, "NIP"); k.plec = Str(dr, "Plec");
            k.dataUrodz = Dat(dr, "DataUrodz"); k.nrAkt = Str(dr, "NrAkt"); k.nrUS = Str(dr, "NrUS");
            k.adStKraj = Str(dr, "AdStKraj"); k.adStNrMiasta = Int(dr, "AdStNrMiasta"); k.adStNrPoczta = Int(dr, "AdStNrPoczta");
            k.adStKod = Str(dr, "AdStKod"); k.adStUlica = Str(dr, "AdStUlica"); k.adStNrDomu = Str(dr, "AdStNrDomu"); k.adStNrMiesz = Str(dr, "AdStNrMiesz");
            k.adTKraj = Str(dr, "AdTKraj"); k.adTNrMiasta = Int(dr, "AdTNrMiasta"); k.adTNrPoczta = Int(dr, "AdTNrPoczta");
            k.adTKod = Str(dr, "AdTKod"); k.adTUlica = Str(dr, "AdTUlica"); k.adTNrDomu = Str(dr, "AdTNrDomu"); k.adTNrMiesz = Str(dr, "AdTNrMiesz");
            k.adKKraj = Str(dr, "AdKKraj"); k.adKNrMiasta = Int(dr, "AdKNrMiasta"); k.adNrKPoczta = Int(dr, "AdNrKPoczta");
            k.adKKod = Str(dr, "AdKKod"); k.adKUlica = Str(dr, "AdKUlica"); k.adKNrDomu = Str(dr, "AdKNrDomu"); k.adKNrMiesz = Str(dr, "AdKNrMiesz");
            k.dataZaloz = Dat(dr, "DataZaloz"); k.operZaloz = Str(dr, "OperZaloz");
            string zgoda = Str(dr, "ZgodaNaPrzetw");
            k.zgodaNaPrzetw = zgoda.Length > 0 ? zgoda[0] : ' ';
            k.zrodloInfor = Str(dr, "ZrodloInfor"); k.oper = Str(dr, "Oper"); k.dataCzas = Dat(dr, "DataCzas");
            return k;
        }

        /// <summary>Dopisuje do tabeli wiersz z danymi osoby (kolumny XKOP; brakujące są dodawane).</summary>
        public static DataRow DoWiersza(XKOP x, DataTable t)
        {
            string[] nazwy = Kolumny.Replace(" ", "").Split(',');
            foreach (string n in nazwy)
                if (!t.Columns.Contains(n)) t.Columns.Add(n, typeof(object));
            object[] p = Razem(Tekst(x.sySlow), Liczba(x.nrEwid), x.Wartosci(), Tekst(x.oper), Data(x.dataCzas));
            DataRow r = t.NewRow();
            for (int i = 0; i < nazwy.Length; i++) r[nazwy[i]] = p[3 * i];
            t.Rows.Add(r);
            return r;
        }

        #endregion

        /// <summary>Nazwisko i pierwsze imię osoby.</summary>
        public string DajNazweSkr()
        {
            return (nazwisko + " " + imie1).Trim();
        }

        /// <summary>Login zapisywany w kolumnie Oper: operatora z uprawnień, a bez nich - pole oper.</summary>
        private string Operator { get { return upr != null ? upr.Login : (string.IsNullOrEmpty(oper) ? " " : oper); } }

        /// <summary>Wartości kolumn od Nazwisko do ZrodloInfor (parametry w kolejności Kolumny).</summary>
        private object[] Wartosci()
        {
            return Razem(Tekst(nazwisko), Tekst(imie1), Tekst(imie2), Tekst(nazwaSkr), Tekst(status), Tekst(pESEL), Tekst(nIP), Tekst(plec),
                Data(dataUrodz), Tekst(nrAkt), Tekst(nrUS),
                Tekst(adStKraj), Liczba(adStNrMiasta), Liczba(adStNrPoczta), Tekst(adStKod), Tekst(adStUlica), Tekst(adStNrDomu), Tekst(adStNrMiesz),
                Tekst(adTKraj), Liczba(adTNrMiasta), Liczba(adTNrPoczta), Tekst(adTKod), Tekst(adTUlica), Tekst(adTNrDomu), Tekst(adTNrMiesz),
                Tekst(adKKraj), Liczba(adKNrMiasta), Liczba(adNrKPoczta), Tekst(adKKod), Tekst(adKUlica), Tekst(adKNrDomu), Tekst(adKNrMiesz),
                Data(dataZaloz), Tekst(operZaloz), Tekst(zgodaNaPrzetw.ToString()), Tekst(zrodloInfor));
        }

        /// <summary>Dopisuje osobę; DataZaloz - gdy niepodana, dziś; DataCzas - czas serwera.</summary>
        public bool Dopisz()
        {
            if (dataZaloz <= XKPConst.DataZerowa) dataZaloz = DateTime.Today;
            if (string.IsNullOrEmpty(operZaloz)) operZaloz = Operator;
            object[] p = Razem(Tekst(sySlow), Liczba(nrEwid), Wartosci(), Tekst(Operator));
            string[] znaczniki = new string[39];
            for (int i = 0; i < znaczniki.Length; i++) znaczniki[i] = "@" + i;
            baza.PolBezW("insert into XKOP (" + Kolumny + ") values (" + string.Join(", ", znaczniki) + ", GetDate())", p);
            return true;
        }

        /// <summary>Dopisuje osobę o nowo przydzielonym numerze ewidencyjnym (okno kartoteki osobowej).</summary>
        public bool DopiszNrEwid()
        {
            return Dopisz();
        }

        /// <summary>Zapisuje zmiany osoby o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            string[] kolumny = Kolumny.Replace(" ", "").Split(',');
            List<string> przypisania = new List<string>();
            for (int i = 2; i < 38; i++) przypisania.Add(kolumny[i] + "=@" + (i - 2));
            object[] p = Razem(Wartosci(), Tekst(Operator), Tekst(sySlow), Liczba(nrEwid));
            baza.PolBezW("update XKOP set " + string.Join(", ", przypisania.ToArray()) + ", Oper=@36, DataCzas=GetDate() where SySlow=@37 AND NrEwid=@38", p);
            return true;
        }

        /// <summary>Usuwa osobę o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from XKOP where SySlow=@0 AND NrEwid=@1", Razem(Tekst(sySlow), Liczba(nrEwid)));
            return true;
        }
    }
}
