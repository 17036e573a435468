// Test okna wyboru osób KP (Infra.XInfra.XKP.OknoWyborOsobXKOP na OknoWyboruKP), podstawy okien wyboru
// zatrudnienia, ewidencji czasu pracy i kartotek osobowych: okno pokazuje osoby rejestru kontekstu bez
// archiwalnych, a odznaczenie statusu w drzewie statusów zawęża siatkę. Kontekst testu: WyborOsobAKontekst
// z osobami wczytanymi przez XKOP.DajXKOPEWOSwgDS. Okno wyboru kartotek płacowych (KPPLA) pokazuje te same kolumny. Wiersze własne testu: rejestr 'T9W'. Okno potrzebuje
// ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kontekst.WyborOsobA;
using Infra.Start;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class OknoWyboruOsobTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();

		/// <summary>Kontekst kontrolera: rejestr 'T9W', osoby z bazy.</summary>
		class Kontekst : ICtrlKontekstowaXKOP
		{
			/// <summary>
			/// Holds the selection data set that the window reads. Both data set loads below fill
			/// it.
			/// </summary>
			readonly WyborOsobAKontekst wybor = new WyborOsobAKontekst(null);
			public Uprawnienia UprawnieniaOperatora { get; set; }
			public DataSet DataSetKontekstowej { get { return null; } }
			public IWyborOsobKontekst WyborOsobKontekst { get { return wybor; } }
			public WybranaOsobaXKOP WybranaOsoba { get; } = new WybranaOsobaXKOP();
			public Form OknoWlasciciela { get { return null; } }
			public XNagObEw XKPNagObEw { get { return null; } }
			public XFirmaCechy XKPFirmaCechy { get { return null; } }
			public string SymbolXNagObEw { get { return "T9W"; } }
			public IWYBOROSOBDataSet WyborOsobDataSet { get { return wybor.WyborOsobDataSet; } }
			/// <summary>
			/// Clears the data set, then loads XKOP rows of register 'T9W' into its
			/// XKOPforWYBOROSOB table.
			/// </summary>
			public void WczytanieDanychWYBOROSOBDataSet()
			{
				WyborOsobDataSet.CzyszczeniePrzedWczytaniemDanych();
				XKOP.DajXKOPEWOSwgDS(WyborOsobDataSet.ObiektDataSet, WyborOsobDataSet.XKOPforWYBOROSOB.TableName, SymbolXNagObEw);
			}
			/// <summary>
			/// Left empty, so reloading a single person does nothing in this context.
			/// </summary>
			public void WczytanieNrEwidWYBOROSOBDataSet(int nrewid) { }
		}

		public OknoWyboruOsobTesty()
		{
			Dispose();
			XKOPBase.SetBaza(baza);
			// Three people with statuses P, U and AP. The test expects Cichy (AP) never to appear,
			// and unchecking the employee node to drop only Adamska (P).
			foreach (var o in new[] { new { Nr = 9201, N = "Adamska", S = "P" }, new { Nr = 9202, N = "Bednarz", S = "U" }, new { Nr = 9203, N = "Cichy", S = "AP" } })
				new XKOP(o.Nr, "T9W") { nazwisko = o.N, imie1 = "Ewa", status = o.S, oper = "TEST" }.Dopisz();
		}

		public void Dispose()
		{
			// Also removes person 9204 of register XKP and its contract-history and
			// cell-dictionary rows, which only the payroll test creates.
			baza.PolBezW("delete from XKOP where SySlow='T9W' or (SySlow='XKP' and NrEwid=9204)");
			baza.PolBezW("delete from KPKHP where NrEwid=9204");
			baza.PolBezW("delete from KPSlKOrg where SySlow='XSK' and Kod='T9K'");
		}

		/// <summary>Uprawnienia operatora (z prawem albo bez, gdy prawo null) i menu programu ustawione dla nich.</summary>
		Uprawnienia Prawa(string prawo, string nazwa, string login, out MenuProgramu menu)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			// With prawo null the table stays empty, and the operator gets no permissions at all.
			if (prawo != null) t.Rows.Add(prawo, "T");
			Uprawnienia upr = new Uprawnienia(t, nazwa, login, "INFRA", null);
			upr.SetBaza(baza);
			// The menu is built from the types in XKOP's assembly. The payroll test finds its menu
			// item there.
			menu = new MenuProgramu(baza, upr, typeof(XKOP).Assembly);
			menu.Inicjuj();
			return upr;
		}

		[Fact]
		public void OknoPokazujeOsobyBezArchiwalnychAStatusZawezaSiatke()
		{
			MenuProgramu menu;
			Uprawnienia upr = Prawa(null, "Kadrowa", "KADRY", out menu);
			Kontekst ctx = new Kontekst { UprawnieniaOperatora = upr };
			string[] naPoczatku = null, bezPracownikow = null, naglowki = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				OknoWyborOsobXKOP okno = Application.OpenForms.OfType<OknoWyborOsobXKOP>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				// Reads surnames from the grid's BindingSource, which holds the rows the grid
				// currently binds. They are sorted so the assertions do not depend on grid order.
				Func<string[]> nazwiska = () => ((BindingSource)okno.GridOknoWyboruKP.DataSource).Cast<DataRowView>().Select(v => (string)v["Nazwisko"]).OrderBy(n => n).ToArray();
				naPoczatku = nazwiska();
				naglowki = Ekran.Naglowki(okno.GridOknoWyboruKP);
				TreeView statusy = (TreeView)okno.Controls.Find("treeStatus", true)[0];
				// Expected to hide status-P people. After this, only Bednarz (U) should remain in
				// the list.
				statusy.Nodes[0].Nodes["PracownikNode"].Checked = false;
				bezPracownikow = nazwiska();
				// Closing the window lets WywolanieInfraMenu return, so the assertions run.
				okno.Close();
			};
			zegar.Start();
			try { new OknoWyborOsobXKOP(ctx).WywolanieInfraMenu(null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "Adamska", "Bednarz" }, naPoczatku);
			Assert.Equal(new[] { "Bednarz" }, bezPracownikow);
			Assert.Equal(new[] { "Nr ewidencyjny", "Nazwisko", "Imię", "Drugie imię", "PESEL", "Status", "Komórka" }, naglowki);
		}

		[Fact]
		public void OknoKartotekPlacowychPokazujePodpisyKolumn()
		{
			MenuProgramu menu;
			// Grants permission "KP". Only the out menu is used.
			Prawa("KP", "Płacowa", "PLACE", out menu);
			// Osoba rejestru XKP w komórce (historia umowy): kolumna Komórka pokazuje kod i nazwę skróconą komórki.
			new XKOP(9204, "XKP") { nazwisko = "Komorkowa", imie1 = "Ewa", status = "P", oper = "TEST" }.Dopisz();
			// The contract-history row places 9204 in cell T9K. The dictionary row below gives
			// that cell its short name KT9, so the Komórka column is expected to read "T9K KT9".
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Komorka) values (9204, '1', 'T/1', '2024-01-01', 'U', 'T9K')");
			baza.PolBezW("insert into KPSlKOrg (SySlow, Kod, Nazwa, NazwaSkr) values ('XSK', 'T9K', 'Komorka testu', 'KT9')");
			string[] naglowki = null, wiersz = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				Form okno = Application.OpenForms.OfType<Infra.KP.Kadry.KPPLA.FrmWyborOsobKPPLA>().FirstOrDefault(f => f.Visible);
				if (okno == null) return;
				zegar.Stop();
				naglowki = Ekran.Naglowki(okno.Controls.Find("gridOknoWyboruKP", true)[0]);
				// Grid rows come back as '|'-joined cell texts. The "9204|" prefix keeps only the
				// test's person, since register XKP may hold others.
				wiersz = Ekran.Wiersze(okno.Controls.Find("gridOknoWyboruKP", true)[0]).Where(w => w.StartsWith("9204|")).ToArray();
				okno.Close();
			};
			zegar.Start();
			try { menu.Wywolaj(menu.DajPozycje().Single(p => p.Metoda.Name == "PokazPlacoweKartoteki"), null); } finally { zegar.Dispose(); }

			Assert.Equal(new[] { "Nr ewidencyjny", "Nazwisko", "Imię", "Drugie imię", "PESEL", "Status", "Komórka" }, naglowki);
			// The empty fields between the first name and P are the second name and PESEL, which
			// were never set.
			Assert.Equal(new[] { "9204|Komorkowa|Ewa|||P|T9K KT9" }, wiersz);
		}
	}
}
