/*
 * Runs DostepBd against the database from Baza.Dostep, each test on a fresh TestDostepBd table
 * that the constructor creates and Dispose drops, as xUnit makes a new instance per test. The
 * checks cover parameters bound as value, DbType and size triples, transactions, queries that find
 * no row, and T-SQL forms that PrzepisanieTSql rewrites for a server taking MySQL-style DDL such
 * as auto_increment.
 */
using System;
using System.Data;
using Infra.Bazy;
using Stubs.SqlServer;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class DostepBdTesty : IDisposable
	{
		private readonly DostepBd baza = Baza.Dostep();

		public DostepBdTesty()
		{
			// Dropping first clears a table left by a run that ended before Dispose.
			baza.PolBezW("drop table if exists TestDostepBd");
			baza.PolBezW("create table TestDostepBd (Id int auto_increment primary key, Nazwa varchar(30), Kwota decimal(10,2), Data datetime, Flaga bit not null default 1)");
		}

		public void Dispose()
		{
			baza.PolBezW("drop table if exists TestDostepBd");
		}

		[Fact]
		public void ParametryWiazaneZapisujaIOdczytujaWartosci()
		{
			// Three triples bind @0, @1 and @2; Paczka carries precision 10 and scale 2, so 12.345
			// is stored as 12.35.
			int n = baza.PolBezW("insert into TestDostepBd (Nazwa, Kwota, Data) values (@0, @1, @2)",
				"Łódź", DbType.AnsiString, 30, new Paczka(12.345m, 10, 2), DbType.Decimal, 5, new DateTime(2020, 1, 2), DbType.DateTime, 8);
			Assert.Equal(1, n);
			// "łÓDŹ" finds "Łódź", so the comparison ignores case, Polish letters included.
			Assert.Equal("Łódź", baza.PolDajStr("select Nazwa from TestDostepBd where Nazwa = @0", "łÓDŹ", DbType.AnsiString, 30));
			Assert.Equal(new DateTime(2020, 1, 2), baza.PolDajDateTime("select Data from TestDostepBd"));
			DataTable dt = baza.PolDajDT_DA("select Kwota from TestDostepBd where Id = @0", 1, DbType.Int32, 4);
			Assert.Equal(12.35m, (decimal)dt.Rows[0]["Kwota"]);
			// bit(1) jak w SQL Server: bool (MariaDB podaje UInt64).
			Assert.True((bool)baza.PolDajDT_DA("select Flaga from TestDostepBd").Rows[0]["Flaga"]);
		}

		[Fact]
		public void TransakcjaWycofanaNieZostawiaZmian()
		{
			Assert.True(baza.OtworzTransakcje());
			// A second open while one is running returns false instead of nesting.
			Assert.False(baza.OtworzTransakcje());
			baza.PolBezW("insert into TestDostepBd (Nazwa) values (@0)", "x", DbType.AnsiString, 1);
			Assert.Equal(1, baza.PolDajInt("select count(*) from TestDostepBd"));
			// false rolls back, so the insert counted inside the transaction is gone.
			baza.ZamknijTransakcje(false);
			Assert.False(baza.CzyOtwarta());
			Assert.Equal(0, baza.PolDajInt("select count(*) from TestDostepBd"));

			using (TransakcjaDostepBd tr = new TransakcjaDostepBd(baza))
			{
				baza.PolBezW("insert into TestDostepBd (Nazwa) values ('z')");
				// Marks the transaction to be committed when the using block disposes it.
				tr.ZatwierdzPrzyDispose();
			}
			Assert.Equal(1, baza.PolDajInt("select count(*) from TestDostepBd"));
		}

		[Fact]
		public void PolDajIntBezWierszaZglaszaBlad()
		{
			// With no row PolDajInt throws, while PolDajStr gives null.
			Assert.ThrowsAny<Exception>(() => baza.PolDajInt("select Id from TestDostepBd where Id = -1"));
			Assert.Null(baza.PolDajStr("select Nazwa from TestDostepBd where Id = -1"));
		}

		[Fact]
		public void FormyTSqlDzialajaNaZastepczymSerwerze()
		{
			baza.PolBezW("insert into TestDostepBd (Nazwa, Kwota) values ('a', 1), ('b', 2), ('c', 3)");
			// Removing "top 1" leaves a double space, and LIMIT 1 is appended after the order by.
			Assert.Equal("select  Nazwa from TestDostepBd order by Id desc LIMIT 1", PrzepisanieTSql.Przepisz("select top 1 Nazwa from TestDostepBd order by Id desc"));
			Assert.Equal("c", baza.PolDajStr("select top 1 Nazwa from TestDostepBd order by Id desc"));
			Assert.Equal(0, baza.PolDajInt("select isnull(max(Id), 0) from dbo.TestDostepBd where Id > 100"));
			Assert.Equal("a-1.00", baza.PolDajStr("select Nazwa + '-' + convert(varchar(10), Kwota) from TestDostepBd where Id = 1"));
			Assert.Equal(1, baza.PolDajInt("select count(*) from TestDostepBd where Id in (select top 1 Id from TestDostepBd t order by Id desc)"));
			baza.PolBezW("if not exists (select * from TestDostepBd where Nazwa = @0) insert into TestDostepBd (Nazwa) values (@0)", "q", DbType.AnsiString, 1);
			// The second run finds "q", so the guarded insert adds nothing.
			baza.PolBezW("if not exists (select * from TestDostepBd where Nazwa = @0) insert into TestDostepBd (Nazwa) values (@0)", "q", DbType.AnsiString, 1);
			Assert.Equal(1, baza.PolDajInt("select count(*) from TestDostepBd where Nazwa = 'q'"));
			Assert.True(baza.PolDajDateTime("select GetDate()") > new DateTime(2020, 1, 1));
		}
	}
}
