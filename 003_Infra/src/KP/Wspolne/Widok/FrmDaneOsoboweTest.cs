// Okno próbne danych osobowych w kontekście wybranych osób (otwierane z FrmWyborOsobTest): sam nagłówek
// osoby i nawigacja okna bazowego FrmDaneWKontekscie. Brakowało w częściach: członek z wywołania.
using Infra.KP.Wspolne.Model;

namespace Infra.KP.Wspolne.Widok
{
	/// <summary>Próbne okno danych osoby w kontekście.</summary>
	public class FrmDaneOsoboweTest : FrmDaneWKontekscie
	{
		private FrmDaneOsoboweTest(KontekstWybranychOsob kontekst) : base(kontekst)
		{
			Text = "Dane osobowe";
		}

		/// <summary>Nowe okno w kontekście.</summary>
		public static FrmDaneOsoboweTest DajOknoWKontekscie(KontekstWybranychOsob kontekst)
		{
			return new FrmDaneOsoboweTest(kontekst);
		}
	}
}
