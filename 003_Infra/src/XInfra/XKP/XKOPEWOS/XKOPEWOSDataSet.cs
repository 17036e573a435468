// Uzupełnienie XKOPEWOSDataSet (z XKOPEWOSDataSet.xsd) o metody tabel, których używają kontrolery zakładek
// kartoteki osobowej: wiersz osoby (pobrany z bazy, gdy go brak), wiersze zakładki osoby wczytywane na nowo,
// przepisanie obiektu dziedzinowego do wiersza po zapisie.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.KP.Dziedzinowa;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    public partial class XKOPEWOSDataSet
    {
        /// <summary>Czyści dane osób i zakładek oraz słowniki pomocnicze przed ponownym wczytaniem.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            EnforceConstraints = false;
            foreach (DataTable t in Tables) t.Clear();
            EnforceConstraints = true;
        }

        /// <summary>Usuwa wiersze tabeli spełniające warunek i zatwierdza zmiany (bez zapisu do bazy).</summary>
        private static void Usun<T>(IEnumerable<T> wiersze) where T : DataRow
        {
            foreach (T r in wiersze.ToList()) { r.Table.Rows.Remove(r); }
        }

        public partial class XKOPDataTable
        {
            /// <summary>Wiersz osoby; gdy go nie ma, wczytany z bazy (brak osoby - null).</summary>
            public XKOPRow PobierzRekord(string sySlow, int nrEwid)
            {
                XKOPRow r = FindBySySlowNrEwid(sySlow, nrEwid);
                if (r == null)
                {
                    Infra.XInfra.XKP.XKOP x = Infra.XInfra.XKP.XKOP.DajObiekt(sySlow, nrEwid);
                    if (x == null) return null;
                    AktualizujRekord(x);
                    r = FindBySySlowNrEwid(sySlow, nrEwid);
                }
                return r;
            }

            /// <summary>Przepisuje dane osoby do jej wiersza (dopisuje brakujący).</summary>
            public void AktualizujRekord(Infra.XInfra.XKP.XKOP xkop)
            {
                WyborOsobPomoc.AktualizujRekord(this, xkop);
            }
        }

        public partial class KPKOPDataTable
        {
            /// <summary>Wiersz danych kadrowych osoby; gdy go nie ma, wczytany z bazy (brak - null).</summary>
            public KPKOPRow PobierzRekord(string sySlow, int nrEwid)
            {
                KPKOPRow r = FindBySySlowNrEwid(sySlow, nrEwid);
                if (r == null)
                {
                    Infra.XInfra.XKP.KPKOP k = Infra.XInfra.XKP.KPKOP.DajObiekt(sySlow, nrEwid);
                    if (k == null) return null;
                    AktualizujRekord(k);
                    r = FindBySySlowNrEwid(sySlow, nrEwid);
                }
                return r;
            }

            /// <summary>Przepisuje dane kadrowe osoby do jej wiersza (dopisuje brakujący).</summary>
            public void AktualizujRekord(Infra.XInfra.XKP.KPKOP kpkop)
            {
                if (kpkop == null) return;
                KPKOPRow r = FindBySySlowNrEwid(kpkop.sySlow, kpkop.nrEwid);
                bool nowy = r == null;
                if (nowy) r = NewKPKOPRow();
                WyborOsobPomoc.Przepisz(Infra.XInfra.XKP.KPKOP.DoWiersza(kpkop, new DataTable()), r);
                if (nowy) AddKPKOPRow(r);
                r.AcceptChanges();
            }
        }

        public partial class KPKOPRow
        {
            /// <summary>Przepisuje do wiersza dane wykształcenia z danych kadrowych osoby (kod, tytuł, zawód wyuczony).</summary>
            public void AktualizujWyksztalcenie(Infra.XInfra.XKP.KPKOP kpkop)
            {
                KodWykszt = kpkop.kodWykszt;
                TytulNauk = kpkop.tytulNauk;
                KodZawoduWyucz = kpkop.kodZawoduWyucz;
                AcceptChanges();
            }
        }

        public partial class KPKOPJezykiDataTable
        {
            /// <summary>Wczytuje na nowo języki obce osoby.</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPKOPJezyki.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class KPKOPInwalDataTable
        {
            /// <summary>Wczytuje na nowo okresy niepełnosprawności osoby (z nazwami pozycji słowników).</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPKOPInwal.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class KPKOPKursyDataTable
        {
            /// <summary>Wczytuje na nowo kursy i szkolenia osoby.</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPKOPKursy.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class KPKOPUprZawodDataTable
        {
            /// <summary>Wczytuje na nowo uprawnienia zawodowe osoby.</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPKOPUprZawod.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class KPKOPWyksztDataTable
        {
            /// <summary>Wczytuje na nowo wykształcenie osoby.</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPKOPWykszt.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class KPObcyPracDataTable
        {
            /// <summary>Usuwa z tabeli okresy zatrudnienia osoby.</summary>
            public void WyczyscDaneOsoby(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
            }

            /// <summary>Wczytuje na nowo okresy zatrudnienia osoby u innych pracodawców.</summary>
            public void PobierzRekordy(int nrEwid)
            {
                Usun(this.Where(r => r.NrEwid == nrEwid));
                Infra.KP.Dziedzinowa.KPObcyPrac.DajWszystkoXKOPEWOSDataSet((XKOPEWOSDataSet)DataSet, nrEwid);
            }
        }

        public partial class XMediaDataTable
        {
            /// <summary>Wczytuje na nowo media (kontakty) osoby.</summary>
            public void PobierzRekordy(string sySlow, int nrEwid)
            {
                WyczyscDaneOsoby(sySlow, nrEwid);
                Infra.XInfra.XMedia.DajWszystkoXKOPEWOSDataSet(DataSet, sySlow, nrEwid);
            }

            /// <summary>Usuwa z tabeli media osoby.</summary>
            public void WyczyscDaneOsoby(string sySlow, int nrEwid)
            {
                Usun(this.Where(r => !r.IsNrEwidNull() && r.NrEwid == nrEwid && r.SySlow == sySlow));
            }
        }

        public partial class XPanstwaDataTable
        {
            /// <summary>Wczytuje słownik państw.</summary>
            public void PobierzRekordy()
            {
                Infra.XInfra.XPanstwa.DajWszystko(DataSet);
            }
        }

        public partial class XKOPBankDataTable
        {
            /// <summary>Usuwa z tabeli rachunki osoby.</summary>
            public void UsunZapisyOsoby(string sySlow, int nrEwid)
            {
                Usun(this.Where(r => r.SySlow == sySlow && r.NrEwid == nrEwid));
            }

            /// <summary>Usuwa z tabeli rachunek osoby.</summary>
            public void UsunRachunekOsoby(string sySlow, int nrEwid, string rachunek)
            {
                Usun(this.Where(r => r.SySlow == sySlow && r.NrEwid == nrEwid && r.Rachunek == rachunek));
            }

            /// <summary>Przepisuje rachunek do wiersza o dawnym numerze rachunku (dopisuje, gdy go brak).</summary>
            public void AktualizujRekord(string rachunek_wart_pocz, XKOPBank xkopbank)
            {
                XKOPBankRow r = FindByNrEwidSySlowRachunek(xkopbank.nrEwid, xkopbank.sySlow, rachunek_wart_pocz ?? xkopbank.rachunek);
                bool nowy = r == null;
                if (nowy) r = NewXKOPBankRow();
                r.NrEwid = xkopbank.nrEwid; r.SySlow = xkopbank.sySlow; r.Rachunek = xkopbank.rachunek; r.NrBanku = xkopbank.nrBanku;
                r.OdDnia = xkopbank.odDnia;
                if (xkopbank.doDnia <= XKPConst.DataMinimalna) r.SetDoDniaNull(); else r.DoDnia = xkopbank.doDnia;
                r.SyWaluty = xkopbank.syWaluty; r.SyKraj = xkopbank.syKraj; r.Priorytet = xkopbank.priorytet;
                r.ZLStKwota = xkopbank.zLStKwota; r.ZlStProc = xkopbank.zlStProc; r.KodSklad = xkopbank.kodSklad; r.NazwaRach = xkopbank.nazwaRach;
                r.Oper = xkopbank.oper; r.DataCzas = xkopbank.dataCzas;
                if (nowy) AddXKOPBankRow(r);
                r.AcceptChanges();
            }

            /// <summary>Przepisuje priorytety rachunków z tabeli (kolumny NrEwid, SySlow, Rachunek, Priorytet) po przenumerowaniu.</summary>
            public void AktualizujPriorytetNumer(DataTable dt)
            {
                if (dt == null) return;
                foreach (DataRow z in dt.Rows)
                {
                    XKOPBankRow r = FindByNrEwidSySlowRachunek(System.Convert.ToInt32(z["NrEwid"]), z["SySlow"].ToString(), z["Rachunek"].ToString());
                    if (r == null) continue;
                    r.Priorytet = System.Convert.ToInt32(z["Priorytet"]);
                    r.AcceptChanges();
                }
            }
        }
    }
}
