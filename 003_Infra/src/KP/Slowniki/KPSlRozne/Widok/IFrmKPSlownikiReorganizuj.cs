// Widok reorganizacji słownika użytkownika, jak go widzi CntrlFrmKPSlownikiReorganizuj; okno
// FrmKPSlownikiReorganizuj. Brakował w częściach: członkowie z wywołań kontrolera.
using System;
using System.Windows.Forms;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Widok
{
	using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

	/// <summary>Widok reorganizacji słownika: pozycje innych słowników (drzewo) i pozycje słownika docelowego.</summary>
	public interface IFrmKPSlownikiReorganizuj
	{
		DialogResult ShowDialog(IWin32Window oknoRodzica);
		DialogResult DialogResult { get; set; }
		void Close();
		bool PrzyciskDodajPozycjeWlaczony { set; }
		bool PrzyciskUsunPozycjeWlaczony { set; }
		DSKPSlowniki DSDostepne { get; }
		DSKPSlRozne DSSlownik { get; }
		void OdswiezDrzewoDostepnych();
		string NazwaSlownikaDocelowego { set; }
		KPSlRozne WybranaPozycjaSlownik { get; }
		KPSlRozne WybranaPozycjaDostepne { get; }
		int IndexWierszaDostepnych { get; set; }
		void PokazBladModyfikacji(Exception ex);
	}
}
