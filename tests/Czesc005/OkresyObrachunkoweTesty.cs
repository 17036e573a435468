// Okno okresów obrachunkowych firmy (006 FrmXOkresy) tak, jak je otwiera program (CntrlXOkresy.Szukaj,
// np. z GenerSQL): pokazuje okresy z bazy i zwraca wybrany. Lista modułów z licencją
// (CntrlXOkresy.licencje) zostaje w mocy: program bez licencji nie proponuje otwarcia ani zamknięcia
// okresu żadnego modułu z XModuly (tylko symbol NFK, który okno dopisuje zawsze), także modułu
// z otwartym okresem. Test dopisuje własny okres, moduł i okres modułu (numery losowe) i usuwa je.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	[Collection("Okna")]
	public class OkresyObrachunkoweTesty : IDisposable
	{
		readonly DostepBd baza;
		readonly Uprawnienia upr;
		readonly int okres;
		readonly string modul;

		public OkresyObrachunkoweTesty()
		{
			baza = Baza.Dostep();
			DataTable prawa = new DataTable();
			prawa.Columns.Add("Permission");
			prawa.Columns.Add("Given");
			prawa.Rows.Add("XX", "T");
			upr = new Uprawnienia(prawa, "Tester", "TESTER", "Infra", null);
			XOkresy.SetBaza(baza);
			XModuly.SetBaza(baza);
			XOkresyModuly.SetBaza(baza);
			CntrlXOkresy.SetBaza(baza);

			Random los = new Random();
			okres = 30000 + los.Next(2000);
			modul = "T" + los.Next(100000, 999999);
			Dispose();
			DateTime od = new DateTime(2700 + los.Next(200), 1, 1);
			new XOkresy(okres, od, od.AddYears(1).AddDays(-1), "ROK TESTOWY", "TESTER", DateTime.Now, "TESTER", DateTime.Now).Dodaj();
			new XModuly(modul, 0, 0, "Moduł testowy " + modul, 1, 0, 'A', DateTime.Now).Dopisz();
			new XOkresyModuly(modul, okres, od.Year, 1, "O", "TESTER", DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "",
				XOkresyModuly.NullData, "TESTER", DateTime.Now).DopiszOtworz(upr);
		}

		public void Dispose()
		{
			baza.PolBezW("delete from XOkresyModuly where SymbolModulu=@0", modul, DbType.AnsiString, modul.Length);
			baza.PolBezW("delete from XModuly where SymbolModulu=@0", modul, DbType.AnsiString, modul.Length);
			baza.PolBezW("delete from XOkresy where OkresO=@0", okres, DbType.Int16, 2);
		}

		static T Kontrolka<T>(Control c, string nazwa) where T : Control
		{
			return (T)c.Controls.Find(nazwa, true).Single();
		}

		[Fact]
		public void OknoOkresowBezLicencjiNieProponujeModulowIZwracaWybranyOkres()
		{
			Assert.Empty(CntrlXOkresy.licencje);
			string[] otworz = null, naglowki = null;
			bool zamknij = true;
			Timer zegar = new Timer();
			zegar.Interval = 200;
			zegar.Tick += delegate
			{
				FrmXOkresy okno = Application.OpenForms.OfType<FrmXOkresy>().FirstOrDefault();
				if (okno == null) return;
				zegar.Stop();
				// wybór wiersza okresu: pozycja listy okresów, za którą idzie pole numeru okresu
				BindingManagerBase lista = Kontrolka<TextBox>(okno, "txtOkres").DataBindings["Text"].BindingManagerBase;
				for (int i = 0; i < lista.Count; i++)
					if (Convert.ToInt32(((DataRowView)((CurrencyManager)lista).List[i])["OkresO"]) == okres)
						lista.Position = i;
				naglowki = Ekran.Naglowki(Kontrolka<Control>(okno, "dgMain"));
				otworz = Kontrolka<DropDownButton>(okno, "btnOtworz").Commands;
				zamknij = Kontrolka<DropDownButton>(okno, "btnZamknij").Enabled;
				Kontrolka<Button>(okno, "btnOk").PerformClick();
			};
			zegar.Start();
			XOkresy wybrany = new CntrlXOkresy(upr).Szukaj(null, "test");
			zegar.Dispose();

			Assert.NotNull(wybrany);
			Assert.Equal(okres, wybrany.okresO);
			Assert.Equal("ROK TESTOWY", wybrany.opis);
			Assert.Equal(new[] { "NFK" }, otworz);
			Assert.Equal(new[] { "Okres", "Od dnia", "Do dnia", "Opis" }, naglowki.Take(4));
			Assert.False(zamknij);
		}
	}
}
