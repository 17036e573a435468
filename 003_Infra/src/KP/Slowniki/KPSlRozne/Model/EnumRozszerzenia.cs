/*
 * Extension method mapping each access-code type to a one-character code; values without a case
 * throw ArgumentException.
 */
using System;

namespace Infra.KP.Slowniki.KPSlRozne.Model {
	public static class EnumRozszerzenia {

		public static char DajKod(this TypKoduDostepuEnum typKodu) {
			switch (typKodu) {
				case TypKoduDostepuEnum.KodUzytkownika:
					return 'K';
				case TypKoduDostepuEnum.NumerAutomatyczny:
					return 'N';
				default:
					// Also reached by integers cast to the enum that match no named case.
					throw new ArgumentException("Nie zdefiniowany kod dla typu kodu dostepu: " + typKodu.ToString());
			}
		}
	}
}
