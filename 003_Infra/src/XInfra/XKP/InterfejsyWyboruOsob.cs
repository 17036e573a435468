// Interfejsy wyboru osób kartoteki XKOP i wywołań okien z menu "Okno": brakowały w częściach; członkowie
// z wywołań (kontrolery CtrlKPZATR, CtrlKPEWOS, CtrlXKOPEWOS, CtrlOKPEWOSPar, CtrlOPERWOS, okna
// OknoWyborOsobXKOP i OknoWybranaOsobaXKOP, konteksty wyboru osób, WywolaniaOkienKPBuilder).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;

namespace Infra.XInfra.XKP
{
    /// <summary>Otwarcie okna pozycji menu "Okno" (okno wywołujące może być null).</summary>
    public delegate void OtwarcieOknaDoEdycjiDelegate(Form oknowywolujace);

    /// <summary>Pozycja kolekcji okien: identyfikator, opis w menu i obsługa kliknięcia.</summary>
    public interface IWywolaniaOkienElementKolekcji
    {
        string IDElementKolekcji { get; }
        string OPISMENUElementKolekcji { get; }
        OtwarcieOknaDoEdycjiDelegate OtwarcieOknaDoEdycji { get; set; }
        void ObslugaZdarzenia_Click(object sender, EventArgs e);
    }

    /// <summary>Kolekcja okien dostępnych z menu "Okno" okien wybranej osoby.</summary>
    public interface IWywolaniaOkienKolekcja
    {
        void Add(IWywolaniaOkienElementKolekcji elementkolekcji);
        int Count { get; }
        IEnumerable<IWywolaniaOkienElementKolekcji> Values { get; }
        IWywolaniaOkienElementKolekcji this[string idelementkolekcji] { get; }
    }

    /// <summary>Kontroler okna, które jest pozycją kolekcji okien.</summary>
    public interface IWywolanieOknaElementemKolekcji
    {
        string IDElementKolekcji { get; }
        string OPISMENUElementKolekcji { get; }
        void OtwarcieOknaDoEdycji(Form oknowywolania);
    }

    /// <summary>Pozycja menu budowana z kolekcji okien.</summary>
    public interface IWywolaniaOkienToolStripItem
    {
        ToolStripItem ZestawToolStripItem { get; }
        void InicjowanieObiektu(IWywolaniaOkienKolekcja wywolanieokien);
    }

    /// <summary>Tabela osób okna wyboru (XKOP z kodem komórki) w zbiorze danych wyboru osób.</summary>
    public interface IXKOPforWYBOROSOBDataTable
    {
        string TableName { get; }
        int Count { get; }
        DataColumn NazwiskoColumn { get; }
        DataColumn Imie1Column { get; }
        DataColumn Imie2Column { get; }
        DataColumn NrAktColumn { get; }
        /// <summary>Wiersz osoby o numerze (rejestr zbioru); brak - null.</summary>
        DataRow FindByNREWID(int nrewid);
        /// <summary>Wiersz o indeksie w tabeli.</summary>
        DataRow DajPoIndeksie(int indeks);
        /// <summary>Przepisuje dane osoby do jej wiersza (dopisuje go, gdy go nie ma).</summary>
        void AktualizujRekord(XKOP xkop);
    }

    /// <summary>Tabela osób wybranych w oknie wyboru.</summary>
    public interface IXKOPWybraneOsobyDataTable
    {
        string TableName { get; }
        int Count { get; }
        DataRowCollection Rows { get; }
        DataColumn SySlowColumn { get; }
        DataColumn NrEwidColumn { get; }
        DataColumn NazwiskoColumn { get; }
        DataColumn Imie1Column { get; }
        DataColumn Imie2Column { get; }
        DataView DefaultView { get; }
        void AktualizujRekord(XKOP xkop);
    }

    /// <summary>Zbiór danych wyboru osób: osoby rejestru i osoby wybrane.</summary>
    public interface IWYBOROSOBDataSet
    {
        DataSet ObiektDataSet { get; }
        IXKOPforWYBOROSOBDataTable XKOPforWYBOROSOB { get; }
        IXKOPWybraneOsobyDataTable XKOPWybraneOsobyforWYBOROSOB { get; }
        /// <summary>Czyści tabele przed ponownym wczytaniem.</summary>
        void CzyszczeniePrzedWczytaniemDanych();
        /// <summary>Przepisuje osoby zaznaczone w siatce (bez zaznaczenia - bieżącą) do tabeli osób wybranych.</summary>
        IXKOPWybraneOsobyDataTable WybraneOsoby(InfraFlexGrid grid);
        IXKOPWybraneOsobyDataTable WybraneOsoby(params int[] numeryEwid);
    }

    /// <summary>Kontekst wyboru osób, wspólny dla okien jednego kontrolera.</summary>
    public interface IWyborOsobKontekst
    {
        string SymbolXNagObEw { get; }
        IWYBOROSOBDataSet WyborOsobDataSet { get; }
        BindingSource WyborOsobBindingSource { get; }
        IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob { get; set; }
    }

    /// <summary>Wybrana osoba i kolekcja osób wybranych.</summary>
    public interface IWybranaOsobaXKOP
    {
        string Sort { get; }
        string SymbolXNagObEw { get; }
        int NrEwid { get; set; }
        string Nazwisko { get; }
        string Imie1 { get; }
        string Imie2 { get; }
        XKOP ObiektXKOP { get; set; }
        int LiczbaWybranychOsob { get; }
        void InicjowanieKolekcjiWybranychOsob(DataTable wybraneosobyDataTable);
        WybranaOsobaAbstractXKOP WyborOsobyIndeks(int indeks, bool x);
        event EventHandler ZmianaOsoby;
    }

    /// <summary>Kontroler z uprawnieniami operatora.</summary>
    public interface ICtrlKontekstowa
    {
        Uprawnienia UprawnieniaOperatora { get; }
    }

    /// <summary>Kontroler wczytujący osoby do zbioru wyboru osób.</summary>
    public interface ICtrlWyborOsobXKOP
    {
        string SymbolXNagObEw { get; }
        IWYBOROSOBDataSet WyborOsobDataSet { get; }
        void WczytanieDanychWYBOROSOBDataSet();
        void WczytanieNrEwidWYBOROSOBDataSet(int nrewid);
    }

    /// <summary>Kontroler kontekstowy kartoteki osób: kontekst wyboru, wybrana osoba, firma i rejestr.</summary>
    public interface ICtrlKontekstowaXKOP : ICtrlWyborOsobXKOP
    {
        Uprawnienia UprawnieniaOperatora { get; }
        DataSet DataSetKontekstowej { get; }
        IWyborOsobKontekst WyborOsobKontekst { get; }
        WybranaOsobaXKOP WybranaOsoba { get; }
        Form OknoWlasciciela { get; }
        XNagObEw XKPNagObEw { get; }
        XFirmaCechy XKPFirmaCechy { get; }
    }

    /// <summary>Kontroler okna danych wybranej osoby.</summary>
    public interface ICtrlOknoWybranaOsobaXKOP
    {
        IWyborOsobKontekst WyborOsobKontekst { get; }
        IWywolaniaOkienKolekcja WywolaniaOkienWyborOsob { get; set; }
        IWybranaOsobaXKOP WybranaOsoba { get; }
        bool WczytanieDanychWybranejOsobyDataSet();
    }
}

namespace Infra.XInfra.XKP
{
    /// <summary>
    /// Stan osoby w dniu statystyki (wiersz danych statystyk zatrudnienia): dane umowy, osoby i węzła
    /// struktury organizacyjnej, według których sumuje się stany (CntrlKPStatystyki, DanePrezentacji).
    /// </summary>
    public interface IDaneDoSumowania
    {
        DateTime DataStanu { get; }
        int LpPrez { get; }
        int Wiek { get; }
        string Plec { get; }
        string EmRen { get; }
        string TypUmowy { get; }
        string KodUmowy { get; }
        string StatusUmowy { get; }
        string KodZwoln { get; }
        string KodZawiesz { get; }
        string KodInwal { get; }
        string KodWykszt { get; }
        string KodWyksztGUS { get; }
        string KodZawodu { get; }
        string KodZawoduGUS { get; }
        string Zaklad { get; }
        string Komorka { get; }
        string StanowPr { get; }
        string RodzStanPr { get; }
        string SysWynagr { get; }
        string MiejsceWyplaty { get; }
        string SySlowElem { get; }
        string KodElem { get; }
    }
}
