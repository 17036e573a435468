// Kontroler definicji struktury organizacyjnej (brakował w częściach): uchwyt tworzony z uprawnień operatora
// (konstruktor albo DajUchwyt), przekazywany oknom wyboru osób i kontrolerom kartoteki osób; członkowie
// z wywołań (opis węzła - statystyki KP i lista płac, nazwa firmy i edycja definicji - okna modeli).
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Standardy;
using Infra.XInfra.DaneFirmy;
using Infra.XInfra.Refleksja;

namespace Infra.XInfra
{
    public partial class CntrlXSODef
    {
        private readonly Uprawnienia upr;

        /// <summary>Uprawnienia operatora, dla którego utworzono uchwyt.</summary>
        public Uprawnienia UprawnieniaOperatora { get { return upr; } }

        public CntrlXSODef(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Uchwyt kontrolera dla operatora (bez uprawnień - null).</summary>
        public static CntrlXSODef DajUchwyt(Uprawnienia upr)
        {
            return upr == null ? null : new CntrlXSODef(upr);
        }

        /// <summary>Nazwa skrócona firmy (korzeń drzewa modelu) albo komunikat o jej braku.</summary>
        public string DajNazweFirmy()
        {
            XFirmaCechy firma = CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            return firma != null ? firma.naSkrFirmy : "Nie zdefiniowano nazwy firmy";
        }

        /// <summary>Opis węzła (elementu kod słownika sySlow) w okresie firmy.</summary>
        public string DajOpisWezla(string sySlow, string kod)
        {
            return DajOpisWezla(sySlow, kod, CntrlXOkresy.okresFirmy.okresO);
        }

        /// <summary>Opis węzła w okresie: kod i opis elementu słownika (jak w drzewie modelu).</summary>
        public string DajOpisWezla(string sySlow, string kod, int okresO)
        {
            return UcXSOTree.DajOpisWezla(new WezelModelu { Kod = (kod ?? "").Trim(), Nazwa = DajNazweElementu(sySlow, kod, okresO) });
        }

        /// <summary>Opis elementu kod słownika sySlow w okresie (nazwa skrócona, jak w CntrlRefleksja.I_PobierzOpis; słownik
        /// bez niej - opis wg klucza elementu; brak elementu - sam kod).</summary>
        internal string DajNazweElementu(string sySlow, string kod, int okresO)
        {
            string nazwa = (kod ?? "").Trim();
            if (!string.IsNullOrEmpty(sySlow) && nazwa != "")
            {
                IKlasaDziedzinowa element = new CntrlRefleksja(upr).DajObiekt(sySlow.Trim(), nazwa, okresO);
                string opis = element == null ? null : element is INazwaSkr ? ((INazwaSkr)element).DajNazweSkr() : element.I_PobierzOpis(element.I_DajKlucz());
                if (!string.IsNullOrEmpty(opis)) nazwa = opis.Trim();
            }
            return nazwa;
        }

        /// <summary>Adresy liści gałęzi modelu (lpPoz null - całego modelu) w okresie firmy.</summary>
        public string[] DajAdresyLisciGaleziModelu(int nrDef, int? lpPoz)
        {
            return XSODef.DajAdresyLisciGaleziModelu(CntrlXOkresy.okresFirmy.okresO, nrDef, lpPoz);
        }

        /// <summary>
        /// Węzeł modelu nrDef (okres firmy), którego pełny adres (adres nadrzędnego, symbol słownika i kod elementu
        /// dopełniony do 7 znaków) zawiera wszystkie podane wartości "SySlow+kod"; z kilku - najgłębszy; brak - null.
        /// </summary>
        public XSODef DajWezelZawierajacyWartosciWAdresie(int nrDef, string[] wartosci)
        {
            XSODef wynik = null;
            string adresWyniku = null;
            DataSet ds = XSODef.DajWszystkoDlaModeluPoNrSegmPopLpPrez(CntrlXOkresy.okresFirmy.okresO, nrDef, new DataSet());
            foreach (DataRow r in ds.Tables["XSODef"].Rows)
            {
                XSODef d = XSODef.DataRow2XSODef(r);
                string adres = (d.adresPop ?? "") + (d.sySlowSegm ?? "") + (d.kodElem ?? "").PadRight(XSODef.DlugoscKod);
                bool wszystkie = true;
                foreach (string w in wartosci)
                    if (w.Length < XSODef.DlugoscSySlow || !adres.Contains(w.Substring(0, XSODef.DlugoscSySlow) + w.Substring(XSODef.DlugoscSySlow).PadRight(XSODef.DlugoscKod)))
                        wszystkie = false;
                if (wszystkie && (adresWyniku == null || adres.Length > adresWyniku.Length))
                {
                    wynik = d;
                    adresWyniku = adres;
                }
            }
            return wynik;
        }

        /// <summary>Węzły definicji modelu nrDef w okresie do tabeli XSODef zbioru (wg węzła nadrzędnego i kolejności prezentacji).</summary>
        public void DajModelStruktury(int nrDef, int okresO, DSXSODef ds)
        {
            XSODef.DajWszystkoDlaModeluPoNrSegmPopLpPrez(okresO, nrDef, ds);
        }

        /// <summary>Okno definicji modelu: drzewo węzłów, nazwa i status modelu.</summary>
        public void ModyfikujDefinicje(XSOWykaz model, bool showInTaskbar, IWin32Window oknoRodzica)
        {
            FrmXSODef f = new FrmXSODef(this, model);
            f.ShowInTaskbar = showInTaskbar;
            f.ShowDialog(oknoRodzica);
        }
    }
}
