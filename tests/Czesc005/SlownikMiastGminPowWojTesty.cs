// Reguła słownika adresowego, na której stoją eksporty ZUS i PFRON (Infra.XInfra.Wspolne.SlownikMiastGminPowWoj):
// miejscowość prowadzi przez swoją gminę i powiat do województwa, a miejscowość bez gminy zostaje bez nich.
// Test dopisuje własne województwo, powiat, gminę i miejscowości (numery losowe) i usuwa je na końcu.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	/// <summary>
	/// xUnit creates a new instance for every test and calls Dispose after it, so the constructor's
	/// inserts and Dispose's deletes wrap each test separately.
	/// </summary>
	public class SlownikMiastGminPowWojTesty : IDisposable
	{
		readonly DostepBd baza;
		/// <summary>
		/// Symbol is "Q" plus a random capital letter; for example, Next returning 2 gives "QC".
		/// With only 26 possible values, Usun runs before the inserts to clear a row left under the
		/// same symbol.
		/// </summary>
		readonly string woj = "Q" + (char)('A' + new Random().Next(26));
		/// <summary>
		/// Random number from 31000 to 31999. One value keys the powiat, the gmina and the first
		/// town. lp + 1 keys the town without a gmina, and lp + 2 is never inserted, so it probes a
		/// missing town.
		/// </summary>
		readonly short lp = (short)(31000 + new Random().Next(1000));

		public SlownikMiastGminPowWojTesty()
		{
			baza = Baza.Dostep();
			// Sets the connection on the four record types through their static SetBaza, found by
			// reflection. This must happen before SlownikMiastGminPowWoj reads through them.
			foreach (Type t in new[] { typeof(XSlWoj), typeof(XSlPow), typeof(XSlGmin), typeof(XSlMiast) })
				t.GetMethod("SetBaza").Invoke(null, new object[] { baza });
			// Clears rows a previous run may have left under the same random keys; otherwise the
			// inserts below could collide with them.
			Usun();
			baza.PolBezW("insert into XSlWoj (SyWoj, KodGus, NWojew) values (@0, '99', 'Województwo testowe')", woj, DbType.AnsiString, woj.Length);
			baza.PolBezW("insert into XSlPow (LpPow, SyWoj, NPowiat) values (@0, @1, 'Powiat testowy')", lp, DbType.Int16, 2, woj, DbType.AnsiString, woj.Length);
			// The same @0 fills both LpGmina and LpPow, so the new gmina points at the powiat
			// inserted just above.
			baza.PolBezW("insert into XSlGmin (LpGmina, NGmina, LpPow) values (@0, 'Gmina testowa', @0)", lp, DbType.Int16, 2);
			baza.PolBezW("insert into XSlMiast (NrMiasta, NMiasta, LpGmina) values (@0, 'Testowo', @0)", lp, DbType.Int16, 2);
			// LpGmina is left out of this insert, so this town has no gmina to follow.
			baza.PolBezW("insert into XSlMiast (NrMiasta, NMiasta) values (@0, 'Bezgminie')", (short)(lp + 1), DbType.Int16, 2);
		}

		void Usun()
		{
			// Deletes in the reverse of insert order (towns, gmina, powiat, województwo), so each
			// row goes before the row it refers to.
			baza.PolBezW("delete from XSlMiast where NrMiasta in (@0, @1)", lp, DbType.Int16, 2, (short)(lp + 1), DbType.Int16, 2);
			baza.PolBezW("delete from XSlGmin where LpGmina=@0", lp, DbType.Int16, 2);
			baza.PolBezW("delete from XSlPow where LpPow=@0", lp, DbType.Int16, 2);
			baza.PolBezW("delete from XSlWoj where SyWoj=@0", woj, DbType.AnsiString, woj.Length);
		}

		public void Dispose() { Usun(); }

		[Fact]
		public void MiejscowoscProwadziDoGminyPowiatuIWojewodztwa()
		{
			SlownikMiastGminPowWoj slownik = new SlownikMiastGminPowWoj();
			MiastoGminaPowiatWoj dane = slownik.DajDaneDlaMiasta(lp);
			// The five fields of the chain are joined with "/" so one assertion checks them all.
			// For woj "QC" the expected text is "Testowo/Gmina testowa/Powiat
			// testowy/QC/Województwo testowe".
			Assert.Equal("Testowo/Gmina testowa/Powiat testowy/" + woj + "/Województwo testowe",
				dane.NzMiasta + "/" + dane.NzGmina + "/" + dane.NzPowiat + "/" + dane.SyWoj + "/" + dane.NzWojewodztwo);
			MiastoGminaPowiatWoj bezGminy = slownik.DajDaneDlaMiasta((short)(lp + 1));
			Assert.Equal("Bezgminie", bezGminy.NzMiasta);
			// For a town with no gmina the lookup still returns the town, but leaves the gmina
			// name null.
			Assert.Null(bezGminy.NzGmina);
			// lp + 2 was never inserted, so an unknown number must give null rather than an empty
			// object.
			Assert.Null(slownik.DajDaneDlaMiasta((short)(lp + 2)));
		}
	}
}
