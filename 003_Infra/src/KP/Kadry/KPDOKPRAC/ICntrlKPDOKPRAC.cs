// Interfejs kontrolera dokumentów kadrowych (CntrlKPDOKPRAC), przez który seria wydruków (CntrlPrzetwarzanieSeryjne)
// tworzy, drukuje, akceptuje i pokazuje dokumenty. Brakował w częściach; członkowie z wywołań serii wydruków.
namespace Infra.KP.Kadry.KPDOKPRAC
{
    using System;
    using System.Windows.Forms;
    using Infra.KP.Dziedzinowa;

    public interface ICntrlKPDOKPRAC
    {
        KPDokPrac TworzNowyDokument(int nrEwid, string typUmowy, string nrUmowy, string typDok, DateTime dataDok, string sySlow, string wzorDok, string symbolDziennika, bool drukowac, bool podglad, bool tylkoOdczyt, string nazwaDrukarki, IWin32Window oknoRodzica);

        void DrukujDokument(string typDok, string kategoria, string nazwaDok, string nazwaDrukarki);

        KPDokPrac Akceptacja(KPDokPrac ent);

        KPDokPrac Podglad(KPDokPrac ent, IWin32Window oknoRodzica);
    }
}
