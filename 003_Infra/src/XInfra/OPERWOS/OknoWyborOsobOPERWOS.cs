// Okno przydziału kartotek osobowych operatorowi kadr lub referentowi płac (CtrlOPERWOS): brakowało w częściach.
// Siatka osób rejestru bez operatora albo z operatorem wybranym w oknie, z kolumną przydziału do zaznaczania;
// Zapisz przekazuje zmiany przydziału kontrolerowi (CtrlOPERWOS.ZapiszZmiany).
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Infra.Standardy;
using Infra.XInfra.XKP;

namespace Infra.XInfra.OPERWOS
{
    /// <summary>Rodzaj operatora, któremu przydziela się kartoteki osób.</summary>
    public enum RodzajOperatoraEnum
    {
        OperatorKadr,
        OperatorPlac
    }

    /// <summary>Okno przydziału kartotek osób operatorowi.</summary>
    public class OknoWyborOsobOPERWOS : OknoWyborOsobXKOP
    {
        private readonly CtrlOPERWOS ctrl;
        private ToolStripButton toolstripbuttonZapisz;

        /// <summary>Login operatora, któremu przydziela się kartoteki.</summary>
        public string LoginOperatora { get; set; }

        /// <summary>Rodzaj operatora (kadr albo płac).</summary>
        public RodzajOperatoraEnum RodzajOperatora { get; set; }

        public OknoWyborOsobOPERWOS(CtrlOPERWOS ctrl) : base(ctrl)
        {
            this.ctrl = ctrl;
            object dataSource = GridOknoWyboruKP.DataSource;
            string dataMember = GridOknoWyboruKP.DataMember;
            for (int j = GridOknoWyboruKP.Cols.Count - 1; j >= GridOknoWyboruKP.Cols.Fixed; j--)
                GridOknoWyboruKP.Cols.Remove(j);
            Kolumna("_Przydziel", "Przydziel", typeof(bool), true, 70);
            Kolumna("NrEwid", "Nr ewidencyjny", typeof(int), false, 80);
            Kolumna("Nazwisko", "Nazwisko", typeof(string), false, 150);
            Kolumna("Imie1", "Imię", typeof(string), false, 120);
            Kolumna("_Operator", "Operator", typeof(string), false, 100);
            GridOknoWyboruKP.AllowEditing = true;
            GridOknoWyboruKP.AutoGenerateColumns = false;
            GridOknoWyboruKP.SetDataBinding(dataSource, dataMember);
        }

        private void Kolumna(string nazwa, string tytul, Type typ, bool edycja, int szerokosc)
        {
            Column c = GridOknoWyboruKP.Cols.Add();
            c.Name = nazwa; c.Caption = tytul; c.DataType = typ; c.AllowEditing = edycja; c.Width = szerokosc;
        }

        protected override void InitToolStrip()
        {
            toolstripbuttonZapisz = new ToolStripButton("Zapisz przydział") { Name = "toolstripbuttonZapisz" };
            toolstripbuttonZapisz.Click += delegate
            {
                try
                {
                    Validate();
                    GridOknoWyboruKP.FinishEditing(); // zaznaczenie w edytowanej komórce (Mono nie kończy edycji siatki przy Validate)
                    ctrl.ZapiszZmiany(LoginOperatora, RodzajOperatora);
                    OdswiezOkno();
                }
                catch (Exception ex) { OknaDialogowe.ErrorSzablon("Nie zapisano przydziału kartotek.", Text, this, ex); }
            };
            toolOknoWyboruKP.Items.Add(toolstripbuttonZapisz);
            base.InitToolStrip();
        }

        /// <summary>Wczytuje osoby na nowo dla bieżącego operatora i rodzaju operatora; tytuł okna je podaje.</summary>
        public void OdswiezOkno()
        {
            Text = (RodzajOperatora == RodzajOperatoraEnum.OperatorKadr ? "Przydział kartotek osobowych do kadrowca: " : "Przydział kartotek osobowych do referenta płac: ") + LoginOperatora;
            OdswiezenieGrida();
        }
    }
}
