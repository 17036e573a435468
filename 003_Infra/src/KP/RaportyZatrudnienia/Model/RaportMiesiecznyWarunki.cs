/*
 * Holds the filter conditions and the result rows for a monthly employment report.
 * RaportMiesiecznyWarunki keeps the year, month, contract type, person status, change scope and
 * report variant, and each of its setters raises PropertyChanged so a bound view sees every
 * change. Its static DajOpisSlowny overloads turn each enum value into a Polish label and return
 * an empty string for any value they do not list. DajKod builds a one-letter code from one of
 * those labels. RuchZatrudnienia is one employment change row: its computed properties split
 * KodZmiany into a leading letter and a remainder, and map the letter, sex and FTE to labels.
 */
using System;
using Infra.XInfra.XKP.StrukturyDanychKP;
using System.ComponentModel;
using CsvHelper;

namespace Infra.KP.RaportyZatrudnienia.Model
{
    /// <summary>
    /// Setters accept any value without validation, so Miesiac is not limited to 1–12. Each setter
    /// raises PropertyChanged with the property's exact name, including the spelling ZakresZamian,
    /// so a binding that listens by name matches it.
    /// </summary>
    public class RaportMiesiecznyWarunki : INotifyPropertyChanged
    {
        private int rok;

        private int miesiac;

        private TypUmowyEnum rodzajZatrudnienia;

        private StatusUmowyEnum statusOsob;

        private ZakresZmianEnum zakresZmian;

        private WariantRaportuEnum wariantRaportu;

        public int Rok
        {
            get { return rok; }
            set
            {
                rok = value;
                OnPropertyChanged("Rok");
            }
        }

        public int Miesiac
        {
            get { return miesiac; }
            set
            {
                miesiac = value;
                OnPropertyChanged("Miesiac");
            }
        }

        public TypUmowyEnum RodzajZatrudnienia
        {
            get { return rodzajZatrudnienia; }
            set
            {
                rodzajZatrudnienia = value;
                OnPropertyChanged("RodzajZatrudnienia");
            }
        }
        public StatusUmowyEnum StatusOsob
        {
            get { return statusOsob; }
            set
            {
                statusOsob = value;
                OnPropertyChanged("StatusOsob");
            }
        }
        public ZakresZmianEnum ZakresZamian
        {
            get { return zakresZmian; }
            set
            {
                zakresZmian = value;
                OnPropertyChanged("ZakresZamian");
            }
        }

        public WariantRaportuEnum WariantRaportu
        {
            get { return wariantRaportu; }
            set
            {
                wariantRaportu = value;
                OnPropertyChanged("WariantRaportu");
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached; without the null check, invoking the event
        /// with no subscribers would throw NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns an empty string for any value without a case, and DajKod treats that empty
        /// string as "no code".
        /// </summary>
        public static string DajOpisSlowny(StatusUmowyEnum statusUmowy)
        {
            switch ( statusUmowy )
            {
                case StatusUmowyEnum.Wszyscy:
                    return "Wszyscy zatrudnieni";
                case StatusUmowyEnum.Pracownicy:
                    return "Pracownicy";
                case StatusUmowyEnum.Uczniowie:
                    return "Uczniowie";
                case StatusUmowyEnum.Tymczasowi:
                    return "Tymczasowi";
                case StatusUmowyEnum.Stazysci:
                    return "Stażyści";
                case StatusUmowyEnum.Obcy:
                    return "Obcy";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The code is the first character of the label, e.g. Stazysci gives "Stażyści" and then
        /// "S", and Wszyscy gives "W". The six listed statuses produce six different letters. An
        /// unlisted status yields an empty label and so an empty code, rather than an index error.
        /// </summary>
        public static string DajKod(StatusUmowyEnum statusUmowy)
        {
            string statusSlownie = DajOpisSlowny(statusUmowy);
            if ( !string.IsNullOrEmpty(statusSlownie) )
            {
                return statusSlownie[0].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Only the two listed contract types have labels; any other TypUmowyEnum value gives an
        /// empty string.
        /// </summary>
        public static string DajOpisSlowny(TypUmowyEnum typUmowy)
        {
            switch ( typUmowy )
            {
                case TypUmowyEnum.OUmowaOPrace:
                    return "Umowy o pracę";
                case TypUmowyEnum.UmowaZlecenie:
                    return "Umowy cywilnoprawne";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The two listed scopes get labels and any other value gives an empty string, the same as
        /// the other overloads.
        /// </summary>
        public static string DajOpisSlowny(ZakresZmianEnum zakresZmian)
        {
            switch ( zakresZmian )
            {
                case ZakresZmianEnum.WszystkieZmianyUmow:
                    return "Wszystkie zmiany umów";
                case ZakresZmianEnum.TylkoZmianyOsobWEwidencjiZatrudnionych:
                    return "Tylko zmiany osób w ewidencji zatrudnionych";
                default:
                    return "";
            }
        }

        public static string DajOpisSlowny(WariantRaportuEnum wariant)
        {
            switch ( wariant )
            {
                case WariantRaportuEnum.Zbiorczy:
                    return "Zbiorczy";
                case WariantRaportuEnum.Imienny:
                    return "Imienny";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// One row of employment movement data. Most members are plain storage, and the *Opis and
    /// *Slownie properties are computed from the stored fields on every read.
    /// </summary>
    public class RuchZatrudnienia
    {
        private string status;

        private DateTime dataZmiany;

        private int nrEwid;

        private string kodZmiany;

        private int licznik;

        private string nazwiskoImiona;

        private string opisZmianyImienny;

        private string opisZmianyZbiorczy;

        private string typUmowy;

        private string nrUmowy;

        private PlecEnum plec;

        /// <summary>
        /// Compared exactly against 1.0 in EtatSlownie, so the stored precision decides whether a
        /// post counts as full.
        /// </summary>
        private decimal etat;

        private string komorka;

        /// <summary>
        /// Nullable. Equals uses lifted ==, so two rows with no date compare equal, and a null
        /// never equals a set date.
        /// </summary>
        private DateTime? dataWaznosci;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public DateTime DataZmiany
        {
            get { return dataZmiany; }
            set { dataZmiany = value; }
        }

        public int NrEwid
        {
            get { return nrEwid; }
            set { nrEwid = value; }
        }

        public string KodZmiany
        {
            get { return kodZmiany; }
            set { kodZmiany = value; }
        }

        /// <summary>
        /// The first character of KodZmiany, e.g. "A12" gives "A". A null or empty code gives an
        /// empty string instead of throwing.
        /// </summary>
        public string RodzajZmiany
        {
            get { return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany[0].ToString(); }
        }

        /// <summary>
        /// Everything after the first character, e.g. "A12" gives "12". A one-character code such
        /// as "A" gives an empty string, because Substring(1) at the end of a string is valid.
        /// </summary>
        public string KodZmianyBezRodzaju
        {
            get { return string.IsNullOrEmpty(KodZmiany) ? string.Empty : KodZmiany.Substring(1); }
        }

        /// <summary>
        /// Depends on RodzajZmiany. The match is case-sensitive, so a code starting with "a" or an
        /// unknown letter gives an empty string, and so does an empty code.
        /// </summary>
        public string RodzajZmianyOpis
        {
            get
            {
                switch ( RodzajZmiany )
                {
                    case "A":
                        return "Przyjęcie";
                    case "B":
                        return "Powrócili z absencji";
                    case "C":
                        return "Zawieszono umowę";
                    case "D":
                        return "Zakończono umowę";
                    case "E":
                        return "Zawarto kolejną umowę";
                    case "F":
                        return "Zakończono umowę z zawarciem kolejnej";
                    default:
                        return string.Empty;
                }
            }
        }

        public int Licznik
        {
            get { return licznik; }
            set { licznik = value; }
        }

        public string NazwiskoImiona
        {
            get { return nazwiskoImiona; }
            set { nazwiskoImiona = value; }
        }

        public string OpisZmianyImienny
        {
            get { return opisZmianyImienny; }
            set { opisZmianyImienny = value; }
        }

        public string OpisZmianyZbiorczy
        {
            get { return opisZmianyZbiorczy; }
            set { opisZmianyZbiorczy = value; }
        }

        public string TypUmowy
        {
            get { return typUmowy; }
            set { typUmowy = value; }
        }

        public string NrUmowy
        {
            get { return nrUmowy; }
            set { nrUmowy = value; }
        }

        public PlecEnum Plec
        {
            get { return plec; }
            set { plec = value; }
        }

        /// <summary>
        /// Any Plec value other than Kobieta or Mezczyzna leaves the initial empty string.
        /// </summary>
        public string PlecSlownie
        {
            get
            {
                string plecSlownie = string.Empty;
                switch ( Plec )
                {
                    case PlecEnum.Kobieta:
                        plecSlownie = "Kobieta";
                        break;
                    case PlecEnum.Mezczyzna:
                        plecSlownie = "Mężczyzna";
                        break;
                    default:
                        break;
                }
                return plecSlownie;
            }
        }

        public decimal Etat
        {
            get { return etat; }
            set { etat = value; }
        }

        /// <summary>
        /// Only an FTE exactly equal to 1 is "Pełny". Decimal equality ignores scale, so 1.00M also
        /// matches, but 0.5M and 1.25M both give "Niepełny", and so does 0.
        /// </summary>
        public string EtatSlownie
        {
            get
            {
                string etatSlownie = string.Empty;
                if ( Etat == 1.0M )
                {
                    etatSlownie = "Pełny";
                }
                else
                {
                    etatSlownie = "Niepełny";
                }
                return etatSlownie;
            }
        }

        public string Komorka
        {
            get { return komorka; }
            set { komorka = value; }
        }

        public DateTime? DataWaznosci
        {
            get { return dataWaznosci; }
            set { dataWaznosci = value; }
        }

        /// <summary>
        /// Compares the backing fields directly, and computed properties follow from them. String
        /// fields use value equality, and two null strings match. A null or non-RuchZatrudnienia
        /// argument fails the "as" cast and gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            RuchZatrudnienia rz = obj as RuchZatrudnienia;
            return ( rz != null &&
                     rz.dataZmiany == dataZmiany &&
                     rz.etat == etat &&
                     rz.kodZmiany == kodZmiany &&
                     rz.komorka == komorka &&
                     rz.licznik == licznik &&
                     rz.nazwiskoImiona == nazwiskoImiona &&
                     rz.nrEwid == nrEwid &&
                     rz.nrUmowy == nrUmowy &&
                     rz.opisZmianyImienny == opisZmianyImienny &&
                     rz.opisZmianyZbiorczy == opisZmianyZbiorczy &&
                     rz.plec == plec &&
                     rz.status == status &&
                     rz.typUmowy == typUmowy &&
                     rz.dataWaznosci == dataWaznosci );
        }

        /// <summary>
        /// Hashes only dataZmiany and kodZmiany, a subset of the fields that Equals compares, so
        /// equal rows always share a hash. Rows that differ only in other fields collide. A null
        /// code adds 0. The sum wraps on overflow in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return dataZmiany.GetHashCode() + ( kodZmiany != null ? kodZmiany.GetHashCode() : 0 );
        }
    }
}
