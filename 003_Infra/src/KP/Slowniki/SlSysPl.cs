// Okno słownika systemów płacy (CtrlKPSlSysPl.WywolanieSlSysPlPelnaObsluga i WywolanieSlSysPlPomoc*): brakowało
// go w częściach. Siatka systemów obszaru słownika z KPSLSYSPLDataSet kontrolera (z opisem rodzaju stawki) i pola
// edycji wskazanego systemu; w pełnej obsłudze Nowy / Zapisz / Usuń (przez kontroler, z zapisem do bazy), w trybie
// pomocy OK (albo dwuklik) zwraca wskazany system. Wspólna część: OknoSlownikaKP.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Slowniki
{
    public class SlSysPl : OknoSlownikaKP<KPSlSysPl>
    {
        private readonly CtrlKPSlSysPl ctrl;

        /// <summary>System wybrany w trybie pomocy (OK).</summary>
        public KPSlSysPl Wybrany { get { return WybranyElement; } }

        private SlSysPl(CtrlKPSlSysPl ctrl)
            : base("Słownik systemów płacy", new[] { "Kod", "Nazwa skrócona", "Kod zasad", "Termin wypłaty" }, new[] { "Kod", "NazwaSkr", "KodZasad", "TerminWyp" },
                new[] { 10, 35, 10, 9 }, new[] { "Kod", "NazwaSkr", "_RodzajStawkiOpis", "KodZasad", "TerminWyp" }, new RodzajStawkiSystemuPlacyLista(),
                "Nowy", "system płacy (kod i nazwa skrócona)")
        {
            this.ctrl = ctrl;
        }

        /// <summary>Okno kontrolera: siatka związana z tabelą systemów płacy jego zbioru danych.</summary>
        public static SlSysPl InitSlSysPl(CtrlKPSlSysPl ctrl)
        {
            return new SlSysPl(ctrl);
        }

        protected override DataSet ZbiorDanych { get { return ctrl.KPSlSysPlDataSet; } }
        protected override string TabelaSlownika { get { return ctrl.KPSlSysPlDataSet.KPSlSysPl.TableName; } }
        protected override bool Edycja { get { return ctrl.TrybPracySlownika != TrybPracySlownikaEnum.Pomoc; } }
        protected override KPSlSysPl ZWiersza(DataRow wiersz) { return KPSlSysPl.DataRow2KPSlSysPl(wiersz); }
        protected override string SymbolRodzaju(KPSlSysPl k) { return k.rodzajStawki.ToString(); }

        /// <summary>System płacy z pól edycji (obszar słownika kontrolera).</summary>
        protected override KPSlSysPl ZPol(char rodzaj)
        {
            int termin;
            int.TryParse(pola[3].Text.Trim(), out termin);
            return new KPSlSysPl { sySlow = ctrl.SymbolSlSysPl, kod = pola[0].Text.Trim(), nazwaSkr = pola[1].Text.Trim(), kodZasad = pola[2].Text.Trim(),
                rodzajStawki = rodzaj, terminWyp = termin, dataCzas = DateTime.Now };
        }

        protected override bool ZapiszElement(KPSlSysPl k)
        {
            if (!ctrl.ZapisanieDanychDoBazy(k)) return false;
            ctrl.ZapamietanieDanychDataSet(k);
            return true;
        }

        protected override void UsunElement(KPSlSysPl k) { ctrl.UsuniecieZapisu(k, this); }

        /// <summary>Pokazuje okno w trybie pomocy, ustawione na systemie o kodzie; zwraca wybrany albo null.</summary>
        public KPSlSysPl Szukaj(int okresObrachunkowy, IWin32Window oknoRodzica, string kod)
        {
            return SzukajElementu(oknoRodzica, kod);
        }
    }
}
