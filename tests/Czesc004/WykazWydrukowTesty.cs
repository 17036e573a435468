// Test zadania "Wykaz wydruków" (Wydruki.Wykaz.CntrlWykazWydrukow): ścieżka danych wykazu na bazie
// MariaDB z 000_Infra/baza.sh (127.0.0.1:3307, baza infra, użytkownik infra/infra). Test dopisuje
// własne wydruki w modułach o losowych symbolach i usuwa je na końcu. Test okna
// (OknoWykazuPokazujeDozwoloneWydruki) potrzebuje ekranu (DISPLAY, Xvfb).
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Wydruki.Podstawy;
using Wydruki.Wykaz;
using Xunit;

/// <summary>
/// Each test gets a new instance. The constructor inserts a fresh set of prints under two random
/// module symbols, and Dispose deletes everything stored under them. Other modules in the database
/// are left alone and can also appear in results that are not filtered by module.
/// </summary>
public class WykazWydrukowTest : IDisposable
{
	readonly DostepBd baza;
	readonly string modA;
	readonly string modB;
	readonly CntrlWykazWydrukow cntrl;

	public WykazWydrukowTest()
	{
		// The print, version and language classes read through static SetBaza, so these calls must
		// come before Dopisz and before the controller loads any data.
		baza = Infra.Testy.Jednostkowe.Baza.Dostep();
		XWydrukiWykJez.SetBaza(baza);
		XWydrukiWersje.SetBaza(baza);
		XJezykiTeksty.SetBaza(baza);
		XWydrukiJezykiTeksty.SetBaza(baza);
		Wydruki.XJezyki.SetBaza(baza);

		// Six uppercase hex characters from a new Guid, e.g. "TA4F0C2A" and "TB4F0C2A". Each
		// instance gets its own pair, so runs do not clash on module symbols.
		string sufiks = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
		modA = "TA" + sufiks;
		modB = "TB" + sufiks;

		// Operator z prawami do całego modułu XX i do jednej funkcji KP; HR nie ma.
		cntrl = CntrlWykazWydrukow.DajUchwyt(DajUprawnienia());

		// A-1 exists in three languages, and A-2 is not printable from the list. The keys map to
		// permissions: under the grants "XX" and "KP/SLOW/LISTA" the tests expect A-1, A-2 and B-1
		// shown, and A-3 (HR) and A-4 (KP/SLOW/INNE) hidden.
		Dopisz("PL", modA, "A-1", "Lista płac", "Lista płac", "za miesiąc", "XX-SLOW-WYDRUKI", true);
		Dopisz("EN", modA, "A-1", "Payroll", "Payroll", "", "XX-SLOW-WYDRUKI", true);
		Dopisz("DE", modA, "A-1", "Lohnliste", "Lohnliste", "", "XX-SLOW-WYDRUKI", true);
		Dopisz("PL", modA, "A-2", "Karta pracy", "Karta pracy", "", "KP-SLOW-LISTA-DRUKUJ", false);
		Dopisz("PL", modA, "A-3", "Raport kadrowy", "Raport kadrowy", "", "HR-PULPITM-WYDRUKI-POKAZ", true);
		Dopisz("PL", modA, "A-4", "Zestawienie", "Zestawienie", "", "KP-SLOW-INNE", true);
		Dopisz("PL", modB, "B-1", "Rejestr", "Rejestr", "", "XX-SLOW-WYDRUKI", true);

		DopiszWersje(modA, "A-1", "1.0", "Pierwsza wersja");
		DopiszWersje(modA, "A-1", "1.1", "Nowa kolumna");
	}

	/// <summary>
	/// Every print gets version "1.0", the shortcut title as given and TESTER as operator. zListy
	/// is false only for A-2.
	/// </summary>
	void Dopisz(string jezyk, string modul, string symbol, string skrot, string tytul1, string tytul2, string klucz, bool zListy)
	{
		new XWydrukiWykJez(jezyk, modul, symbol, "1.0", tytul1, tytul2, "", "", skrot, true, zListy, "Opis " + symbol, klucz,
			"", "", "", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dopisz();
	}

	/// <summary>
	/// Goes straight to SQL. The ANSI sizes come from the string lengths, and the description is
	/// bound as a Unicode string.
	/// </summary>
	void DopiszWersje(string modul, string symbol, string wersja, string opis)
	{
		baza.PolBezW("insert into XWydrukiWersje(SymbolModulu, SymbolWydruku, Wersja, DataWersji, Opis512, Oper, DataCzas) values (@0, @1, @2, @3, @4, @5, @6)",
			modul, DbType.AnsiString, modul.Length, symbol, DbType.AnsiString, symbol.Length, wersja, DbType.AnsiString, wersja.Length,
			DateTime.Today, DbType.DateTime, 8, opis, DbType.String, opis.Length, "TESTER", DbType.AnsiString, 6, DateTime.Now, DbType.DateTime, 8);
	}

	/// <summary>
	/// Deletes by module from all four tables, including the text tables one test fills, then
	/// disposes the database access this instance opened.
	/// </summary>
	public void Dispose()
	{
		foreach (string tabela in new[] { "XWydrukiWykJez", "XWydrukiWersje", "XJezykiTeksty", "XWydrukiJezykiTeksty" })
			foreach (string modul in new[] { modA, modB })
				baza.PolBezW("delete from " + tabela + " where SymbolModulu=@0", modul, DbType.AnsiString, modul.Length);
		baza.Dispose();
	}

	/// <summary>
	/// Sorted so that comparisons do not depend on the order the controller returns rows.
	/// </summary>
	static string[] Symbole(DSWykazWydrukow ds, string modul)
	{
		return ds.XWydrukiWykJez.Where(r => r.SymbolModulu == modul).Select(r => r.SymbolWydruku).OrderBy(s => s).ToArray();
	}

	[Fact]
	public void WykazModuluPokazujePolskieWydrukiTegoModuluDoKtorychOperatorMaPrawo()
	{
		DSWykazWydrukow ds = cntrl.GetData(new DSWykazWydrukow(), modA);

		// A-3 (HR, bez prawa) i A-4 (KP/SLOW/INNE, bez prawa) odpadają; wersje EN i DE nie są
		// pozycjami wykazu; moduł B nie należy do wykazu modułu A.
		Assert.Equal(new[] { "A-1", "A-2" }, ds.XWydrukiWykJez.Select(r => r.SymbolWydruku).OrderBy(s => s).ToArray());
		// Only the Polish row of A-1 is returned, although the EN and DE rows share its module and
		// symbol.
		Assert.All(ds.XWydrukiWykJez, r => Assert.Equal("PL", r.SyJezyka));
	}

	[Fact]
	public void PustyModulDajeWydrukiWszystkichModulow()
	{
		// An empty module means every module. Other modules can be present, so the assertions look
		// only at the test's two.
		DSWykazWydrukow ds = cntrl.GetData(new DSWykazWydrukow(), "");

		Assert.Equal(new[] { "A-1", "A-2" }, Symbole(ds, modA));
		Assert.Equal(new[] { "B-1" }, Symbole(ds, modB));
	}

	[Fact]
	public void WydrukZKluczemKrotszymNizTrzyCzlonyNieBlokujeWykazu()
	{
		// Key "XX-SLOW" has two parts. B-2 is left out, and B-1 is still listed.
		Dopisz("PL", modB, "B-2", "Bez klucza", "Bez klucza", "", "XX-SLOW", true);

		Assert.Equal(new[] { "B-1" }, Symbole(cntrl.GetData(new DSWykazWydrukow(), modB), modB));
	}

	[Fact]
	public void PonowneWczytanieNieDublujeWierszy()
	{
		DSWykazWydrukow ds = new DSWykazWydrukow();
		cntrl.GetData(ds, "");
		// The same DataSet is loaded twice. After the second call only B-1 remains, so a load
		// replaces the earlier rows rather than adding to them.
		cntrl.GetData(ds, modB);

		Assert.Equal(new[] { "B-1" }, ds.XWydrukiWykJez.Select(r => r.SymbolWydruku).ToArray());
	}

	[Fact]
	public void TlumaczeniaWydrukuToJegoWersjeWInnychJezykach()
	{
		DSTlumaczenia ds = cntrl.GetDataTlumaczenia(new DSTlumaczenia(), modA, "A-1");

		// Only the other languages are returned, not PL itself.
		Assert.Equal(new[] { "DE", "EN" }, ds.XWydrukiWykJez.Select(r => r.SyJezyka).OrderBy(s => s).ToArray());
		Assert.Equal("Payroll", ds.XWydrukiWykJez.FindBySyJezykaSymbolModuluSymbolWydruku("EN", modA, "A-1").TytulSkrot);
		Assert.True(XWydrukiWykJez.CzySaWersjeJezykowe(modA, "A-1"));
		// A-2 exists only in Polish.
		Assert.False(XWydrukiWykJez.CzySaWersjeJezykowe(modA, "A-2"));
	}

	[Fact]
	public void ZapisTlumaczeniaNieDopisujePustychTekstow()
	{
		// A Polish text linked to A-1, with no English counterpart.
		new XJezykiTeksty("PL", modA, 1, 250, "Razem", 'T', DateTime.Now, "TESTER", "TESTER", DateTime.Now).Dopisz();
		new XWydrukiJezykiTeksty("PL", modA, "A-1", 1, "TESTER", DateTime.Now).Dopisz();
		PrintTranslationController tlumacz = new PrintTranslationController(DajUprawnienia(), modA, "A-1");
		DSWydruki ds = tlumacz.GetData(new DSWydruki());

		// Język EN wybrany, tekst "Razem" nieprzetłumaczony: zapis nie dopisuje pustego tłumaczenia.
		tlumacz.GetTlum(ds, "EN");
		// Saving returns true; the count below shows that no empty EN row was stored.
		Assert.True(tlumacz.ZapiszTeksty(ds, "EN"));
		Assert.Equal(0, baza.PolDajInt("select count(*) from XJezykiTeksty where SyJezyka='EN' and SymbolModulu=@0", modA, DbType.AnsiString, modA.Length));
	}

	[Fact]
	public void WersjeWydruku()
	{
		DSWersje ds = cntrl.GetDataWersje(new DSWersje(), modA, "A-1");

		// Compared without sorting, so the versions must come back in this order.
		Assert.Equal(new[] { "1.0", "1.1" }, ds.XWydrukiWersje.Select(r => r.Wersja).ToArray());
		Assert.Equal("Nowa kolumna", ds.XWydrukiWersje.FindBySymbolModuluSymbolWydrukuWersja(modA, "A-1", "1.1").Opis512);
		Assert.True(XWydrukiWersje.CzySaWersje(modA, "A-1"));
		Assert.False(XWydrukiWersje.CzySaWersje(modA, "A-2"));
	}

	[Fact]
	public void OknoWykazuPokazujeDozwoloneWydruki()
	{
		using (FrmWykazWydrukow f = new FrmWykazWydrukow(cntrl, DajUprawnienia(), "Wykaz wydruków systemu INFRA NET", ""))
		{
			// Show and DoEvents let the form load its data before the grid is read. Rows are read
			// from Rows.Fixed on, skipping the header rows.
			f.Show();
			Application.DoEvents();
			C1FlexGrid siatka = Kontrolki(f).OfType<C1FlexGrid>().Single();
			List<string> wiersze = new List<string>();
			for (int r = siatka.Rows.Fixed; r < siatka.Rows.Count; r++)
				wiersze.Add(siatka[r, "SymbolModulu"] + "/" + siatka[r, "SymbolWydruku"]);

			Assert.Contains(modA + "/A-1", wiersze);
			Assert.Contains(modA + "/A-2", wiersze);
			Assert.Contains(modB + "/B-1", wiersze);
			Assert.DoesNotContain(modA + "/A-3", wiersze);
			Assert.DoesNotContain(modA + "/A-4", wiersze);
			Assert.Equal("Wykaz wydruków systemu INFRA NET", f.Text);
			// The window draws every cell itself (A-2, not printable from the list, in the "Frozen" style): "Do tłumaczenia"
			// shows a check box (a square mark), not the text "True".
			DataGridView dgv = Infra.Testy.Jednostkowe.Ekran.Siatka(siatka);
			int k = dgv.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Do tłumaczenia").Index;
			int w = dgv.Rows.Cast<DataGridViewRow>().First(r => modA.Equals(r.Cells["SymbolModulu"].Value) && "A-2".Equals(r.Cells["SymbolWydruku"].Value)).Index;
			// Scrolling to the row keeps it displayed. GetCellDisplayRectangle gives an empty
			// rectangle for a cell that is not on screen.
			dgv.FirstDisplayedScrollingRowIndex = w;
			Rectangle kom = dgv.GetCellDisplayRectangle(k, w, false);
			using (Bitmap b = new Bitmap(dgv.Width, dgv.Height))
			{
				dgv.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
				// The pixel just inside the cell's corner is taken as the background. Every
				// differing pixel in the cell, inset by one, counts as part of the mark.
				Color tlo = b.GetPixel(kom.Left + 2, kom.Top + 2);
				var znak = (from x in Enumerable.Range(kom.Left + 1, kom.Width - 3) from y in Enumerable.Range(kom.Top + 1, kom.Height - 3)
					where b.GetPixel(x, y) != tlo select new { x, y }).ToList();
				Assert.NotEmpty(znak);
				// A check box is about as wide as it is tall, so width minus height must be within
				// 3. Text such as "True" is much wider than tall: 24 by 10 pixels gives 14 and
				// fails.
				Assert.InRange((znak.Max(p => p.x) - znak.Min(p => p.x)) - (znak.Max(p => p.y) - znak.Min(p => p.y)), -3, 3);
			}
			f.Close();
		}
	}

	[Fact]
	public void OknoWykazuModuluPokazujeWydrukiTegoModulu()
	{
		using (FrmWykazWydrukow f = new FrmWykazWydrukow(cntrl, DajUprawnienia(), "Wykaz wydruków modułu " + modB, modB))
		{
			f.Show();
			Application.DoEvents();
			C1FlexGrid siatka = Kontrolki(f).OfType<C1FlexGrid>().Single();
			List<string> wiersze = new List<string>();
			for (int r = siatka.Rows.Fixed; r < siatka.Rows.Count; r++)
				wiersze.Add(siatka[r, "SymbolModulu"] + "/" + siatka[r, "SymbolWydruku"]);

			// Exactly one row is expected, so no other module's prints may appear.
			Assert.Equal(new[] { modB + "/B-1" }, wiersze.ToArray());
			f.Close();
		}
	}

	/// <summary>
	/// Grants the whole XX module and the KP/SLOW/LISTA branch, and nothing for HR or KP/SLOW/INNE.
	/// That is why A-3 and A-4 are hidden.
	/// </summary>
	Uprawnienia DajUprawnienia()
	{
		DataTable prawa = new DataTable();
		prawa.Columns.Add("Permission");
		prawa.Columns.Add("Given");
		prawa.Rows.Add("XX", "T");
		prawa.Rows.Add("KP/SLOW/LISTA", "T");
		Uprawnienia upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
		upr.SetBaza(baza);
		return upr;
	}

	/// <summary>
	/// Walks all nested controls depth first, each parent before its children, so grids inside
	/// panels or tabs are found.
	/// </summary>
	static IEnumerable<Control> Kontrolki(Control c)
	{
		foreach (Control k in c.Controls)
		{
			yield return k;
			foreach (Control w in Kontrolki(k))
				yield return w;
		}
	}
}
