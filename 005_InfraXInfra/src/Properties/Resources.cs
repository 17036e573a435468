// Zasoby (ikony przycisków) części XInfra czytane przez formularze jako Infra.XInfra.Properties.Resources.X.
// Plik zasobów nie jest w repozytorium; ikony w najprostszej działającej postaci, jak w KP
// (Infra.KP.Properties.Resources): kwadrat w kolorze czynności ze znakiem, rysowany raz.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Infra.XInfra.Properties
{
    /// <summary>Ikony części XInfra (16x16).</summary>
    internal static class Resources
    {
        /// <summary>
        /// Icons are cached by name, so each one is drawn once and the same Bitmap is returned to
        /// every later caller. Disposing it in one place would therefore break every other user of
        /// that icon.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> ikony = new Dictionary<string, Bitmap>();

        private static Bitmap Ikona(string nazwa, string znak, Color kolor)
        {
            // The lock covers the lookup, the drawing and the store together. Two threads asking
            // for the same name at once still share one Bitmap, and the Dictionary is never
            // written concurrently.
            lock (ikony)
            {
                Bitmap b;
                if (ikony.TryGetValue(nazwa, out b)) return b;
                b = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    // The canvas is cleared to transparent and a 14x14 square is drawn inset by
                    // one pixel, which leaves a clear one-pixel border round the coloured tile.
                    g.Clear(Color.Transparent);
                    using (Brush tlo = new SolidBrush(kolor))
                        g.FillRectangle(tlo, 1, 1, 14, 14);
                    // The font size is set in GraphicsUnit.Pixel, so the glyph does not scale with
                    // screen DPI. The StringFormat centres the glyph on the full 16x16 box, not on
                    // the square.
                    using (Font f = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold, GraphicsUnit.Pixel))
                    using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(znak, f, Brushes.White, new RectangleF(0, 0, 16, 16), sf);
                }
                ikony[nazwa] = b;
                return b;
            }
        }

        /// <summary>
        /// Each property passes its own name as the cache key. If two properties shared a key with
        /// different signs or colours, both would get whichever icon was drawn first.
        /// </summary>
        internal static Bitmap Add { get { return Ikona("Add", "+", Color.ForestGreen); } }
        internal static Bitmap Delete { get { return Ikona("Delete", "−", Color.Firebrick); } }
        internal static Bitmap KursyZInternetu { get { return Ikona("KursyZInternetu", "K", Color.SteelBlue); } }
        internal static Bitmap Tree { get { return Ikona("Tree", "T", Color.DarkGreen); } }
        internal static Bitmap Web_Download { get { return Ikona("Web_Download", "W", Color.SteelBlue); } }
        internal static Bitmap button_Anuluj { get { return Ikona("button_Anuluj", "✗", Color.Firebrick); } }
        internal static Bitmap button_OK { get { return Ikona("button_OK", "✓", Color.ForestGreen); } }
        internal static Bitmap refresh { get { return Ikona("refresh", "R", Color.DarkCyan); } }
        internal static Bitmap Progress { get { return Ikona("Progress", "…", Color.Gray); } }
        internal static Bitmap gear_2 { get { return Ikona("gear_2", "*", Color.SteelBlue); } }
        internal static Bitmap OK { get { return Ikona("OK", "✓", Color.ForestGreen); } }
        internal static Bitmap Critical { get { return Ikona("Critical", "✗", Color.Firebrick); } }
        internal static Bitmap Alert { get { return Ikona("Alert", "!", Color.DarkOrange); } }
    }
}
