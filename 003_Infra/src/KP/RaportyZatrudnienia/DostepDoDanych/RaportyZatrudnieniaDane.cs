// Dostęp do danych raportów zatrudnienia (brakował w części; interfejs i klasa z wywołań
// CntrlRaportyZatrudnienia i CntrlRaportyZatrudnieniaWewnetrzne): zapytania o umowy, zmiany warunków
// zatrudnienia (KPKHP) i osoby miesiąca, do typowanych zbiorów DSRuchZatrMies* i DSWewRuchZatrMies.
using System;
using System.Data;
using Infra.Bazy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.RaportyZatrudnienia.DostepDoDanych
{
    /// <summary>
    /// The methods come in pairs by code letter: each returns its own typed set, filled from
    /// KPKUPiC (contracts) and KPKHP (changes of terms).
    /// </summary>
    public interface IRaportyZatrudnieniaDane
    {
        DSRuchZatrMies DajDSRuchZatrMies(int rok, int miesiac, TypUmowyEnum rodzajZatrudnienia, string sySlow);
        DSRuchZatrMiesDaneKodAE DajDaneKodUmowyAlubE(string typUmowy, int nrEwid, string nrUmowy);
        DSRuchZatrMiesDaneKodDF DajDaneKodUmowyDlubF(string typUmowy, int nrEwid, string nrUmowy);
        DSRuchZatrMiesDaneKodBC DajDaneKodUmowyBlubC(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany);
        DSRuchZatrMiesKomorkaEtat DajKomorkeEtatDlaAlubE(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany);
        DSRuchZatrMiesKomorkaEtat DajKomorkeEtatDlaBCDlubF(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany);
        DSWewRuchZatrMies DajDSWewRuchZatrMies(int rok, int miesiac, TypUmowyOPraceEnum grupaUmow, string sySlow, string sySlowKOrg);
    }

    public class RaportyZatrudnieniaDane : IRaportyZatrudnieniaDane
    {
        private readonly DostepBd baza;

        public RaportyZatrudnieniaDane(DostepBd baza) { this.baza = baza; }

        private static object[] Umowa(string typUmowy, int nrEwid, string nrUmowy)
        {
            return new object[] { typUmowy, DbType.AnsiStringFixedLength, 1, nrEwid, DbType.Int32, 4, nrUmowy, DbType.AnsiString, 20 };
        }

        private static object[] Razem(object[] a, params object[] b)
        {
            object[] w = new object[a.Length + b.Length];
            a.CopyTo(w, 0);
            b.CopyTo(w, a.Length);
            return w;
        }

        /// <summary>
        /// Umowy danego rodzaju trwające w miesiącu albo zakończone dzień przed nim, z każdą zmianą warunków do
        /// końca miesiąca; czy tę samą osobę i typ łączy umowa zakończona dzień przed początkiem / zaczęta dzień
        /// po końcu tej umowy.
        /// </summary>
        public DSRuchZatrMies DajDSRuchZatrMies(int rok, int miesiac, TypUmowyEnum rodzajZatrudnienia, string sySlow)
        {
            DateTime dataOd = new DateTime(rok, miesiac, 1);
            // The last day of the month: for a 30-day month it is the 30th, and for December
            // AddMonths moves into January and AddDays(-1) returns to the 31st.
            DateTime dataDo = dataOd.AddMonths(1).AddDays(-1);
            // Employment contracts are those with TypUmowy '1', and every other type falls under
            // the other choice.
            string typ = rodzajZatrudnienia == TypUmowyEnum.UmowaOPrace ? " AND u.TypUmowy='1'" : " AND u.TypUmowy<>'1'";
            DSRuchZatrMies ds = new DSRuchZatrMies();
            // The inner join with KPKHP gives one row per change up to month end, so a contract
            // with three changes yields three rows, and a contract without any change row is left
            // out. A contract terminated on the last day of the previous month still passes the
            // WHERE clause through the one-day margin. The two exists flags compare the end date
            // (DataZakoncz, or DataUmowyDo when it is NULL) with the neighbouring contract's start
            // date, a day apart.
            baza.PolDajDS_DA("select u.TypUmowy, u.NrEwid, u.NrUmowy, u.DataUmowyOd, u.DataUmowyDo, u.DataZakoncz, IFNULL(u.StatusZatrudn,'') StatusZatrudnienia,"
                + " h.TypZmiany KHPTypZmiany, h.DataZmiany KHPDataZmiany, h.DZawieszDo KHPDZawieszDo, IFNULL(h.Komorka,'') Komorka, IFNULL(o.Nazwisko,'') XKOPNazwisko,"
                + " IFNULL(o.Imie1,'') XKOPImie1, IFNULL(o.Imie2,'') XKOPImie2, IFNULL(NULLIF(o.Plec,''),' ') XKOPPlec,"
                + " exists(select 1 from KPKUPiC p where p.NrEwid=u.NrEwid AND p.TypUmowy=u.TypUmowy AND p.NrUmowy<>u.NrUmowy"
                + " AND IFNULL(p.DataZakoncz, p.DataUmowyDo)=u.DataUmowyOd - INTERVAL 1 DAY) IstniejePoprzedniaZakonczona,"
                + " exists(select 1 from KPKUPiC n where n.NrEwid=u.NrEwid AND n.TypUmowy=u.TypUmowy AND n.NrUmowy<>u.NrUmowy"
                + " AND n.DataUmowyOd=IFNULL(u.DataZakoncz, u.DataUmowyDo) + INTERVAL 1 DAY) IstniejeNastepnaPrzedluzona"
                + " from KPKUPiC u join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany<=@1"
                + " left join XKOP o on o.SySlow=@2 AND o.NrEwid=u.NrEwid"
                + " where u.DataUmowyOd<=@1 AND (u.DataZakoncz IS NULL OR u.DataZakoncz>=@0 - INTERVAL 1 DAY)" + typ
                + " order by u.NrEwid, u.TypUmowy, u.NrUmowy, h.DataZmiany", "KPKUPiC", ds,
                dataOd, DbType.DateTime, 8, dataDo, DbType.DateTime, 8, sySlow, DbType.AnsiString, 20);
            return ds;
        }

        public DSRuchZatrMiesDaneKodAE DajDaneKodUmowyAlubE(string typUmowy, int nrEwid, string nrUmowy)
        {
            DSRuchZatrMiesDaneKodAE ds = new DSRuchZatrMiesDaneKodAE();
            // The left join keeps the contract when the dictionary has no such code, and the name
            // is then NULL.
            baza.PolDajDS_DA("select u.KodUmowy KupicKodUmowy, s.Nazwa KpSlUmNazwa from KPKUPiC u left join KPSlUmowy s on s.TypUmowy=u.TypUmowy AND s.Kod=u.KodUmowy"
                + " where u.TypUmowy=@0 AND u.NrEwid=@1 AND u.NrUmowy=@2", "DaneKodAE", ds, Umowa(typUmowy, nrEwid, nrUmowy));
            return ds;
        }

        /// <summary>Kod zakończenia umowy z nazwą wersji słownika obowiązującej w dniu zakończenia.</summary>
        public DSRuchZatrMiesDaneKodDF DajDaneKodUmowyDlubF(string typUmowy, int nrEwid, string nrUmowy)
        {
            DSRuchZatrMiesDaneKodDF ds = new DSRuchZatrMiesDaneKodDF();
            // Takes the newest dictionary version dated no later than the termination day; when
            // DataZakoncz is NULL, IFNULL makes the condition true for every version, so the
            // newest version overall is used.
            baza.PolDajDS_DA("select u.KodZakoncz KupicKodZakoncz, (select s.Nazwa from KPSlZUmowy s where s.TypUmowy=u.TypUmowy AND s.Kod=u.KodZakoncz"
                + " AND s.DataZmUstawy<=IFNULL(u.DataZakoncz, s.DataZmUstawy) order by s.DataZmUstawy desc limit 1) KpSlZUmowyNazwa"
                + " from KPKUPiC u where u.TypUmowy=@0 AND u.NrEwid=@1 AND u.NrUmowy=@2", "DaneKodDF", ds, Umowa(typUmowy, nrEwid, nrUmowy));
            return ds;
        }

        public DSRuchZatrMiesDaneKodBC DajDaneKodUmowyBlubC(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany)
        {
            DSRuchZatrMiesDaneKodBC ds = new DSRuchZatrMiesDaneKodBC();
            // The change is matched by its exact date, and the left join keeps it when XSlSkPl has
            // no matching component.
            baza.PolDajDS_DA("select h.KodZawiesz KPKHPKodZawiesz, s.KodSkl XSlSkPlKodSkl, s.NazwaSkr XSlSkPlNazwaSkr from KPKHP h left join XSlSkPl s on s.KodSkl=h.KodZawiesz"
                + " where h.TypUmowy=@0 AND h.NrEwid=@1 AND h.NrUmowy=@2 AND h.DataZmiany=@3", "DaneKodBC", ds,
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), dataZmiany, DbType.DateTime, 8));
            return ds;
        }

        /// <summary>Komórka i etat ze zmiany warunków obowiązującej w dniu zmiany (początek umowy).</summary>
        public DSRuchZatrMiesKomorkaEtat DajKomorkeEtatDlaAlubE(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany)
        {
            // With "<=", a change made on that day counts: for a contract starting on day D, the
            // change dated D gives the unit.
            return KomorkaEtat(typUmowy, nrEwid, nrUmowy, dataZmiany, "<=");
        }

        /// <summary>Komórka i etat ze zmiany warunków sprzed dnia zmiany (zawieszenie, wznowienie, koniec umowy).</summary>
        public DSRuchZatrMiesKomorkaEtat DajKomorkeEtatDlaBCDlubF(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany)
        {
            // With "<", only earlier changes count: for a termination on day D, the change dated D
            // is skipped and the one before it is used.
            return KomorkaEtat(typUmowy, nrEwid, nrUmowy, dataZmiany, "<");
        }

        private DSRuchZatrMiesKomorkaEtat KomorkaEtat(string typUmowy, int nrEwid, string nrUmowy, DateTime dataZmiany, string porownanie)
        {
            DSRuchZatrMiesKomorkaEtat ds = new DSRuchZatrMiesKomorkaEtat();
            // Only the latest matching change is taken; with none, the table stays empty, and NULL
            // unit or etat values become "".
            baza.PolDajDS_DA("select coalesce(h.Komorka, '') KPKHPKomorka, coalesce(h.Etat, '') KPKHPEtat from KPKHP h where h.TypUmowy=@0 AND h.NrEwid=@1 AND h.NrUmowy=@2"
                + " AND h.DataZmiany" + porownanie + "@3 order by h.DataZmiany desc limit 1", "KomorkaEtat", ds,
                Razem(Umowa(typUmowy, nrEwid, nrUmowy), dataZmiany, DbType.DateTime, 8));
            return ds;
        }

        /// <summary>
        /// Zmiany warunków umów o pracę grupy (wszystkie - bez warunku) od ostatniej sprzed miesiąca do końca
        /// miesiąca (ta sprzed miesiąca z datą jego pierwszego dnia - stan na początek), po osobach, umowach
        /// i datach malejąco (od najnowszej: tak czyta je GenerujDaneWydruku), z nazwą komórki słownika sySlowKOrg.
        /// Komórkę podają umowa i aneks (TypZmianyHistoriaPracy.MaskaAU);
        /// zakończenie umowy jej nie ma i nie jest przejściem do innej komórki.
        /// </summary>
        public DSWewRuchZatrMies DajDSWewRuchZatrMies(int rok, int miesiac, TypUmowyOPraceEnum grupaUmow, string sySlow, string sySlowKOrg)
        {
            DateTime dataOd = new DateTime(rok, miesiac, 1);
            DateTime dataDo = dataOd.AddMonths(1).AddDays(-1);
            // The @4 value is still passed when all groups are selected, so the parameter
            // positions do not change.
            bool wszystkie = grupaUmow == TypUmowyOPraceEnum.Wszystkie;
            DSWewRuchZatrMies ds = new DSWewRuchZatrMies();
            // The lower bound is the latest A/U change before the month, or the first day when
            // there is none. GREATEST moves that earlier change to the first day, so a unit set
            // before the month appears as the starting state, followed by every change inside the
            // month.
            baza.PolDajDS_DA("select h.NrEwid, h.TypUmowy, h.NrUmowy, GREATEST(h.DataZmiany, @0) DataZmiany, IFNULL(h.Komorka,'') Komorka, IFNULL(k.Nazwa,'') KPSlKOrgNazwa, IFNULL(h.Etat,'') Etat,"
                + " IFNULL(u.StatusZatrudn,'') KPSlUmowyStatusZatrud, IFNULL(o.Nazwisko,'') XKOPNazwisko, IFNULL(o.Imie1,'') XKOPImie1, IFNULL(o.Imie2,'') XKOPImie2, IFNULL(o.Plec,'') XKOPPlec"
                + " from KPKHP h join KPKUPiC u on u.TypUmowy=h.TypUmowy AND u.NrEwid=h.NrEwid AND u.NrUmowy=h.NrUmowy"
                + " left join KPSlKOrg k on k.SySlow=@3 AND k.Kod=h.Komorka left join XKOP o on o.SySlow=@2 AND o.NrEwid=h.NrEwid"
                + " where h.TypUmowy='1' AND h.TypZmiany IN ('A','U') AND h.DataZmiany<=@1 AND h.DataZmiany>=IFNULL((select max(h2.DataZmiany) from KPKHP h2 where h2.TypUmowy=h.TypUmowy"
                + " AND h2.NrEwid=h.NrEwid AND h2.NrUmowy=h.NrUmowy AND h2.TypZmiany IN ('A','U') AND h2.DataZmiany<@0), @0)" + (wszystkie ? "" : " AND u.PodstDodat=@4")
                + " order by h.TypUmowy, h.NrEwid, h.NrUmowy, h.DataZmiany desc", "KPKHP", ds,
                dataOd, DbType.DateTime, 8, dataDo, DbType.DateTime, 8, sySlow, DbType.AnsiString, 20, sySlowKOrg, DbType.AnsiString, 20,
                wszystkie ? "" : grupaUmow.DajKod(), DbType.AnsiStringFixedLength, 1);
            return ds;
        }
    }
}
