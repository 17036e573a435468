// Interfejsy kontrolera kartoteki osobowej XKOPEWOS i kontrolerów jej zakładek (brakowały w częściach);
// członkowie z wywołań okien i kontrolerów zakładek (OknoWyborOsobXKOPEWOS, XKOPEWOS_KONTAB, XKOPEWOS_PERSONAL).
using System.Windows.Forms;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>Zgłoszenie zmiany danych osoby (CtrlXKOPEWOS.XKOPChange).</summary>
    public delegate void XKOPChangeEventHandler(XKOPChangeEventArgs e);

    /// <summary>Kontroler kartoteki osobowej: wspólny DataSet, wybrana osoba i wywołania okien zakładek.</summary>
    public interface ICtrlXKOPEWOS : ICtrlKontekstowaXKOP
    {
        XKOPEWOSDataSet EWOSDataSet { get; }
        CntrlXSODef RefCtrlXSODef { get; }
        void AktualizujWyborOsobDataSet(XKOP xkop);
        void AktualizujEWOSDataSet(XKOP xkop);
        void WczytanieDanychXKOPEWOSDataSet();
        void WywolanieXKOPEWOS_N(Form oknowywolujace);
        void WywolanieXKOPEWOS_PERSONAL(Form oknowywolujace);
        void WywolanieXKOPEWOS_KONTAKT(Form oknowywolujace);
        void WywolanieXKOPEWOS_JEZYKI(Form oknoWywolujace);
        void WywolanieXKOPEWOS_INWAL(Form oknoWywolujace);
        void WywolanieXKOPEWOS_KURSY(Form oknoWywolujace);
        void WywolanieXKOPEWOS_UPRZAWOD(Form oknoWywolujace);
        void WywolanieXKOPEWOS_WYKSZT(Form oknoWywolujace);
        void WywolanieXKOPEWOS_OSOBISTE(Form oknoWywolujace);
        void WywolanieXKOPEWOS_RODZINA(Form oknoWywolujace);
        void WywolanieXKOPEWOS_OBCYPRAC(Form oknoWywolujace);
        void WywolanieXKOPEWOS_KONTAB(Form oknowywolujace);
    }

    /// <summary>Kontroler zakładki kont bankowych osoby (okna XKOPEWOS_KONTAB i XKOPEWOS_KONTAB_Dopisz).</summary>
    public interface ICtrlXKOPEWOS_KONTAB : ICtrlOknoWybranaOsobaXKOP
    {
        ICtrlXKOPEWOS CtrlXKOPEWOS { get; }
        XKOP XKop { get; set; }
        XKOPBank XKopBank { get; set; }
        void WywolanieKPEWOS_KONTAB_Dopisz(Form oknowywolujace, bool modyfikacjakonta);
        bool WywolanieKPEWOS_KONTAB_Usun(Form oknowywolujace);
        bool PrzenumerPriorytetXKOPEWOSDataSet(XKOPBank xkopbank);
        void ZapamietanieDanychDataSet(string rachunek_wart_pocz);
        bool ZapisanieDanychDoBazy(string rachunek_wart_pocz);
    }

    /// <summary>Kontroler zakładki danych personalnych osoby (okno XKOPEWOS_PERSONAL).</summary>
    public interface ICtrlXKOPEWOS_PERSONAL : ICtrlOknoWybranaOsobaXKOP
    {
        ICtrlXKOPEWOS CtrlXKOPEWOS { get; }
        XKOP XKop { get; set; }
        KPKOP KPKop { get; set; }
        void ZapamietanieDanychDataSet();
        bool ZapisanieDanychDoBazy();
    }
}
