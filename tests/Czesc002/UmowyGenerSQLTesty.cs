// Test of GenerSQL's button "Umowy zlecenia na umowy o pracę" (btnUmZlecUmPrace, window
// FrmUmZlecUmPrace): the chosen contract of mandate becomes an employment contract of the chosen kind,
// with its history of conditions and contract data; another contract of the person stays as it was.
// The test's person (NrEwid 9010xx), contracts and contract kind ("T1") are removed at the end.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class UmowyGenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		/// <summary>
		/// Next(100) yields 0–99, so the test person's number lies in 901000–901099 and can repeat
		/// between runs.
		/// </summary>
		readonly int nrEwid = 901000 + new Random().Next(100);

		public UmowyGenerSQLTesty()
		{
			// Rows left over from an earlier run with the same random number are removed first, so
			// the inserts below do not collide with them.
			Usun();
			baza.PolBezW("insert into KPSlUmowy (TypUmowy, Kod, Nazwa) values ('1', 'T1', 'Umowa testowa')");
			foreach (string nr in new[] { "Z1", "Z2" })
			{
				// Each mandate contract (TypUmowy '2') gets a KPKUPiC row and a matching KPKHP
				// history row, so the conversion has both tables to rewrite; parameters go as
				// value, DbType, size triples.
				baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, KodUmowy, DataUmowyOd) values ('2', @0, @1, '01', @2)",
					nrEwid, DbType.Int32, 4, nr, DbType.AnsiString, 2, new DateTime(2026, 1, 1), DbType.DateTime, 8);
				baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, KodUmowy) values (@0, '2', @1, @2, '01')",
					nrEwid, DbType.Int32, 4, nr, DbType.AnsiString, 2, new DateTime(2026, 1, 1), DbType.DateTime, 8);
			}
			// Only Z1 has contract data, so after the conversion this table must hold exactly "Z1
			// 1".
			baza.PolBezW("insert into KPKUPiCDaneUmowy (TypUmowy, NrEwid, NrUmowy, NrWlasnyUmowy) values ('2', @0, 'Z1', 'W/1')", nrEwid, DbType.Int32, 4);
		}

		void Usun()
		{
			foreach (string t in new[] { "KPKUPiC", "KPKHP", "KPKUPiCDaneUmowy" })
				baza.PolBezW("delete from " + t + " where NrEwid=@0", nrEwid, DbType.Int32, 4);
			baza.PolBezW("delete from KPSlUmowy where TypUmowy='1' and Kod='T1'");
		}

		public void Dispose()
		{
			Usun();
		}

		string Umowy(string tabela)
		{
			// Gives "NrUmowy TypUmowy" pairs ordered by contract number and joined with ';';
			// before the click both tables read "Z1 2;Z2 2".
			return string.Join(";", baza.PolDajDT_DA("select NrUmowy, TypUmowy from " + tabela + " where NrEwid=@0 order by NrUmowy", nrEwid, DbType.Int32, 4)
				.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
		}

		[Fact]
		public void ZaznaczonaUmowaZleceniaStajeSieUmowaOPrace()
		{
			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("btnUmZlecUmPrace", f =>
				{
					if (f.Name != "FrmUmZlecUmPrace")
						return OknoGenerSQL.Nacisnij(f, "Yes", "OK");
					Label opis = (Label)OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "label1");
					// The description label must fit its own width when measured with its font;
					// the label text is the failure message.
					Assert.True(TextRenderer.MeasureText(opis.Text, opis.Font).Width <= opis.Width, opis.Text);
					CheckedListBox umowy = OknoGenerSQL.Wszystkie(f).OfType<CheckedListBox>().Single();
					// Picks the list item whose text holds the person number, two spaces and "Z1
					// ", so Z2 stays unchecked; if it is absent, FindIndex returns -1.
					umowy.SetItemChecked(umowy.Items.Cast<object>().ToList().FindIndex(u => u.ToString().Contains(nrEwid + "  Z1 ")), true);
					ComboBox rodzaj = OknoGenerSQL.Wszystkie(f).OfType<ComboBox>().Single();
					rodzaj.SelectedIndex = rodzaj.Items.Cast<object>().ToList().FindIndex(k => k.ToString().StartsWith("T1 "));
					OknoGenerSQL.Nacisnij(f, "Zamień");
					return true;
				});

			// Only Z1 changed its type to 1; Z2 keeps type 2 in both the contracts and the
			// history.
			Assert.Equal("Z1 1;Z2 2", Umowy("KPKUPiC"));
			Assert.Equal("Z1 1;Z2 2", Umowy("KPKHP"));
			Assert.Equal("Z1 1", Umowy("KPKUPiCDaneUmowy"));
			Assert.Equal("T1", baza.PolDajStr("select KodUmowy from KPKUPiC where NrEwid=@0 and NrUmowy='Z1'", nrEwid, DbType.Int32, 4));
		}
	}
}
