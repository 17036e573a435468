// Okna pokazane (Show) z okna modalnego, jak na .NET Framework, dają się aktywować nad nim. Mono po zamknięciu okna
// modalnego otwartego z innego okna modalnego zeruje kontekst pętli (pole Form.context) tego zewnętrznego okna, a gdy
// menedżer okien aktywuje okno o tym samym (pustym) kontekście, Mono aktywuje z powrotem okno modalne: okno pokazane
// po takim dialogu (np. karta z okna "Płacowe kartoteki" po oknie warunków początkowych) leży pod oknem modalnym i nie
// daje się kliknąć. Tu, gdy pętla komunikatów jest bezczynna, okno modalne bez kontekstu dostaje własny. Pole jest
// czytane przez refleksję; gdzie go nie ma (.NET Framework), nic się nie zmienia.
using System.Reflection;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>Przywraca pod Mono kontekst okien modalnych po zamknięciu dialogów otwartych z nich.</summary>
	public static class OknaModalne
	{
		static readonly FieldInfo kontekst = typeof(Form).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance) is FieldInfo f
			&& f.FieldType == typeof(ApplicationContext) ? f : null;
		static bool wlaczone;

		/// <summary>Włącza przywracanie (raz na proces).</summary>
		public static void Wlacz()
		{
			if (kontekst == null || wlaczone)
				return;
			wlaczone = true;
			Application.Idle += delegate { Przywroc(); };
		}

		/// <summary>Okna modalne bez kontekstu dostają własny (okno pokazywane po dialogu woła to przy wczytaniu, przed
		/// pokazaniem na ekranie, gdy pętla nie była jeszcze bezczynna).</summary>
		public static void Przywroc()
		{
			if (kontekst == null)
				return;
			foreach (Form f in Application.OpenForms)
				if (f.Modal && kontekst.GetValue(f) == null)
					kontekst.SetValue(f, new ApplicationContext());
		}
	}
}
