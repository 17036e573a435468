// Bazowa klasa kontrolera pozycji menu: trzyma uprawnienia operatora i okno (obsługę wywołania),
// które kontroler tworzy przy pierwszym wywołaniu i potem tylko aktywuje.
using Infra.Bezpieczenstwo;

namespace Infra.Standardy
{
	/// <summary>
	/// Kontroler wywołania pozycji menu. T to interfejs okna obsługującego wywołanie
	/// (IObslugaWywolaniaInfraMenu albo IObslugaWOkresieWywolaniaInfraMenu).
	/// </summary>
	/// <typeparam name="T">Interfejs okna wywoływanego z menu.</typeparam>
	public abstract class WywolaniePozycjiInfraMenu<T> where T : class
	{
		/// <summary>
		/// Uprawnienia operatora, który wywołał pozycję menu (dla kontrolerów pochodnych).
		/// </summary>
		protected Uprawnienia uprawnienia;
		private T obslugaWywolaniaInfraMenu;

		/// <summary>
		/// Konstruktor kontrolera z uprawnieniami operatora, który go wywołał.
		/// </summary>
		protected WywolaniePozycjiInfraMenu(Uprawnienia uprawnienia)
		{
			this.uprawnienia = uprawnienia;
		}

		/// <summary>
		/// Uprawnienia operatora, który wywołał pozycję menu.
		/// </summary>
		public Uprawnienia UprawnieniaOperatora
		{
			get { return uprawnienia; }
		}

		/// <summary>
		/// Okno obsługujące wywołanie; null, dopóki kontroler go nie utworzy.
		/// </summary>
		public T ObslugaWywolaniaInfraMenu
		{
			get { return obslugaWywolaniaInfraMenu; }
			set { obslugaWywolaniaInfraMenu = value; }
		}
	}
}
