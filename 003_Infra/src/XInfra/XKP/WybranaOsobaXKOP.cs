// Wybrana osoba kontrolerów kartoteki (brakowała w częściach): kolekcja osób wybranych to widok tabeli
// osób wybranych (XKOPWybraneOsoby) w kolejności, w jakiej pokazuje je okno (nawigator okien osoby).
using System;
using System.Data;

namespace Infra.XInfra.XKP
{
    public class WybranaOsobaXKOP : WybranaOsobaAbstractXKOP
    {
        /// <summary>Osoby wybrane (widok tabeli przekazanej do InicjowanieKolekcjiWybranychOsob).</summary>
        private DataView wybraneOsoby = null;

        public override int LiczbaWybranychOsob
        {
            get { return wybraneOsoby == null ? 0 : wybraneOsoby.Count; }
        }

        /// <summary>
        /// Przejmuje osoby wybrane (kolejność i sortowanie z widoku domyślnego tabeli) i ustawia się na
        /// pierwszej z nich; bez osób wybranych osoba zostaje bez zmian.
        /// </summary>
        public override void InicjowanieKolekcjiWybranychOsob(DataTable wybraneosobyDataTable)
        {
            wybraneOsoby = wybraneosobyDataTable == null ? null : wybraneosobyDataTable.DefaultView;
            sort = wybraneOsoby == null ? "" : wybraneOsoby.Sort;
            index = -1;
            if (LiczbaWybranychOsob > 0)
                WyborOsobyIndeks(0, false);
        }

        public void InicjowanieKolekcjiWybranychOsob(IXKOPWybraneOsobyDataTable wybraneosobyDataTable)
        {
            InicjowanieKolekcjiWybranychOsob(wybraneosobyDataTable as DataTable);
        }

        protected override int WyszukajNrEwidIndex
        {
            get
            {
                if (wybraneOsoby == null) return -1;
                for (int i = 0; i < wybraneOsoby.Count; i++)
                    if (Convert.ToInt32(wybraneOsoby[i]["NrEwid"]) == nrewid) return i;
                return -1;
            }
        }

        /// <summary>
        /// Ustawia osobę o indeksie w kolekcji osób wybranych; indeks spoza kolekcji (np. -1) kasuje
        /// wybór. Zmiana osoby (albo x = true) powiadamia słuchaczy ZmianaOsoby.
        /// </summary>
        public override WybranaOsobaAbstractXKOP WyborOsobyIndeks(int indeks, bool x)
        {
            int stary = nrewid;
            if (wybraneOsoby == null || indeks < 0 || indeks >= wybraneOsoby.Count)
            {
                index = -1;
                nrewid = 0;
                nazwisko = imie1 = imie2 = "";
            }
            else
            {
                DataRowView r = wybraneOsoby[indeks];
                index = indeks;
                if (r.Row.Table.Columns.Contains("SySlow") && !(r["SySlow"] is DBNull)) symbolXNagObEw = Convert.ToString(r["SySlow"]).Trim();
                nrewid = Convert.ToInt32(r["NrEwid"]);
                nazwisko = Convert.ToString(r["Nazwisko"]).Trim();
                imie1 = Convert.ToString(r["Imie1"]).Trim();
                imie2 = Convert.ToString(r["Imie2"]).Trim();
            }
            if (x || stary != nrewid) OnZmianaOsoby();
            return this;
        }
    }
}
