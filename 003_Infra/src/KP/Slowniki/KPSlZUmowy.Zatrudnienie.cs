// Człony słownika sposobów zakończenia umów (KPSlZUmowy), których używają okno zatrudnienia (CtrlKPZATR - słownik w zbiorze)
// i okno zakończenia umowy o pracę (KPZATR_UP_ZWOLN - pole słownika ProstySlownik: klucz typ umowy, kod, dzień; wersja kodu
// obowiązująca w tym dniu wg daty zmiany ustawy).
using System;
using System.Data;
using System.Globalization;
using Infra.Standardy;

namespace Infra.KP.Slowniki
{
    public partial class KPSlZUmowy : IKlasaDziedzinowa
    {
        /// <summary>Pusta pozycja słownika dla typu umów.</summary>
        public KPSlZUmowy(char typUmowy) { this.typUmowy = typUmowy; }

        /// <summary>Cały słownik do tabeli "KPSlZUmowy" zbioru ds.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from KPSlZUmowy order by TypUmowy, Kod, DataZmUstawy", "KPSlZUmowy", ds);
            return ds;
        }

        /// <summary>Czy kod ma wersję obowiązującą w dniu data (zmiana ustawy nie późniejsza niż data).</summary>
        public static bool CzyIstniejeWgDataZmUstawy(char typUmowy, string kod, DateTime data)
        {
            return DajNajmlodszyObiektDoDaty(typUmowy, kod, data) != null;
        }

        /// <summary>Człon klucza pola słownika przed kodem: typ umowy.</summary>
        public static string CzlonPrzed(char typUmowy)
        {
            return typUmowy.ToString() + "\n";
        }

        /// <summary>Człon klucza pola słownika po kodzie: dzień, na który szukana jest wersja kodu.</summary>
        public static string CzlonPo(DateTime data)
        {
            return "\n" + data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        #region IKlasaDziedzinowa

        /// <summary>Klucz: typ umowy i kod (każdy w osobnej linii).</summary>
        public string I_DajKlucz()
        {
            return typUmowy.ToString() + "\n" + kod;
        }

        /// <summary>Wersja kodu z klucza (typ, kod, dzień; bez dnia - dziś).</summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
        {
            if (string.IsNullOrEmpty(klucz)) return null;
            string[] czlony = klucz.Split('\n');
            if (czlony.Length < 2 || czlony[0].Length == 0) return null;
            DateTime data;
            if (czlony.Length < 3 || !DateTime.TryParseExact(czlony[2], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                data = DateTime.Today;
            return DajNajmlodszyObiektDoDaty(czlony[0][0], czlony[1], data);
        }

        public bool I_SprawdzPoprawnosc(string klucz)
        {
            return I_PobierzObiekt(klucz) != null;
        }

        public string I_PobierzOpis(string klucz)
        {
            KPSlZUmowy k = I_PobierzObiekt(klucz) as KPSlZUmowy;
            return k == null ? "" : k.nazwa;
        }

        #endregion
    }
}
