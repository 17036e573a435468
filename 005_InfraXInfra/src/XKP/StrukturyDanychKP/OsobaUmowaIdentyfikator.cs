// Identyfikator osoby i umowy (rejestr, numer ewidencyjny, typ i numer umowy) z postacią tekstową "rejestr/nr/typ/umowa"
// i jej odczytem; używają go wybór umowy osoby w oknie limitów (WybranaOsobaUmowa) i panel warunków umowy
// (WarunkiUmowyPanel). Brakował w częściach; człony z wywołań.
namespace Infra.XInfra.XKP.StrukturyDanychKP
{
    public class OsobaUmowaIdentyfikator
    {
        public string SySlow { get; private set; }
        public int NrEwid { get; private set; }
        public char TypUmowy { get; private set; }
        public string NrUmowy { get; private set; }

        public OsobaUmowaIdentyfikator() { Reset(); }

        /// <summary>Czyści identyfikator (brak wybranej osoby i umowy).</summary>
        public void Reset()
        {
            SySlow = ""; NrEwid = 0; TypUmowy = ' '; NrUmowy = "";
        }

        public void Set(string sySlow, int nrEwid, char typUmowy, string nrUmowy)
        {
            SySlow = sySlow ?? ""; NrEwid = nrEwid; TypUmowy = typUmowy; NrUmowy = nrUmowy ?? "";
        }

        /// <summary>Odczytuje postać tekstową "rejestr/nr ewid./typ umowy/nr umowy" (numer umowy może zawierać '/'); błędna - false i identyfikator pusty.</summary>
        public bool GetParse(string tekst)
        {
            Reset();
            string[] czesci = (tekst ?? "").Split(new[] { '/' }, 4);
            int nr;
            if (czesci.Length < 4 || !int.TryParse(czesci[1], out nr) || czesci[2].Length != 1) return false;
            Set(czesci[0], nr, czesci[2][0], czesci[3]);
            return true;
        }

        /// <summary>Postać "rejestr/nr ewid./typ umowy/nr umowy"; pusty identyfikator - pusty tekst.</summary>
        public override string ToString()
        {
            return NrEwid == 0 ? "" : SySlow.Trim() + "/" + NrEwid + "/" + TypUmowy + "/" + NrUmowy.Trim();
        }
    }
}
