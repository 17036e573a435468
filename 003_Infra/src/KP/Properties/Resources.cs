// Zasoby (ikony przycisków) modułu KP czytane przez formularze jako Infra.KP.Properties.Resources.X.
// Plik zasobów nie jest w repozytorium; ikony w najprostszej działającej postaci: kwadrat w kolorze
// czynności ze znakiem (✓ OK, ✗ Anuluj, + dopisz, − usuń, litera dla pozostałych), rysowane raz.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Infra.KP.Properties
{
    /// <summary>
    /// Ikony modułu KP (16x16, a z przyrostkiem _48 - 48x48).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Cache keyed only by the icon name and shared by every caller. After the first draw, each
        /// getter returns the same Bitmap instance, so callers must not dispose it. Nothing in this
        /// class removes entries.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> ikony = new Dictionary<string, Bitmap>();

        /// <summary>Ikona o nazwie: rysowana przy pierwszym użyciu, potem ta sama.</summary>
        private static Bitmap Ikona(string nazwa, string znak, Color kolor, int rozmiar)
        {
            // The whole lookup and drawing sit inside the lock. Two threads asking for a new name
            // at once therefore neither draw twice nor write to the Dictionary concurrently.
            lock (ikony)
            {
                Bitmap b;
                // On a hit the earlier bitmap is returned, and this call's sign, colour and size
                // are ignored. Pairs that look identical, such as Add and Dopisywanie, or Delete
                // and Usuwanie, still have separate keys and separate bitmaps.
                if (ikony.TryGetValue(nazwa, out b)) return b;
                // The default pixel format of new Bitmap(w, h) has alpha, so clearing to
                // Transparent leaves see-through pixels.
                b = new Bitmap(rozmiar, rozmiar);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.Clear(Color.Transparent);
                    // The square is inset by 1 px, leaving a transparent border. At size 16 it
                    // covers 14x14 pixels from (1,1).
                    using (Brush tlo = new SolidBrush(kolor))
                        g.FillRectangle(tlo, 1, 1, rozmiar - 2, rozmiar - 2);
                    // The font height in pixels depends on the sign's length in chars. One char
                    // uses 0.55 of the size, so "+" at 16 gets 8.8 px. Longer signs use 0.35, so
                    // "UC" at 48 gets 16.8 px.
                    using (Font f = new Font(FontFamily.GenericSansSerif, rozmiar * (znak.Length > 1 ? 0.35f : 0.55f), FontStyle.Bold, GraphicsUnit.Pixel))
                    using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(znak, f, Brushes.White, new RectangleF(0, 0, rozmiar, rozmiar), sf);
                }
                // The bitmap is stored only after the Graphics is disposed, so later callers
                // receive a finished image.
                ikony[nazwa] = b;
                return b;
            }
        }


        internal static Bitmap Add
        {
            get { return Ikona("Add", "+", Color.ForestGreen, 16); }
        }

        internal static Bitmap Delete
        {
            get { return Ikona("Delete", "−", Color.Firebrick, 16); }
        }

        internal static Bitmap Dopisywanie
        {
            get { return Ikona("Dopisywanie", "+", Color.ForestGreen, 16); }
        }

        internal static Bitmap Drukowanie
        {
            get { return Ikona("Drukowanie", "D", Color.DimGray, 16); }
        }

        internal static Bitmap Modyfikacja
        {
            get { return Ikona("Modyfikacja", "M", Color.SteelBlue, 16); }
        }

        /// <summary>
        /// This draws the same sign and colour as Modyfikacja, but the separate key gives it its
        /// own bitmap.
        /// </summary>
        internal static Bitmap Modyfikacja_zestaw
        {
            get { return Ikona("Modyfikacja_zestaw", "M", Color.SteelBlue, 16); }
        }

        /// <summary>
        /// The size comes from the argument, not from the _48 suffix of the name. Two-letter signs
        /// take the 0.35 font factor.
        /// </summary>
        internal static Bitmap Umowy_cywilnoprawne_48
        {
            get { return Ikona("Umowy_cywilnoprawne_48", "UC", Color.DarkOrange, 48); }
        }

        internal static Bitmap Umowy_o_prace_48
        {
            get { return Ikona("Umowy_o_prace_48", "UP", Color.SteelBlue, 48); }
        }

        internal static Bitmap Usuwanie
        {
            get { return Ikona("Usuwanie", "−", Color.Firebrick, 16); }
        }

        internal static Bitmap Zapisz
        {
            get { return Ikona("Zapisz", "S", Color.SteelBlue, 16); }
        }

        internal static Bitmap button_Anuluj
        {
            get { return Ikona("button_Anuluj", "✗", Color.Firebrick, 16); }
        }

        internal static Bitmap button_OK
        {
            get { return Ikona("button_OK", "✓", Color.ForestGreen, 16); }
        }

        internal static Bitmap Absencje_48 { get { return Ikona("Absencje_48", "AB", Color.IndianRed, 48); } }
        internal static Bitmap Harmonogramy_pracy_48 { get { return Ikona("Harmonogramy_pracy_48", "HP", Color.SteelBlue, 48); } }
        internal static Bitmap Planowanie_urlopow_48 { get { return Ikona("Planowanie_urlopow_48", "PU", Color.SeaGreen, 48); } }
        internal static Bitmap Ewidencja_czasu_pracy_48 { get { return Ikona("Ewidencja_czasu_pracy_48", "EC", Color.DarkOrange, 48); } }
        internal static Bitmap Karta_podatkowa_48 { get { return Ikona("Karta_podatkowa_48", "KP", Color.SteelBlue, 48); } }
        internal static Bitmap Stale_skladniki_plac_48 { get { return Ikona("Stale_skladniki_plac_48", "SS", Color.DarkOrange, 48); } }
        internal static Bitmap Karta_zasilkowa_48 { get { return Ikona("Karta_zasilkowa_48", "KZ", Color.ForestGreen, 48); } }
        internal static Bitmap Karta_zarobkowa_48 { get { return Ikona("Karta_zarobkowa_48", "KW", Color.MediumPurple, 48); } }
        internal static Bitmap Limity_absencji_48 { get { return Ikona("Limity_absencji_48", "LA", Color.Teal, 48); } }
        /// <summary>
        /// The three-letter sign "BHP" uses the same 0.35 factor as two letters, giving 16.8 px at
        /// 48. It is therefore wider than the other tiles' signs at the same height.
        /// </summary>
        internal static Bitmap Kursy_BHP_48 { get { return Ikona("Kursy_BHP_48", "BHP", Color.OliveDrab, 48); } }
        internal static Bitmap Badania_lekarskie_48 { get { return Ikona("Badania_lekarskie_48", "BL", Color.IndianRed, 48); } }
        internal static Bitmap Nagrody_48 { get { return Ikona("Nagrody_48", "N", Color.Goldenrod, 48); } }
        internal static Bitmap Kary_48 { get { return Ikona("Kary_48", "K", Color.Firebrick, 48); } }
        internal static Bitmap Okresy_ubezpieczen_48 { get { return Ikona("Okresy_ubezpieczen_48", "OU", Color.SteelBlue, 48); } }
        internal static Bitmap Staz_pracy_48 { get { return Ikona("Staz_pracy_48", "SP", Color.SlateGray, 48); } }

        /// <summary>
        /// "N+" counts as two chars, so it uses the smaller font, unlike the single "N" of
        /// Nagrody_48.
        /// </summary>
        internal static Bitmap Nowa_osoba_48 { get { return Ikona("Nowa_osoba_48", "N+", Color.ForestGreen, 48); } }
        internal static Bitmap Dane_personalne_48 { get { return Ikona("Dane_personalne_48", "DP", Color.SteelBlue, 48); } }
        internal static Bitmap Konta_bankowe_48 { get { return Ikona("Konta_bankowe_48", "KB", Color.DarkGoldenrod, 48); } }
        internal static Bitmap Kontakty_48 { get { return Ikona("Kontakty_48", "KT", Color.Teal, 48); } }
        internal static Bitmap Jezyki_obce_48 { get { return Ikona("Jezyki_obce_48", "JO", Color.MediumPurple, 48); } }
        internal static Bitmap Niepelnosprawnosc_48 { get { return Ikona("Niepelnosprawnosc_48", "NP", Color.IndianRed, 48); } }
        internal static Bitmap Kursy_48 { get { return Ikona("Kursy_48", "KS", Color.DarkOrange, 48); } }
        internal static Bitmap Uprawnienia_zawodowe_48 { get { return Ikona("Uprawnienia_zawodowe_48", "UZ", Color.OliveDrab, 48); } }
        internal static Bitmap Wyksztalcenie_48 { get { return Ikona("Wyksztalcenie_48", "WY", Color.RoyalBlue, 48); } }
        internal static Bitmap Sprawy_osobiste_48 { get { return Ikona("Sprawy_osobiste_48", "SO", Color.SlateGray, 48); } }
        internal static Bitmap Rodzina_48 { get { return Ikona("Rodzina_48", "RO", Color.SeaGreen, 48); } }
        internal static Bitmap Inni_pracodawcy_48 { get { return Ikona("Inni_pracodawcy_48", "IP", Color.Sienna, 48); } }

        /// <summary>
        /// The _16 suffix is part of the key only; the size still comes from the explicit 16.
        /// </summary>
        internal static Bitmap Osoby_16
        {
            get { return Ikona("Osoby_16", "O", Color.SteelBlue, 16); }
        }

        internal static Bitmap do_archiwum16
        {
            get { return Ikona("do_archiwum16", "A", Color.SaddleBrown, 16); }
        }

        internal static Bitmap excel
        {
            get { return Ikona("excel", "X", Color.DarkGreen, 16); }
        }

        internal static Bitmap generuj
        {
            get { return Ikona("generuj", "G", Color.DarkOrange, 16); }
        }

        internal static Bitmap informationImage
        {
            get { return Ikona("informationImage", "i", Color.RoyalBlue, 16); }
        }

        /// <summary>
        /// The two-digit sign at 16 px gets a 5.6-px font (16 × 0.35).
        /// </summary>
        internal static Bitmap miesiac
        {
            get { return Ikona("miesiac", "31", Color.SteelBlue, 16); }
        }

        internal static Bitmap otworz
        {
            get { return Ikona("otworz", "O", Color.Goldenrod, 16); }
        }

        internal static Bitmap plan
        {
            get { return Ikona("plan", "P", Color.SteelBlue, 16); }
        }

        internal static Bitmap wykres
        {
            get { return Ikona("wykres", "W", Color.MediumPurple, 16); }
        }

        /// <summary>
        /// This is the same letter as do_archiwum16 with another colour. The separate key keeps the
        /// two bitmaps apart.
        /// </summary>
        internal static Bitmap z_archiwum16
        {
            get { return Ikona("z_archiwum16", "A", Color.DarkCyan, 16); }
        }

        internal static Bitmap zamknij
        {
            get { return Ikona("zamknij", "Z", Color.Firebrick, 16); }
        }
    }
}
