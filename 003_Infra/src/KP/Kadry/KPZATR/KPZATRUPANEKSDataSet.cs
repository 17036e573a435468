// Uzupełnienie typowanego zbioru KPZATRUPANEKSDataSet (KPZATRUPANEKSDataSet.xsd) o człony, których używają kontroler
// aneksów CtrlKPZATR_UP_ANEKS i jego okna: relacje umowy z historią zatrudnienia i wynagrodzenia, wyszukanie ostatniej
// zmiany do daty oraz obsługa roboczej kopii składników wynagrodzenia edytowanej zmiany (ROBKPKUPlace).
using System;
using System.Data;
using KPKUPlaceSkladnik = Infra.KP.Dziedzinowa.KPKUPlace;

namespace Infra.KP.Kadry.KPZATR
{
    public partial class KPZATRUPANEKSDataSet
    {
        /// <summary>Relacja umowy z historią warunków zatrudnienia.</summary>
        public DataRelation RelationKPKUPIC_KPKHP { get { return Relations["KPKUPIC_KPKHP"]; } }

        /// <summary>Relacja umowy z historią warunków wynagrodzenia.</summary>
        public DataRelation RelationKPKUPiC_KPKUPlace { get { return Relations["KPKUPiC_KPKUPlace"]; } }

        public partial class KPKHPDataTable
        {
            /// <summary>Ostatnia do daty (włącznie) zmiana umowy o typie z maski (np. "APU").</summary>
            public KPKHPRow FindNrEwidTypUmowyNrUmowyTypZmianyMAXDataZmiany(int nrEwid, string typUmowy, string nrUmowy, string maskaTypZmiany, DateTime doDaty)
            {
                KPKHPRow wynik = null;
                foreach (KPKHPRow r in this)
                {
                    if (r.RowState == DataRowState.Deleted || r.NrEwid != nrEwid || r.TypUmowy != typUmowy || r.NrUmowy != nrUmowy) continue;
                    if (r.DataZmiany > doDaty) continue;
                    string typ = r.IsTypZmianyNull() ? "" : r.TypZmiany.Trim();
                    if (typ.Length == 0 || maskaTypZmiany.IndexOf(typ, StringComparison.Ordinal) < 0) continue;
                    if (wynik == null || r.DataZmiany > wynik.DataZmiany) wynik = r;
                }
                return wynik;
            }
        }

        public partial class KPKUPlaceDataTable
        {
            /// <summary>Wiersz ostatniej do daty (włącznie) zmiany warunków wynagrodzenia umowy.</summary>
            public KPKUPlaceRow FindNrEwidTypUmowyNrUmowyMAXDataZmiany(int nrEwid, string typUmowy, string nrUmowy, DateTime doDaty)
            {
                KPKUPlaceRow wynik = null;
                foreach (KPKUPlaceRow r in this)
                {
                    if (r.RowState == DataRowState.Deleted || r.NrEwid != nrEwid || r.TypUmowy != typUmowy || r.NrUmowy != nrUmowy) continue;
                    if (r.DataZmiany > doDaty) continue;
                    if (wynik == null || r.DataZmiany > wynik.DataZmiany) wynik = r;
                }
                return wynik;
            }
        }

        public partial class ROBKPKUPlaceDataTable
        {
            /// <summary>Dopisuje pusty składnik o kodzie kodSkladn do zmiany z dnia dataZmiany, gdy go jeszcze nie ma.</summary>
            public void DopiszJesliBrakujeKodSkladn(int nrEwid, string typUmowy, string nrUmowy, DateTime dataZmiany, string kodSkladn)
            {
                if (FindByNrEwidTypUmowyNrUmowyDataZmianyKodSkladn(nrEwid, typUmowy, nrUmowy, dataZmiany, kodSkladn) != null) return;
                ROBKPKUPlaceRow r = NewROBKPKUPlaceRow();
                r.NrEwid = nrEwid; r.TypUmowy = typUmowy; r.NrUmowy = nrUmowy; r.DataZmiany = dataZmiany; r.KodSkladn = kodSkladn;
                r.Wartosc = 0;
                AddROBKPKUPlaceRow(r);
            }

            /// <summary>Wpisuje składnik do tabeli roboczej: zmienia jego wiersz albo dopisuje nowy.</summary>
            public void AktualizujRekord(KPKUPlaceSkladnik s)
            {
                ROBKPKUPlaceRow r = FindByNrEwidTypUmowyNrUmowyDataZmianyKodSkladn(s.nrEwid.Value, s.typUmowy.ToString(), s.nrUmowy, s.dataZmiany.Value, s.kodSkladn);
                bool nowy = r == null;
                if (nowy) r = NewROBKPKUPlaceRow();
                r.NrEwid = s.nrEwid.Value; r.TypUmowy = s.typUmowy.ToString(); r.NrUmowy = s.nrUmowy; r.DataZmiany = s.dataZmiany.Value; r.KodSkladn = s.kodSkladn;
                r["KodSklPodstawy"] = string.IsNullOrEmpty(s.kodSklPodstawy) ? (object)DBNull.Value : s.kodSklPodstawy;
                r["KwotaBazowa"] = (object)s.kwotaBazowa ?? DBNull.Value;
                r["ProcPodstawy"] = (object)s.procPodstawy ?? DBNull.Value;
                r["DataWazn"] = (object)s.dataWazn ?? DBNull.Value;
                r["Kateg"] = (object)s.kateg ?? DBNull.Value;
                r["Waluta"] = (object)s.waluta ?? DBNull.Value;
                r["Wartosc"] = (object)s.wartosc ?? DBNull.Value;
                r["Oper"] = (object)s.oper ?? DBNull.Value;
                r["DataCzas"] = (object)s.dataCzas ?? DBNull.Value;
                // Opis składnika ze słownika składników zbioru, jak przy wczytaniu historii wynagrodzenia.
                XSlSkPlRow opis = ((KPZATRUPANEKSDataSet)DataSet).XSlSkPl.FindByKodSkl(s.kodSkladn);
                r["_SymbolOpis"] = opis == null || opis.IsNazwaSkrNull() ? "" : opis.NazwaSkr;
                if (nowy) AddROBKPKUPlaceRow(r);
            }

            /// <summary>Usuwa składnik z tabeli roboczej (do bazy trafia dopiero przy zapisie zmiany).</summary>
            public void UsunZapis(KPKUPlaceSkladnik s)
            {
                ROBKPKUPlaceRow r = FindByNrEwidTypUmowyNrUmowyDataZmianyKodSkladn(s.nrEwid.Value, s.typUmowy.ToString(), s.nrUmowy, s.dataZmiany.Value, s.kodSkladn);
                if (r != null) r.Delete();
            }

            /// <summary>Kopiuje do tej tabeli wiersze tabeli roboczej źródło (bez usuniętych), np. do listy składników bazowych.</summary>
            public void WczytanieIKPKUPlaceInfraTable(ROBKPKUPlaceDataTable zrodlo)
            {
                foreach (ROBKPKUPlaceRow r in zrodlo)
                    if (r.RowState != DataRowState.Deleted) ImportRow(r);
            }
        }
    }
}
