// Kontroler zakładki okna zatrudnienia z rejestrem zapisów osoby w umowach (kursy BHP, nagrody, kary): wczytuje umowy
// wybranej osoby i jej zapisy z tabeli rejestru, otwiera okno rejestru FrmKPZATR_Rejestr. Wspólna część kontrolerów
// CtrlKPZATR_KURSYBHP, CtrlKPZATR_NAGRODY i CtrlKPZATR_KARY, których brakowało w częściach (woła je CtrlKPZATR);
// na wzór CtrlKPZATR_BADANIA.
using System.Data;
using System.Windows.Forms;
using Infra.XInfra.XKP;

namespace Infra.KP.Kadry.KPZATR
{
    public abstract class CtrlKPZATR_Rejestr : CtrlOknoWybranaOsobaXKOP
    {
        private readonly CtrlKPZATR cntrlKPZATR;
        private FrmKPZATR_Rejestr oknoEdycji = null;
        private readonly DataTable daneOsoby = new DataTable();

        protected CtrlKPZATR_Rejestr(CtrlKPZATR cntrlKPZATR) : base(cntrlKPZATR)
        {
            this.cntrlKPZATR = cntrlKPZATR;
            wybranaosobaXKOP = cntrlKPZATR.WybranaOsoba;
        }

        public CtrlKPZATR CntrlKPZATR { get { return cntrlKPZATR; } }

        /// <summary>Tabela rejestru (np. KPKOPKursBHP).</summary>
        protected abstract string Tabela { get; }
        /// <summary>Kolumny rejestru w kolejności siatki.</summary>
        protected abstract string Kolumny { get; }
        /// <summary>Kolumna daty zapisu (porządek rejestru).</summary>
        protected abstract string KolumnaDaty { get; }

        /// <summary>Zapisy wybranej osoby (po WczytanieDanychWybranejOsobyDataSet).</summary>
        public DataTable DaneOsoby { get { return daneOsoby; } }

        /// <summary>Wczytuje umowy wybranej osoby do zbioru zatrudnienia i jej zapisy rejestru.</summary>
        public override bool WczytanieDanychWybranejOsobyDataSet()
        {
            cntrlKPZATR.WczytanieDanychWybranejOsobyDataSet_Umowy();
            daneOsoby.Clear();
            daneOsoby.Merge(cntrlKPZATR.UprawnieniaOperatora.DajDostepBd().PolDajDT_DA(
                "select " + Kolumny + " from " + Tabela + " where NrEwid=@0 order by " + KolumnaDaty + " desc",
                WybranaOsoba.NrEwid, DbType.Int32, 4), false, MissingSchemaAction.Add);
            return true;
        }

        public override void OtwarcieOknaDoEdycji(Form oknowywolania)
        {
            OtwarcieOknaDoEdycji(oknowywolania, false, false, false);
        }

        public void OtwarcieOknaDoEdycji(Form oknowywolania, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            // Okno zamknięte (nie da się go aktywować) jest tworzone na nowo, jak w CtrlKPZATR_BADANIA.
            if (oknoEdycji == null || oknoEdycji.Disposing || !oknoEdycji.CanFocus) oknoEdycji = new FrmKPZATR_Rejestr(this);
            oknoEdycji.OtworzOknoDoEdycji(oknowywolania, showInTaskbar, dialog, ukryjMenu);
        }

        /// <summary>Otwiera okno rejestru dla osób wybranych w oknie wyboru kontekstu.</summary>
        protected void Wywolanie(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            cntrlKPZATR.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);
            OtwarcieOknaDoEdycji(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
    }

    /// <summary>Kontroler zakładki kursów BHP osoby (tabela KPKOPKursBHP).</summary>
    public class CtrlKPZATR_KURSYBHP : CtrlKPZATR_Rejestr
    {
        public const string idElementKolekcji = "KPZATR_KURSYBHP";
        public const string opismenuElementKolekcji = "Kursy BHP";

        public CtrlKPZATR_KURSYBHP(CtrlKPZATR cntrlKPZATR) : base(cntrlKPZATR) { }

        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        protected override string Tabela { get { return "KPKOPKursBHP"; } }
        protected override string Kolumny { get { return "NrEwid, TypUmowy, NrUmowy, DataKursu, KodKursu, DataNastKursu, KodNastKursu, NrSwiadectwa, NazwaPodmiotu"; } }
        protected override string KolumnaDaty { get { return "DataKursu"; } }

        public void WywolanieKPZATR_KURSYBHP(Form oknowywolujace)
        {
            WywolanieKPZATR_KURSYBHP(oknowywolujace, false, false, false);
        }

        public void WywolanieKPZATR_KURSYBHP(Form oknowywolujace, bool showInTaskbar, bool dialog, bool ukryjMenu)
        {
            Wywolanie(oknowywolujace, showInTaskbar, dialog, ukryjMenu);
        }
    }

    /// <summary>Kontroler zakładki nagród osoby (tabela KPKOPNagrody).</summary>
    public class CtrlKPZATR_NAGRODY : CtrlKPZATR_Rejestr
    {
        public const string idElementKolekcji = "KPZATR_NAGRODY";
        public const string opismenuElementKolekcji = "Nagrody";

        public CtrlKPZATR_NAGRODY(CtrlKPZATR cntrlKPZATR) : base(cntrlKPZATR) { }

        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        protected override string Tabela { get { return "KPKOPNagrody"; } }
        protected override string Kolumny { get { return "NrEwid, TypUmowy, NrUmowy, DataNagrody, RodzajNagrody, KodNagrody, Kwota, Uzasadnienie"; } }
        protected override string KolumnaDaty { get { return "DataNagrody"; } }

        public void WywolanieKPZATR_NAGRODY(Form oknowywolujace)
        {
            Wywolanie(oknowywolujace, false, false, false);
        }
    }

    /// <summary>Kontroler zakładki kar osoby (tabela KPKOPKary).</summary>
    public class CtrlKPZATR_KARY : CtrlKPZATR_Rejestr
    {
        public const string idElementKolekcji = "KPZATR_KARY";
        public const string opismenuElementKolekcji = "Kary";

        public CtrlKPZATR_KARY(CtrlKPZATR cntrlKPZATR) : base(cntrlKPZATR) { }

        public override string IDElementKolekcji { get { return idElementKolekcji; } }
        public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }
        protected override string Tabela { get { return "KPKOPKary"; } }
        protected override string Kolumny { get { return "NrEwid, TypUmowy, NrUmowy, DataKary, RodzajKary, KodKary, Kwota, Uzasadnienie, DataPrzedawnienia"; } }
        protected override string KolumnaDaty { get { return "DataKary"; } }

        public void WywolanieKPZATR_KARY(Form oknowywolujace)
        {
            Wywolanie(oknowywolujace, false, false, false);
        }
    }
}
