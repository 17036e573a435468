// Testy zadań PPK części 003 (Infra.KP.PPK.CntrlPPK) uruchamianych z menu programu: "PPK: Słownik instytucji PPK"
// zapisuje instytucję wpisaną w siatce (i jej zaznaczenie "Aktywna" przy Zapisz bez wyjścia z wiersza), "PPK: Uczestnicy PPK" pokazuje uczestnika instytucji z jego zdarzeniem
// i cały tekst przycisku "Odmowa przystąpienia" obok jego obrazka, a okno wyboru daty jego wydruków całe pytanie;
// oraz zasady PPK: status uczestnika wg zdarzenia i daty domyślne (pierwsza wpłata, wznowienie wpłat co 4 lata od 2019).
// Wiersze własne testu: instytucja o losowym identyfikatorze T..., osoba 900741. Okna potrzebują ekranu (Xvfb).
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.PPK;
using Infra.Start;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Czesc003")]
	public class PPKTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		readonly string id = "T" + new Random().Next(100000, 999999);

		public void Dispose()
		{
			baza.PolBezW("delete from KPKOP_PPK where IdPPK=@0", id, DbType.AnsiString, id.Length);
			baza.PolBezW("delete from XFirmaCechyPPK where IdPPK=@0", id, DbType.AnsiString, id.Length);
			baza.PolBezW("delete from XKOP where SySlow='XKP' AND NrEwid=900741");
		}

		Uprawnienia Prawa()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Permission");
			t.Columns.Add("Given");
			t.Rows.Add("PPK", "T");
			Uprawnienia u = new Uprawnienia(t, "Płacowa", "PLACE", "INFRA", null);
			u.SetBaza(baza);
			return u;
		}

		/// <summary>Uruchamia zadanie CntrlPPK z menu; przyOknie dostaje okno typu T; komunikaty (MessageBox) zamyka.</summary>
		void Uruchom<T>(string metoda, Action<T> przyOknie) where T : Form
		{
			MenuProgramu menu = new MenuProgramu(baza, Prawa(), typeof(CntrlPPK).Assembly);
			menu.Inicjuj();
			var poz = menu.DajPozycje().Single(p => p.Klasa == typeof(CntrlPPK) && p.Metoda.Name == metoda);
			Timer zegar = new Timer { Interval = 300 };
			int tykniecia = 0;
			Exception blad = null;
			zegar.Tick += (s, e) =>
			{
				foreach (Form k in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) k.Close();
				T okno = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (okno != null && okno.Visible && ++tykniecia > 1)
				{
					zegar.Stop();
					try { przyOknie(okno); } catch (Exception ex) { blad = ex; }
					okno.Close();
				}
				else if (++tykniecia > 100) { zegar.Stop(); foreach (T o in Application.OpenForms.OfType<T>().ToArray()) o.Close(); }
			};
			zegar.Start();
			try { menu.Wywolaj(poz, null); } finally { zegar.Dispose(); }
			if (blad != null) throw new Exception("Błąd w oknie", blad);
		}

		/// <summary>Wpisuje tekst w komórkę siatki jak użytkownik (edycja komórki; zatwierdza ją przejście do następnej).</summary>
		static void Wpisz(DataGridView siatka, int wiersz, string kolumna, string tekst)
		{
			siatka.CurrentCell = siatka.Rows[wiersz].Cells[kolumna];
			siatka.BeginEdit(true);
			siatka.EditingControl.Text = tekst;
			siatka.NotifyCurrentCellDirty(true);
		}

		[Fact]
		public void SlownikZapisujeInstytucje()
		{
			Uruchom<FrmPPK>("PokazSlownik", okno =>
			{
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				// Nowy wiersz siatki: identyfikator, nazwa, nr umowy, Enter (przejście do następnego wiersza).
				int nowy = siatka.NewRowIndex;
				Wpisz(siatka, nowy, "IdPPK", id);
				Wpisz(siatka, nowy, "NazwaPPK", "Instytucja testowa");
				Wpisz(siatka, nowy, "NrUmowyPPK", "U/1");
				siatka.CurrentCell = siatka.Rows[nowy + 1].Cells["IdPPK"];
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
			});
			DataTable dt = baza.PolDajDT_DA("select NazwaPPK, NrUmowyPPK, Aktywny from XFirmaCechyPPK where IdPPK=@0", id, DbType.AnsiString, id.Length);
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("Instytucja testowa", dt.Rows[0][0]);
			Assert.Equal("U/1", dt.Rows[0][1]);
			// Zapisana instytucja: zaznaczenie "Aktywna" i Zapisz bez wyjścia z wiersza.
			Uruchom<FrmPPK>("PokazSlownik", okno =>
			{
				DataGridView siatka = okno.Controls.OfType<DataGridView>().Single();
				DataGridViewRow w = siatka.Rows.Cast<DataGridViewRow>().Single(r => id.Equals(r.Cells["IdPPK"].Value));
				siatka.CurrentCell = w.Cells["Aktywny"];
				siatka.BeginEdit(true);
				((IDataGridViewEditingCell)siatka.CurrentCell).EditingCellFormattedValue = true;
				siatka.NotifyCurrentCellDirty(true);
				okno.Controls.OfType<Button>().Single(b => b.Text == "Zapisz").PerformClick();
			});
			Assert.Equal(1, baza.PolDajInt("select count(*) from XFirmaCechyPPK where IdPPK=@0 and Aktywny=1", id, DbType.AnsiString, id.Length));
		}

		/// <summary>Instytucja testu i jej uczestnik 900741 z rejestracją (zgłoszoną albo nie).</summary>
		void Uczestnik(int zgloszono)
		{
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja testowa', '2031-01-01', 1)", id, DbType.AnsiString, id.Length);
			baza.PolBezW("insert into XKOP (SySlow, NrEwid, Nazwisko, Imie1) values ('XKP', 900741, 'Oszczędna', 'Ewa')");
			baza.PolBezW("insert into KPKOP_PPK (NrEwid, IdPPK, DataPrzystapieniaZmiany, Zdarzenie, Data1Naliczenia, CzyIndywWplata, IndywWplataProcent, Aktywny, Zgloszono)"
				+ " values (900741, @0, '2031-02-01', 'REJESTRACJA', '2031-02-02', 0, 0, 1, @1)", id, DbType.AnsiString, id.Length, zgloszono, DbType.Int32, 4);
		}

		[Fact]
		public void UczestnicyPokazujaUczestnikaInstytucji()
		{
			Uczestnik(1);
			DSPPK ds = null;
			string[] wiersze = null, naglowki = null, zdarzenia = null;
			Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
			{
				okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
				ds = (DSPPK)typeof(FrmUczestnicyPPK).GetField("dsPPK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);
				wiersze = Ekran.Wiersze(okno.Controls.Find("dgTree", true).Single());
				naglowki = Ekran.Naglowki(okno.Controls.Find("dgTree", true).Single());
				// Rozwinięcie wiersza uczestnika (klawisz +): pod siatką jego zdarzenia.
				var drzewo = (Infra.Formy.C1FlexDataTree)okno.Controls.Find("dgTree", true).Single();
				drzewo.Row = drzewo.Rows.Fixed;
				drzewo.Expand();
				zdarzenia = Ekran.Wiersze(drzewo.SiatkaPodrzedna);
			});
			// Wiersz uczestnika w siatce: dane osoby, bez tekstu kolumn relacji (dane podrzędne się rozwija), bez kolumn relacji.
			Assert.Contains(wiersze, w => w.Contains("Oszczędna") && w.Contains("REJESTRACJA") && !w.Contains("System.Data"));
			Assert.DoesNotContain(naglowki, n => n.StartsWith("KPKOP_PPK_OSOBY_"));
			Assert.Contains(zdarzenia, w => w.Contains("REJESTRACJA"));
			DSPPK.KPKOP_PPK_OSOBYRow osoba = ds.KPKOP_PPK_OSOBY.FindByNrEwidIdPPK(900741, id);
			Assert.NotNull(osoba);
			Assert.Equal("REJESTRACJA", osoba.Zdarzenie);
			Assert.Equal(StatusPPKEnum.Aktywny, new CntrlPPK(Prawa()).DajStatusWgZdarzenia(osoba.Zdarzenie, osoba.Zgloszono));
		}

		[Fact]
		public void PrzyciskOdmowyMiesciTekstObokObrazka()
		{
			// Niezgłoszona rejestracja: przycisk "Odmowa przystąpienia" - tekst nie wchodzi pod obrazek i przycisk nie zachodzi na sąsiednie.
			Uczestnik(0);
			Button odmowa = null;
			System.Drawing.Rectangle[] inne = null;
			int tekst = 0;
			Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
			{
				okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
				odmowa = okno.Controls.Find("btnRezygnacjaOdmowa", true).OfType<Button>().Single();
				inne = odmowa.Parent.Controls.OfType<Button>().Where(b => b != odmowa && b.Visible).Select(b => b.Bounds).ToArray();
				tekst = TextRenderer.MeasureText(odmowa.Text, odmowa.Font).Width;
			});
			Assert.Equal("Odmowa przystąpienia", odmowa.Text);
			// Tekst wyśrodkowany w przycisku, obrazek przy prawej krawędzi.
			Assert.True((odmowa.Width + tekst) / 2 <= odmowa.Width - odmowa.Image.Width - 4, odmowa.Width + " / " + tekst);
			Assert.DoesNotContain(inne, r => r.IntersectsWith(odmowa.Bounds));
		}

		[Fact]
		public void OznaczJakoWyslaneZglaszaRejestracje()
		{
			// Rejestracja ze stawkami domyślnymi (eksport zdarzeń nie pisze dla niej pliku): "Oznacz jako wysłane" zgłasza ją,
			// informacja o zmianie oczekującej na zgłoszenie znika, a uczestnik jest aktywny.
			Uczestnik(0);
			bool przed = false, po = true;
			Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
			{
				okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
				Control informacja = okno.Controls.Find("lblInformacjaZdarzenie", true).Single();
				przed = informacja.Visible;
				okno.Controls.Find("pnlPrzyciskiUczestnicy", true).Single().Controls.OfType<Button>().Single(b => b.Text == "Oznacz jako wysłane").PerformClick();
				po = informacja.Visible;
			});
			Assert.True(przed);
			Assert.False(po);
			Assert.Equal(1, baza.PolDajInt("select count(*) from KPKOP_PPK where NrEwid=900741 AND IdPPK=@0 AND Zgloszono=1", id, DbType.AnsiString, id.Length));
		}

		[Fact]
		public void InstytucjaBezUczestnikowNieZostawiaPrzyciskowPoprzedniego()
		{
			// Program PPK zmieniony z instytucji z aktywnym uczestnikiem na instytucję bez uczestników: siatka pusta, bez przycisków uczestnika.
			Uczestnik(1);
			string pusta = "U" + id.Substring(1);
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja pusta', '2031-01-01', 1)", pusta, DbType.AnsiString, pusta.Length);
			bool[] przedZmiana = null, poZmianie = null;
			try
			{
				Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
				{
					ComboBox instytucje = okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single();
					Func<bool[]> przyciski = () => new[] { "btnUsun", "btnRezygnacjaOdmowa" }.Select(n => okno.Controls.Find(n, true).Single().Visible).ToArray();
					instytucje.SelectedValue = id;
					przedZmiana = przyciski();
					instytucje.SelectedValue = pusta;
					poZmianie = przyciski();
				});
			}
			finally { baza.PolBezW("delete from XFirmaCechyPPK where IdPPK=@0", pusta, DbType.AnsiString, pusta.Length); }
			Assert.Equal(new[] { true, true }, przedZmiana);
			Assert.Equal(new[] { false, false }, poZmianie);
		}

		[Fact]
		public void WyborDatyWydrukuPokazujeCalePytanie()
		{
			// Uczestnicy PPK → Wydruki → Wydruk nowych osób do zarejestrowania w PPK…: okno wyboru daty mieści całe (najdłuższe) pytanie.
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja testowa', '2031-01-01', 1)", id, DbType.AnsiString, id.Length);
			string pytanie = null;
			int wysokosc = 0, potrzebna = 0;
			Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
			{
				okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
				// zegar okna daty uruchomiony w obsłudze zegara zadania (pod Mono inny zegar nie tyka, dopóki ona trwa)
				Timer zegar = new Timer { Interval = 200 };
				zegar.Tick += (s, e) =>
				{
					foreach (Infra.Formy.FrmWyborDaty w in Application.OpenForms.OfType<Infra.Formy.FrmWyborDaty>().ToArray())
					{
						Label etykieta = w.Controls.OfType<Label>().First();
						pytanie = etykieta.Text;
						wysokosc = etykieta.Height;
						potrzebna = TextRenderer.MeasureText(etykieta.Text, etykieta.Font, new System.Drawing.Size(etykieta.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
						w.DialogResult = DialogResult.Cancel;
					}
				};
				zegar.Start();
				try { ((ToolStripMenuItem)typeof(FrmUczestnicyPPK).GetField("mnuWydrukWymaganychZmianNaDzien", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno)).PerformClick(); }
				finally { zegar.Dispose(); }
			});
			Assert.Equal("Proszę wybrać datę, dla której utworzyć wydurk z listą osób do zapisania do PPK", pytanie);
			Assert.True(potrzebna <= wysokosc, potrzebna + " > " + wysokosc);
		}

		[Fact]
		public void PuszczenieEscZamknietegoDialoguNieZamykaOkna()
		{
			// Dialog okna zamyka się przy wciśnięciu Esc, jego puszczenie trafia już do okna uczestników: ono zostaje; Esc wciśnięty w nim je zamyka.
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja testowa', '2031-01-01', 1)", id, DbType.AnsiString, id.Length);
			bool poPuszczeniu = false, poEsc = true; // okno otwarte (modalne: bez wyniku dialogu)
			Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
			{
				Action<string> klawisz = n => typeof(Control).GetMethod(n, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(okno, new object[] { new KeyEventArgs(Keys.Escape) });
				klawisz("OnKeyUp");
				Application.DoEvents();
				poPuszczeniu = okno.Visible && okno.DialogResult == DialogResult.None;
				klawisz("OnKeyDown");
				klawisz("OnKeyUp");
				Application.DoEvents();
				poEsc = okno.Visible && okno.DialogResult == DialogResult.None;
			});
			Assert.True(poPuszczeniu);
			Assert.False(poEsc);
		}

		[Fact]
		public void EksportZdarzenPokazujeNaglowkiKolumn()
		{
			// Uczestnicy PPK → Import / Eksport → Eksport zdarzeń do pliku…: niezgłoszona rejestracja z podpisanymi kolumnami.
			Uczestnik(0);
			string[] naglowki = null;
			Timer zegar = new Timer { Interval = 300 };
			zegar.Tick += (s, e) =>
			{
				var eksport = Application.OpenForms.OfType<Infra.KP.PPK.ExportImport.FrmPPKExportZdarzen>().FirstOrDefault(f => f.Visible);
				if (eksport == null) return;
				zegar.Stop();
				naglowki = eksport.Controls.OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>().Select(k => k.HeaderText).ToArray();
				eksport.Close();
			};
			zegar.Start();
			try
			{
				Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
				{
					okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
					((ToolStripMenuItem)typeof(FrmUczestnicyPPK).GetField("eksportZdarzeńDoPlikuToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno)).PerformClick();
				});
			}
			finally { zegar.Dispose(); }
			Assert.Equal(new[] { "Nr ewid.", "Data zmiany", "Zdarzenie", "Nazwisko i imiona" }, naglowki.Where(n => n == "Nr ewid." || n == "Data zmiany" || n == "Zdarzenie" || n == "Nazwisko i imiona"));
		}

		[Fact]
		public void WydrukWplatMaTytulIPodpisyKolumn()
		{
			// Uczestnicy PPK → Wydruki → Wydruk wpłat za miesiąc…: OK w warunkach; podgląd z tytułem, opisem i podpisami kolumn.
			baza.PolBezW("insert into XFirmaCechyPPK (IdPPK, NazwaPPK, DataUruchomienia, Aktywny) values (@0, 'Instytucja testowa', '2031-01-01', 1)", id, DbType.AnsiString, id.Length);
			string podglad = null;
			Timer zegar = new Timer { Interval = 200 };
			zegar.Tick += (s, e) => { foreach (FrmWydrukWplatWarunki w in Application.OpenForms.OfType<FrmWydrukWplatWarunki>().Where(f => f.Visible).ToArray()) w.DialogResult = DialogResult.OK; };
			zegar.Start();
			try
			{
				Uruchom<FrmUczestnicyPPK>("PokazUczestnicyPPK", okno =>
				{
					okno.Controls.Find("cbxXFirmaCechyPPK", true).OfType<ComboBox>().Single().SelectedValue = id;
					podglad = ListaPlacObliczeniaTesty.Podglad(() => ((ToolStripMenuItem)typeof(FrmUczestnicyPPK).GetField("mnuWydrukWplat", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno)).PerformClick());
				});
			}
			finally { zegar.Dispose(); }
			Assert.Contains("Lista wpłat przekazanych do PPK", podglad);
			Assert.Matches(@"Nr ewid\.\s+Rok\s+Miesiąc\s+Rejestr\s+Rodzaj", podglad);
		}

		[Fact]
		public void ZasadyStatusuIDatDomyslnych()
		{
			CntrlPPK cntrl = new CntrlPPK(Prawa());
			Assert.Equal(StatusPPKEnum.OczekujeNaRejestracje, cntrl.DajStatusWgZdarzenia("rejestracja", false));
			Assert.Equal(StatusPPKEnum.Rezygnacja, cntrl.DajStatusWgZdarzenia("REZYGNACJA", true));
			Assert.Equal(new DateTime(2031, 5, 16), cntrl.DajDomyslnaDate1Wplaty(new DateTime(2031, 5, 15), true));
			Assert.Equal(new DateTime(2031, 6, 1), cntrl.DajDomyslnaDate1Wplaty(new DateTime(2031, 5, 15), false));
			Assert.Equal(new DateTime(2023, 4, 1), cntrl.DajDomyslnaDateWznowienia(new DateTime(2022, 12, 31)));
			Assert.Equal(new DateTime(2027, 4, 1), cntrl.DajDomyslnaDateWznowienia(new DateTime(2023, 1, 1)));
		}
	}
}
