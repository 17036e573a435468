// Test okna absencji części 003 (przycisk "Absencje" okna wyboru osób karty pracy z menu programu): po dialogu zmiany
// absencji zamkniętym przez OK (i po pytaniu o usunięcie, i po słowniku symboli absencji) okno absencji daje się aktywować nad oknem wyboru osób, z którego je otwarto (pod Mono
// chowało się pod nim). Przycisk "Plan urlopu" zakładki wniosków otwiera okno planowania urlopów, w którym plan dopisuje się
// dialogiem, a plan sięgający za koniec umowy realizuje się absencją skróconą do końca umowy. Wiersze własne testu: osoba XKP o losowym numerze z umową o pracę i jedną absencją (i jej plany urlopów).
// Bez praw do absencji umów cywilnoprawnych absencję umowy o pracę można zmienić.
// Okna potrzebują ekranu (Xvfb). Baza: 000_Infra/baza.sh.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Kadry.KPEKP;
using Infra.Start;
using Infra.XInfra.XKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class AbsencjeOknoKolejnoscTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly int nrEwid = new Random().Next(9600000, 9699999);

		public AbsencjeOknoKolejnoscTesty()
		{
			Dispose();
			XKOPBase.SetBaza(baza);
			new XKOP(nrEwid, "XKP") { nazwisko = "K20Absencje" + nrEwid, imie1 = "Jan", status = "P", oper = "TEST" }.Dopisz();
			string rok = DateTime.Today.Year.ToString();
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, PodstDodat, KodUmowy, DataUmowyOd, StatusZatrudn, Oper, DataCzas) values ('1', @0, '1', 'P', 'UP', '" + rok + "-01-01', 'P', 'TEST', now())",
				nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany, Kalendarz) values (@0, '1', '1', '" + rok + "-01-01', 'U', 0)", nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into XSlSkPl (KodSkl, SySlowSkPl, NazwaSkr, NazwaDoPaska, RodzajMiaryEw, TypSkPl, Cykl) values ('K20A', 'A', 'Absencja K20', 'Absencja K20', 'D', 'W', 'M')");
			baza.PolBezW("insert into KPAbsenc select '1', @0, 1, '1', 'P', 'K20A', '" + rok + "-01-05', '" + rok + "-01-05', 0, '" + rok + "-01-05', '" + rok + "-01-05', 1, 0, 0, '', 'F', '" + rok
				+ "-01-05', '" + rok + "-01-05', '" + rok + "-01-05', null, null, 0, null, 0, '', '', '', '', '', null, '', null, 0, null, 0, null, '', 'TEST', now()", nrEwid, DbType.Int32, 4);
		}

		public void Dispose()
		{
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPAbsenc", "KPPlanUrlopu" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XKOP where SySlow='XKP' and NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from XSlSkPl where KodSkl='K20A'");
		}

		[Fact]
		public void PoZmianieAbsencjiOknoAbsencjiZostajeAktywne()
		{
			// Symbol wpisany, wiersz absencji wybrany, "Zmień", w dialogu OK: po nim okno absencji daje się aktywować nad oknem wyboru.
			string komunikat = null;
			bool zapisana = false, nadOknemWyboru = false;
			Przycisk(f =>
			{
				WpiszSymbol(f);
				Timer z = new Timer { Interval = 300 };
				z.Tick += (s, e) =>
				{
					Form d = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && o.Modal && !(o is OknoWyborOsobKPEKP));
					if (d == null) return;
					if (d is KPEKP_ABSENC_DopiszA)
					{
						zapisana = true;
						((Button)typeof(KPEKP_ABSENC_DopiszA).GetField("buttonOK", bf).GetValue(d)).PerformClick();
					}
					else { komunikat = d.Text; d.Close(); }
				};
				z.Start();
				((Button)Pole(f, "buttonZmien")).PerformClick();
				z.Dispose();
				// Mono aktywuje z powrotem okno modalne (okno wyboru), gdy aktywowane okno ma ten sam kontekst pętli co ono.
				var kontekst = typeof(Form).GetField("context", bf);
				Form wybor = Application.OpenForms.OfType<OknoWyborOsobKPEKP>().Single();
				nadOknemWyboru = kontekst.GetValue(f) != kontekst.GetValue(wybor);
				Czekaj();
				f.Close();
				return true;
			});
			Assert.True(zapisana);
			Assert.Null(komunikat);
			Assert.True(nadOknemWyboru, "okno absencji po dialogu nie daje się aktywować nad oknem wyboru");
		}

		[Fact]
		public void PoUsunieciuAbsencjiOknoAbsencjiZostajeNadOknemWyboru()
		{
			// Symbol wpisany, wiersz absencji wybrany, "Usuń", w pytaniu "Yes": po nim okno absencji daje się aktywować nad oknem wyboru.
			bool zapytano = false, nadOknemWyboru = false;
			Przycisk(f =>
			{
				WpiszSymbol(f);
				Timer z = new Timer { Interval = 300 };
				z.Tick += (s, e) =>
				{
					Form d = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && o.Modal && !(o is OknoWyborOsobKPEKP));
					if (d == null) return;
					zapytano = true;
					d.DialogResult = DialogResult.Yes;
				};
				z.Start();
				((Button)Pole(f, "buttonUsun")).PerformClick();
				z.Dispose();
				var kontekst = typeof(Form).GetField("context", bf);
				nadOknemWyboru = kontekst.GetValue(f) != kontekst.GetValue(Application.OpenForms.OfType<OknoWyborOsobKPEKP>().Single());
				Czekaj();
				f.Close();
				return true;
			});
			Assert.True(zapytano);
			Assert.True(nadOknemWyboru, "okno absencji po pytaniu nie daje się aktywować nad oknem wyboru");
		}

		[Fact]
		public void BezPrawDoAbsencjiUmowCywilnoprawnychAbsencjeUmowyOPraceMoznaZmienic()
		{
			// Prawa KP bez absencji umów cywilnoprawnych (KP/EKP/UCABS odebrane); symbol wpisany, wiersz absencji umowy o pracę
			// wybrany: "Zmień" dostępny.
			bool zmien = false;
			Przycisk(f =>
			{
				WpiszSymbol(f);
				zmien = ((Button)Pole(f, "buttonZmien")).Enabled;
				f.Close();
				return true;
			}, "KP/EKP/UCABS");
			Assert.True(zmien);
		}

		[Fact]
		public void PoSlownikuSymboliOknoAbsencjiZostajeNadOknemWyboru()
		{
			// Przycisk obok "Symbol absencji", słownik symboli zamknięty: po nim okno absencji daje się aktywować nad oknem wyboru.
			string slownik = null;
			bool nadOknemWyboru = false;
			Przycisk(f =>
			{
				Control symbol = (Control)Pole(f, "absencjaProstySlownik");
				Timer z = new Timer { Interval = 300 };
				z.Tick += (s, e) =>
				{
					Form d = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && o.Modal && o != f && !(o is OknoWyborOsobKPEKP));
					if (d == null) return;
					slownik = d.Text;
					d.Close();
				};
				z.Start();
				symbol.Controls.OfType<Button>().Single().PerformClick();
				z.Dispose();
				var kontekst = typeof(Form).GetField("context", bf);
				nadOknemWyboru = kontekst.GetValue(f) != kontekst.GetValue(Application.OpenForms.OfType<OknoWyborOsobKPEKP>().Single());
				f.Close();
				return true;
			});
			Assert.NotNull(slownik);
			Assert.True(nadOknemWyboru, "okno absencji po słowniku symboli nie daje się aktywować nad oknem wyboru");
		}

		[Fact]
		public void PlanUrlopuDopisanyDialogiemJestWSiatce()
		{
			// Zakładka wniosków, "Plan urlopu", w oknie planowania "Dopisz", w dialogu daty, kod i OK: siatka planów pokazuje plan.
			int rok = DateTime.Today.Year;
			string[] wiersz = null;
			Przycisk(f =>
			{
				WpiszSymbol(f);
				((TabControl)Pole(f, "tabGrid")).SelectedTab = (TabPage)Pole(f, "tabpageWnioski");
				((Button)Pole(f, "btnPlanUrlopu")).PerformClick();
				Form plan = Application.OpenForms.OfType<Infra.KP.Kadry.KPEKP_HARCZP.Widok.FrmPlanUrlopow>().Single();
				Timer z = new Timer { Interval = 300 };
				z.Tick += (s, e) =>
				{
					Form d = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Visible && o.Modal && o != plan && !(o is OknoWyborOsobKPEKP));
					if (d == null) return;
					z.Stop();
					TextBox[] pola = d.Controls.OfType<TextBox>().ToArray();
					pola[0].Text = rok + "-08-03"; pola[1].Text = rok + "-08-07"; pola[2].Text = "K20A";
					d.Controls.OfType<Button>().Single(b => b.Text == "&OK").PerformClick();
				};
				z.Start();
				((Button)plan.Controls.Find("btnDopisz", true).Single()).PerformClick();
				z.Dispose();
				DataGridView g = (DataGridView)plan.Controls.Find("gridPlany", true).Single();
				wiersz = g.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
				plan.Close();
				return true;
			});
			Assert.Equal(new[] { string.Join("|", new DateTime(rok, 8, 3).ToString("d"), new DateTime(rok, 8, 7).ToString("d"), "K20A", "P", "1", "") }, wiersz);
		}

		[Fact]
		public void PlanUrlopuZaKoniecUmowyRealizowanyDoKoncaUmowy()
		{
			// Umowa zakończona 5.08, plan urlopu 3-7.08: w oknie planowania "Realizuj plan" zapisuje absencję 3-5.08.
			int rok = DateTime.Today.Year;
			baza.PolBezW("update KPKUPiC set DataZakoncz=@1 where NrEwid=@0", nrEwid, DbType.Int32, 4, new DateTime(rok, 8, 5), DbType.DateTime, 8);
			baza.PolBezW("insert into KPPlanUrlopu (NrEwid, PodstDodat, OkresOd, OkresDo, KodAbsencji, TypUmowy, NrUmowy) values (@0, 'P', @1, @2, 'K20A', '1', '1')",
				nrEwid, DbType.Int32, 4, new DateTime(rok, 8, 3), DbType.DateTime, 8, new DateTime(rok, 8, 7), DbType.DateTime, 8);
			string blad = null;
			Przycisk(f =>
			{
				WpiszSymbol(f);
				((TabControl)Pole(f, "tabGrid")).SelectedTab = (TabPage)Pole(f, "tabpageWnioski");
				((Button)Pole(f, "btnPlanUrlopu")).PerformClick();
				Form plan = Application.OpenForms.OfType<Infra.KP.Kadry.KPEKP_HARCZP.Widok.FrmPlanUrlopow>().Single();
				try { ((Button)plan.Controls.Find("btnRealizuj", true).Single()).PerformClick(); }
				catch (Exception e) { blad = e.Message; }
				plan.Close();
				plan.Dispose();
				return true;
			});
			Assert.Null(blad);
			DataTable a = baza.PolDajDT_DA("select DataOd, DataDo from KPAbsenc where NrEwid=@0 and DataOd=@1", nrEwid, DbType.Int32, 4, new DateTime(rok, 8, 3), DbType.DateTime, 8);
			Assert.Equal(new[] { new DateTime(rok, 8, 5) }, a.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["DataDo"])).ToArray());
		}

		[Fact]
		public void PolaOsobyNieWchodzaPodEtykietyOkna()
		{
			// Pola osoby z okna bazowego (Nr akt, Nazwisko, drugie imię) kończą się przed etykietami "Komórka", "Stanow.", "Etat".
			string[] nakladki = null;
			Przycisk(f =>
			{
				Control g = f.Controls.Find("groupNazwiskoImiona", true)[0];
				nakladki = g.Controls.OfType<Label>().Where(l => l.Visible).SelectMany(l => g.Controls.OfType<TextBox>()
					.Where(t => t.Visible && t.Bounds.IntersectsWith(l.Bounds)).Select(t => l.Text + "/" + t.Name)).ToArray();
				return true;
			});
			Assert.Empty(nakladki);
		}

		static readonly System.Reflection.BindingFlags bf = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

		/// <summary>Prywatne pole okna absencji (z projektanta).</summary>
		static object Pole(Form f, string nazwa) { return typeof(KPEKP_ABSENC).GetField(nazwa, bf).GetValue(f); }

		/// <summary>Pętla komunikatów przez 2 s (okno wczytuje dane).</summary>
		static void Czekaj() { for (DateTime k = DateTime.Now.AddSeconds(2); DateTime.Now < k; System.Threading.Thread.Sleep(50)) Application.DoEvents(); }

		/// <summary>Symbol absencji testu wpisany w oknie, jak po wyjściu z pola.</summary>
		static void WpiszSymbol(Form f)
		{
			Czekaj();
			((Control)Pole(f, "absencjaProstySlownik")).Text = "K20A";
			typeof(KPEKP_ABSENC).GetMethod("absencjaProstySlownik_Validated", bf).Invoke(f, new object[] { null, EventArgs.Empty });
			Czekaj();
		}

		/// <summary>Okno wyboru osób karty pracy z menu programu (prawa KP bez odebranych), osoba testu wybrana, klik "Absencje"; okno absencji obsłużone przez obsluz.</summary>
		void Przycisk(Func<Form, bool> obsluz, params string[] odebrane)
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission"); t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			foreach (string o in odebrane) t.Rows.Add(o, "N");
			Uprawnienia upr = new Uprawnienia(t, "Kadrowa", "KADRY", "INFRA", null);
			upr.SetBaza(baza);
			MenuProgramu menu = new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CtrlKPEKP) && p.Metoda.Name == "OknoWyboruOsobKPEKP");
			Form[] poczatkowe = Application.OpenForms.Cast<Form>().ToArray();
			bool klikniete = false, obsluzone = false;
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			zegar.Tick += (s, e) =>
			{
				if (++tykniecia > 100 || obsluzone) { zegar.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !poczatkowe.Contains(f)).Reverse().ToArray()) f.Close(); return; }
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !poczatkowe.Contains(f)).ToArray())
				{
					if (f is OknoWyborOsobKPEKP okno && !klikniete)
					{
						klikniete = true;
						okno.RefCtrlKontekstowa.WybierzOsoby(nrEwid);
						for (int i = okno.GridOknoWyboruKP.Rows.Fixed; i < okno.GridOknoWyboruKP.Rows.Count; i++)
							if ((okno.GridOknoWyboruKP.Rows[i].DataSource as DataRowView)?.Row["NrEwid"].Equals(nrEwid) == true) okno.GridOknoWyboruKP.Row = i;
						ToolStripButton b = (ToolStripButton)typeof(OknoWyborOsobKPEKP).GetField("toolstripbuttonAbsencje", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(okno);
						okno.BeginInvoke((Action)(() => b.PerformClick()));
					}
					else if (f is KPEKP_ABSENC && !obsluzone)
					{
						zegar.Stop();
						obsluzone = obsluz(f);
						zegar.Start();
					}
				}
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
		}
	}
}
