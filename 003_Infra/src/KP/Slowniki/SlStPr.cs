// Okno słownika stanowisk służbowych (CtrlKPSlStPr.WywolanieSlStPrPelnaObsluga i WywolanieSlStPrPomoc*):
// brakowało go w częściach. Siatka stanowisk obszaru słownika z KPSTORGDataSet kontrolera (z opisem rodzaju
// stanowiska) i pola edycji wskazanego stanowiska; w pełnej obsłudze Nowe / Zapisz / Usuń (przez kontroler,
// z zapisem do bazy), w trybie pomocy OK (albo dwuklik) zwraca wskazane stanowisko. Wspólna część: OknoSlownikaKP.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public class SlStPr : OknoSlownikaKP<KPSlStPr>
    {
        private readonly CtrlKPSlStPr ctrl;

        /// <summary>Stanowisko wybrane w trybie pomocy (OK).</summary>
        public KPSlStPr Wybrane { get { return WybranyElement; } }

        private SlStPr(CtrlKPSlStPr ctrl)
            : base("Słownik stanowisk służbowych", new[] { "Kod", "Nazwa", "Nazwa skrócona", "Waga" }, new[] { "Kod", "Nazwa", "NazwaSkr", "Waga" },
                new[] { 7, 100, 35, 9 }, new[] { "Kod", "Nazwa", "NazwaSkr", "_RodzajStPrOpis", "Waga" }, new RodzajStanowiskaSluzbLista(),
                "Nowe", "stanowisko służbowe (kod i nazwa)")
        {
            this.ctrl = ctrl;
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą stanowisk jego zbioru danych.</summary>
        public static SlStPr InitSlStPr(CtrlKPSlStPr ctrl)
        {
            return new SlStPr(ctrl);
        }

        protected override DataSet ZbiorDanych { get { return ctrl.KPSTORGDataSet; } }
        protected override string TabelaSlownika { get { return ctrl.KPSTORGDataSet.KPSlStPr.TableName; } }
        protected override bool Edycja { get { return ctrl.TrybPracySlownika != TrybPracySlownikaEnum.PodgladJedynieDoOdczytu; } }
        protected override KPSlStPr ZWiersza(DataRow wiersz) { return KPSlStPr.DataRow2KPSlStPr(wiersz); }
        protected override string SymbolRodzaju(KPSlStPr k) { return k.rodzajStPr.ToString(); }

        /// <summary>Stanowisko z pól edycji (obszar słownika kontrolera).</summary>
        protected override KPSlStPr ZPol(char rodzaj)
        {
            int waga;
            int.TryParse(pola[3].Text.Trim(), out waga);
            return new KPSlStPr { sySlow = ctrl.SymbolSlStPr, kod = pola[0].Text.Trim(), nazwa = pola[1].Text.Trim(), nazwaSkr = pola[2].Text.Trim(),
                rodzajStPr = rodzaj, waga = waga, dataCzas = DateTime.Now };
        }

        protected override bool ZapiszElement(KPSlStPr k)
        {
            if (!ctrl.ZapisanieDanychDoBazy(k)) return false;
            ctrl.ZapamietanieDanychDataSet(k);
            return true;
        }

        protected override void UsunElement(KPSlStPr k) { ctrl.UsuniecieZapisu(k, this); }

        /// <summary>Pokazuje okno w trybie pomocy; zwraca wybrane stanowisko albo null.</summary>
        public KPSlStPr Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica)
        {
            return SzukajElementu(oknoRodzica, null);
        }
    }
}
