// Interfejsy okien wywoływanych z pozycji menu systemu: okno podaje, czy jest widoczne, daje się
// aktywować i otworzyć (bez okresu albo w okresie obrachunkowym).
using System.Windows.Forms;

namespace Infra.Standardy
{
	/// <summary>
	/// Wspólna część okna wywoływanego z menu: widoczność i aktywacja już otwartego okna.
	/// </summary>
	public interface IBazowyWywolaniaInfraMenu
	{
		/// <summary>
		/// Czy okno jest widoczne (otwarte).
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Aktywuje (przenosi na wierzch) otwarte okno.
		/// </summary>
		void Activate();
	}

	/// <summary>
	/// Okno wywoływane z pozycji menu.
	/// </summary>
	public interface IObslugaWywolaniaInfraMenu : IBazowyWywolaniaInfraMenu
	{
		/// <summary>
		/// Otwiera okno, modalnie względem okna rodzica (może być null).
		/// </summary>
		void WywolanieInfraMenu(IWin32Window oknoRodzica);
	}

	/// <summary>
	/// Okno wywoływane z pozycji menu w okresie obrachunkowym.
	/// </summary>
	public interface IObslugaWOkresieWywolaniaInfraMenu : IBazowyWywolaniaInfraMenu
	{
		/// <summary>
		/// Otwiera okno dla okresu obrachunkowego (0 - okres bieżący), modalnie względem okna
		/// rodzica (może być null).
		/// </summary>
		void WywolanieInfraMenu(int okresObrachunkowy, IWin32Window oknoRodzica);
	}
}
