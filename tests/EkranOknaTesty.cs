// Co widać na ekranie: okna, które czytają swoje zasoby (ComponentResourceManager
// w InitializeComponent), mają je w budowie pod nazwą, o którą proszą; przyciski okien pisanych tu leżą w oknie.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.KP.ExportZUS;
using Infra.KP.Kadry.KPEKP;
using Infra.KP.ListaPlac;
using Infra.KP.OkresyObrachunkowe;
using Infra.KP.PPK;
using Infra.KP.Wspolne.Widok;
using Infra.Start;
using Infra.Typy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class EkranOknaTesty
	{
		/// <summary>
		/// Każdy typ obu budów, który czyta zasoby przez ComponentResourceManager(typeof(X)) (GetString, GetObject,
		/// ApplyResources), ma w budowie zasób X.resources: czytanie nie rzuca MissingManifestResourceException.
		/// </summary>
		[Fact]
		public void ZasobyOkienSaWBudowie()
		{
			List<string> braki = new List<string>();
			foreach (Assembly a in new[] { typeof(CtrlKPEKP).Assembly, Assembly.Load("GenerSQL") })
				foreach (Type t in a.GetTypes())
					foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						byte[] il = m.GetMethodBody()?.GetILAsByteArray();
						Type zasoby = null;
						for (int i = 0; il != null && i + 5 <= il.Length; i++)
						{
							int znak = BitConverter.ToInt32(il, i + 1);
							// ldtoken X; call GetTypeFromHandle; newobj ComponentResourceManager(Type)
							if (il[i] == 0xD0 && (znak >> 24 == 1 || znak >> 24 == 2) && i + 15 <= il.Length && il[i + 10] == 0x73 && Wywolanie(t, BitConverter.ToInt32(il, i + 11))?.DeclaringType == typeof(System.ComponentModel.ComponentResourceManager))
								zasoby = t.Module.ResolveType(znak);
							else if ((il[i] == 0x6F || il[i] == 0x28) && zasoby != null && typeof(ResourceManager).IsAssignableFrom(Wywolanie(t, znak)?.DeclaringType)
								&& zasoby.Assembly.GetManifestResourceInfo(zasoby.FullName + ".resources") == null)
							{
								braki.Add(zasoby.FullName + ".resources");
								break;
							}
						}
					}
			Assert.True(braki.Count == 0, string.Join("\n", braki.Distinct()));
		}

		/// <summary>
		/// Okna pisane tu, utworzone tak jak tworzą je ich wywołania i pokazane: każdy widoczny przycisk i pole tekstowe
		/// leży całe w oknie i w swoim rodzicu (np. pasek akcji rejestru list płac), podpis przycisku paska mieści się w nim;
		/// tak samo przycisk szukania listy z ramy (warunki statystyk imiennych); każdy przycisk ma narysowany podpis albo obrazek;
		/// okno bez przycisków paska tytułu (składnik umowy) ma całą wysokość obszaru roboczego.
		/// </summary>
		[Fact]
		public void LiteraIWOknieKomunikatuNieDajeBledu()
		{
			// Ostrzeżenie programu (przycisk OK) po włączeniu przez start (MenuProgramu.Inicjuj) obsługi okien pod Mono; litera
			// "i" jak w pętli komunikatów (filtry, potem kontrolka z fokusem): bez wyjątku, okno zostaje jak na .NET.
			OknaModalne.Wlacz();
			Exception blad = null;
			bool? zostalo = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				Form k = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
				if (k == null) return;
				zegar.Stop();
				Message m = Message.Create((k.ActiveControl ?? k).Handle, 0x102, (IntPtr)'i', IntPtr.Zero);
				try { if (!Application.FilterMessage(ref m)) Control.FromHandle(m.HWnd).PreProcessControlMessage(ref m); }
				catch (Exception ex) { blad = ex; }
				Application.DoEvents();
				zostalo = k.Visible;
				k.Close();
			};
			zegar.Start();
			try { Infra.Standardy.OknaDialogowe.WarningSzablon("Komunikat testu"); } finally { zegar.Dispose(); }
			Assert.Null(blad);
			Assert.True(zostalo);
		}

		[Fact]
		public void PrzyciskiOkienLezaWOknie()
		{
			Uprawnienia upr = Prawa();
			CntrlListaPlac lp = new CntrlListaPlac(upr);
			CntrlKPOkresyObrachunkowe okresy = new CntrlKPOkresyObrachunkowe(upr);
			RokMiesiac rm = new RokMiesiac(2026, 1);
			Func<Form>[] okna =
			{
				() => new FrmKPXOkresyModuly(upr, okresy),
				() => new FrmKPOkresySprawozdawcze(upr, okresy, 1),
				() => new FrmKPSlWzorce(upr, lp),
				() => new FrmKPLpRejestr(upr, lp, 'P', rm, 1),
				() => new FrmGenerowanieLP(upr, lp, 'P', 2026, 1, 1),
				() => new Infra.KP.ListaPlac.Rejestr.FrmKPLpWyborOsob(upr, lp, new KPWyplatyRejestr { okresO = 1, rejestrLP = 'P', rokObrach = 2026, mcObrach = 1, nrListy = 1 }),
				() => new FrmKPWyplatyRaport(upr, lp, 'P', rm, 1),
				() => new Infra.KP.ListaPlac.Przelewy.FrmSumyPrzelewowView(new Infra.KP.ListaPlac.Przelewy.DSKPLpPrzelewy(), "", "", DateTime.Today, lp),
				() => new FrmPPK(upr, new CntrlPPK(upr)),
				() => new Infra.KP.PPK.ExportImport.FrmPPKExportSkladek(upr, new CntrlPPK(upr)),
				() => new FrmKPEXPZUS_Zgloszenia_Osoby(upr),
				() => new FrmDaneWKontekscie(),
				() => new Infra.KP.Kadry.KPZATR.KPZATR_UP_NOWA(),
				() => new Infra.KP.Kadry.KPZATR.OknoWyborOsobKPZATR(Infra.KP.Kadry.KPZATR.CtrlKPZATR.DajUchwyt(upr)),
				() => new Infra.KP.Statystyki.FrmWarunkiPrezentacjiImienne(upr, new Infra.KP.Statystyki.CntrlKPStatystyki(upr), "XKP"),
				() => new Infra.KP.Kadry.KPZATR.KPZATR_ANGAZ_SKLADNIK(),
				() => new Infra.XInfra.FrmXFormyPrawneDM(upr, new Infra.XInfra.CntrlXFormyPrawne(upr)),
			};
			List<string> poza = new List<string>();
			foreach (Func<Form> nowe in okna)
				using (Form okno = nowe())
				{
					okno.Show();
					Application.DoEvents();
					foreach (Control c in Kontrolki(okno).Where(c => (c is Button || c is TextBoxBase) && c.Visible && !(c.Parent is DataGridView)))
						if (!Ekran.WOknie(c) || !c.Parent.ClientRectangle.Contains(c.Bounds) || c is Button && !Ekran.Narysowany(c))
							poza.Add(okno.GetType().Name + ": " + c.Text + " " + c.Bounds);
					// Ikona błędu pustej wymaganej listy z przyciskiem szukania (model struktury w statystykach imiennych) stoi za przyciskiem, w ramie.
					foreach (InfraC1Combo lista in Kontrolki(okno).OfType<InfraC1Combo>().Where(l => l.Visible && l.BtnSzukajVisible))
					{
						lista._Wymagane = true;
						lista._IsOk();
						Application.DoEvents();
						Control przycisk = lista.Parent.Controls.OfType<Button>().Single(b => b.Text == "..." && b.Top == lista.Top);
						foreach (Control c in lista.Parent.Controls.Cast<Control>().Where(c => c.Visible && c != przycisk && (c.Bounds.IntersectsWith(przycisk.Bounds) || !lista.Parent.ClientRectangle.Contains(c.Bounds))))
							poza.Add(okno.GetType().Name + ": " + c.GetType().Name + " " + c.Bounds + " pod " + przycisk.Bounds);
					}
					// Podpis przycisku paska (np. dwuwierszowy pod ikoną) mieści się w przycisku.
					foreach (ToolStripItem i in Kontrolki(okno).OfType<ToolStrip>().Where(p => p.Visible).SelectMany(p => p.Items.Cast<ToolStripItem>()).Where(i => i.Visible && i.DisplayStyle != ToolStripItemDisplayStyle.Image))
						if (i.Bounds.Height < TextRenderer.MeasureText(i.Text, i.Font).Height || i.Bounds.Width < TextRenderer.MeasureText((i.Text ?? "").Replace("&", ""), i.Font).Width)
							poza.Add(okno.GetType().Name + ": " + i.Text + " " + i.Bounds);
					okno.Close();
				}
			Assert.True(poza.Count == 0, string.Join("\n", poza));
		}

		/// <summary>Słownik miejsc pracy (wybór miejsca pracy w aneksie umowy) otwiera się z obrazkami drzewa z zasobów okna;
		/// miejsce pracy wpisane po Dopisz i OK staje w drzewie.</summary>
		[Fact]
		public void SlownikMiejscPracyOtwieraSieZObrazkamiDrzewaIDopisujeMiejsce()
		{
			Infra.KP.Slowniki.CtrlKPSlMPracy ctrl = Infra.KP.Slowniki.CtrlKPSlMPracy.DajUchwyt(Prawa());
			int obrazki = -1;
			string[] wezly = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += delegate
			{
				Form okno = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Infra.KP.Slowniki.SlMPracy && f.Visible);
				if (okno == null) return;
				zegar.Stop();
				TreeView drzewo = (TreeView)okno.Controls.Find("miejscapracyTreeView", true)[0];
				obrazki = drzewo.ImageList.Images.Count;
				((Button)okno.Controls.Find("buttonDopisz", true)[0]).PerformClick();
				okno.Controls.Find("miejscepracyTextBox", true)[0].Text = "Hala testu";
				((Button)okno.Controls.Find("buttonOK", true)[0]).PerformClick();
				wezly = drzewo.Nodes.Cast<TreeNode>().Select(w => w.Text).ToArray();
				okno.Close();
			};
			zegar.Start();
			try { ctrl.WywolanieSlMPracy(null); }
			finally
			{
				zegar.Dispose();
				Baza.Dostep().PolBezW("delete from KPSlMPracy where Znacznik='\"Hala testu\"'");
			}
			Assert.Equal(2, obrazki);
			Assert.Contains("\"Hala testu\"", wezly);
		}

		/// <summary>Usunięcie ostatniego znacznika miejsca pracy zostawia to miejsce pracy w danych słownika.</summary>
		[Fact]
		public void UsuniecieOstatniegoZnacznikaZostawiaMiejscePracy()
		{
			DostepBd baza = Baza.Dostep();
			baza.PolBezW("insert into KPSlMPracy (IdRodzica, IdMPracy, Znacznik, Domyslny) values (31990, 31990, 'Hala G3', 0), (31990, 31991, 'Stanowisko G3', 0)");
			try
			{
				Infra.KP.Slowniki.CtrlKPSlMPracy ctrl = Infra.KP.Slowniki.CtrlKPSlMPracy.DajUchwyt(Prawa());
				ctrl.WczytanieDanychKPSLMPRACYDataSet();
				Assert.True(ctrl.UsuniecieZapisu(Infra.KP.Slowniki.KPSlMPracy.DajObiekt(31990, 31991), null));
				Assert.NotNull(ctrl.KPSlMPracyDataSet.MiejscaPracy.FindByIdRodzica(31990));
			}
			finally { baza.PolBezW("delete from KPSlMPracy where IdRodzica=31990"); }
		}

		/// <summary>Okno okresów: siatka okresów modułów (siatka podrzędna okresów) nie zakrywa okresów; klik w nagłówek wiersza
		/// okresu rozwija pod nim okresy modułów tego okresu (bieżący okres ma otwarty XAD).</summary>
		[Fact]
		public void OknoOkresowRozwijaOkresyModulowPodWierszemOkresu()
		{
			Uprawnienia upr = Prawa();
			using (Infra.XInfra.FrmXOkresy okno = new Infra.XInfra.FrmXOkresy(upr, new Infra.XInfra.CntrlXOkresy(upr)))
			{
				okno.Show();
				Application.DoEvents();
				C1.Win.C1TrueDBGrid.C1TrueDBGrid[] siatki = Kontrolki(okno).OfType<C1.Win.C1TrueDBGrid.C1TrueDBGrid>().ToArray();
				C1.Win.C1TrueDBGrid.C1TrueDBGrid okresy = siatki.Single(g => g.ChildGrid != null), moduly = okresy.ChildGrid;
				Assert.False(moduly.Visible);
				DataGridView dgv = Ekran.Siatka(okresy);
				int wiersz = dgv.Rows.Cast<DataGridViewRow>().First(w => Ekran.Wiersze(okresy)[w.Index].StartsWith(Infra.XInfra.CntrlXOkresy.okresFirmy.okresO + "|")).Index;
				Ekran.KliknijNaglowekWiersza(dgv, wiersz);
				Application.DoEvents();
				Assert.True(moduly.Visible);
				Assert.Contains(Ekran.Wiersze(moduly), w => w.StartsWith("XAD|" + Infra.XInfra.CntrlXOkresy.okresFirmy.dataOd.Year + "|"));
				Assert.Equal(new[] { "Moduł", "Rok", "Miesiąc" }, Ekran.Naglowki(moduly).Take(3));
				okno.Close();
			}
		}

		static Uprawnienia Prawa()
		{
			DostepBd baza = Baza.Dostep();
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("KP", "T");
			Uprawnienia upr = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			upr.SetBaza(baza);
			new MenuProgramu(baza, upr, typeof(CtrlKPEKP).Assembly).Inicjuj();
			return upr;
		}

		static IEnumerable<Control> Kontrolki(Control c)
		{
			return c.Controls.Cast<Control>().SelectMany(d => new[] { d }.Concat(Kontrolki(d)));
		}

		static MethodBase Wywolanie(Type t, int znak)
		{
			try { return t.Module.ResolveMethod(znak); } catch (ArgumentException) { return null; }
		}
	}
}
