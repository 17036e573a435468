// Okno dokumentów kadrowych pracownika (CntrlKPDOKPRAC.PokazSlownik): lista dokumentów umowy (albo jednej zmiany, gdy
// wołający podał typ i datę dokumentu) i ich obsługa przez kontroler: nowy (także dokument stażu przy umowie o pracę),
// edycja, podgląd, akceptacja, szczegóły, usunięcie. Brakowało w częściach; z wywołań konstruktora i metod kontrolera.
// Wspólna część okien listy dokumentów: FrmKPListaDokumentow.
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System.Data;
    using Infra.Bezpieczenstwo;

    public class FrmKPDOKPRAC : FrmKPListaDokumentow
    {
        private readonly CntrlKPDOKPRAC cntrl;

        public FrmKPDOKPRAC(Uprawnienia upr, CntrlKPDOKPRAC cntrl, bool jednaZmiana, CntrlKPDOKPRAC.TypUmowy typUmowyEnum)
            : base("FrmKPDOKPRAC", jednaZmiana ? "Dokumenty zmiany umowy pracownika" : "Dokumenty pracownika")
        {
            this.cntrl = cntrl;
            Dodaj("Nowy", () => cntrl.NowyDok(this) != null);
            if (typUmowyEnum == CntrlKPDOKPRAC.TypUmowy.UP) Dodaj("Nowy - staż", () => cntrl.NowyDok(this, true) != null);
            Dodaj("Edycja", () => Biezacy(d => !d.blokadaEdycji && cntrl.Edycja(d, this) != null));
            Dodaj("Podgląd", () => Biezacy(d => cntrl.Podglad(d, this) == null));
            Dodaj("Akceptuj", () => Biezacy(d => !d.blokadaEdycji && cntrl.Akceptacja(d) != null));
            Dodaj("Szczegóły", () => Biezacy(d => cntrl.Szczegoly(d, this) != null));
            DodajUsun(d => cntrl.Usun(d));
        }

        protected override void PobierzDane(DataSet ds)
        {
            cntrl.GetData(ds);
        }
    }
}
