// Okno wyboru dokumentów o stażu pracy do seryjnego wydruku (CntrlPrzetwarzanieSeryjneUmowyStaz.DajDokumentyDoDrukuPodglad):
// jak FrmWyborDokumentowDrukUmowy, z numerem umowy i progiem stażu z wymiarem (nowe dokumenty) albo symbolem wzorca
// i nazwą dokumentu (istniejące). Brakowało w częściach; z wywołań konstruktora i PokazJakoIstniejaceDokumenty.
namespace Infra.KP.PrzetwarzanieSeryjne.Widok
{
    using System.Data;
    using System.Windows.Forms;
    using Infra.KP.PrzetwarzanieSeryjne.Model;

    public class FrmWyborDokumentowDrukStaz : FrmWyborDokumentowDrukUmowy
    {
        private readonly DataGridViewColumn[] kolumnyNowych, kolumnyIstniejacych;

        public FrmWyborDokumentowDrukStaz(WyborDokumentuDrukStaz[] elementy, DataSet ds)
            : base(elementy, ds)
        {
            Name = "FrmWyborDokumentowDrukStaz";
            Text = "Wybór dokumentów o stażu pracy do wydruku";
            Kolumna("NrUmowy", "Nr umowy", true);
            kolumnyNowych = new[] { Kolumna("Staz", "Staż", true), Kolumna("WymiarStazu", "Wymiar", true) };
            kolumnyIstniejacych = new[] { Kolumna("SymbolDokumentu", "Wzorzec", false), Kolumna("NrDokumentu", "Dokument", false) };
        }

        /// <summary>Kolumny istniejących dokumentów (wzorzec, nazwa) zamiast progu stażu i wymiaru.</summary>
        public bool PokazJakoIstniejaceDokumenty
        {
            get { return kolumnyIstniejacych[0].Visible; }
            set
            {
                foreach (DataGridViewColumn k in kolumnyNowych) k.Visible = !value;
                foreach (DataGridViewColumn k in kolumnyIstniejacych) k.Visible = value;
            }
        }
    }
}
