/*
 * Manages the members of a symbol structure, translating between the names shown to users and the
 * codes stored for member functions, member types and source tables. It also maps each source
 * table to its symbol column and to the dictionary header it uses. Adding and modifying members
 * run through the FrmXStruSymbCzlDM dialog, which is handed this controller so it can use the same
 * mappings. Loading clears the dataset's XStruSymbCzl table and refills it for one period, table
 * and column. The only instance state is the permissions object, which is passed on to the dialog
 * and to the header controller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra;
using Infra.Bezpieczenstwo;
namespace Infra.XInfra
{
	public class CntrlXStruSymbCzl
	{
		public const string FunkcjaManualnieNazwa = "Manualnie";
		public const string FunkcjaManualnie = "MANUAL";
		public const string FunkcjaRokNazwa = "Rok";
		public const string FunkcjaRok = "ROK";
		public const string FunkcjaSlownikNazwa = "Słownik";
		public const string FunkcjaSlownik = "SLOWNIK";
		public const string TablicaEMGrAsort = "EMGrAsort";
		private const string SySlowEMGrAsort = "XGA";
		private const string KolumnaEMGrAsort = "SyGrAsort";
		public const string TablicaEMMagazyny = "EMMagazyny";
		private const string SySlowEMMagazyny = "XSM";
		private const string KolumnaEMMagazyny = "SyMag";
		public const string TablicaEMTypyAsort = "EMTypyAsort";
		private const string SySlowEMTypyAsort = "XTA";
		private const string KolumnaEMTypyAsort = "SyTypAs";
		public const string TablicaXSZlec = "XSZlec";
		private const string SySlowXSZlec = "XZL";
		private const string KolumnaXSZlec = "SyZlec";
		public const string TablicaXStanKosz = "XStanKosz";
		private const string SySlowXStanKosz = "XST";
		private const string KolumnaXStanKosz = "SyStan";
		public const string TablicaXStruSymbSlow = "XStruSymbSlow";
		private const string SySlowXStruSymbSlow = "???";
		private const string KolumnaXStruSymbSlow = "Symbol";
		public const string TypAlfanumerykNazwa = "Alfanumeryk";
		public const char TypAlfanumeryk = 'A';
		public const string TypNumerykNazwa = "Numeryk";
		public const char TypNumeryk = 'N';
		public static readonly string[] ZnakiRozdz = new string[]{"/", "-", ".", "|"};
		public static readonly string[] FunkcjaNazwy = new string[]{"Manualnie", "Rok", "Słownik"};
		/// <summary>
		/// Returned as the same array instance by DajNazwyTabelDlaTabeliSymbolu for the EMKAIM
		/// symbol table; the XSZlec symbol table gets the shorter list below.
		/// </summary>
		public static readonly string[] TabliceKAIMNazwy = new string[]{"EMGrAsort", "EMMagazyny", "EMTypyAsort", "XSZlec", "XStruSymbSlow"};
		public static readonly string[] TabliceXSZlecNazwy = new string[]{"XStanKosz", "XStruSymbSlow"};
		public static readonly string[] TypCzlonuNazwy = new string[]{"Alfanumeryk", "Numeryk"};
		Infra.Bezpieczenstwo.Uprawnienia upr = null;
		public CntrlXStruSymbCzl (Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			this.upr = upr;
		}
		public static CntrlXStruSymbCzl DajUchwyt (Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			return new CntrlXStruSymbCzl(upr);
		}
		/// <summary>
		/// The dialog is bound to the target symbol's table, column and member number, and this
		/// method returns whatever the dialog's Dodaj returns.
		/// </summary>
		internal XStruSymbCzl Dodaj(int maxDlugoscCzlonu, int domyslnaDlugoscCzlonu, string nazwaTabeliSymbolu, string nazwaKolumnySymbolu, int nrCzlo, IWin32Window oknoRodzica)
		{
			FrmXStruSymbCzlDM frm = new FrmXStruSymbCzlDM(upr, this, nazwaTabeliSymbolu, nazwaKolumnySymbolu, nrCzlo);
			return frm.Dodaj(maxDlugoscCzlonu, domyslnaDlugoscCzlonu, oknoRodzica);
		}
		internal XStruSymbCzl Modyfikuj(XStruSymbCzl czlon, int maxDlugoscCzlonu, IWin32Window oknoRodzica)
		{
			// Reads the table, column and number from the existing member, so czlon.nrCzl must
			// have a value before this is called.
			FrmXStruSymbCzlDM frm = new FrmXStruSymbCzlDM(upr, this, czlon.tablica, czlon.kolumna, czlon.nrCzl.Value);
			return frm.Modyfikuj(czlon, maxDlugoscCzlonu, oknoRodzica);
		}
		internal void DajCzlonyDlaSymbolu(XStruSymb ent, DataSet ds)
		{
			// Cleared first so that members of a previously loaded symbol do not stay mixed in
			// with the new rows.
			ds.Tables["XStruSymbCzl"].Clear();
			XStruSymbCzl.DajWszystkoDlaSymboluSortNrCzl(ds, ent.okresO.Value, ent.tablica, ent.kolumna);
		}
		/// <summary>
		/// Rows are converted and written one at a time in row order, so an exception on one row
		/// stops the loop and leaves the later rows unwritten.
		/// </summary>
		internal void DodajZbior(DSXStruSymbCzl ds)
		{
			foreach(DSXStruSymbCzl.XStruSymbCzlRow item in ds.XStruSymbCzl.Rows)
			{
				XStruSymbCzl xStruSymbCzlEnt = XStruSymbCzl.DataRow2XStruSymbCzl(item);
				xStruSymbCzlEnt.Dopisz();
			}
		}
		internal void UsunCzlonySymbolu(int okresO, string tablica, string kolumna)
		{
			XStruSymbCzl.UsunCzlonySymbolu(okresO, tablica, kolumna);
		}
		/// <summary>
		/// Case-sensitive inverse of DajNazweFunkcji, so "Rok" maps to "ROK" and back again; any
		/// other name throws ArgumentException.
		/// </summary>
		internal string DajKodFunkcji(string nazwaFunkcji)
		{
			switch(nazwaFunkcji)
			{
				case FunkcjaManualnieNazwa:
					return FunkcjaManualnie;
				case FunkcjaRokNazwa:
					return FunkcjaRok;
				case FunkcjaSlownikNazwa:
					return FunkcjaSlownik;
			}
			throw new ArgumentException("Nieznana nazwa funkcji");
		}
		internal string DajNazweFunkcji(string kodFunkcji)
		{
			switch(kodFunkcji)
			{
				case FunkcjaManualnie:
					return FunkcjaManualnieNazwa;
				case FunkcjaRok:
					return FunkcjaRokNazwa;
				case FunkcjaSlownik:
					return FunkcjaSlownikNazwa;
			}
			throw new ArgumentException("Nieznany kod funkcji");
		}
		/// <summary>
		/// Tables are stored under their own names, so this method and DajNazweTabeli return their
		/// argument unchanged.
		/// </summary>
		internal string DajKodTabeli(string nazwaTabeli)
		{
			return nazwaTabeli;
		}
		/// <summary>
		/// The inverse of DajNazweTypu: "Numeryk" maps to 'N' and 'N' maps back to "Numeryk", while
		/// an unknown name throws.
		/// </summary>
		internal char DajKodTypu(string nazwaTypu)
		{
			switch(nazwaTypu)
			{
				case TypAlfanumerykNazwa:
					return TypAlfanumeryk;
				case TypNumerykNazwa:
					return TypNumeryk;
			}
			throw new ArgumentException("Nieznana nazwa typu");
		}
		internal string DajNazweTabeli(string kodTabeli)
		{
			return kodTabeli;
		}
		/// <summary>
		/// Gives the symbol column of a source table, for example EMMagazyny maps to SyMag; an
		/// unlisted table throws.
		/// </summary>
		internal string DajKodKolumnyCzlonu(string kodTabeli)
		{
			switch(kodTabeli)
			{
				case TablicaEMGrAsort:
					return KolumnaEMGrAsort;
				case TablicaEMMagazyny:
					return KolumnaEMMagazyny;
				case TablicaEMTypyAsort:
					return KolumnaEMTypyAsort;
				case TablicaXStanKosz:
					return KolumnaXStanKosz;
				case TablicaXStruSymbSlow:
					return KolumnaXStruSymbSlow;
				case TablicaXSZlec:
					return KolumnaXSZlec;
			}
			throw new ArgumentException("Nieznana nazwa tabeli");
		}
		internal string DajNazweTypu(char kodTypu)
		{
			switch(kodTypu)
			{
				case TypAlfanumeryk:
					return TypAlfanumerykNazwa;
				case TypNumeryk:
					return TypNumerykNazwa;
			}
			throw new ArgumentException("Nieznany kod typu");
		}
		/// <summary>
		/// Compares against the literal "EMKAIM" and returns the shared static arrays themselves
		/// rather than copies.
		/// </summary>
		public string[] DajNazwyTabelDlaTabeliSymbolu(string nazwaTabeliSymbolu)
		{
			if(nazwaTabeliSymbolu == "EMKAIM")
			{
				return TabliceKAIMNazwy;
			}
			else if(nazwaTabeliSymbolu == TablicaXSZlec)
			{
				return TabliceXSZlecNazwy;
			}
			else
			{
				throw new ArgumentException("Nieznana nazwa tabeli symbolu");
			}
		}
		/// <summary>
		/// Maps the table to its dictionary header symbol, for example EMGrAsort to XGA, then loads
		/// that header through CntrlXNagObEw using the same permissions.
		/// </summary>
		internal XNagObEw DajNagObEwDlaTabeli(string nazwaTabeli)
		{
			string sysNaglowkaSlow;
			switch(nazwaTabeli)
			{
				case TablicaEMGrAsort:
					sysNaglowkaSlow = SySlowEMGrAsort;
					break;
				case TablicaEMMagazyny:
					sysNaglowkaSlow = SySlowEMMagazyny;
					break;
				case TablicaEMTypyAsort:
					sysNaglowkaSlow = SySlowEMTypyAsort;
					break;
				case TablicaXStanKosz:
					sysNaglowkaSlow = SySlowXStanKosz;
					break;
				case TablicaXStruSymbSlow:
					sysNaglowkaSlow = SySlowXStruSymbSlow;
					break;
				case TablicaXSZlec:
					sysNaglowkaSlow = SySlowXSZlec;
					break;
				default:
					throw new ArgumentException("Nieznana nazwa tabeli.");
			}
			XNagObEw nagObEw = CntrlXNagObEw.DajUchwyt(upr).DajXNagObEw(sysNaglowkaSlow);
			return nagObEw;
		}
		/// <summary>
		/// Any typSymb other than 'N' yields the alphanumeric name, including unexpected codes,
		/// whereas DajNazweTypu throws on an unknown code.
		/// </summary>
		internal string DajNazweTypuDlaNaglowka(XNagObEw nagObEw)
		{
			if(nagObEw.typSymb == TypNumeryk)
			{
				return TypNumerykNazwa;
			}
			else
			{
				return TypAlfanumerykNazwa;
			}
		}
	}
}
