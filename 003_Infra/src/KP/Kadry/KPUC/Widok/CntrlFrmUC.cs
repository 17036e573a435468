// Kontroler okna umów cywilnoprawnych osoby, otwieranego przyciskiem "Umowy cywilnoprawne" okna wyboru osób zatrudnienia
// (OknoWyborOsobKPZATR): umowy wybranej osoby (CntrlUC.GetData do DSFrmUC) i okno wzoru płac i rachunków wybranej umowy
// (CntrlKPZATR_UC_UMOWA.PokazSlownik). Brakował w częściach; człony z wywołań, jak kontrolery zakładek zatrudnienia.
using System.Windows.Forms;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPUC.Logika;
using Infra.KP.Kadry.KPUC.Model;
using Infra.KP.Kadry.KPZATR;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPUC.Widok
{
    public class CntrlFrmUC : CtrlOknoWybranaOsobaXKOP
    {
        public const string idElementKolekcji = "KPZATR_UC";
        public const string opismenuElementKolekcji = "Umowy cywilnoprawne";

        private readonly CtrlKPZATR cntrlKPZATR;
        private readonly CntrlUC cntrlUC;
        private readonly DSFrmUC dane = new DSFrmUC();
        private FrmUC oknoEdycji = null;

        public CntrlFrmUC(CtrlKPZATR cntrlKPZATR) : base(cntrlKPZATR)
        {
            this.cntrlKPZATR = cntrlKPZATR;
            wybranaosobaXKOP = cntrlKPZATR.WybranaOsoba;
            cntrlUC = new CntrlUC(cntrlKPZATR.UprawnieniaOperatora);
        }

        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }

        /// <summary>Kontroler umów cywilnoprawnych (zapis, zmiana i zakończenie umowy).</summary>
        public CntrlUC UC { get { return cntrlUC; } }

        /// <summary>Uprawnienia operatora okna zatrudnienia.</summary>
        public Infra.Bezpieczenstwo.Uprawnienia UprawnieniaOperatora { get { return cntrlKPZATR.UprawnieniaOperatora; } }

        /// <summary>Umowy cywilnoprawne wybranej osoby (po WczytanieDanychWybranejOsobyDataSet).</summary>
        public DSFrmUC Dane { get { return dane; } }

        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            cntrlUC.GetData(WybranaOsoba.NrEwid, dane);
            // Umowy także w zbiorze okna zatrudnienia, jak umowa o pracę po zapisie (CtrlKPZATR_UP.ZapamietanieDanychDataSet):
            // zbiór wczytuje umowy osoby raz, a jego wykazy umów (np. "..." okresów ubezpieczeń) mają pokazać umowę wpisaną tu.
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_Umowy();
            foreach (System.Data.DataRow r in dane.KPKUPiC.Rows)
                cntrlKPZATR.ZATRDataSet.KPKUPiC.AktualizujRekord(KPKUPiC.DajObiekt(r["TypUmowy"].ToString()[0], (int)r["NrEwid"], r["NrUmowy"].ToString()));
            return true;
        }

        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            // Okno zamknięte (nie da się go aktywować) jest tworzone na nowo, jak w zakładkach zatrudnienia.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus) oknoEdycji = new FrmUC(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania);
            oknoEdycji.Activate(); // aktywne nad oknem wyboru, jak Show na .NET (Mono pod menedżerem okien zostawia aktywne okno wyboru)
        }

        /// <summary>Okno wzoru płac i rachunków umowy (typ, numer) wybranej osoby.</summary>
        public void PokazWzorIRachunki(string typUmowy, string nrUmowy, IWin32Window oknoRodzica)
        {
            KPKUPiC umowa = KPKUPiC.DajObiekt(typUmowy[0], WybranaOsoba.NrEwid, nrUmowy);
            if (umowa == null) return;
            new Infra.KP.Kadry.KPZATR_UC_UMOWA.CntrlKPZATR_UC_UMOWA(cntrlKPZATR.UprawnieniaOperatora).PokazSlownik(umowa, cntrlKPZATR.WybranaOsoba, null, oknoRodzica);
        }
    }
}
