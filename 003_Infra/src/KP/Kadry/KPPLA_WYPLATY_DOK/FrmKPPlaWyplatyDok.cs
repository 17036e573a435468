// Okno zaświadczeń o wypłatach pracownika (CntrlKPPLAWYPLATYDOK.PokazSlownik): lista dokumentów typu R4 osoby
// (CntrlKPPLAWYPLATYDOK.GetData) i ich obsługa przez kontroler: nowe zaświadczenie (wybór raportu płacowego i okno
// FrmKPPlaWyplatyDokD), edycja, podgląd, druk, akceptacja, szczegóły, usunięcie. Brakowało w części; z wywołań
// konstruktora i metod kontrolera. Wspólna część okien listy dokumentów: FrmKPListaDokumentow.
namespace Infra.KP.Kadry.KPPLA_WYPLATY_DOK
{
    using System.Data;
    using Infra.Bezpieczenstwo;

    public class FrmKPPlaWyplatyDok : FrmKPListaDokumentow
    {
        private readonly CntrlKPPLAWYPLATYDOK cntrl;

        /// <param name="edycja">false - tylko podgląd i druk dokumentów.</param>
        public FrmKPPlaWyplatyDok(Uprawnienia upr, CntrlKPPLAWYPLATYDOK cntrl, bool edycja, string sySlow, int nrEwid)
            : base("FrmKPPlaWyplatyDok", "Zaświadczenia o wypłatach pracownika " + nrEwid + " (" + sySlow + ")")
        {
            this.cntrl = cntrl;
            if (edycja)
            {
                Dodaj("Nowy", () => cntrl.NowyDok(this) != null);
                Dodaj("Edycja", () => Biezacy(d => !d.blokadaEdycji && cntrl.Edycja(d, this) != null));
            }
            Dodaj("Podgląd", () => Biezacy(d => cntrl.Podglad(d, this) == null));
            Dodaj("Drukuj", () => Biezacy(d => { cntrl.DrukujDokument(d.typDok, cntrl.DajKategorie(), d.nazwaDok, null); return false; }));
            if (edycja)
            {
                Dodaj("Akceptuj", () => Biezacy(d => !d.blokadaEdycji && cntrl.Akceptacja(d) != null));
                Dodaj("Szczegóły", () => Biezacy(d => cntrl.Szczegoly(d, this) != null));
                DodajUsun(d => cntrl.Usun(d));
            }
        }

        protected override void PobierzDane(DataSet ds)
        {
            cntrl.GetData(ds);
        }
    }
}
