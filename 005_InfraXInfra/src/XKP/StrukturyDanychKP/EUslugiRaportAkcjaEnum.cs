// Akcja raportu zarządzania kontami pracowników na serwerze e-usług (KPEUslugiRaport.akcja1): kod w bazie,
// opis i odczyt z kodu; brakowała w częściach (wołają ją CntrlKooperacja, RaportZarzadzaniaKontami i
// RptZarzadzanieKontami z Kooperacja/EInfra).
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Akcja wykonana na koncie pracownika na serwerze e-usług.</summary>
	public enum EUslugiRaportAkcjaEnum {
		KomuUtworzonoKont,
		KomuKasowanoKonto
	}

	public static partial class KPEnumRozszerzenia {
		/// <summary>Kod akcji w bazie: 'U' utworzono konto, 'K' skasowano konto.</summary>
		public static string DajKod(this EUslugiRaportAkcjaEnum akcja) {
			return akcja == EUslugiRaportAkcjaEnum.KomuUtworzonoKont ? "U" : "K";
		}
		public static string DajOpis(this EUslugiRaportAkcjaEnum akcja) {
			return akcja == EUslugiRaportAkcjaEnum.KomuUtworzonoKont ? "utworzono konto" : "skasowano konto";
		}
	}
}

namespace Infra.XInfra.XKP {
	using Infra.XInfra.XKP.StrukturyDanychKP;

	public static partial class KPEnumParser {
		/// <summary>Akcja raportu kont z kodu 'U' albo 'K'.</summary>
		public static EUslugiRaportAkcjaEnum DajEUslugiRaportAkcjaEnum(string kod) {
			switch (string.IsNullOrEmpty(kod) ? ' ' : char.ToUpper(kod.Trim()[0])) {
				case 'U': return EUslugiRaportAkcjaEnum.KomuUtworzonoKont;
				case 'K': return EUslugiRaportAkcjaEnum.KomuKasowanoKonto;
				default: throw new ArgumentException("Nieznany kod akcji raportu kont: '" + kod + "'", "kod");
			}
		}
	}
}
