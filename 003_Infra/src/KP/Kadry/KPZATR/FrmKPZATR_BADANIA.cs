// Okno zakładki badań lekarskich osoby w oknie zatrudnienia (kontroler CtrlKPZATR_BADANIA): badania wszystkich umów
// osoby albo wybranej umowy, dopisanie, poprawienie, usunięcie i wydruk siatki. Brakowało w częściach; układ jak
// FrmKPZATR_Rejestr (OknoWybranaOsobaXKOP); okno jednego badania: FrmKPZATR_BADANIA_Dopisz.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.Standardy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    /// <summary>
    /// Tab window listing one person's medical examinations. Every change goes through the
    /// controller and is followed by a reload from the database.
    /// </summary>
    public class FrmKPZATR_BADANIA : OknoWybranaOsobaXKOP
    {
        private readonly CtrlKPZATR_BADANIA referencjaCtrl;
        private readonly InfraFlexGrid gridBadania = new InfraFlexGrid();
        private readonly BindingSource bindsourceBadania = new BindingSource();
        private readonly CheckBox checkWybranaUmowa = new CheckBox();

        public FrmKPZATR_BADANIA(CtrlKPZATR_BADANIA ctrl) : base(ctrl)
        {
            referencjaCtrl = ctrl;
            Text = ctrl.OPISMENUElementKolekcji;
            Name = "FrmKPZATR_BADANIA";
            // Binds to the KPKOPBadania table of the shared CntrlKPZATR data set, with the newest
            // examination first.
            bindsourceBadania.DataSource = ctrl.CntrlKPZATR.ZATRDataSet;
            bindsourceBadania.DataMember = ctrl.CntrlKPZATR.ZATRDataSet.KPKOPBadania.TableName;
            bindsourceBadania.Sort = "DataBadania DESC";
            gridBadania.Name = "gridBadania";
            gridBadania.Dock = DockStyle.Fill;
            // Editing in the grid is off. Examinations change only through the Dopisz, Zmień and
            // Usuń buttons.
            gridBadania.AllowEditing = false;
            gridBadania.AutoGenerateColumns = false;
            gridBadania.ColumnInfo = "7,1,0,0,0,85,Columns:0{Width:15;}\t1{Name:\"NrUmowy\";Caption:\"Nr umowy\";}\t2{Name:\"DataBadania\";Caption:\"Data badania\";}\t3{Name:\"KodBadania\";Caption:\"Kod badania\";}\t"
                + "4{Name:\"WynikBadania\";Caption:\"Wynik\";Width:150;}\t5{Name:\"DataNastBad\";Caption:\"Następne badanie\";Width:110;}\t6{Name:\"KodNastBad\";Caption:\"Kod następnego\";Width:100;}\t";
            gridBadania.DataSource = bindsourceBadania;
            FlowLayoutPanel przyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            checkWybranaUmowa.Text = "Tylko wybrana umowa";
            checkWybranaUmowa.AutoSize = true;
            // Toggling between all contracts and the selected contract reloads the data at once.
            checkWybranaUmowa.CheckedChanged += (s, e) => Odswiez();
            przyciski.Controls.Add(checkWybranaUmowa);
            // Badanie dopisuje się do wybranej umowy (jak staż pracy: bez umowy prośba o jej wybór).
            Dodaj(przyciski, "buttonDopisz", "Dopisz", (s, e) =>
            {
                if (referencjaCtrl.CntrlKPZATR.WybranaUmowa == null) { OknaDialogowe.AsteriskSzablon("Wybierz umowę osoby."); return; }
                KPKOPBadania b = referencjaCtrl.Dopisz(this);
                // A null result from the controller leaves the grid as it is. Otherwise the new
                // row is reloaded and selected.
                if (b != null) { Odswiez(); Wskaz(b); }
            });
            Dodaj(przyciski, "buttonZmien", "Zmień", (s, e) =>
            {
                KPKOPBadania b = Biezace();
                // b is replaced by the entity the controller returns, so the selection follows the
                // saved values. A null result ends the handler without refreshing.
                if (b == null || (b = referencjaCtrl.Modyfikuj(b, this)) == null) return;
                Odswiez();
                Wskaz(b);
            });
            Dodaj(przyciski, "buttonUsun", "Usuń", (s, e) => Usun());
            Dodaj(przyciski, "buttonDrukuj", "Drukuj", (s, e) => referencjaCtrl.Drukuj(gridBadania, bindsourceBadania, checkWybranaUmowa.Checked, this));
            panelFormularz.Controls.Add(gridBadania);
            panelFormularz.Controls.Add(przyciski);
        }

        /// <summary>
        /// Adds a fixed-size 84×26 button with the given click handler to the panel.
        /// </summary>
        private static void Dodaj(Control rodzic, string nazwa, string tekst, EventHandler akcja)
        {
            Button b = new Button { Name = nazwa, Text = tekst, Size = new Size(84, 26) };
            b.Click += akcja;
            rodzic.Controls.Add(b);
        }

        /// <summary>Badania wczytane od nowa: wskazane zostaje badanie dopisane albo zmienione (z datą i kodem z okna),
        /// nie ostatnie wczytane (kontroler zwraca dopisaną / zmienioną encję).</summary>
        private void Wskaz(KPKOPBadania b)
        {
            for (int i = 0; i < bindsourceBadania.Count; i++)
            {
                KPZATRDataSet.KPKOPBadaniaRow r = (KPZATRDataSet.KPKOPBadaniaRow)((DataRowView)bindsourceBadania[i]).Row;
                // The loop does not stop at a match, so the last row matching contract, date and
                // code becomes current. Rows of other persons are already hidden by the filter.
                if (r.NrUmowy == b.nrUmowy && r.DataBadania == b.dataBadania && r.KodBadania == b.kodBadania) bindsourceBadania.Position = i;
            }
        }

        /// <summary>Badanie z bieżącego wiersza siatki; brak - null.</summary>
        private KPKOPBadania Biezace()
        {
            DataRowView v = bindsourceBadania.Current as DataRowView;
            if (v == null) return null;
            KPZATRDataSet.KPKOPBadaniaRow r = (KPZATRDataSet.KPKOPBadaniaRow)v.Row;
            // Appending a space avoids an index error when TypUmowy is empty, which then gives '
            // '. Null columns become "" or null, and a null DataCzas becomes 1900-01-01. The
            // entity is a new object, not the row.
            return new KPKOPBadania(r.NrEwid, (r.TypUmowy + " ")[0], r.NrUmowy, r.DataBadania, r.KodBadania,
                r.IsWynikBadaniaNull() ? "" : r.WynikBadania, r.IsDataNastBadNull() ? (DateTime?)null : r.DataNastBad,
                r.IsKodNastBadNull() ? "" : r.KodNastBad, r.IsOperNull() ? "" : r.Oper, r.IsDataCzasNull() ? new DateTime(1900, 1, 1) : r.DataCzas);
        }

        private void Usun()
        {
            KPKOPBadania b = Biezace();
            if (b == null) return;
            // A missing date would show as DateTime.MinValue's date in the question.
            if (OknaDialogowe.TakNie("Usuwanie badania z dnia " + b.dataBadania.GetValueOrDefault().ToShortDateString()) == DialogResult.No) return;
            referencjaCtrl.UsunInt(b);
            Odswiez();
        }

        /// <summary>Badania osoby (wszystkich umów) albo tylko wybranej umowy pobrane z bazy.</summary>
        private void Odswiez()
        {
            referencjaCtrl.WczytanieDanychWybranejOsobyDataSet();
            if (checkWybranaUmowa.Checked) referencjaCtrl.WczytanieDanychWybranejUmowy();
            // Loads the whole person first, then narrows to the selected contract if the box is
            // ticked. The NrEwid filter, for example "NrEwid=123", hides rows of any other person
            // in the table.
            bindsourceBadania.Filter = "NrEwid=" + referencjaCtrl.WybranaOsoba.NrEwid;
        }

        public override void WczytanieDanychWybranejOsoby()
        {
            // The base class handles the person change first, so WybranaOsoba is current when
            // Odswiez builds its filter.
            base.WczytanieDanychWybranejOsoby();
            Odswiez();
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace)
        {
            // Opens with all three flags false.
            OtworzOknoDoEdycji(oknowywolujace, false, false, false);
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Always opens in browse mode. Editing happens only through the dialog buttons.
            OtworzOknoWybranejOsoby(oknowywolujace, TrybPracyOknaEnum.Przegladanie, showInTaskbar, dialog, ukryjMenu);
        }
    }

    /// <summary>Okno jednego badania lekarskiego: data i kod badania, wynik, data i kod następnego badania.</summary>
    public class FrmKPZATR_BADANIA_Dopisz : Form
    {
        /// <summary>
        /// Supplies the login stamped into oper when the examination is confirmed.
        /// </summary>
        private readonly Infra.Bezpieczenstwo.Uprawnienia upr;
        private readonly DateTimePicker dataBadania = new DateTimePicker { Name = "dataBadania", Format = DateTimePickerFormat.Short };
        private readonly TextBox kodBadania = new TextBox { Name = "kodBadania" };
        private readonly TextBox wynikBadania = new TextBox { Name = "wynikBadania" };
        /// <summary>
        /// The check box lets the next-examination date stay empty: unchecked means null.
        /// </summary>
        private readonly DateTimePicker dataNastBad = new DateTimePicker { Name = "dataNastBad", Format = DateTimePickerFormat.Short, ShowCheckBox = true };
        private readonly TextBox kodNastBad = new TextBox { Name = "kodNastBad" };

        /// <summary>Badanie wpisane w oknie (po OK).</summary>
        public KPKOPBadania KPKOPBadania { get; private set; }

        public FrmKPZATR_BADANIA_Dopisz(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
            Text = "Badanie lekarskie";
            ClientSize = new Size(400, 200);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] etykiety = { "Data badania", "Kod badania", "Wynik", "Następne badanie", "Kod następnego" };
            Control[] pola = { dataBadania, kodBadania, wynikBadania, dataNastBad, kodNastBad };
            // Each label is paired with the field at the same index, in rows 28 px apart. For
            // example, i=2 puts the label at y 67 and the field at y 64. etykiety and pola must
            // stay the same length and order.
            for (int i = 0; i < pola.Length; i++)
            {
                Controls.Add(new Label { Text = etykiety[i], Location = new Point(8, 11 + i * 28), AutoSize = true });
                pola[i].Location = new Point(130, 8 + i * 28);
                pola[i].Size = new Size(260, 20);
                Controls.Add(pola[i]);
            }
            Button ok = new Button { Name = "buttonOK", Text = "OK", Location = new Point(220, 164), Size = new Size(80, 26) };
            // OK has no DialogResult of its own. Zatwierdz sets it only after validation, so an
            // empty code keeps the dialog open.
            ok.Click += (s, e) => Zatwierdz();
            Button anuluj = new Button { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Location = new Point(308, 164), Size = new Size(80, 26) };
            Controls.Add(ok); Controls.Add(anuluj);
            AcceptButton = ok; CancelButton = anuluj;
        }

        public DialogResult Dopisz(int nrEwid, char typUmowy, string nrUmowy, IWin32Window oknoRodzica)
        {
            // A new examination starts with today's date, and the contract identity is fixed by
            // the caller.
            KPKOPBadania = new KPKOPBadania { nrEwid = nrEwid, typUmowy = typUmowy, nrUmowy = nrUmowy, dataBadania = DateTime.Now.Date };
            return Pokaz(oknoRodzica);
        }

        public DialogResult Modyfikuj(KPKOPBadania ent, IWin32Window oknoRodzica)
        {
            // Works on a copy, so Cancel leaves the caller's entity unchanged.
            KPKOPBadania = new KPKOPBadania(ent.nrEwid, ent.typUmowy, ent.nrUmowy, ent.dataBadania, ent.kodBadania, ent.wynikBadania, ent.dataNastBad, ent.kodNastBad, ent.oper, ent.dataCzas);
            return Pokaz(oknoRodzica);
        }

        private DialogResult Pokaz(IWin32Window oknoRodzica)
        {
            // A missing examination date shows as today.
            dataBadania.Value = KPKOPBadania.dataBadania.GetValueOrDefault(DateTime.Now.Date);
            kodBadania.Text = KPKOPBadania.kodBadania;
            wynikBadania.Text = KPKOPBadania.wynikBadania;
            dataNastBad.Checked = KPKOPBadania.dataNastBad.HasValue;
            // Without a next date the picker is only unchecked, and its Value keeps whatever it
            // held before.
            if (KPKOPBadania.dataNastBad.HasValue) dataNastBad.Value = KPKOPBadania.dataNastBad.Value;
            kodNastBad.Text = KPKOPBadania.kodNastBad;
            return ShowDialog(oknoRodzica);
        }

        private void Zatwierdz()
        {
            // A code of only spaces counts as empty.
            if (kodBadania.Text.Trim().Length == 0)
            {
                OknaDialogowe.AsteriskSzablon("Podaj kod badania.");
                return;
            }
            KPKOPBadania.dataBadania = dataBadania.Value.Date;
            KPKOPBadania.kodBadania = kodBadania.Text.Trim();
            KPKOPBadania.wynikBadania = wynikBadania.Text.Trim();
            KPKOPBadania.dataNastBad = dataNastBad.Checked ? (DateTime?)dataNastBad.Value.Date : null;
            KPKOPBadania.kodNastBad = kodNastBad.Text.Trim();
            KPKOPBadania.oper = upr.Login;
            KPKOPBadania.dataCzas = DateTime.Now;
            // Setting DialogResult closes the modal form with OK after the entity has been filled
            // and stamped with login and time.
            DialogResult = DialogResult.OK;
        }
    }
}
