// Część KPSLSTAZDataSet (KPSLSTAZDataSet.xsd) z metodami, które woła kontroler słownika rodzajów stażu
// (CtrlKPSlStaz): czyszczenie przed wczytaniem, szukanie po składniku, zapamiętanie zapisanego lub
// usuniętego rodzaju stażu i lista dat zmiany tablic wymiarów.
using System;
using System.Data;

namespace Infra.XInfra.XKPSlowniki
{
    public partial class KPSLSTAZDataSet
    {
        /// <summary>Czyści tabele przed ponownym wczytaniem z bazy.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            KPStazKluczOdlicz.Clear();
            KPStazTWymiary.Clear();
            KPStazTWymiaryDataZmiany.Clear();
            KPStazNaglowki.Clear();
        }

        /// <summary>Rodzaje stażu liczone składnikiem płacy kodskl.</summary>
        public DataRow[] FindKPStazNaglowki_wg_KodSkl(string kodskl)
        {
            return KPStazNaglowki.Select("KodSkl='" + (kodskl ?? "").Replace("'", "''") + "'");
        }

        public partial class KPStazNaglowkiDataTable
        {
            /// <summary>Wiersz rodzaju stażu dopisany albo zmieniony wg kpsl.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XKPSlowniki.KPStazNaglowki kpsl)
            {
                WierszSlownika.AktualizujRekord(this, kpsl);
            }

            /// <summary>Usuwa z tabeli rodzaj stażu rodzStazu.</summary>
            public void UsunZapisSlownika(int rodzStazu)
            {
                WierszSlownika.UsunZapisSlownika(this, rodzStazu);
            }
        }

        public partial class KPStazTWymiaryDataZmianyDataTable
        {
            /// <summary>Daty zmiany tablic wymiarów (rodzaj stażu, tablica, data) z wierszy wymiarów, bez powtórzeń.</summary>
            public void LoadUnique_DataZmiany(KPStazTWymiaryDataTable wymiary)
            {
                foreach (KPStazTWymiaryRow w in wymiary)
                    if (FindByRodzStazuNrTablicyStDataZmiany(w.RodzStazu, w.NrTablicySt, w.DataZmiany) == null)
                    {
                        KPStazTWymiaryDataZmianyRow d = NewKPStazTWymiaryDataZmianyRow();
                        d.RodzStazu = w.RodzStazu;
                        d.NrTablicySt = w.NrTablicySt;
                        d.DataZmiany = w.DataZmiany;
                        d.NazwaTablicySt = w.IsNazwaTablicyStNull() ? "" : w.NazwaTablicySt;
                        AddKPStazTWymiaryDataZmianyRow(d);
                    }
            }
        }
    }
}
