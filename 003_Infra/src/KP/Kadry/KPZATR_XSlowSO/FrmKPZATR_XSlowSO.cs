// Okno przydziału osób do segmentu struktury organizacyjnej (CntrlKPZATR_XSlowSO.PokazSlownik):
// brakowało go w częściach. Umowy z przydziałem do segmentu słownika (XSlowSO) obowiązującym w dniu
// "Stan na dzień" w bieżącym okresie firmy (dane z GetData kontrolera); słownik - ten z kontrolera albo
// wybrany w oknie. W trybach BRAK (tylko umowy bez przydziału) i PODGLAD kod segmentu można zmienić,
// "Zapisz" zapisuje go jako przydział od tego dnia; w trybie WYDRUK "Drukuj" drukuje wykaz
// (FrmKPZATR_XSlowSO_Wydruk). Wspólna część okien przydziału: FrmKPZATR_Przydzial.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPZATR_XSlowSO
{
    /// <summary>
    /// Przydział umów do segmentów struktury organizacyjnej.
    /// </summary>
    public class FrmKPZATR_XSlowSO : FrmKPZATR_Przydzial
    {
        private readonly CntrlKPZATR_XSlowSO cntrl;
        private readonly DSKPZATR_SlowSO ds = new DSKPZATR_SlowSO();

        private ComboBox cmbSlownik;

        public FrmKPZATR_XSlowSO(Uprawnienia upr, CntrlKPZATR_XSlowSO cntrl, Tryb tryb)
            : base(upr, tryb, "Przydział osób do segmentu struktury organizacyjnej", new[] { "KodSO" }, "przydziałów umów do segmentów")
        {
            this.cntrl = cntrl;
            // podpisy kolumn jak na wydruku okna (FrmKPZATR_XSlowSO_Wydruk)
            foreach (string[] k in new[] { new[] { "NrEwid", "Nr ewid." }, new[] { "TypUmowy", "Typ umowy" }, new[] { "NrUmowy", "Nr umowy" }, new[] { "KodUmowy", "Kod umowy" },
                new[] { "PodstDodat", "Grupa umów" }, new[] { "ImieNazwisko", "Nazwisko i imię" }, new[] { "KodSO", "Kod" }, new[] { "NazwaSkrSO", "Nazwa segmentu" },
                new[] { "DataZmianySO", "Data zmiany" }, new[] { "Komorka", "Komórka" }, new[] { "StanowPr", "Stanowisko służbowe" } })
                ds.KPKUPiCSlowSO.Columns[k[0]].Caption = k[1];
            Label lblSlownik = new Label();
            this.cmbSlownik = new ComboBox();
            lblSlownik.Text = "Słownik:";
            lblSlownik.Location = new Point(580, 12);
            lblSlownik.Size = new Size(55, 20);
            this.cmbSlownik.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSlownik.Location = new Point(638, 8);
            this.cmbSlownik.Size = new Size(130, 21);
            this.cmbSlownik.SelectedIndexChanged += (s, e) => { cntrl.sySlow = (string)cmbSlownik.SelectedItem; Wczytaj(); };
            this.Controls.Add(lblSlownik);
            this.Controls.Add(this.cmbSlownik);
        }

        /// <summary>Dane okna (umowy z przydziałami).</summary>
        public DSKPZATR_SlowSO Dane { get { return ds; } }

        protected override DataTable Tabela { get { return ds.KPKUPiCSlowSO; } }

        /// <summary>
        /// Słowniki struktury organizacyjnej bieżącego okresu firmy do wyboru; słownik kontrolera
        /// (jeśli podany) jest wybrany, inaczej pierwszy.
        /// </summary>
        protected override void Zaladuj()
        {
            int okresO = CntrlXOkresy.okresFirmy == null ? 0 : CntrlXOkresy.okresFirmy.okresO;
            DataTable dt = upr.DajDostepBd().PolDajDT_DA("select distinct SySlow from XSlowSO where OkresO=@0 order by SySlow", okresO, DbType.Int32, 4);
            foreach (DataRow r in dt.Rows) cmbSlownik.Items.Add(Convert.ToString(r[0]).Trim());
            if (!string.IsNullOrEmpty(cntrl.sySlow) && !cmbSlownik.Items.Contains(cntrl.sySlow)) cmbSlownik.Items.Insert(0, cntrl.sySlow);
            if (cmbSlownik.Items.Count > 0)
                cmbSlownik.SelectedItem = string.IsNullOrEmpty(cntrl.sySlow) ? cmbSlownik.Items[0] : cntrl.sySlow;
            else
                Wczytaj();
        }

        protected override void PobierzDane(DateTime data, bool wszystkie)
        {
            cntrl.GetData(ds, data, wszystkie);
        }

        protected override void ZapiszPrzydzial(DataRow wiersz, int okresO, DateTime data)
        {
            DSKPZATR_SlowSO.KPKUPiCSlowSORow w = (DSKPZATR_SlowSO.KPKUPiCSlowSORow)wiersz;
            KPKUPiCSlowSO p = new KPKUPiCSlowSO(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, cntrl.sySlow, data,
                w.IsKodSONull() ? null : w.KodSO, upr.Login, DateTime.Now);
            if (KPKUPiCSlowSO.CzyIstnieje(w.NrEwid, w.TypUmowy[0], w.NrUmowy, okresO, cntrl.sySlow, data))
                p.Modyfikuj();
            else
                p.Dopisz();
        }

        protected override IEnumerable<string[]> WarunkiWyboru()
        {
            yield return new[] { "Słownik:", cntrl.sySlow };
            foreach (string[] w in base.WarunkiWyboru()) yield return w;
        }

        protected override void DrukujWykaz(IEnumerable<string[]> warunki)
        {
            ds.Legenda.Clear();
            foreach (string[] w in warunki) ds.Legenda.AddLegendaRow(w[0], w[1]);
            new FrmKPZATR_XSlowSO_Wydruk(ds, bds, upr);
        }
    }
}
