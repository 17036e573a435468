// Logika słowników różnych, którą widzi kontroler reorganizacji słowników (CntrlFrmKPSlownikiReorganizuj);
// implementuje ją CntrlKPSlRozne. Brakował w częściach: metody z wywołań.
using System.Collections.Generic;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki.KPSlRozne.Model;

namespace Infra.KP.Slowniki.KPSlRozne.Logika
{
	using KPSlRozne = Infra.KP.Dziedzinowa.KPSlRozne;

	/// <summary>Operacje na słownikach różnych kadr i płac.</summary>
	public interface ICntrlKPSlRozne
	{
		void DajKPSlownikiMaska(DSKPSlowniki ds, string maska);
		void DajKPSlRozneMaska(DSKPSlowniki ds, string maska);
		void DajKPSlRozne(string symbSlow, DSKPSlRozne dskpSlRozne);
		KPSlowniki DajObiektKPSlowniki(string symbSlow);
		void ReorganizujSlownik(string symbSlow, List<KPSlRozne> pozycjeDodane, List<KPSlRozne> pozycjePrzeniesione);
	}
}
