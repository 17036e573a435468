// Reguły typów KP, na których stoją słowniki i kadry-płace: wymiar czasu w postaci bazy
// "godziny.minuty" i w godzinach dziesiętnych (WymiarCzasuHMS), kody typów umów w bazie
// (KPEnumParser / KPEnumRozszerzenia) i ułamek etatu (XKPMath.Fraction).
using System;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Pomocnicze;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Xunit;

namespace Infra.Testy.Jednostkowe
{
	public class StrukturyDanychKPTesty
	{
		[Fact]
		public void WymiarCzasuPrzeliczaPostacBazyIGodzinyDziesietne()
		{
			// Base form packs hours and minutes as hours.minutes, so 7.45 is 7 h 45 min and 0.30
			// is 30 min.
			WymiarCzasuHMS a = WymiarCzasuHMS.FromInfraSqlHM(7.45m);
			WymiarCzasuHMS b = WymiarCzasuHMS.FromInfraSqlHM(0.30m);
			Assert.Equal(7.75m, a.DecimalHM);
			// Addition carries minutes: 45 + 30 = 75 minutes, which is one hour and 15 left, so
			// 7.45 + 0.30 is 8.15, and subtraction gives 7.15.
			Assert.Equal(8.15m, (a + b).InfraSqlHM);
			Assert.Equal(7.15m, (a - b).InfraSqlHM);
			// 2.5 decimal hours is 2 h 30 min, written 2.30 in base form.
			Assert.Equal(2.30m, WymiarCzasuHMS.FromDecimalHM(2.5m).InfraSqlHM);
			// Add takes a TimeSpan, so the value converts implicitly to one of 7 h 45 min.
			Assert.Equal(new DateTime(2024, 1, 1, 7, 45, 0), new DateTime(2024, 1, 1).Add(a));

			// Składowe dodawane osobno nie przenoszą minut; robi to NormalizujCzas.
			WymiarCzasuHMS s = WymiarCzasuHMS.Zero;
			s.Godziny += a.Godziny; s.Minuty += a.Minuty;
			s.Godziny += a.Godziny; s.Minuty += a.Minuty;
			Assert.Equal(90, s.Minuty);
			// The raw additions left 14 hours and 90 minutes; normalizing carries 60 of them into
			// an hour, giving 15 h 30 min.
			s.NormalizujCzas();
			Assert.Equal(15, s.Godziny);
			Assert.Equal(30, s.Minuty);

			// 22 + 4 = 26 hours, wrapped past 24 to 2.
			Assert.Equal(2.00m, WymiarCzasuHMS.FromInfraSqlHM(22.00m).DodajModulo24(WymiarCzasuHMS.FromInfraSqlHM(4.00m)).InfraSqlHM);
		}

		[Fact]
		public void KodyTypowUmowIGrupUmow()
		{
			Assert.Equal(TypUmowyEnum.UmowaOPrace, KPEnumParser.DajTypUmowy('1'));
			Assert.Equal(TypUmowyEnum.UmowaZlecenie, KPEnumParser.DajTypUmowy("2"));
			Assert.Equal("3", KPEnumRozszerzenia.DajKod(TypUmowyEnum.UmowaODzielo));
			Assert.Equal("4", TypUmowyEnum.UmowaCywilnoprawna.DajKod());
			Assert.Equal('1', new TypUmowy(KPEnumParser.DajTypUmowy("1")).Symbol);
			Assert.Throws<ArgumentException>(() => KPEnumParser.DajTypUmowy('9'));

			Assert.Equal(TypUmowyOPraceEnum.Dodatkowa, KPEnumParser.DajTypUmowyOPrace("D"));
			Assert.Equal("P", TypUmowyOPraceEnum.PODSTAWOWE.DajKod());
			Assert.Equal('P', TypUmowyOPrace.Podstawowa.Symbol);
			Assert.Equal('D', TypUmowyOPrace.Dodatkowa.Symbol);

			UmowaIdentyfikator u = new UmowaIdentyfikator(12, '1', "01 ");
			// The char code '1' and the padded "01 " are expected to give an identifier equal to
			// one built from TypUmowyEnum.UoP and "01".
			Assert.Equal(new UmowaIdentyfikator(12, TypUmowyEnum.UoP, "01"), u);
			Assert.Equal('1', u.TypUmowyKod);
		}

		[Fact]
		public void UlamekEtatuZWartosciDziesietnej()
		{
			UlamekZwykly u = new UlamekZwykly();
			// 0.75 becomes the reduced 3/4, and 1.5 later gives 3/2, so the numerator may exceed
			// the denominator.
			u.DecimalValue = 0.75m;
			Assert.Equal(3, u.Licznik);
			Assert.Equal(4, u.Mianownik);
			u.DecimalValue = 1.5m;
			Assert.Equal(3, u.Licznik);
			Assert.Equal(2, u.Mianownik);
		}
	}
}
