/*
 * Maps one row of table XKPRozdKo to an object and reads and writes it through the static baza
 * connection. The key is twelve columns, from OkresO to SymbolZdarz, and FindByKey, CzyIstnieje,
 * Update and Usun all match on them. Every command gets a flat object array with one triple per
 * placeholder @n, in order: the value or DBNull, a DbType and a size. Reads turn rows into objects
 * through DataRow2XKPRozdKo. Dopisz, Update and Usun read upr.Login, so SetBaza and SetUprawnienia
 * must run before any database call, and Usun wraps Update and the delete in one transaction.
 */
using System;
using System.Data;
using Infra.Bazy;
using Infra.Standardy;
using Infra.Narzedzia;

namespace Infra.XInfra {
	public partial class XKPRozdKo : IKlasaDziedzinowa {
		/// <summary>
		/// First of the twelve key fields, okresO through symbolZdarz. Every key query and
		/// IndexOfRow compare all twelve, in this order.
		/// </summary>
		public System.Nullable<int> okresO = null;
		public System.Nullable<char> rejestrLP = null;
		public String nrDokumentu = null;
		/// <summary>
		/// Holds column RodzajKosztow, which is the constructor's rodzajKosztow parameter and the
		/// fourth key part.
		/// </summary>
		public String CostType = null;
		/// <summary>
		/// Holds column Rok. Like okresO, miesiac and listaPlac, it is sent as Int16 with size 2,
		/// so its value must fit in 16 bits.
		/// </summary>
		public System.Nullable<int> Year = null;
		public System.Nullable<int> miesiac = null;
		public System.Nullable<int> listaPlac = null;
		public System.Nullable<int> nrEwid = null;
		public String nrUmowy = null;
		public String kontoKosztow = null;
		public String grupaZdarz = null;
		public String symbolZdarz = null;
		/// <summary>
		/// Non-key columns begin here. Only Dopisz and Update write them; the key queries ignore
		/// them.
		/// </summary>
		public System.Nullable<char> rodzajDokumentow = null;
		public System.Nullable<char> nrSystemu = null;
		/// <summary>
		/// On write each decimal is wrapped in a DecimalParameter with precision 16 and scale 2.
		/// The same holds for wartoscLPWylac, wartoscDoPodzialu and wartoscKosztu.
		/// </summary>
		public System.Nullable<decimal> wartoscLPPodst = null;
		public System.Nullable<decimal> wartoscLPWylac = null;
		public System.Nullable<decimal> wartoscDoPodzialu = null;
		/// <summary>
		/// Sent with precision 15 and scale 10, so the ratio can carry ten decimal places.
		/// </summary>
		public System.Nullable<decimal> wspolczPodzialu = null;
		/// <summary>
		/// Sent with precision 13 and scale 3.
		/// </summary>
		public System.Nullable<decimal> procentOdpisu = null;
		public System.Nullable<decimal> wartoscKosztu = null;
		public String kluczInfo = null;
		public String info2 = null;
		public String info3 = null;
		public String info4 = null;
		public String info5 = null;
		/// <summary>
		/// Dopisz and Update never send this field. Column Oper always gets upr.Login. The field is
		/// filled only when a row is read back or by Usun.
		/// </summary>
		public String oper = null;
		/// <summary>
		/// Also never sent. The SQL sets column DataCzas with GetDate(), so the database clock
		/// decides the stored time.
		/// </summary>
		public System.Nullable<DateTime> dataCzas = null;
		
		
		/// <summary>
		/// Copies every argument into its field without checks. rodzajKosztow goes to CostType and
		/// rok goes to Year.
		/// </summary>
		public XKPRozdKo( System.Nullable<int> okresO, System.Nullable<char> rejestrLP, String nrDokumentu, String rodzajKosztow, System.Nullable<int> rok, System.Nullable<int> miesiac, System.Nullable<int> listaPlac, System.Nullable<int> nrEwid, String nrUmowy, String kontoKosztow, String grupaZdarz, String symbolZdarz, System.Nullable<char> rodzajDokumentow, System.Nullable<char> nrSystemu, System.Nullable<decimal> wartoscLPPodst, System.Nullable<decimal> wartoscLPWylac, System.Nullable<decimal> wartoscDoPodzialu, System.Nullable<decimal> wspolczPodzialu, System.Nullable<decimal> procentOdpisu, System.Nullable<decimal> wartoscKosztu, String kluczInfo, String info2, String info3, String info4, String info5, String oper, System.Nullable<DateTime> dataCzas ) {
			this.okresO = okresO;
			this.rejestrLP = rejestrLP;
			this.nrDokumentu = nrDokumentu;
			this.CostType = rodzajKosztow;
			this.Year = rok;
			this.miesiac = miesiac;
			this.listaPlac = listaPlac;
			this.nrEwid = nrEwid;
			this.nrUmowy = nrUmowy;
			this.kontoKosztow = kontoKosztow;
			this.grupaZdarz = grupaZdarz;
			this.symbolZdarz = symbolZdarz;
			this.rodzajDokumentow = rodzajDokumentow;
			this.nrSystemu = nrSystemu;
			this.wartoscLPPodst = wartoscLPPodst;
			this.wartoscLPWylac = wartoscLPWylac;
			this.wartoscDoPodzialu = wartoscDoPodzialu;
			this.wspolczPodzialu = wspolczPodzialu;
			this.procentOdpisu = procentOdpisu;
			this.wartoscKosztu = wartoscKosztu;
			this.kluczInfo = kluczInfo;
			this.info2 = info2;
			this.info3 = info3;
			this.info4 = info4;
			this.info5 = info5;
			this.oper = oper;
			this.dataCzas = dataCzas;
		}
		
		/// <summary>
		/// Leaves every field null. DataRow2XKPRozdKo starts from this and fills each column it can
		/// read.
		/// </summary>
		public XKPRozdKo() {
		}

		
		/// <summary>
		/// Fills table "XKPRozdKo" in the caller's ds with every row, through baza.PolDajDS_DA, and
		/// returns the same ds. Setting PrimaryKey to the twelve key columns makes the DataTable
		/// enforce them as unique and non-null. If the loaded rows break that, the assignment
		/// throws.
		/// </summary>
		public static DataSet GetAll( System.Data.DataSet ds ) {
			baza.PolDajDS_DA("select okresO, rejestrLP, nrDokumentu, rodzajKosztow, rok, miesiac, listaPlac, nrEwid, nrUmowy, kontoKosztow, grupaZdarz, symbolZdarz, rodzajDokumentow, nrSystemu, wartoscLPPodst, wartoscLPWylac, wartoscDoPodzialu, wspolczPodzialu, procentOdpisu, wartoscKosztu, kluczInfo, info2, info3, info4, info5, oper, dataCzas from XKPRozdKo", "XKPRozdKo", ds);
			ds.Tables["XKPRozdKo"].PrimaryKey = new System.Data.DataColumn[]{ds.Tables["XKPRozdKo"].Columns["OkresO"], ds.Tables["XKPRozdKo"].Columns["RejestrLP"], ds.Tables["XKPRozdKo"].Columns["NrDokumentu"], ds.Tables["XKPRozdKo"].Columns["RodzajKosztow"], ds.Tables["XKPRozdKo"].Columns["Rok"], ds.Tables["XKPRozdKo"].Columns["Miesiac"], ds.Tables["XKPRozdKo"].Columns["ListaPlac"], ds.Tables["XKPRozdKo"].Columns["NrEwid"], ds.Tables["XKPRozdKo"].Columns["NrUmowy"], ds.Tables["XKPRozdKo"].Columns["KontoKosztow"], ds.Tables["XKPRozdKo"].Columns["GrupaZdarz"], ds.Tables["XKPRozdKo"].Columns["SymbolZdarz"]};
			return ds;
		}

		public static XKPRozdKo FindByKey( System.Nullable<int> okresO, System.Nullable<char> rejestrLP, String nrDokumentu, String rodzajKosztow, System.Nullable<int> rok, System.Nullable<int> miesiac, System.Nullable<int> listaPlac, System.Nullable<int> nrEwid, String nrUmowy, String kontoKosztow, String grupaZdarz, String symbolZdarz ) {
			var dost = baza;
			// Placeholders @0 to @11 follow the key order of the fields, so the triples in o must
			// come in that same order.
			var s = "select okresO, rejestrLP, nrDokumentu, rodzajKosztow, rok, miesiac, listaPlac, nrEwid, nrUmowy, kontoKosztow, grupaZdarz, symbolZdarz, rodzajDokumentow, nrSystemu, wartoscLPPodst, wartoscLPWylac, wartoscDoPodzialu, wspolczPodzialu, procentOdpisu, wartoscKosztu, kluczInfo, info2, info3, info4, info5, oper, dataCzas from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND NrDokumentu=@2 AND RodzajKosztow=@3 AND Rok=@4 AND Miesiac=@5 AND ListaPlac=@6 AND NrEwid=@7 AND NrUmowy=@8 AND KontoKosztow=@9 AND GrupaZdarz=@10 AND SymbolZdarz=@11";
			// Twelve triples make 36 slots. A null part becomes DBNull with size 1. Ints use size
			// 2 (Int16), except nrEwid with 4 (Int32). Chars use 1, and strings use their length,
			// so nrDokumentu "AB12" gives ("AB12", AnsiString, 4). Under standard SQL a column =
			// NULL test is never true, so a null key part finds no row.
			object[] o = new object[36] {okresO==null?(object)DBNull.Value:okresO, System.Data.DbType.Int16, okresO==null?1:2, rejestrLP==null?(object)DBNull.Value:rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP==null?1:1, nrDokumentu==null?(object)DBNull.Value:nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu==null?1:nrDokumentu.Length, rodzajKosztow==null?(object)DBNull.Value:rodzajKosztow, System.Data.DbType.AnsiString, rodzajKosztow==null?1:rodzajKosztow.Length, rok==null?(object)DBNull.Value:rok, System.Data.DbType.Int16, rok==null?1:2, miesiac==null?(object)DBNull.Value:miesiac, System.Data.DbType.Int16, miesiac==null?1:2, listaPlac==null?(object)DBNull.Value:listaPlac, System.Data.DbType.Int16, listaPlac==null?1:2, nrEwid==null?(object)DBNull.Value:nrEwid, System.Data.DbType.Int32, nrEwid==null?1:4, nrUmowy==null?(object)DBNull.Value:nrUmowy, System.Data.DbType.AnsiString, nrUmowy==null?1:nrUmowy.Length, kontoKosztow==null?(object)DBNull.Value:kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow==null?1:kontoKosztow.Length, grupaZdarz==null?(object)DBNull.Value:grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz==null?1:grupaZdarz.Length, symbolZdarz==null?(object)DBNull.Value:symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz==null?1:symbolZdarz.Length};
			var t = dost.PolDajDT_DA(s, o);
			XKPRozdKo ret = null;
			// Only the first row is converted. When nothing matches, the result stays null.
			if (t.Rows.Count>0) ret = DataRow2XKPRozdKo(t.Rows[0]);
			return ret;
		}

		/// <summary>
		/// Builds the same twelve key triples as FindByKey but runs count(*). It is true when at
		/// least one row has that key.
		/// </summary>
		public static bool CzyIstnieje( System.Nullable<int> okresO, System.Nullable<char> rejestrLP, String nrDokumentu, String rodzajKosztow, System.Nullable<int> rok, System.Nullable<int> miesiac, System.Nullable<int> listaPlac, System.Nullable<int> nrEwid, String nrUmowy, String kontoKosztow, String grupaZdarz, String symbolZdarz ) {
			var i = 0;
			var dost = baza;
			var s = "select count(*) from XKPRozdKo where OkresO=@0 AND RejestrLP=@1 AND NrDokumentu=@2 AND RodzajKosztow=@3 AND Rok=@4 AND Miesiac=@5 AND ListaPlac=@6 AND NrEwid=@7 AND NrUmowy=@8 AND KontoKosztow=@9 AND GrupaZdarz=@10 AND SymbolZdarz=@11";
			var o = new object[36] {okresO==null?(object)DBNull.Value:okresO, System.Data.DbType.Int16, okresO==null?1:2, rejestrLP==null?(object)DBNull.Value:rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP==null?1:1, nrDokumentu==null?(object)DBNull.Value:nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu==null?1:nrDokumentu.Length, rodzajKosztow==null?(object)DBNull.Value:rodzajKosztow, System.Data.DbType.AnsiString, rodzajKosztow==null?1:rodzajKosztow.Length, rok==null?(object)DBNull.Value:rok, System.Data.DbType.Int16, rok==null?1:2, miesiac==null?(object)DBNull.Value:miesiac, System.Data.DbType.Int16, miesiac==null?1:2, listaPlac==null?(object)DBNull.Value:listaPlac, System.Data.DbType.Int16, listaPlac==null?1:2, nrEwid==null?(object)DBNull.Value:nrEwid, System.Data.DbType.Int32, nrEwid==null?1:4, nrUmowy==null?(object)DBNull.Value:nrUmowy, System.Data.DbType.AnsiString, nrUmowy==null?1:nrUmowy.Length, kontoKosztow==null?(object)DBNull.Value:kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow==null?1:kontoKosztow.Length, grupaZdarz==null?(object)DBNull.Value:grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz==null?1:grupaZdarz.Length, symbolZdarz==null?(object)DBNull.Value:symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz==null?1:symbolZdarz.Length};
			i = dost.PolDajInt(s, o);
			return i > 0;
		}

		public bool Dopisz() {
			var dost = baza;
			var s =
				"insert into XKPRozdKo(OkresO, RejestrLP, NrDokumentu, RodzajKosztow, Rok, Miesiac, ListaPlac, NrEwid, NrUmowy, KontoKosztow, GrupaZdarz, SymbolZdarz, RodzajDokumentow, NrSystemu, WartoscLPPodst, WartoscLPWylac, WartoscDoPodzialu, WspolczPodzialu, ProcentOdpisu, WartoscKosztu, KluczInfo, Info2, Info3, Info4, Info5, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, GetDate())";
			// 26 triples make 78 slots. The decimals travel inside DecimalParameter with their
			// precision and scale, and the last triple is upr.Login with its length.
			object[] o = new object[78] { okresO == null ? (object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, rejestrLP == null ? (object)DBNull.Value : rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP == null ? 1 : 1, nrDokumentu == null ? (object)DBNull.Value : nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu == null ? 1 : nrDokumentu.Length, CostType == null ? (object)DBNull.Value : CostType, System.Data.DbType.AnsiString, CostType == null ? 1 : CostType.Length, Year == null ? (object)DBNull.Value : Year, System.Data.DbType.Int16, Year == null ? 1 : 2, miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2, listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2, nrEwid == null ? (object)DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? (object)DBNull.Value : nrUmowy, System.Data.DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, kontoKosztow == null ? (object)DBNull.Value : kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length, grupaZdarz == null ? (object)DBNull.Value : grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz == null ? 1 : grupaZdarz.Length, symbolZdarz == null ? (object)DBNull.Value : symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz == null ? 1 : symbolZdarz.Length, rodzajDokumentow == null ? (object)DBNull.Value : rodzajDokumentow, System.Data.DbType.StringFixedLength, rodzajDokumentow == null ? 1 : 1, nrSystemu == null ? (object)DBNull.Value : nrSystemu, System.Data.DbType.StringFixedLength, nrSystemu == null ? 1 : 1, new DecimalParameter(wartoscLPPodst == null ? (object)DBNull.Value : wartoscLPPodst , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscLPWylac == null ? (object)DBNull.Value : wartoscLPWylac , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscDoPodzialu == null ? (object)DBNull.Value : wartoscDoPodzialu , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wspolczPodzialu == null ? (object)DBNull.Value : wspolczPodzialu , 15, 10), System.Data.DbType.Decimal, 5, new DecimalParameter(procentOdpisu == null ? (object)DBNull.Value : procentOdpisu , 13, 3), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscKosztu == null ? (object)DBNull.Value : wartoscKosztu , 16, 2), System.Data.DbType.Decimal, 5, kluczInfo == null ? (object)DBNull.Value : kluczInfo, System.Data.DbType.AnsiString, kluczInfo == null ? 1 : kluczInfo.Length, info2 == null ? (object)DBNull.Value : info2, System.Data.DbType.AnsiString, info2 == null ? 1 : info2.Length, info3 == null ? (object)DBNull.Value : info3, System.Data.DbType.AnsiString, info3 == null ? 1 : info3.Length, info4 == null ? (object)DBNull.Value : info4, System.Data.DbType.AnsiString, info4 == null ? 1 : info4.Length, info5 == null ? (object)DBNull.Value : info5, System.Data.DbType.AnsiString, info5 == null ? 1 : info5.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length};
			dost.PolBezW(s, o);
			return true;
		}

		/// <summary>
		/// Overwrites all columns of the row whose key equals the current key fields. The key
		/// fields feed both SET and WHERE, so a key field changed in memory points the WHERE at the
		/// new key, not the row that was read. Such a key cannot be changed through this method.
		/// </summary>
		public bool Update() {
			var dost = baza;
			var s =
				"update XKPRozdKo set OkresO=@0, RejestrLP=@1, NrDokumentu=@2, RodzajKosztow=@3, Rok=@4, Miesiac=@5, ListaPlac=@6, NrEwid=@7, NrUmowy=@8, KontoKosztow=@9, GrupaZdarz=@10, SymbolZdarz=@11, RodzajDokumentow=@12, NrSystemu=@13, WartoscLPPodst=@14, WartoscLPWylac=@15, WartoscDoPodzialu=@16, WspolczPodzialu=@17, ProcentOdpisu=@18, WartoscKosztu=@19, KluczInfo=@20, Info2=@21, Info3=@22, Info4=@23, Info5=@24, Oper=@25, DataCzas=GetDate() where OkresO=@26 and RejestrLP=@27 and NrDokumentu=@28 and RodzajKosztow=@29 and Rok=@30 and Miesiac=@31 and ListaPlac=@32 and NrEwid=@33 and NrUmowy=@34 and KontoKosztow=@35 and GrupaZdarz=@36 and SymbolZdarz=@37";
			// 38 triples make 114 slots: the 26 from Dopisz for @0 to @25, then the twelve key
			// triples again for @26 to @37.
			object[] o = new object[114] { okresO == null ? (object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, rejestrLP == null ? (object)DBNull.Value : rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP == null ? 1 : 1, nrDokumentu == null ? (object)DBNull.Value : nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu == null ? 1 : nrDokumentu.Length, CostType == null ? (object)DBNull.Value : CostType, System.Data.DbType.AnsiString, CostType == null ? 1 : CostType.Length, Year == null ? (object)DBNull.Value : Year, System.Data.DbType.Int16, Year == null ? 1 : 2, miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2, listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2, nrEwid == null ? (object)DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? (object)DBNull.Value : nrUmowy, System.Data.DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, kontoKosztow == null ? (object)DBNull.Value : kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length, grupaZdarz == null ? (object)DBNull.Value : grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz == null ? 1 : grupaZdarz.Length, symbolZdarz == null ? (object)DBNull.Value : symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz == null ? 1 : symbolZdarz.Length, rodzajDokumentow == null ? (object)DBNull.Value : rodzajDokumentow, System.Data.DbType.StringFixedLength, rodzajDokumentow == null ? 1 : 1, nrSystemu == null ? (object)DBNull.Value : nrSystemu, System.Data.DbType.StringFixedLength, nrSystemu == null ? 1 : 1, new DecimalParameter(wartoscLPPodst == null ? (object)DBNull.Value : wartoscLPPodst , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscLPWylac == null ? (object)DBNull.Value : wartoscLPWylac , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscDoPodzialu == null ? (object)DBNull.Value : wartoscDoPodzialu , 16, 2), System.Data.DbType.Decimal, 5, new DecimalParameter(wspolczPodzialu == null ? (object)DBNull.Value : wspolczPodzialu , 15, 10), System.Data.DbType.Decimal, 5, new DecimalParameter(procentOdpisu == null ? (object)DBNull.Value : procentOdpisu , 13, 3), System.Data.DbType.Decimal, 5, new DecimalParameter(wartoscKosztu == null ? (object)DBNull.Value : wartoscKosztu , 16, 2), System.Data.DbType.Decimal, 5, kluczInfo == null ? (object)DBNull.Value : kluczInfo, System.Data.DbType.AnsiString, kluczInfo == null ? 1 : kluczInfo.Length, info2 == null ? (object)DBNull.Value : info2, System.Data.DbType.AnsiString, info2 == null ? 1 : info2.Length, info3 == null ? (object)DBNull.Value : info3, System.Data.DbType.AnsiString, info3 == null ? 1 : info3.Length, info4 == null ? (object)DBNull.Value : info4, System.Data.DbType.AnsiString, info4 == null ? 1 : info4.Length, info5 == null ? (object)DBNull.Value : info5, System.Data.DbType.AnsiString, info5 == null ? 1 : info5.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, okresO == null ? (object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, rejestrLP == null ? (object)DBNull.Value : rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP == null ? 1 : 1, nrDokumentu == null ? (object)DBNull.Value : nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu == null ? 1 : nrDokumentu.Length, CostType == null ? (object)DBNull.Value : CostType, System.Data.DbType.AnsiString, CostType == null ? 1 : CostType.Length, Year == null ? (object)DBNull.Value : Year, System.Data.DbType.Int16, Year == null ? 1 : 2, miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2, listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2, nrEwid == null ? (object)DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? (object)DBNull.Value : nrUmowy, System.Data.DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, kontoKosztow == null ? (object)DBNull.Value : kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length, grupaZdarz == null ? (object)DBNull.Value : grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz == null ? 1 : grupaZdarz.Length, symbolZdarz == null ? (object)DBNull.Value : symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz == null ? 1 : symbolZdarz.Length};
			dost.PolBezW(s, o);
			return true;
		}

		/// <summary>
		/// OtworzTransakcje returns dodUsunDBEntry. Only when it is true does this method commit or
		/// roll back and close the connection, so a caller's open transaction stays in the caller's
		/// hands.
		/// </summary>
		public bool Usun() {
			baza.OtworzPolaczenie();			bool dodUsunDBEntry = baza.OtworzTransakcje();
			// Mirrors in memory what Update is about to store. Update itself writes upr.Login to
			// Oper and GetDate() to DataCzas, not these fields.
			oper = upr.Login;
			dataCzas = DateTime.Now;
			try {
				// Stamps the row with the current login and time before the delete, inside the
				// same transaction. If the delete fails, the rollback removes the stamp too.
				Update();

				var dost = baza;
				var s =
					"delete from XKPRozdKo where OkresO=@0 and RejestrLP=@1 and NrDokumentu=@2 and RodzajKosztow=@3 and Rok=@4 and Miesiac=@5 and ListaPlac=@6 and NrEwid=@7 and NrUmowy=@8 and KontoKosztow=@9 and GrupaZdarz=@10 and SymbolZdarz=@11 ";
				// The key triples match FindByKey, built here from CostType and Year instead of
				// parameters.
				object[] o = new object[36] { okresO == null ? (object)DBNull.Value : okresO, System.Data.DbType.Int16, okresO == null ? 1 : 2, rejestrLP == null ? (object)DBNull.Value : rejestrLP, System.Data.DbType.StringFixedLength, rejestrLP == null ? 1 : 1, nrDokumentu == null ? (object)DBNull.Value : nrDokumentu, System.Data.DbType.AnsiString, nrDokumentu == null ? 1 : nrDokumentu.Length, CostType == null ? (object)DBNull.Value : CostType, System.Data.DbType.AnsiString, CostType == null ? 1 : CostType.Length, Year == null ? (object)DBNull.Value : Year, System.Data.DbType.Int16, Year == null ? 1 : 2, miesiac == null ? (object)DBNull.Value : miesiac, System.Data.DbType.Int16, miesiac == null ? 1 : 2, listaPlac == null ? (object)DBNull.Value : listaPlac, System.Data.DbType.Int16, listaPlac == null ? 1 : 2, nrEwid == null ? (object)DBNull.Value : nrEwid, System.Data.DbType.Int32, nrEwid == null ? 1 : 4, nrUmowy == null ? (object)DBNull.Value : nrUmowy, System.Data.DbType.AnsiString, nrUmowy == null ? 1 : nrUmowy.Length, kontoKosztow == null ? (object)DBNull.Value : kontoKosztow, System.Data.DbType.AnsiString, kontoKosztow == null ? 1 : kontoKosztow.Length, grupaZdarz == null ? (object)DBNull.Value : grupaZdarz, System.Data.DbType.AnsiString, grupaZdarz == null ? 1 : grupaZdarz.Length, symbolZdarz == null ? (object)DBNull.Value : symbolZdarz, System.Data.DbType.AnsiString, symbolZdarz == null ? 1 : symbolZdarz.Length};
				dost.PolBezW(s, o);
				// Commits only after both the update and the delete have run.
				if( dodUsunDBEntry ) { baza.ZamknijTransakcje( true ); baza.ZamknijPolaczenie(); }
			} catch( Exception ex ) {
				// Rolls back the stamp and the delete together, then rethrows, so the caller still
				// sees the failure.
				if( dodUsunDBEntry ) { baza.ZamknijTransakcje( false ); baza.ZamknijPolaczenie(); }

				throw ex;
			}
			return true;
		}

		/// <summary>
		/// Each field sits in its own try, so a missing column or a value that fails to parse
		/// leaves just that field null. Values go through ToString and then Parse in the current
		/// culture. A char field takes the first character, and an empty string throws and leaves
		/// it null. The outer catch returns null.
		/// </summary>
		public static XKPRozdKo DataRow2XKPRozdKo( System.Data.DataRow dr ) {
			try {
				XKPRozdKo tmp = new XKPRozdKo();
				System.Nullable<int> i = null;
				// The column value goes through text and back. A value of 7 gives "7" and then 7.
				try { tmp.okresO = dr.IsNull("OkresO")?i:(System.Nullable<int>) int.Parse(dr["OkresO"].ToString()); } catch{ }
				System.Nullable<char> c = null;
				try { tmp.rejestrLP = dr.IsNull("RejestrLP")?c:(System.Nullable<char>) dr["RejestrLP"].ToString()[0]; } catch{ }
				try { tmp.nrDokumentu = (dr.IsNull("NrDokumentu")?null:dr["NrDokumentu"].ToString()); } catch{ }
				try { tmp.CostType = (dr.IsNull("RodzajKosztow")?null:dr["RodzajKosztow"].ToString()); } catch{ }
				try { tmp.Year = dr.IsNull("Rok")?i:(System.Nullable<int>) int.Parse(dr["Rok"].ToString()); } catch{ }
				try { tmp.miesiac = dr.IsNull("Miesiac")?i:(System.Nullable<int>) int.Parse(dr["Miesiac"].ToString()); } catch{ }
				try { tmp.listaPlac = dr.IsNull("ListaPlac")?i:(System.Nullable<int>) int.Parse(dr["ListaPlac"].ToString()); } catch{ }
				try { tmp.nrEwid = dr.IsNull("NrEwid")?i:(System.Nullable<int>) int.Parse(dr["NrEwid"].ToString()); } catch{ }
				try { tmp.nrUmowy = (dr.IsNull("NrUmowy")?null:dr["NrUmowy"].ToString()); } catch{ }
				try { tmp.kontoKosztow = (dr.IsNull("KontoKosztow")?null:dr["KontoKosztow"].ToString()); } catch{ }
				try { tmp.grupaZdarz = (dr.IsNull("GrupaZdarz")?null:dr["GrupaZdarz"].ToString()); } catch{ }
				try { tmp.symbolZdarz = (dr.IsNull("SymbolZdarz")?null:dr["SymbolZdarz"].ToString()); } catch{ }
				try { tmp.rodzajDokumentow = dr.IsNull("RodzajDokumentow")?c:(System.Nullable<char>) dr["RodzajDokumentow"].ToString()[0]; } catch{ }
				try { tmp.nrSystemu = dr.IsNull("NrSystemu")?c:(System.Nullable<char>) dr["NrSystemu"].ToString()[0]; } catch{ }
				System.Nullable<decimal> d = null;
				// decimal.ToString and decimal.Parse both use the current culture, so 12.50 comes
				// back as 12.50.
				try { tmp.wartoscLPPodst = dr.IsNull("WartoscLPPodst")?d:(System.Nullable<decimal>) decimal.Parse(dr["WartoscLPPodst"].ToString()); } catch{ }
				try { tmp.wartoscLPWylac = dr.IsNull("WartoscLPWylac")?d:(System.Nullable<decimal>) decimal.Parse(dr["WartoscLPWylac"].ToString()); } catch{ }
				try { tmp.wartoscDoPodzialu = dr.IsNull("WartoscDoPodzialu")?d:(System.Nullable<decimal>) decimal.Parse(dr["WartoscDoPodzialu"].ToString()); } catch{ }
				try { tmp.wspolczPodzialu = dr.IsNull("WspolczPodzialu")?d:(System.Nullable<decimal>) decimal.Parse(dr["WspolczPodzialu"].ToString()); } catch{ }
				try { tmp.procentOdpisu = dr.IsNull("ProcentOdpisu")?d:(System.Nullable<decimal>) decimal.Parse(dr["ProcentOdpisu"].ToString()); } catch{ }
				try { tmp.wartoscKosztu = dr.IsNull("WartoscKosztu")?d:(System.Nullable<decimal>) decimal.Parse(dr["WartoscKosztu"].ToString()); } catch{ }
				try { tmp.kluczInfo = (dr.IsNull("KluczInfo")?null:dr["KluczInfo"].ToString()); } catch{ }
				try { tmp.info2 = (dr.IsNull("Info2")?null:dr["Info2"].ToString()); } catch{ }
				try { tmp.info3 = (dr.IsNull("Info3")?null:dr["Info3"].ToString()); } catch{ }
				try { tmp.info4 = (dr.IsNull("Info4")?null:dr["Info4"].ToString()); } catch{ }
				try { tmp.info5 = (dr.IsNull("Info5")?null:dr["Info5"].ToString()); } catch{ }
				try { tmp.oper = (dr.IsNull("Oper")?null:dr["Oper"].ToString()); } catch{ }
				System.Nullable<System.DateTime> dt = null;
				// DateTime.ToString writes no fractional seconds, so the parsed time loses any
				// sub-second part.
				try { tmp.dataCzas = dr.IsNull("DataCzas")?dt:(System.Nullable<System.DateTime>) System.DateTime.Parse(dr["DataCzas"].ToString()); } catch{ }
			return tmp;
			} catch{ 
				return null;	
			}
		}

		/// <summary>
		/// Finds the first row in dt whose twelve key columns equal x's key as text, comparing
		/// case-sensitively. A null nullable gives "" through ToString, just as DBNull does.
		/// Strings use ?? "", so a null field matches a DBNull cell. It returns -1 when x is null
		/// or no row matches.
		/// </summary>
		public static int IndexOfRow(XKPRozdKo x, DataTable dt) {
			if (x != null) {
				int i = 0;
				while(i < dt.Rows.Count)
					if(
						dt.Rows[i]["OkresO"].ToString() != x.okresO.ToString() ||
						dt.Rows[i]["RejestrLP"].ToString() != x.rejestrLP.ToString() ||
						dt.Rows[i]["NrDokumentu"].ToString() != (x.nrDokumentu ?? "") ||
						dt.Rows[i]["RodzajKosztow"].ToString() != (x.CostType ?? "") ||
						dt.Rows[i]["Rok"].ToString() != x.Year.ToString() ||
						dt.Rows[i]["Miesiac"].ToString() != x.miesiac.ToString() ||
						dt.Rows[i]["ListaPlac"].ToString() != x.listaPlac.ToString() ||
						dt.Rows[i]["NrEwid"].ToString() != x.nrEwid.ToString() ||
						dt.Rows[i]["NrUmowy"].ToString() != (x.nrUmowy ?? "") ||
						dt.Rows[i]["KontoKosztow"].ToString() != (x.kontoKosztow ?? "") ||
						dt.Rows[i]["GrupaZdarz"].ToString() != (x.grupaZdarz ?? "") ||
						dt.Rows[i]["SymbolZdarz"].ToString() != (x.symbolZdarz ?? "")) ++i;
					else
						break;

				// i reaches Rows.Count only when the loop ran past every row without a match.
				return i == dt.Rows.Count ? -1 : i;	
			}
			return -1;
		}

		/// <summary>
		/// Returns the first row whose named column, as text, equals wartKolumny, converted to an
		/// object. It returns null when nothing matches. An unknown column name or a null dt throws
		/// inside the try, which also gives null.
		/// </summary>
		public static XKPRozdKo FindInTableByColumn(string nazwaKolumny, string wartKolumny, DataTable dt) {
			try {
				int i = 0;
				while(i < dt.Rows.Count) if(dt.Rows[i][nazwaKolumny].ToString() != wartKolumny) ++i; else break;
				return i == dt.Rows.Count ? null : DataRow2XKPRozdKo(dt.Rows[i]);
			}catch{ return null; }
		}

		#region IKlasaDziedzinowa Members
        /// <summary>
        /// The interface members ignore klucz and return fixed values: null, false and empty
        /// strings.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz) {
            return null;
        }
        public bool I_SprawdzPoprawnosc(string klucz) {
            return false;
        }
        public string I_PobierzOpis(string klucz) {
            return "";
        }
        public string I_DajKlucz() {
            return "";
        }

		#endregion
		
	}
}
