// Kontroler e-usług KP (brakował w części; wołany z Widok/CntrlMenu i FrmAkceptacjaWnioskowUrlop,
// rejestrowany w IoC przez RejestracjaInstancjiIoC): wnioski urlopowe z serwera e-usługi (zastępca
// serwera: stubs/EUslugi). Pobieranie sprawdza wnioski; błędny jest odrzucany z podaniem przyczyny
// (serwer wysyła pracownikowi e-mail), poprawny staje się absencją z dokumentem źródłowym "wniosek
// o urlop elektroniczny" (WU-e), nie zaakceptowaną, zapisaną przez kontroler absencji. Akceptacja
// albo odrzucenie (anulowanie absencji) wraca na serwer jako odpowiedź na wniosek.
using System;
using System.Data;
using System.Globalization;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.Standardy;
using Infra.KP.Dziedzinowa;
using Infra.KP.Import.EInfra.DostepDoDanych;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.KP.Wspolne.Model;
using Infra.Testy;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Import.EInfra.Logika
{
    public class CntrlEInfra : ICntrlEInfra
    {
        private readonly Uprawnienia upr;
        private readonly IEInfraDane bazaDanych;

        public CntrlEInfra(Uprawnienia upr)
            : this(upr, new EInfraDane(upr.DajDostepBd()))
        {
        }

        public CntrlEInfra(Uprawnienia upr, IEInfraDane bazaDanych)
        {
            this.upr = upr;
            this.bazaDanych = bazaDanych;
        }

        /// <summary>Wniosek z serwera: "Id;NrEwid;KodAbsencji;OdDnia;DoDnia;DataWniosku".</summary>
        private class Wniosek
        {
            public string Id, KodAbsencji;
            public int NrEwid;
            public DateTime OdDnia, DoDnia, DataWniosku;
        }

        /// <summary>Przyczyna odrzucenia wniosku; null - wniosek poprawny (umowa - umowa o pracę obejmująca urlop).</summary>
        private static string Sprawdz(string wiersz, out Wniosek w, out KrotkieDaneUmowy umowa)
        {
            w = null;
            umowa = null;
            string[] p = wiersz.Split(';');
            string[] formaty = { "yyyy-MM-dd" };
            Wniosek n = new Wniosek { Id = p[0].Trim() };
            if (p.Length < 6 || !int.TryParse(p[1], out n.NrEwid) || p[2].Trim() == ""
                || !DateTime.TryParseExact(p[3].Trim(), formaty, CultureInfo.InvariantCulture, DateTimeStyles.None, out n.OdDnia)
                || !DateTime.TryParseExact(p[4].Trim(), formaty, CultureInfo.InvariantCulture, DateTimeStyles.None, out n.DoDnia)
                || !DateTime.TryParseExact(p[5].Trim(), formaty, CultureInfo.InvariantCulture, DateTimeStyles.None, out n.DataWniosku))
                return "Błędny format wniosku";
            n.KodAbsencji = p[2].Trim();
            w = n;
            if (n.DoDnia < n.OdDnia) return "Data końca urlopu wcześniejsza niż data początku";
            if (!XKOP.CzyIstnieje(XKPConst.SymbolXNagObEw, n.NrEwid)) return "Nieznany pracownik (nr ewid. " + n.NrEwid + ")";
            umowa = KPKUPiC.DajDomyslnaUmowe(n.NrEwid, TypUmowyEnum.UmowaOPrace, null, new PrzedzialCzasu(n.OdDnia, n.DoDnia));
            if (umowa == null) return "Brak umowy o pracę w okresie urlopu";
            return null;
        }

        public void PobierzWnioskiUrlopowe(IRaportPostepu reporter)
        {
            EUslugi.WebService serwer = new EUslugi.WebService();
            string[] wnioski = serwer.KPDajWnioskiUrlopowe();
            if (reporter != null) reporter.RaportPoczatekPracy(wnioski.Length);
            foreach (string wiersz in wnioski)
            {
                Wniosek w;
                KrotkieDaneUmowy umowa;
                string blad = Sprawdz(wiersz, out w, out umowa);
                string id = w != null ? w.Id : wiersz.Split(';')[0].Trim();
                if (reporter != null) reporter.RaportWiadomosc("wniosek " + id);
                if (blad == null && bazaDanych.CzyPobranoWniosek(id))
                {
                    // Wniosek pobrany już wcześniej tylko schodzi z serwera.
                    serwer.KPPotwierdzPobranieWniosku(id);
                }
                else if (blad == null)
                {
                    try
                    {
                        ICntrlAbsencje cntrlAbs = IoC.DajObiekt<ICntrlAbsencje>();
                        KPAbsenc absencja = cntrlAbs.KPEKP_ABS_Zapisz(w.NrEwid, umowa.TypUmowy.ToString(), umowa.NrUmowy, w.KodAbsencji, XKPConst.SymbolModulu,
                            w.OdDnia.Year, w.DataWniosku, TrybUdzieleniaAbsencjiEnum.Kadrowy, CzasAbsencjiEnum.Dziennie, w.OdDnia, w.DoDnia,
                            new WymiarCzasuHMS(w.OdDnia), new WymiarCzasuHMS(w.DoDnia), false, RodzajDokumZrodl.WniosekUrlopElektroniczny.Symbol,
                            id, null, "", true, true);
                        bazaDanych.DopiszWniosek(id, absencja, upr.Login);
                        serwer.KPPotwierdzPobranieWniosku(id);
                    }
                    catch (Exception e)
                    {
                        serwer.KPOdpowiedzNaWniosek(id, false, e.Message);
                    }
                }
                else
                    serwer.KPOdpowiedzNaWniosek(id, false, blad);
                if (reporter != null)
                {
                    reporter.RaportPostep(1);
                    if (reporter.CzyAnulowano()) throw new AnulujException();
                }
            }
            if (reporter != null) reporter.RaportKoniecPracy();
        }

        public DataTable DajWnioskiDoAkceptacji()
        {
            return bazaDanych.DajWnioskiDoAkceptacji();
        }

        public void AkceptujWniosek(string idWniosku, char typUmowy, int nrEwid, int nrAbsencji)
        {
            KPAbsenc absencja = KPAbsenc.DajObiekt(typUmowy, nrEwid, nrAbsencji);
            IoC.DajObiekt<ICntrlAbsencje>().AkceptujAbsencje(absencja);
            bazaDanych.UstawStatus(idWniosku, 'A', upr.Login);
            new EUslugi.WebService().KPOdpowiedzNaWniosek(idWniosku, true, "");
        }

        public void OdrzucWniosek(string idWniosku, char typUmowy, int nrEwid, int nrAbsencji, string uzasadnienie)
        {
            KPAbsenc absencja = KPAbsenc.DajObiekt(typUmowy, nrEwid, nrAbsencji);
            IoC.DajObiekt<ICntrlAbsencje>().AnulujAbsence(absencja);
            bazaDanych.UstawStatus(idWniosku, 'O', upr.Login);
            new EUslugi.WebService().KPOdpowiedzNaWniosek(idWniosku, false, uzasadnienie);
        }
    }
}
