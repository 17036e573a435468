/*
 * Defines work-history change types as six shared symbol/description instances, A, C, K, P, U and
 * Z. Two masks are plain strings made of some of those symbols.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP
{
	/// <summary>Typ zmiany historiI pracy</summary>
	public class TypZmianyHistoriaPracy : SymbolOpis
	{
		///<summary>wartosci symbol, opis</summary>
		public static readonly TypZmianyHistoriaPracy Aneks = new TypZmianyHistoriaPracy("A","aneks");
		public static readonly TypZmianyHistoriaPracy Zawieszona = new TypZmianyHistoriaPracy("C","zawieszona");
		public static readonly TypZmianyHistoriaPracy Kalendarz = new TypZmianyHistoriaPracy("K","kalendarz");
		public static readonly TypZmianyHistoriaPracy Place = new TypZmianyHistoriaPracy("P","płace");
		public static readonly TypZmianyHistoriaPracy Umowa = new TypZmianyHistoriaPracy("U","nowa umowa");
		public static readonly TypZmianyHistoriaPracy ZakonczenieUmowy = new TypZmianyHistoriaPracy("Z","zakończenie umowy");

		private TypZmianyHistoriaPracy(string symbol, string opis) : base(symbol, opis) {}
		/// <summary>
		/// Holds the symbols of Aneks and Umowa written as literal text. It does not read the
		/// instances, so changing either symbol will not update the mask.
		/// </summary>
		public static string MaskaAU{
			get {
				return "AU";
			}
		}
		/// <summary>
		/// Likewise, holds the literal symbols of Aneks, Place and Umowa.
		/// </summary>
		public static string MaskaAPU{
			get {
				return "APU";
			}
		}
	}

}
