// Tests of GenerSQL's buttons that rewrite numbers across the database (002), each through its button
// on the main window: the change of contract numbers (btnKPZmianaNrUmowy, NrUmowyKPKUPiC: every civil
// contract of KPKUPiC gets a new number, its data, history, payroll components and cost split follow), the change of an
// employee's record number (btnPrzenumerujNrEwid) and the absence reconciliation (btnUzgodnijAbsencje;
// both FrmPrzenumerujPracownikow). The whole-database buttons run over the other parts' rows too: the
// rows that they rewrite are copied to tables of the test's own before the click and put back at the end,
// and only the test's own person (random NrEwid) is checked.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infra.Bazy;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class PrzenumerowanieGenerSQLTesty : IDisposable
	{
		readonly DostepBd baza = Baza.Dostep();
		static readonly int los = new Random().Next(10000, 99999);
		readonly int nrEwid = 9020000 + los, nowyNr = 9030000 + los;
		readonly string daneInst = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DaneInstalacyjne");
		readonly bool bylyDaneInst;
		string[][] kopie = new string[0][];

		public PrzenumerowanieGenerSQLTesty()
		{
			bylyDaneInst = Directory.Exists(daneInst);
			Directory.CreateDirectory(daneInst);
		}

		/// <summary>
		/// Kopiuje wiersze (tabela, warunek[, osoby]), które przepisze przycisk całej bazy; przy
		/// przywróceniu wiersze dopisane w tym czasie przez inne testy zostają, gdy warunek
		/// osoby (Osoby) ogranicza je do osób skopiowanych.
		/// </summary>
		void Zachowaj(params string[][] tabele)
		{
			foreach (string[] t in tabele)
			{
				baza.PolBezW("create table P002_K" + los + t[0] + " like " + t[0]);
				kopie = kopie.Concat(new[] { t }).ToArray();
				baza.PolBezW("insert into P002_K" + los + t[0] + " select * from " + t[0] + " where " + t[1]);
			}
		}

		string Osoby(string tabela)
		{
			return "NrEwid in (select NrEwid from P002_K" + los + tabela + ")";
		}

		public void Dispose()
		{
			foreach (string[] t in kopie)
			{
				baza.PolBezW("delete from " + t[0] + " where " + t[1] + (t.Length > 2 ? " and " + t[2] : ""));
				baza.PolBezW("insert ignore into " + t[0] + " select * from P002_K" + los + t[0]);
			}
			foreach (string[] t in kopie)
				baza.PolBezW("drop table P002_K" + los + t[0]);
			foreach (string t in new[] { "KPKUPiC", "KPKUPiCDaneUmowy", "KPWyplatySkladniki", "XKPRozdKo", "XKOP", "KPKOP", "KPZasChor", "KPAbsenc", "XNotatnik" })
				baza.PolBezW("delete from " + t + " where NrEwid in (@0, @1)", nrEwid, DbType.Int32, 4, nowyNr, DbType.Int32, 4);
			if (!bylyDaneInst && !Directory.EnumerateFileSystemEntries(daneInst).Any())
				Directory.Delete(daneInst);
		}

		void Umowa(string nr, DateTime od)
		{
			baza.PolBezW("insert into KPKUPiC (TypUmowy, NrEwid, NrUmowy, KodUmowy, DataUmowyOd) values ('2', @0, @1, '01', @2)",
				nrEwid, DbType.Int32, 4, nr, DbType.AnsiString, nr.Length, od, DbType.DateTime, 8);
		}

		string Kolumna(string sql)
		{
			return string.Join(";", baza.PolDajDT_DA(sql, nrEwid, DbType.Int32, 4).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
		}

		[Fact]
		public void ZmianaNumerowUmowWedlugSchematuOsobaRok()
		{
			Umowa("U-A", new DateTime(2026, 1, 1));
			Umowa("U-B", new DateTime(2025, 3, 1));
			Umowa("U-C", new DateTime(2026, 2, 1));
			baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, TypUmowy, NrUmowyWyplaty, NrUmowy, NrDokumZrodlo) values (1, 'C', 2026, 2, @1, 1, @0, '2', 'U-C', 'U-C', 'U-C       0001')",
				nrEwid, DbType.Int32, 4, los % 30000, DbType.Int16, 2);
			baza.PolBezW("insert into XKPRozdKo (OkresO, RejestrLP, NrDokumentu, RodzajKosztow, Rok, Miesiac, ListaPlac, NrEwid, NrUmowy, KontoKosztow, GrupaZdarz, SymbolZdarz) values (1, 'C', 'D', 'R', 2026, 1, 1, @0, 'U-A', '501', 'G', 'S')",
				nrEwid, DbType.Int32, 4);
			baza.PolBezW("insert into KPKHP (NrEwid, TypUmowy, NrUmowy, DataZmiany, TypZmiany) values (@0, '2', 'U-C', '2026-02-01', 'U')", nrEwid, DbType.Int32, 4);
			string osoby = Osoby("KPKUPiC");
			// Umowy cywilnoprawne z tabelami idącymi za ich numerem (trigger KPKUPiCZmianaNumeru): usunięcie umów przy przywróceniu
			// usuwa ich wiersze (trigger KPKUPiCUsuniecie), więc wracają z kopii.
			Zachowaj(new[] { "KPKUPiC", "KPKHP", "KPKUPiCDaneUmowy", "KPLimityAbsPrac", "KPKOPKary", "KPKOPNagrody", "KPKOPBadania", "KPKOPKursBHP",
				"KPKOPWarunkiSzczegolne", "KPKUPiCStKosz", "KPKUPiCSlowSO", "KPKUPiCSklZUS", "KPKUPlace", "KPStaleSkladniki", "KPKUPiCUZUS", "KPWyplatySkladniki", "KPUCRachunki", "KPUCRachSkl" }
				.Select(t => new[] { t, "TypUmowy<>'1'", osoby }).ToArray());
			Zachowaj(new[] { "XKPRozdKo", "1=1", osoby }, new[] { "KPParGlob", "SyParam='GFNUMERUC'" });

			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik("btnKPZmianaNrUmowy", f =>
				{
					if (f.Name != "NrUmowyKPKUPiC")
						return OknoGenerSQL.Nacisnij(f, "Yes", "OK");
					OknoGenerSQL.Wszystkie(f).OfType<RadioButton>().Single(r => r.Name == "rbtSchemat1").Checked = true;
					OknoGenerSQL.Nacisnij(f, "O.K.");
					return true;
				});

			Assert.Equal("2025000001;2026000001;2026000002", Kolumna("select NrUmowy from KPKUPiC where NrEwid=@0 order by DataUmowyOd"));
			Assert.Equal("2025000001 U-B;2026000001 U-A;2026000002 U-C", Kolumna("select concat(NrUmowy, ' ', NrWlasnyUmowy) from KPKUPiCDaneUmowy where NrEwid=@0 order by NrUmowy"));
			Assert.Equal("2026000002", Kolumna("select NrUmowy from KPKHP where NrEwid=@0"));
			Assert.Equal("2026000002 20260000020001", Kolumna("select concat(NrUmowyWyplaty, ' ', NrDokumZrodlo) from KPWyplatySkladniki where NrEwid=@0"));
			Assert.Equal("2026000001", Kolumna("select NrUmowy from XKPRozdKo where NrEwid=@0"));
		}

		/// <summary>Okno FrmPrzenumerujPracownikow przycisku: wypełnia je, naciska Wykonaj, zamyka komunikaty.</summary>
		void Przenumeruj(string przycisk, Action<Form> wypelnij)
		{
			using (OknoGenerSQL gs = new OknoGenerSQL())
				gs.Klik(przycisk, f =>
				{
					if (f.Name != "FrmPrzenumerujPracownikow")
						return OknoGenerSQL.Nacisnij(f, "OK");
					wypelnij(f);
					OknoGenerSQL.Nacisnij(f, "Wykonaj");
					return false;
				});
		}

		[Fact]
		public void ZmianaNumeruPracownikaPrzenosiJegoWiersze()
		{
			Umowa("U-A", new DateTime(2026, 1, 1));
			baza.PolBezW("insert into XNotatnik (SySlow, SyKlucz, SyNotatki, NrEwid) values ('P002', @1, '1', @0)", nrEwid, DbType.Int32, 4, los.ToString(), DbType.AnsiString, 5);

			Przenumeruj("btnPrzenumerujNrEwid", f =>
			{
				OknoGenerSQL.Wszystkie(f).OfType<RadioButton>().Single(r => r.Name == "rbnPojedynczy").Checked = true;
				OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "tbxStary").Text = nrEwid.ToString();
				OknoGenerSQL.Wszystkie(f).Single(c => c.Name == "tbxNowy").Text = nowyNr.ToString();
			});

			Assert.Equal("", Kolumna("select NrUmowy from KPKUPiC where NrEwid=@0"));
			Assert.Equal("U-A", baza.PolDajStr("select NrUmowy from KPKUPiC where NrEwid=@0", nowyNr, DbType.Int32, 4));
			Assert.Equal(nowyNr, baza.PolDajInt("select NrEwid from XNotatnik where SySlow='P002' and SyKlucz=@0", los.ToString(), DbType.AnsiString, 5));
		}

		[Fact]
		public void UzgodnienieAbsencjiWiazeZasilekIJegoSkladnikZAbsencja()
		{
			DateTime od = new DateTime(2019, 3, 1), d = new DateTime(2019, 3, 10);
			int lista = los % 30000;
			baza.PolBezW("insert into KPAbsenc (TypUmowy, NrEwid, NrAbsencji, NrUmowy, PodstDodat, KodAbsencji, DataOd, DataDo) values ('2', @0, 5, 'U-A', 'P', 'CH', @1, @2)",
				nrEwid, DbType.Int32, 4, od, DbType.DateTime, 8, d, DbType.DateTime, 8);
			baza.PolBezW("insert into KPZasChor (TypUmowy, NrEwid, NrZasilku, NrUmowy, PodstDodat, OkrZasOd, OkrZasDo, NrAbsencji, KodZasilku, NrListyZas) values ('2', @0, 1, 'U-A', 'P', @1, @2, 77, 'Z01', 0)",
				nrEwid, DbType.Int32, 4, od, DbType.DateTime, 8, d, DbType.DateTime, 8);
			baza.PolBezW("insert into KPWyplatySkladniki (OkresO, RejestrLP, RokObrach, McObrach, NrListy, IdPozycjiLP, NrEwid, TypUmowy, NrUmowyWyplaty, KodSkPl, NrZasilku, NrAbsencji) values (1, 'C', 2019, 3, @1, 1, @0, '2', 'U-A', 'Z01', 1, 77)",
				nrEwid, DbType.Int32, 4, lista, DbType.Int16, 2);
			Zachowaj(new[] { "KPZasChor", "NrEwid<>" + nrEwid, Osoby("KPZasChor") }, new[] { "KPWyplatySkladniki", "RokObrach=2019 and NrEwid<>" + nrEwid, Osoby("KPZasChor") });

			Przenumeruj("btnUzgodnijAbsencje", f => { });

			Assert.Equal("5 77 " + lista, Kolumna("select concat(NrAbsencji, ' ', NrZasilkuMagic, ' ', NrListyZas) from KPZasChor where NrEwid=@0"));
			Assert.Equal("5 2019-03-01", Kolumna("select concat(NrAbsencji, ' ', date(OkresAbsOd)) from KPWyplatySkladniki where NrEwid=@0"));
		}
	}
}
