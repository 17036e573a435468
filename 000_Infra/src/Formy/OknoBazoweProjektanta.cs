// Okno projektanta, z którego dziedziczą inne okna projektanta (OknoWybranaOsobaXKOP, OknoWyborOsobXKOP i ich
// potomkowie). InitializeComponent każdego z nich ustawia AutoScaleDimensions: .NET Framework skaluje wtedy tylko
// kontrolki, których granice ustawiono po poprzednim skalowaniu, Mono - wszystkie ponownie, więc kontrolki okna
// bazowego były skalowane dwa razy (w "Rejestrowanie absencji" pola osoby wchodziły pod etykiety "Komórka", "Stanow.",
// "Etat"). Tu kontrolka, której granic od ostatniego układu okna nie zmieniono, wraca po skalowaniu do swoich granic.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infra.Formy
{
	/// <summary>Okno bazowe okien projektanta: kontrolki przeskalowane już przez okno bazowe nie są skalowane ponownie.</summary>
	public class OknoBazoweProjektanta : Form
	{
		private Dictionary<Control, Rectangle> granice;
		private Dictionary<Control, Rectangle> doPrzywrocenia;

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			if (granice != null && !IsHandleCreated)
				doPrzywrocenia = granice.Where(p => p.Key.Bounds == p.Value).ToDictionary(p => p.Key, p => p.Value);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (doPrzywrocenia != null)
				foreach (var p in doPrzywrocenia)
					p.Key.Bounds = p.Value;
			doPrzywrocenia = null;
			base.OnLayout(levent);
			if (IsHandleCreated)
				return;
			granice = new Dictionary<Control, Rectangle>();
			Zapamietaj(this);
		}

		private void Zapamietaj(Control rodzic)
		{
			foreach (Control c in rodzic.Controls)
			{
				granice[c] = c.Bounds;
				Zapamietaj(c);
			}
		}
	}
}
