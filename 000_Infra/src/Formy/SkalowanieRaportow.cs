// Skalowanie raportów C1Report: zmniejszanie/powiększanie pól (i czcionek, i w pionie),
// dopasowanie szerokości podraportu do raportu głównego i raportu do strony, marginesy, obrót
// strony; przeliczanie milimetrów i cali na twipy.
using System;
using System.Drawing.Printing;
using C1.Win.C1Report;

namespace Infra.Formy
{
	/// <summary>
	/// Parametry skalowania raportu.
	/// </summary>
	public class ParametrySkalowania
	{
		public ParametrySkalowania()
		{
			WspolczynnikSkalowania = 1.0;
		}

		/// <summary>Mnożnik rozmiarów (np. 0.9 zmniejsza o 10%).</summary>
		public double WspolczynnikSkalowania { get; set; }

		/// <summary>Czy skalować też wysokości i położenia w pionie.</summary>
		public bool SkalujWPionie { get; set; }

		/// <summary>Czy skalować rozmiar czcionek.</summary>
		public bool SkalujCzcionke { get; set; }

		/// <summary>Czy skalować podraporty pól.</summary>
		public bool SkalowacPodraporty { get; set; }
	}

	/// <summary>
	/// Operacje skalowania raportów (wymiary w twipach: 1440 na cal).
	/// </summary>
	public class SkalowanieRaportow
	{
		/// <summary>Twipy w calu.</summary>
		public const double TwipyNaCal = 1440.0;

		/// <summary>Cale na twipy.</summary>
		public static double InchesToTwips(double cale)
		{
			return cale * TwipyNaCal;
		}

		/// <summary>Milimetry na cale.</summary>
		public static double MmToInch(double milimetry)
		{
			return milimetry / 25.4;
		}

		/// <summary>
		/// Skaluje raport: szerokość, pola (położenie i szerokość, a według parametrów wysokość,
		/// czcionki) i ewentualnie podraporty.
		/// </summary>
		public void SkalujRaport(C1Report raport, ParametrySkalowania parametry)
		{
			if (raport == null || parametry == null) return;
			Skaluj(raport, parametry.WspolczynnikSkalowania, parametry.SkalujWPionie ? parametry.WspolczynnikSkalowania : 1.0,
				parametry.SkalujCzcionke, parametry.SkalowacPodraporty, new System.Collections.Generic.HashSet<C1Report>());
		}

		private void Skaluj(C1Report raport, double wPoziomie, double wPionie, bool czcionki, bool podraporty,
			System.Collections.Generic.HashSet<C1Report> zrobione)
		{
			if (!zrobione.Add(raport)) return;
			raport.Layout.Width *= wPoziomie;
			if (wPionie != 1.0)
			{
				foreach (Section s in raport.Sections) s.Height *= wPionie;
			}
			foreach (Field f in raport.Fields)
			{
				f.Left *= wPoziomie;
				f.Width *= wPoziomie;
				f.MarginLeft *= wPoziomie;
				f.MarginRight *= wPoziomie;
				if (wPionie != 1.0)
				{
					f.Top *= wPionie;
					f.Height *= wPionie;
					f.MarginTop *= wPionie;
					f.MarginBottom *= wPionie;
				}
				if (czcionki) f.Font.Size = Math.Max(1.0, f.Font.Size * Math.Min(wPoziomie, wPionie == 1.0 ? wPoziomie : wPionie));
				if (podraporty && f.Subreport != null) Skaluj(f.Subreport, wPoziomie, wPionie, czcionki, podraporty, zrobione);
			}
			if (czcionki) raport.Font.Size = Math.Max(1.0, raport.Font.Size * Math.Min(wPoziomie, wPionie == 1.0 ? wPoziomie : wPionie));
		}

		/// <summary>
		/// Dopasowuje szerokość podraportu (i jego pól) do szerokości raportu głównego.
		/// </summary>
		public void DostusujSzerokoscDoRaportu(C1Report podraport, C1Report raportGlowny)
		{
			if (podraport == null || raportGlowny == null || podraport.Layout.Width <= 0) return;
			double wsp = raportGlowny.Layout.Width / podraport.Layout.Width;
			if (Math.Abs(wsp - 1.0) < 1e-9) return;
			Skaluj(podraport, wsp, 1.0, false, false, new System.Collections.Generic.HashSet<C1Report>());
		}

		/// <summary>
		/// Dopasowuje szerokość raportu (i jego pól, z podraportami) do szerokości strony bez marginesów.
		/// </summary>
		public void DostusujSzerokoscDoStrony(C1Report raport)
		{
			if (raport == null || raport.Layout.Width <= 0) return;
			double dostepna = SzerokoscStrony(raport.Layout) - raport.Layout.MarginLeft - raport.Layout.MarginRight;
			if (dostepna <= 0) return;
			double wsp = dostepna / raport.Layout.Width;
			if (Math.Abs(wsp - 1.0) < 1e-9) return;
			Skaluj(raport, wsp, 1.0, false, true, new System.Collections.Generic.HashSet<C1Report>());
		}

		/// <summary>
		/// Zmniejsza marginesy strony do podanego (w twipach) i dopasowuje raport do nowej szerokości.
		/// </summary>
		public void MinimalizujMarginesy(C1Report raport, double margines)
		{
			if (raport == null) return;
			Layout l = raport.Layout;
			l.MarginLeft = Math.Min(l.MarginLeft, margines);
			l.MarginRight = Math.Min(l.MarginRight, margines);
			l.MarginTop = Math.Min(l.MarginTop, margines);
			l.MarginBottom = Math.Min(l.MarginBottom, margines);
			DostusujSzerokoscDoStrony(raport);
		}

		/// <summary>
		/// Obraca stronę raportu (pionowa na poziomą i odwrotnie) i dopasowuje raport do jej szerokości.
		/// </summary>
		public void ObrocRaport(C1Report raport)
		{
			if (raport == null) return;
			raport.Layout.Orientation = CzyPozioma(raport.Layout) ? OrientationEnum.Portrait : OrientationEnum.Landscape;
			DostusujSzerokoscDoStrony(raport);
		}

		private static bool CzyPozioma(Layout l)
		{
			return l.Orientation == OrientationEnum.Landscape;
		}

		/// <summary>Szerokość strony (w twipach) według rozmiaru papieru i orientacji.</summary>
		private static double SzerokoscStrony(Layout l)
		{
			double szer, wys;
			if (l.PaperSize == PaperKind.Custom && l.CustomWidth > 0 && l.CustomHeight > 0)
			{
				szer = l.CustomWidth;
				wys = l.CustomHeight;
			}
			else if (l.PaperSize == PaperKind.Letter)
			{
				szer = 8.5 * TwipyNaCal;
				wys = 11 * TwipyNaCal;
			}
			else if (l.PaperSize == PaperKind.A3)
			{
				szer = InchesToTwips(MmToInch(297));
				wys = InchesToTwips(MmToInch(420));
			}
			else
			{
				// A4 (także gdy rozmiar nie jest ustawiony)
				szer = InchesToTwips(MmToInch(210));
				wys = InchesToTwips(MmToInch(297));
			}
			return CzyPozioma(l) ? Math.Max(szer, wys) : Math.Min(szer, wys);
		}
	}
}
