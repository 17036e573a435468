using System;
using System.Linq;
using System.Data;
using Infra.Bazy;
using Infra.Formy;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    /// <summary>
    /// Data access for the group settings table, keyed by OkresO, GrupaDokRodzSystemu,
    /// PodgrupaNrSystemu and OdDnia. Each key holds one version of the settings, valid from OdDnia.
    /// All static members work through the shared baza and upr, so SetBaza and SetUprawnienia must
    /// run before any query, insert or delete.
    /// </summary>
    [InitDb]
    [InitUpr]
    public class XIDokObceGrupy : Infra.Standardy.IKlasaDziedzinowa
    {
        #region Pola statyczne

        /// <summary>
        /// Shared by every instance and every thread. Each query method calls it with no null
        /// check, so it must be set first.
        /// </summary>
        private static DostepBd baza;

        /// <summary>
        /// Dopisz, Update, Usun and DajDomyslne read upr.Login from it, so it must be set before
        /// any of them run.
        /// </summary>
        private static Uprawnienia upr;

        #endregion

        #region Metody statyczne

        /// <summary>
        /// Przypisuje argument do pola statycznego baza
        /// </summary>
        /// <param name="baza1">Obiekt bazy danych</param>
        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        /// <summary>
        /// Przypisuje argument do pola statycznego upr
        /// </summary>
        /// <param name="upr1">Obiekt uprawnien</param>
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        #endregion

        #region Pola

        /// <summary>
        /// These initial values are what a field keeps when DataRow2XIDokObceGrupy cannot read its
        /// column. A zero, '\0', "", false or DateTime.MinValue may therefore mean "not read"
        /// rather than a stored value.
        /// </summary>
        public int? okresO = 0;
        public char? grupaDokRodzSystemu = '\0';
        public char? podgrupaNrSystemu = '\0';
        /// <summary>
        /// Holds the OdDnia column. Every parameter list below passes ValidFrom where the SQL says
        /// OdDnia.
        /// </summary>
        public DateTime? ValidFrom = DateTime.MinValue;
        public String nazwaGrupyDokumentow = "";
        public String syDokumentuFK = "";
        public String rdRejestruFK = "";
        public String syRejestru = "";
        public bool? czyDoJednegoDowodu = false;
        public bool? IsVoucherNumberFromDocument = false;
        public String przedrostekNrDowodu = "";
        public int? nrDokumentuOdZnaku = 0;
        public int? nrDokumentuDoZnaku = 0;
        public char? poziomDekretacji = '\0';
        public bool? IsPostingByItem = false;
        public String indeksPozycjiOpis = "";
        public String indeksPozycjiSySlow = null;
        public bool? IsItemIndexClassifyAmount = false;
        public String sySlowKth = null;
        public int? infoGrupaNumeracjiKth = 0;
        public String formatNrDowodu = "";
        public char? algDowodDtSporzadzenia = '\0';
        public char? algDowodDtOperacji = '\0';
        /// <summary>
        /// Operator login. Dopisz and Update ignore this field and write upr.Login to Oper instead.
        /// </summary>
        public String oper = "";
        /// <summary>
        /// Dopisz and Update ignore this field and let the server stamp DataCzas with GetDate().
        /// </summary>
        public DateTime? dataCzas = DateTime.MinValue;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Tworzy nowy obiekt wypelniajac go podanymi wartosciami
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        ///<param name="podgrupaNrSystemu">Podgrupa strukturalna dokumetnu w grupie, wg nr systemu operacyjnego </param>
        ///<param name="odDnia">Data od której obowiązuje zatwierdzona struktura dokumentu </param>
        ///<param name="nazwaGrupyDokumentow">Nazwa grupy systemowej na podstawie rodzaju zewnętrznego dokumentu użytej do formowania struktur dokumentów obcych w Łączu </param>
        ///<param name="syDokumentuFK">Symbol dokumentu wg instrukcji FK formującego dekrety bilansowe </param>
        ///<param name="rdRejestruFK">Rodzaj rejestru dla celów FK, do którego, wg tabeli formatów, zapisuje się dokument obcy w Łączu </param>
        ///<param name="syRejestru">Symbol rejestru przekazywany do Prestiżu jako miejsce powstania (wystawienia) formowanego dekretu </param>
        ///<param name="czyDoJednegoDowodu">Informacja o koniecznosci formowania pojedynczego dowodu obcego na którym zapisuje się wszystkie dekrety bilansowe wynikające z zewnętrznego jakiegokolwiek źródła </param>
        ///<param name="czyNrDowoduWgNrDokum">Informacja czy numeracja przyznawanego dowodu wewn. kojarzona dla danej grupy ma być zgodna z numerem dokumentu obcego </param>
        ///<param name="przedrostekNrDowodu">Przedrostek - stała cześć numeru przyznawanego dowodu dla danej grupy. Daje się mechanizm, który to pole może być automatycznie wypełniane np. 'NUM' + @bieżący numer wewn. Jeśli jest to zmienna to przedrostek jest oceniany w chwili przyznawania nr.  </param>
        ///<param name="nrDokumentuOdZnaku">Nr znaku, od którego ma być brana cześć kojarzonego nr przyznawanego dowodu wew., jesli to właśnie to pole wypelnia funkcję przyznawania nr dowodu </param>
        ///<param name="nrDokumentuDoZnaku">Nr znaku, do (włącznie) którego ma być brana cześć kojarzonego nr przyznawanego dowodu wew., jesli to właśnie to pole wypelnia funkcję przyznawania nr dowodu. Jesli krytyką nie obejmie się niniejszego to mechanizm formowania nr dowodu nie będzie tego sprawdzać </param>
        ///<param name="poziomDekretacji">Poziom szczegółowości formowania dekretów bilansowych ( informuje o liczbie dekretów formowanych z danego dokumentu obcego ): 'D' - jeden (grupujący), 'P' - pozycyjny, w którym poziomie grupujący jest tylko odwołaniem - bez ujęć w syntetyce </param>
        ///<param name="czyDekretacjaWgPozycji">Informacja, czy tworzyć dekretację zakładając sposób dekretacji wg pozycji (tj. wyszukuj pozycyjne konta z użyciem klasyfikacji) czy wg szablonu budowy dekretu bilansowego dla grupy w @XDekretGrupyBilans, a w tym wypadku podgrupy </param>
        ///<param name="indeksPozycjiOpis">Opis do bilansów z formowania pozycyjnego </param>
        ///<param name="indeksPozycjiSySlow">Symbol słownika, z którego mają być brane słowa kluczowe opisu z creatorów entries dla formowania pozycyjnego dekretu bilansowego( słowa w opisie en.: ( slowo ) ) </param>
        ///<param name="czyIndeksPozycjiKlasyfKwoty">Inf. czy z wyboru zapisu @indeksPozycji korzystać także dla penetracji % klasył. dla kwoty (z zastrz. dla DK,INW,DT,DM) </param>
        ///<param name="sySlowKth">Symbol ze słownika słów do opisu nadawany klasyfikacji </param>
        ///<param name="infoGrupaNumeracjiKth">Opcje numeracji kolejnego nr w klasyfikacji </param>
        ///<param name="formatNrDowodu">Format pej rekomendacji dla Prestiżu odkąd w danej pozycji 'DetailRefs' i jaki ma posiadać nr Słowa kluczowe w ciągu tekstu ograniczone '#' np. #NRWEWDOW# + '/ZWYKŁY' </param>
        ///<param name="algDowodDtSporzadzenia">Algorytm wyboru daty dowodu, jeśli wypelniać tym polem - nie podawane przez nadawce  dowodu ( nadawca ma z reguły własne conditions ) - 'D' - data sporządzenia, 'P' - podana data dokumentu (jeśli podana)</param>
        ///<param name="algDowodDtOperacji">Algorytm wyboru daty dowodu, jeśli wypelniać tym polem - nie podawane przez nadawce dowodu ( nadawca ma z reguły własne conditions ) - 'D' - data sporządzenia, 'P' - podana data dokumentu (jeśli podana) </param>
        ///<param name="oper">Operator </param>
        ///<param name="dataCzas">Data i czas wprowadzenia aktualnych wartości </param>
        public XIDokObceGrupy(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia, String nazwaGrupyDokumentow, String syDokumentuFK, String rdRejestruFK, String syRejestru, bool? czyDoJednegoDowodu, bool? czyNrDowoduWgNrDokum, String przedrostekNrDowodu, int? nrDokumentuOdZnaku, int? nrDokumentuDoZnaku, char? poziomDekretacji, bool? czyDekretacjaWgPozycji, String indeksPozycjiOpis, String indeksPozycjiSySlow, bool? czyIndeksPozycjiKlasyfKwoty, String sySlowKth, int? infoGrupaNumeracjiKth, String formatNrDowodu, char? algDowodDtSporzadzenia, char? algDowodDtOperacji, String oper, DateTime? dataCzas)
        {
            // The parameter odDnia is stored in ValidFrom, and the three czy... flags go to their
            // English-named fields.
            this.okresO = okresO;
            this.grupaDokRodzSystemu = grupaDokRodzSystemu;
            this.podgrupaNrSystemu = podgrupaNrSystemu;
            this.ValidFrom = odDnia;
            this.nazwaGrupyDokumentow = nazwaGrupyDokumentow;
            this.syDokumentuFK = syDokumentuFK;
            this.rdRejestruFK = rdRejestruFK;
            this.syRejestru = syRejestru;
            this.czyDoJednegoDowodu = czyDoJednegoDowodu;
            this.IsVoucherNumberFromDocument = czyNrDowoduWgNrDokum;
            this.przedrostekNrDowodu = przedrostekNrDowodu;
            this.nrDokumentuOdZnaku = nrDokumentuOdZnaku;
            this.nrDokumentuDoZnaku = nrDokumentuDoZnaku;
            this.poziomDekretacji = poziomDekretacji;
            this.IsPostingByItem = czyDekretacjaWgPozycji;
            this.indeksPozycjiOpis = indeksPozycjiOpis;
            this.indeksPozycjiSySlow = indeksPozycjiSySlow;
            this.IsItemIndexClassifyAmount = czyIndeksPozycjiKlasyfKwoty;
            this.sySlowKth = sySlowKth;
            this.infoGrupaNumeracjiKth = infoGrupaNumeracjiKth;
            this.formatNrDowodu = formatNrDowodu;
            this.algDowodDtSporzadzenia = algDowodDtSporzadzenia;
            this.algDowodDtOperacji = algDowodDtOperacji;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>
        /// Tworzy nowy pusty obiekt
        /// </summary>
        public XIDokObceGrupy()
        {
        }

        #endregion

        #region Metody

        /// <summary>
        /// Pobiera wszystkie wiersze tabeli XIDokObceGrupy
        /// </summary> 
        public static DataSet GetAll(DataSet ds)
        {
            // The column list is lower case, while the key lookup below uses "OkresO" and similar
            // names. This works because a DataColumnCollection name lookup ignores case when there
            // is no exact match.
            baza.PolDajDS_DA("select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nazwaGrupyDokumentow, syDokumentuFK, rdRejestruFK, syRejestru, czyDoJednegoDowodu, czyNrDowoduWgNrDokum, przedrostekNrDowodu, nrDokumentuOdZnaku, nrDokumentuDoZnaku, poziomDekretacji, czyDekretacjaWgPozycji, indeksPozycjiOpis, indeksPozycjiSySlow, czyIndeksPozycjiKlasyfKwoty, sySlowKth, infoGrupaNumeracjiKth, formatNrDowodu, algDowodDtSporzadzenia, algDowodDtOperacji, oper, dataCzas from XIDokObceGrupy", "XIDokObceGrupy", ds);
            // Setting PrimaryKey fails if the loaded rows hold a null or a duplicate in these four
            // columns. Once set, it lets callers use Rows.Find with the full key.
            ds.Tables["XIDokObceGrupy"].PrimaryKey = new DataColumn[] {  ds.Tables["XIDokObceGrupy"].Columns["OkresO"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["GrupaDokRodzSystemu"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["PodgrupaNrSystemu"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["OdDnia"]};
            return ds;
        }

        ///<summary>
        /// Pobiera obiekt z bazy danych
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        ///<param name="podgrupaNrSystemu">Podgrupa strukturalna dokumetnu w grupie, wg nr systemu operacyjnego </param>
        ///<param name="odDnia">Data od której obowiązuje zatwierdzona struktura dokumentu </param>
        public static XIDokObceGrupy GetRecord(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia)
        {
            // Each parameter is given as three items: the value, its DbType and a size. A null key
            // value becomes DBNull, and with the usual ANSI null comparison "= NULL" matches
            // nothing, so any null key returns no row.
            DataTable dt = baza.PolDajDT_DA("select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nazwaGrupyDokumentow, syDokumentuFK, rdRejestruFK, syRejestru, czyDoJednegoDowodu, czyNrDowoduWgNrDokum, przedrostekNrDowodu, nrDokumentuOdZnaku, nrDokumentuDoZnaku, poziomDekretacji, czyDekretacjaWgPozycji, indeksPozycjiOpis, indeksPozycjiSySlow, czyIndeksPozycjiKlasyfKwoty, sySlowKth, infoGrupaNumeracjiKth, formatNrDowodu, algDowodDtSporzadzenia, algDowodDtOperacji, oper, dataCzas from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3", new Object[] { okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
																																																																										grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
																																																																										podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
																																																																										odDnia == null ? (Object)DBNull.Value : odDnia, System.Data.DbType.DateTime, odDnia == null ? 1 : 4 });
            XIDokObceGrupy x = null;
            // The WHERE clause covers the whole key, so at most one row is expected. If there is
            // none, the result is null.
            if (dt.Rows.Count > 0)
                x = DataRow2XIDokObceGrupy(dt.Rows[0]);
            return x;
        }
        
        ///<summary>
        /// Sprawdza czy istnieje taki obiekt
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        ///<param name="podgrupaNrSystemu">Podgrupa strukturalna dokumetnu w grupie, wg nr systemu operacyjnego </param>
        ///<param name="odDnia">Data od której obowiązuje zatwierdzona struktura dokumentu </param>
        public static bool CzyIstnieje(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu, DateTime? odDnia)
        {
            int ile = 0;
            // As in GetRecord, a null key part becomes DBNull and cannot match, so the answer is
            // false.
            ile = (int)baza.PolDajInt("select count(*) from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia=@3", new Object[] { okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
																																																									 grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
																																																									 podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
																																																									 odDnia == null ? (Object)DBNull.Value : odDnia, System.Data.DbType.DateTime, odDnia == null ? 1 : 4 });
            return ile > 0;
        }

        /// <summary>
        /// Dopisuje obiekt do bazy danych
        /// </summary>
        public bool Dopisz()
        {
            // The list passes 24 triples for @0..@23. DataCzas is not a parameter but GetDate() on
            // the server, and Oper comes from upr.Login, not from the oper field.
            baza.PolBezW("insert into XIDokObceGrupy(OkresO, GrupaDokRodzSystemu, PodgrupaNrSystemu, OdDnia, NazwaGrupyDokumentow, SyDokumentuFK, RdRejestruFK, SyRejestru, CzyDoJednegoDowodu, CzyNrDowoduWgNrDokum, PrzedrostekNrDowodu, NrDokumentuOdZnaku, NrDokumentuDoZnaku, PoziomDekretacji, CzyDekretacjaWgPozycji, IndeksPozycjiOpis, IndeksPozycjiSySlow, CzyIndeksPozycjiKlasyfKwoty, SySlowKth, InfoGrupaNumeracjiKth, FormatNrDowodu, AlgDowodDtSporzadzenia, AlgDowodDtOperacji, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, GetDate())",
            okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
            grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
            podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
            ValidFrom == null ? (Object)DBNull.Value : ValidFrom, System.Data.DbType.DateTime, ValidFrom == null ? 1 : 4, 
            nazwaGrupyDokumentow != null ? (Object)nazwaGrupyDokumentow : (Object)DBNull.Value, System.Data.DbType.AnsiString, nazwaGrupyDokumentow == null ? 1 : nazwaGrupyDokumentow.Length, 
            syDokumentuFK != null ? (Object)syDokumentuFK : (Object)DBNull.Value, System.Data.DbType.AnsiString, syDokumentuFK == null ? 1 : syDokumentuFK.Length, 
            rdRejestruFK != null ? (Object)rdRejestruFK : (Object)DBNull.Value, System.Data.DbType.AnsiString, rdRejestruFK == null ? 1 : rdRejestruFK.Length, 
            syRejestru != null ? (Object)syRejestru : (Object)DBNull.Value, System.Data.DbType.AnsiString, syRejestru == null ? 1 : syRejestru.Length, 
            czyDoJednegoDowodu == null ? (Object)DBNull.Value : czyDoJednegoDowodu, System.Data.DbType.Boolean, czyDoJednegoDowodu == null ? 1 : 1, 
            IsVoucherNumberFromDocument == null ? (Object)DBNull.Value : IsVoucherNumberFromDocument, System.Data.DbType.Boolean, IsVoucherNumberFromDocument == null ? 1 : 1, 
            przedrostekNrDowodu != null ? (Object)przedrostekNrDowodu : (Object)DBNull.Value, System.Data.DbType.AnsiString, przedrostekNrDowodu == null ? 1 : przedrostekNrDowodu.Length, 
            nrDokumentuOdZnaku == null ? (Object)DBNull.Value : nrDokumentuOdZnaku, System.Data.DbType.Int16, nrDokumentuOdZnaku == null ? 1 : 2, 
            nrDokumentuDoZnaku == null ? (Object)DBNull.Value : nrDokumentuDoZnaku, System.Data.DbType.Int16, nrDokumentuDoZnaku == null ? 1 : 2, 
            poziomDekretacji == null ? (Object)DBNull.Value : poziomDekretacji, System.Data.DbType.StringFixedLength, poziomDekretacji == null ? 1 : 1, 
            IsPostingByItem == null ? (Object)DBNull.Value : IsPostingByItem, System.Data.DbType.Boolean, IsPostingByItem == null ? 1 : 1, 
            indeksPozycjiOpis != null ? (Object)indeksPozycjiOpis : (Object)DBNull.Value, System.Data.DbType.AnsiString, indeksPozycjiOpis == null ? 1 : indeksPozycjiOpis.Length, 
            indeksPozycjiSySlow != null ? (Object)indeksPozycjiSySlow : (Object)DBNull.Value, System.Data.DbType.AnsiString, indeksPozycjiSySlow == null ? 1 : indeksPozycjiSySlow.Length, 
            IsItemIndexClassifyAmount == null ? (Object)DBNull.Value : IsItemIndexClassifyAmount, System.Data.DbType.Boolean, IsItemIndexClassifyAmount == null ? 1 : 1, 
            sySlowKth != null ? (Object)sySlowKth : (Object)DBNull.Value, System.Data.DbType.AnsiString, sySlowKth == null ? 1 : sySlowKth.Length, 
            infoGrupaNumeracjiKth == null ? (Object)DBNull.Value : infoGrupaNumeracjiKth, System.Data.DbType.Int16, infoGrupaNumeracjiKth == null ? 1 : 2, 
            formatNrDowodu != null ? (Object)formatNrDowodu : (Object)DBNull.Value, System.Data.DbType.AnsiString, formatNrDowodu == null ? 1 : formatNrDowodu.Length, 
            algDowodDtSporzadzenia == null ? (Object)DBNull.Value : algDowodDtSporzadzenia, System.Data.DbType.StringFixedLength, algDowodDtSporzadzenia == null ? 1 : 1, 
            algDowodDtOperacji == null ? (Object)DBNull.Value : algDowodDtOperacji, System.Data.DbType.StringFixedLength, algDowodDtOperacji == null ? 1 : 1, 
            upr.Login, System.Data.DbType.AnsiString, upr.Login.Length
);
            // Always returns true. A database error shows up only as an exception thrown by
            // PolBezW.
            return true;
        }

        /// <summary>
        /// Modyfikuje obiekt w bazie danych
        /// </summary>
        public bool Update()
        {
            // The SET list includes the key columns with the same values as the WHERE clause. This
            // call therefore cannot move a row to a new key; changing a key means deleting and
            // inserting.
            baza.PolBezW("update XIDokObceGrupy set OkresO=@0, GrupaDokRodzSystemu=@1, PodgrupaNrSystemu=@2, OdDnia=@3, NazwaGrupyDokumentow=@4, SyDokumentuFK=@5, RdRejestruFK=@6, SyRejestru=@7, CzyDoJednegoDowodu=@8, CzyNrDowoduWgNrDokum=@9, PrzedrostekNrDowodu=@10, NrDokumentuOdZnaku=@11, NrDokumentuDoZnaku=@12, PoziomDekretacji=@13, CzyDekretacjaWgPozycji=@14, IndeksPozycjiOpis=@15, IndeksPozycjiSySlow=@16, CzyIndeksPozycjiKlasyfKwoty=@17, SySlowKth=@18, InfoGrupaNumeracjiKth=@19, FormatNrDowodu=@20, AlgDowodDtSporzadzenia=@21, AlgDowodDtOperacji=@22, Oper=@23, DataCzas=GetDate() where OkresO=@24 and GrupaDokRodzSystemu=@25 and PodgrupaNrSystemu=@26 and OdDnia=@27",
            okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
            grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
            podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
            ValidFrom == null ? (Object)DBNull.Value : ValidFrom, System.Data.DbType.DateTime, ValidFrom == null ? 1 : 4, 
            nazwaGrupyDokumentow != null ? (Object)nazwaGrupyDokumentow : (Object)DBNull.Value, System.Data.DbType.AnsiString, nazwaGrupyDokumentow == null ? 1 : nazwaGrupyDokumentow.Length, 
            syDokumentuFK != null ? (Object)syDokumentuFK : (Object)DBNull.Value, System.Data.DbType.AnsiString, syDokumentuFK == null ? 1 : syDokumentuFK.Length, 
            rdRejestruFK != null ? (Object)rdRejestruFK : (Object)DBNull.Value, System.Data.DbType.AnsiString, rdRejestruFK == null ? 1 : rdRejestruFK.Length, 
            syRejestru != null ? (Object)syRejestru : (Object)DBNull.Value, System.Data.DbType.AnsiString, syRejestru == null ? 1 : syRejestru.Length, 
            czyDoJednegoDowodu == null ? (Object)DBNull.Value : czyDoJednegoDowodu, System.Data.DbType.Boolean, czyDoJednegoDowodu == null ? 1 : 1, 
            IsVoucherNumberFromDocument == null ? (Object)DBNull.Value : IsVoucherNumberFromDocument, System.Data.DbType.Boolean, IsVoucherNumberFromDocument == null ? 1 : 1, 
            przedrostekNrDowodu != null ? (Object)przedrostekNrDowodu : (Object)DBNull.Value, System.Data.DbType.AnsiString, przedrostekNrDowodu == null ? 1 : przedrostekNrDowodu.Length, 
            nrDokumentuOdZnaku == null ? (Object)DBNull.Value : nrDokumentuOdZnaku, System.Data.DbType.Int16, nrDokumentuOdZnaku == null ? 1 : 2, 
            nrDokumentuDoZnaku == null ? (Object)DBNull.Value : nrDokumentuDoZnaku, System.Data.DbType.Int16, nrDokumentuDoZnaku == null ? 1 : 2, 
            poziomDekretacji == null ? (Object)DBNull.Value : poziomDekretacji, System.Data.DbType.StringFixedLength, poziomDekretacji == null ? 1 : 1, 
            IsPostingByItem == null ? (Object)DBNull.Value : IsPostingByItem, System.Data.DbType.Boolean, IsPostingByItem == null ? 1 : 1, 
            indeksPozycjiOpis != null ? (Object)indeksPozycjiOpis : (Object)DBNull.Value, System.Data.DbType.AnsiString, indeksPozycjiOpis == null ? 1 : indeksPozycjiOpis.Length, 
            indeksPozycjiSySlow != null ? (Object)indeksPozycjiSySlow : (Object)DBNull.Value, System.Data.DbType.AnsiString, indeksPozycjiSySlow == null ? 1 : indeksPozycjiSySlow.Length, 
            IsItemIndexClassifyAmount == null ? (Object)DBNull.Value : IsItemIndexClassifyAmount, System.Data.DbType.Boolean, IsItemIndexClassifyAmount == null ? 1 : 1, 
            sySlowKth != null ? (Object)sySlowKth : (Object)DBNull.Value, System.Data.DbType.AnsiString, sySlowKth == null ? 1 : sySlowKth.Length, 
            infoGrupaNumeracjiKth == null ? (Object)DBNull.Value : infoGrupaNumeracjiKth, System.Data.DbType.Int16, infoGrupaNumeracjiKth == null ? 1 : 2, 
            formatNrDowodu != null ? (Object)formatNrDowodu : (Object)DBNull.Value, System.Data.DbType.AnsiString, formatNrDowodu == null ? 1 : formatNrDowodu.Length, 
            algDowodDtSporzadzenia == null ? (Object)DBNull.Value : algDowodDtSporzadzenia, System.Data.DbType.StringFixedLength, algDowodDtSporzadzenia == null ? 1 : 1, 
            algDowodDtOperacji == null ? (Object)DBNull.Value : algDowodDtOperacji, System.Data.DbType.StringFixedLength, algDowodDtOperacji == null ? 1 : 1, 
            upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, 
            okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
            grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
            podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
            ValidFrom == null ? (Object)DBNull.Value : ValidFrom, System.Data.DbType.DateTime, ValidFrom == null ? 1 : 4
);
            // Returns true even when no row matched the WHERE clause.
            return true;
        }

        /// <summary>
        /// Usuwa obiekt z bazy danych
        /// </summary>
        public bool Usun()
        {
            // The connection and transaction are opened here so that the Update and the delete run
            // on one connection, in one transaction when this call begins it.
            baza.OtworzPolaczenie();
            // False means a transaction was already open. In that case this method neither commits
            // nor closes, and the outer owner decides the result.
            bool poczatekTransakcji = baza.OtworzTransakcje();
            // Setting these fields has no effect on the stored Oper and DataCzas, because Update
            // writes upr.Login and GetDate() anyway.
            oper = upr.Login;
            dataCzas = DateTime.Now;
            try
            {
                // The row is first stamped with the deleting login and the server time, then
                // deleted. Both steps share the transaction, so a failed delete also rolls back
                // the stamp.
                Update();
                baza.PolBezW("delete from XIDokObceGrupy where OkresO=@0 and GrupaDokRodzSystemu=@1 and PodgrupaNrSystemu=@2 and OdDnia=@3 ", okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
																																																	 grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
																																																	 podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1, 
																																																	 ValidFrom == null ? (Object)DBNull.Value : ValidFrom, System.Data.DbType.DateTime, ValidFrom == null ? 1 : 4);
                // Commit and close only when this call opened the transaction.
                if (poczatekTransakcji)
                {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                }
            }
            catch (Exception ex)
            {
                // Roll back only a transaction this call opened. Otherwise the outer owner sees
                // the rethrown exception and handles it.
                if (poczatekTransakcji)
                {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                }
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Tworzy obiekt z wiersza tabeli z bazy danych
        /// </summary>
        public static XIDokObceGrupy DataRow2XIDokObceGrupy(DataRow dr)
        {
            // Every column is read in its own try, so a missing column or a failed parse leaves
            // only that field at its initial value. The rest of the row is still loaded.
            try
            {
                XIDokObceGrupy x = new XIDokObceGrupy();
                try
                {
                    // The value goes through ToString and back, so any numeric column type is
                    // accepted. A value outside the int range is caught, and the field keeps 0.
                    x.okresO = dr.IsNull("OkresO") ? (int?)null : int.Parse(dr["OkresO"].ToString());
                }
                catch { }
                try
                {
                    // Only the first character is kept. An empty string throws inside the try, and
                    // the field keeps '\0'.
                    x.grupaDokRodzSystemu = dr.IsNull("GrupaDokRodzSystemu") ? (char?)null : dr["GrupaDokRodzSystemu"].ToString()[0];
                }
                catch { }
                try
                {
                    x.podgrupaNrSystemu = dr.IsNull("PodgrupaNrSystemu") ? (char?)null : dr["PodgrupaNrSystemu"].ToString()[0];
                }
                catch { }
                try
                {
                    // The date goes through ToString and DateTime.Parse under the current culture.
                    // A date text the culture cannot parse leaves DateTime.MinValue.
                    x.ValidFrom = dr.IsNull("OdDnia") ? (DateTime?)null : DateTime.Parse(dr["OdDnia"].ToString());
                }
                catch { }
                try
                {
                    x.nazwaGrupyDokumentow = dr.IsNull("NazwaGrupyDokumentow") ? null : dr["NazwaGrupyDokumentow"].ToString();
                }
                catch { }
                try
                {
                    x.syDokumentuFK = dr.IsNull("SyDokumentuFK") ? null : dr["SyDokumentuFK"].ToString();
                }
                catch { }
                try
                {
                    x.rdRejestruFK = dr.IsNull("RdRejestruFK") ? null : dr["RdRejestruFK"].ToString();
                }
                catch { }
                try
                {
                    x.syRejestru = dr.IsNull("SyRejestru") ? null : dr["SyRejestru"].ToString();
                }
                catch { }
                try
                {
                    // bool.Parse accepts only "True" or "False" in any case. A bit column read as
                    // a bool gives that form, while a number such as "1" would fail and leave
                    // false.
                    x.czyDoJednegoDowodu = dr.IsNull("CzyDoJednegoDowodu") ? (bool?)null : bool.Parse(dr["CzyDoJednegoDowodu"].ToString());
                }
                catch { }
                try
                {
                    // Rows from DajWszystkoOkresO also carry the CzyDoJednegoDowodu column.
                    x.IsVoucherNumberFromDocument = dr.IsNull("CzyNrDowoduWgNrDokum") ? (bool?)null : bool.Parse(dr["CzyNrDowoduWgNrDokum"].ToString());
                }
                catch { }
                try
                {
                    x.przedrostekNrDowodu = dr.IsNull("PrzedrostekNrDowodu") ? null : dr["PrzedrostekNrDowodu"].ToString();
                }
                catch { }
                try
                {
                    x.nrDokumentuOdZnaku = dr.IsNull("NrDokumentuOdZnaku") ? (int?)null : int.Parse(dr["NrDokumentuOdZnaku"].ToString());
                }
                catch { }
                try
                {
                    x.nrDokumentuDoZnaku = dr.IsNull("NrDokumentuDoZnaku") ? (int?)null : int.Parse(dr["NrDokumentuDoZnaku"].ToString());
                }
                catch { }
                try
                {
                    x.poziomDekretacji = dr.IsNull("PoziomDekretacji") ? (char?)null : dr["PoziomDekretacji"].ToString()[0];
                }
                catch { }
                try
                {
                    x.IsPostingByItem = dr.IsNull("CzyDekretacjaWgPozycji") ? (bool?)null : bool.Parse(dr["CzyDekretacjaWgPozycji"].ToString());
                }
                catch { }
                try
                {
                    x.indeksPozycjiOpis = dr.IsNull("IndeksPozycjiOpis") ? null : dr["IndeksPozycjiOpis"].ToString();
                }
                catch { }
                try
                {
                    x.indeksPozycjiSySlow = dr.IsNull("IndeksPozycjiSySlow") ? null : dr["IndeksPozycjiSySlow"].ToString();
                }
                catch { }
                try
                {
                    x.IsItemIndexClassifyAmount = dr.IsNull("CzyIndeksPozycjiKlasyfKwoty") ? (bool?)null : bool.Parse(dr["CzyIndeksPozycjiKlasyfKwoty"].ToString());
                }
                catch { }
                try
                {
                    x.sySlowKth = dr.IsNull("SySlowKth") ? null : dr["SySlowKth"].ToString();
                }
                catch { }
                try
                {
                    x.infoGrupaNumeracjiKth = dr.IsNull("InfoGrupaNumeracjiKth") ? (int?)null : int.Parse(dr["InfoGrupaNumeracjiKth"].ToString());
                }
                catch { }
                try
                {
                    x.formatNrDowodu = dr.IsNull("FormatNrDowodu") ? null : dr["FormatNrDowodu"].ToString();
                }
                catch { }
                try
                {
                    x.algDowodDtSporzadzenia = dr.IsNull("AlgDowodDtSporzadzenia") ? (char?)null : dr["AlgDowodDtSporzadzenia"].ToString()[0];
                }
                catch { }
                try
                {
                    x.algDowodDtOperacji = dr.IsNull("AlgDowodDtOperacji") ? (char?)null : dr["AlgDowodDtOperacji"].ToString()[0];
                }
                catch { }
                try
                {
                    x.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString();
                }
                catch { }
                try
                {
                    x.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString());
                }
                catch { }
                // The outer catch can only see a failure in the constructor. Field errors are
                // already caught inside.
                return x;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Zwraca pozycję obiektu x w danej tabeli
        /// </summary>
        /// <param name="x">Obiekt poszukiwany</param>
        /// <param name="dt">Tablica z bazy danych</param>
        public static int FindPositionInTable(XIDokObceGrupy x, DataTable dt)
        {
            // A null object gives -1, the same as "not found".
            if (x != null)
            {
                int i = 0;
                // The key is compared as text. DBNull and a null nullable both give "", so null
                // keys match each other. OdDnia is compared through DateTime.ToString in the
                // current culture, which drops fractions of a second, so two times differing only
                // below a second compare equal. The search is linear, and the first match wins.
                while (i < dt.Rows.Count && !(dt.Rows[i]["OkresO"].ToString() == x.okresO.ToString() && dt.Rows[i]["GrupaDokRodzSystemu"].ToString() == x.grupaDokRodzSystemu.ToString() && dt.Rows[i]["PodgrupaNrSystemu"].ToString() == x.podgrupaNrSystemu.ToString() && dt.Rows[i]["OdDnia"].ToString() == x.ValidFrom.ToString()))
                    i++;
                // Returns the zero-based row index, or -1 when no row matched.
                return i == dt.Rows.Count ? -1 : i;
            }
            else
                return -1;
        }

        /// <summary>
        /// Zwraca obiekt w danej tabeli na podstawie odpowiedniej kolumny
        /// </summary>
        /// <param name="nazwaKolumny">Nazwa kolumny wg ktorej maja zostac wyszukane dane</param>
        /// <param name="wartKolumny">Wartosc komorki</param>
        /// <param name="dt">Tablica z bazy danych</param>
        public static XIDokObceGrupy FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt)
        {
            // A wrong column name throws, the catch below takes it, and the result is null, just
            // as when no row matches.
            try
            {
                int i = 0;
                // Text comparison is exact and case-sensitive, and a DBNull cell equals "". The
                // first matching row is returned.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                    i++;
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2XIDokObceGrupy(dt.Rows[i]);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Loads all versions for one period and keys the table the same way as GetAll. This select
        /// lists the same columns as GetAll.
        /// </summary>
        public static DataSet DajWszystkoOkresO(DataSet ds, int okresO)
        {
            // The parameter is declared as Int32 with size 4 here, while the other queries declare
            // OkresO as Int16 with size 2.
            baza.PolDajDS_DA("select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nazwaGrupyDokumentow, syDokumentuFK, rdRejestruFK, syRejestru, czyDoJednegoDowodu, czyNrDowoduWgNrDokum, przedrostekNrDowodu, nrDokumentuOdZnaku, nrDokumentuDoZnaku, poziomDekretacji, czyDekretacjaWgPozycji, indeksPozycjiOpis, indeksPozycjiSySlow, czyIndeksPozycjiKlasyfKwoty, sySlowKth, infoGrupaNumeracjiKth, formatNrDowodu, algDowodDtSporzadzenia, algDowodDtOperacji, oper, dataCzas from XIDokObceGrupy where OkresO=@0",
                "XIDokObceGrupy", ds, 
                okresO, DbType.Int32, 4
                );
            ds.Tables["XIDokObceGrupy"].PrimaryKey = new DataColumn[] {  ds.Tables["XIDokObceGrupy"].Columns["OkresO"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["GrupaDokRodzSystemu"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["PodgrupaNrSystemu"], 
                                                                         ds.Tables["XIDokObceGrupy"].Columns["OdDnia"]};
            return ds;
        }

        /// <summary>
        /// Defaults for a new group. Both date algorithms are 'D', and the four key fields keep
        /// their initial values of 0, '\0', '\0' and DateTime.MinValue, so the caller must set them
        /// before Dopisz.
        /// </summary>
        public static XIDokObceGrupy DajDomyslne()
        {
            XIDokObceGrupy obceGrupy = new XIDokObceGrupy();
            obceGrupy.nazwaGrupyDokumentow = "";
            obceGrupy.syDokumentuFK = "";
            obceGrupy.rdRejestruFK = "";
            obceGrupy.syRejestru = "";
            obceGrupy.IsVoucherNumberFromDocument = false;
            obceGrupy.czyDoJednegoDowodu = false;
            obceGrupy.przedrostekNrDowodu = "";
            obceGrupy.nrDokumentuOdZnaku = 0;
            obceGrupy.nrDokumentuDoZnaku = 0;
            obceGrupy.IsPostingByItem = false;
            obceGrupy.indeksPozycjiOpis = "";
            obceGrupy.indeksPozycjiSySlow = null;
            obceGrupy.IsItemIndexClassifyAmount = false;
            obceGrupy.sySlowKth = null;
            obceGrupy.algDowodDtOperacji = 'D';
            obceGrupy.algDowodDtSporzadzenia = 'D';
            // Requires upr to be set, or this throws. Dopisz still writes the login and the time
            // itself.
            obceGrupy.oper = upr.Login;
            obceGrupy.dataCzas = DateTime.Now;
            return obceGrupy;
        }

        /// <summary>
        /// Returns, for each group and subgroup of the period, only the version in force on dataDo.
        /// That is the row with the largest OdDnia not later than dataDo. For example, with
        /// versions from day 1, day 10 and day 20 and dataDo on day 15, only the day 10 row is
        /// returned. A pair whose first version starts after dataDo has no row.
        /// </summary>
        public static DataSet DajWszystkoDistinctNajnowszeMNiejszeOd(int okresO, DateTime dataDo, DataSet ds)
        {
            string tabl = "XIDokObceGrupy";
            // The outer alias d is joined with no condition, so each m row repeats once per table
            // row. DISTINCT folds these repeats back to one. The inner subquery's own d is the one
            // that picks the maximum date.
            baza.PolDajDS_DA("select distinct m.okresO, m.grupaDokRodzSystemu, m.podgrupaNrSystemu, m.OdDnia, m.nazwaGrupyDokumentow, m.syDokumentuFK, m.rdRejestruFK, m.syRejestru, m.czyDoJednegoDowodu, m.czyNrDowoduWgNrDokum, m.przedrostekNrDowodu, m.nrDokumentuOdZnaku, m.nrDokumentuDoZnaku, m.poziomDekretacji, m.czyDekretacjaWgPozycji, m.indeksPozycjiOpis, m.indeksPozycjiSySlow, m.czyIndeksPozycjiKlasyfKwoty, m.sySlowKth, m.infoGrupaNumeracjiKth, m.formatNrDowodu, m.algDowodDtSporzadzenia, m.algDowodDtOperacji, m.oper, m.dataCzas from XIDokObceGrupy m, XIDokObceGrupy d where m.OdDnia<=@0 and m.OkresO=@1 and m.OdDnia=(select MAX(d.OdDnia) from XIDokObceGrupy d where d.OkresO=m.OkresO and d.GrupaDokRodzSystemu=m.GrupaDokRodzSystemu and d.PodgrupaNrSystemu=m.PodgrupaNrSystemu and d.OdDnia<=@2)",
                tabl, ds,
                dataDo, DbType.DateTime, 4,
                okresO, DbType.Int16, 2,
                dataDo, DbType.DateTime, 4
                );
            ds.Tables[tabl].PrimaryKey = new DataColumn[] {  ds.Tables[tabl].Columns["OkresO"], 
                                                                         ds.Tables[tabl].Columns["GrupaDokRodzSystemu"], 
                                                                         ds.Tables[tabl].Columns["PodgrupaNrSystemu"], 
                                                                         ds.Tables[tabl].Columns["OdDnia"]};
            return ds;
        }

        /// <summary>
        /// Finds the version in force on dataZmiany: the same date counts, because the test is
        /// OdDnia &lt;= date. Returns null when every version starts later. Unlike the nullable
        /// methods, the key parts here cannot be null.
        /// </summary>
        public static XIDokObceGrupy GetLatestBeforeDate(int okresO, char grupa, char podgrupa, DateTime dataZmiany)
        {
            DataTable dt = baza.PolDajDT_DA("select TOP(1) okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nazwaGrupyDokumentow, syDokumentuFK, rdRejestruFK, syRejestru, czyDoJednegoDowodu, czyNrDowoduWgNrDokum, przedrostekNrDowodu, nrDokumentuOdZnaku, nrDokumentuDoZnaku, poziomDekretacji, czyDekretacjaWgPozycji, indeksPozycjiOpis, indeksPozycjiSySlow, czyIndeksPozycjiKlasyfKwoty, sySlowKth, infoGrupaNumeracjiKth, formatNrDowodu, algDowodDtSporzadzenia, algDowodDtOperacji, oper, dataCzas from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 AND OdDnia<=@3 order by OdDnia DESC", 
                okresO, DbType.Int16, 2, 
                grupa, DbType.StringFixedLength, 1,
                podgrupa, DbType.StringFixedLength, 1,
                dataZmiany, DbType.DateTime, 4
                );
            XIDokObceGrupy x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2XIDokObceGrupy(dt.Rows[0]);
            return x;
        }

        ///<summary>
        /// Sprawdza czy istnieje taki obiekt
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        ///<param name="podgrupaNrSystemu">Podgrupa strukturalna dokumetnu w grupie, wg nr systemu operacyjnego </param>
        public static bool CzyIstniejeGrupaPodgrupa(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu)
        {
            int ile = 0;
            // Counts every version of the pair regardless of date. A null argument becomes DBNull
            // and gives false.
            ile = (int)baza.PolDajInt("select count(*) from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 ", 
                okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
                grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1, 
                podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1
                );
            return ile > 0;
        }

        ///<summary>
        /// Sprawdza czy istnieje taki obiekt
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        public static bool CzyIstniejeGrupa(int? okresO, char? grupaDokRodzSystemu)
        {
            int ile = 0;
            // True if any subgroup of the group has any version in the period.
            ile = (int)baza.PolDajInt("select count(*) from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 ", 
                okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
                grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1
                );
            return ile > 0;
        }

        ///<summary>
        /// Pobiera obiekt z bazy danych
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        ///<param name="podgrupaNrSystemu">Podgrupa strukturalna dokumetnu w grupie, wg nr systemu operacyjnego </param>
        public static XIDokObceGrupy DajObiektGrupaPodgrupa(int? okresO, char? grupaDokRodzSystemu, char? podgrupaNrSystemu)
        {
            // Returns the newest version by OdDnia, even one that starts in the future. It is not
            // the version in force today.
            DataTable dt = baza.PolDajDT_DA("select okresO, grupaDokRodzSystemu, podgrupaNrSystemu, odDnia, nazwaGrupyDokumentow, syDokumentuFK, rdRejestruFK, syRejestru, czyDoJednegoDowodu, czyNrDowoduWgNrDokum, przedrostekNrDowodu, nrDokumentuOdZnaku, nrDokumentuDoZnaku, poziomDekretacji, czyDekretacjaWgPozycji, indeksPozycjiOpis, indeksPozycjiSySlow, czyIndeksPozycjiKlasyfKwoty, sySlowKth, infoGrupaNumeracjiKth, formatNrDowodu, algDowodDtSporzadzenia, algDowodDtOperacji, oper, dataCzas from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 AND PodgrupaNrSystemu=@2 order by OdDnia DESC", 
                okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, 
                grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1,
                podgrupaNrSystemu == null ? (Object)DBNull.Value : podgrupaNrSystemu, System.Data.DbType.StringFixedLength, podgrupaNrSystemu == null ? 1 : 1
                );
            XIDokObceGrupy x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2XIDokObceGrupy(dt.Rows[0]);
            return x;
        }

        /// <summary>
        /// Pobiera obiekt z bazy danych
        ///</summary> 
        ///<param name="okresO">Okres obrachunkowy w którym występuje zatwierdzona struktura dokumentów obcych </param>
        ///<param name="grupaDokRodzSystemu">Grupa dokumentu wg rodzaju systemu źródłowego (systemu operacyjnego) </param>
        public static XIDokObceGrupy DajObiektGrupa(int? okresO, char? grupaDokRodzSystemu)
        {
            // Takes the newest version across all subgroups of the group. When several subgroups
            // share that date, which row comes first is not fixed by the ORDER BY.
            DataTable dt = baza.PolDajDT_DA("select * from XIDokObceGrupy where OkresO=@0 AND GrupaDokRodzSystemu=@1 order by OdDnia DESC",
                okresO == null ? (Object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2,
                grupaDokRodzSystemu == null ? (Object)DBNull.Value : grupaDokRodzSystemu, System.Data.DbType.StringFixedLength, grupaDokRodzSystemu == null ? 1 : 1
                );
            XIDokObceGrupy x = null;
            if (dt.Rows.Count > 0)
                x = DataRow2XIDokObceGrupy(dt.Rows[0]);
            return x;
        }
        #endregion

        #region IKlasaDziedzinowa

        /// <summary>
        /// Key format: parts split by '\n'. Part 0 is the period. Part 1 holds the group character
        /// followed by the subgroup character. An optional part 2 holds OdDnia as DateTime ticks.
        /// Three parts ask for that exact version, while any other count asks for the newest
        /// version of the pair. Any parse or index error returns null.
        /// </summary>
        public Infra.Standardy.IKlasaDziedzinowa I_PobierzObiekt(String klucz)
        {
            try
            {
                string[] tempKlucz = klucz.Split('\n');
                if (tempKlucz.Length == 3)
                {
                    // The ticks make a DateTime of unspecified kind, and the database must store
                    // the same value to the tick for the equality test to match.
                    return GetRecord(int.Parse(tempKlucz[0]), tempKlucz[1][0], tempKlucz[1][1], new DateTime(long.Parse(tempKlucz[2])));
                }
                else
                {
                    return DajObiektGrupaPodgrupa(int.Parse(tempKlucz[0]), tempKlucz[1][0], tempKlucz[1][1]);
                }
            }
            catch { }
            return null;
        }

        public bool I_SprawdzPoprawnosc(String klucz)
        {
            try
            {
                string[] tempKlucz = klucz.Split('\n');
                // Checks only the period, group and subgroup. A date part, if present, is ignored,
                // so a pair with any version counts as valid.
                bool istnieje = CzyIstniejeGrupaPodgrupa(int.Parse(tempKlucz[0]), tempKlucz[1][0], tempKlucz[1][1]);
                return istnieje;
            }
            catch { }
            return false;
        }

        public String I_PobierzOpis(String klucz)
        {
            try
            {
                string[] tempKlucz = klucz.Split('\n');
                if (tempKlucz.Length == 3)
                {
                    // When no row is found, reading nazwaGrupyDokumentow on null throws, and the
                    // catch turns that into "".
                    return GetRecord(int.Parse(tempKlucz[0]), tempKlucz[1][0], tempKlucz[1][1], new DateTime(long.Parse(tempKlucz[2]))).nazwaGrupyDokumentow;
                }
                else
                {
                    return DajObiektGrupaPodgrupa(int.Parse(tempKlucz[0]), tempKlucz[1][0], tempKlucz[1][1]).nazwaGrupyDokumentow;
                }
            }
            catch { }
            // An empty string stands for both "not found" and a malformed key.
            return "";
        }

        #endregion

        #region IKlasaForm

        public String I_DajKlucz()
        {
            // Always returns an empty string and does not depend on the object's fields.
            return "";
        }

        #endregion
    }
}
