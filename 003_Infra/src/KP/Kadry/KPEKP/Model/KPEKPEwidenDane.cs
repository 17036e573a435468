/*
 * Defines small data carriers for working-time screens and reports: balance-report parameters, the
 * result of an absence check, the conditions for a group action, schedule indicators and time-off
 * indicators. Only WarunkiAkcjiGrupowej adds behaviour, raising PropertyChanged from every setter
 * so a bound view can refresh.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Infra.KP.Slowniki;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;

namespace Infra.KP.Kadry.KPEKP.Model
{
    public class ParametryWydrukuBilansu
    {
        public short NrKal { get; set; }
        public SymbolOpis Kalendarz { get; set; }
        public PrzedzialCzasu OkresRaportu { get; set; }
        public TypUmowyOPraceEnum GrupaUmow { get; set; }
        public StatusUmowyEnum StatusOsob { get; set; }
        public WariantRaportuEnum WariantRaportu { get; set; }
        public SymbolOpis Komorka { get; set; }
        public PoziomSumEnum PoziomSum { get; set; }
    }

    public class WalidacjaAbsencji
    {
        /// <summary>
        /// A new result counts as valid with empty comment lists, so checks can add messages and
        /// clear the flag without null tests.
        /// </summary>
        public WalidacjaAbsencji()
        {
            CzyAbsencjaPoprawna = true;
            KomentarzeBlad = new List<string>();
            KomentarzeSkrot = new List<string>();
        }

        public bool CzyAbsencjaPoprawna { get; set; }
        public bool CzySkroconoAbsencje { get; set; }
        public PrzedzialCzasu OkresAbsencji { get; set; }
        public List<string> KomentarzeBlad { get; set; }
        public List<string> KomentarzeSkrot { get; set; }
    }

    /// <summary>
    /// Every setter raises PropertyChanged with its own property name, even when the value has not
    /// changed.
    /// </summary>
    public class WarunkiAkcjiGrupowej : System.ComponentModel.INotifyPropertyChanged
    {
        private TypUmowyOPraceEnum grupaUmow;
        private RokMiesiac rokMiesiac;
        private int? nrKalendarza;
        /// <summary>
        /// Raising happens only when the whole list is replaced; adding or removing items in the
        /// current list raises nothing.
        /// </summary>
        private List<KPSlKOrg> wybraneKomorki;

        public TypUmowyOPraceEnum GrupaUmow
        {
            get { return grupaUmow; }
            set { grupaUmow = value; OnPropertyChanged("GrupaUmow"); }
        }

        public RokMiesiac RokMiesiac
        {
            get { return rokMiesiac; }
            set { rokMiesiac = value; OnPropertyChanged("RokMiesiac"); }
        }

        public int? NrKalendarza
        {
            get { return nrKalendarza; }
            set { nrKalendarza = value; OnPropertyChanged("NrKalendarza"); }
        }

        public List<KPSlKOrg> WybraneKomorki
        {
            get { return wybraneKomorki; }
            set { wybraneKomorki = value; OnPropertyChanged("WybraneKomorki"); }
        }

        /// <summary>
        /// With no subscribers the event is null, and the method does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Pairs actual working days and hours with their norm counterparts, plus absence hours, for
    /// the same schedule.
    /// </summary>
    public class WskaznikiHarmonogramu
    {
        public int DniRobocze { get; set; }
        public decimal GodzRobocze { get; set; }
        public int DniRobNorma { get; set; }
        public decimal GodzRobNorma { get; set; }
        public decimal GodzAbsencji { get; set; }
    }

    public class WskaznikiOdbioruWolnego
    {
        /// <summary>
        /// All three amounts start at WymiarCzasuHMS.Zero instead of the type's default, so they
        /// can be read or summed before anything is assigned.
        /// </summary>
        public WskaznikiOdbioruWolnego()
        {
            this.GodzNadlNierozliczone = WymiarCzasuHMS.Zero;
            this.GodzNadlNierozliczonePrzel15 = WymiarCzasuHMS.Zero;
            this.GodzWolneDoOdebrania = WymiarCzasuHMS.Zero;
        }

        /// <summary>
        /// liczba godzin nadliczbowych przepracowanych w okresie, które nie wchodzą
        /// w skład przysługujących godzin za pracę w porze nocnej
        /// </summary>
        public WymiarCzasuHMS GodzNadlNierozliczone { get; set; }
        /// <summary>
        /// liczba godzin nadliczbowych przepracowanych w okresie, które zostały
        /// przeliczone na godziny za pracę w porze nocnej ze współczynnikiem 1,15
        /// </summary>
        public WymiarCzasuHMS GodzNadlNierozliczonePrzel15 { get; set; }
        /// <summary>
        /// liczba godzin wolnych do odebrania
        /// </summary>
        public WymiarCzasuHMS GodzWolneDoOdebrania { get; set; }
    }
}
