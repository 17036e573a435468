// Wiersz tablicy domyślnych powiązań karty pracy z listą płac (tabela KPTPowEKPLp): dla rodzaju
// godzin pracy kody składników płac, na które idą godziny 2. i 3. zmiany (i nocne), w święta
// i niedziele oraz w dni wolne. Brakował w częściach; pola z wywołań (CntrlHarmonogramy.WydrukSkladnikow).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    /// <summary>
    /// Powiązanie rodzaju godzin pracy karty pracy ze składnikami listy płac.
    /// </summary>
    public class KPTPowEKPLp
    {
        /// <summary>Kolumny tabeli KPTPowEKPLp w kolejności zapytań.</summary>
        internal const string Kolumny = "RodzajGodzin, KodGodz2ZM, KodGodz3Zm, KodGodzSIN, KodGodzWolne, Oper, DataCzas";

        /// <summary>Kod rodzaju godzin pracy (klucz).</summary>
        public string RodzajGodzin { get; set; }
        /// <summary>Składnik godzin pracy na drugiej zmianie (bez nocnych).</summary>
        public string KodGodz2ZM { get; set; }
        /// <summary>Składnik godzin pracy na trzeciej zmianie i godzin nocnych.</summary>
        public string KodGodz3Zm { get; set; }
        /// <summary>Składnik godzin pracy w święta i niedziele.</summary>
        public string KodGodzSIN { get; set; }
        /// <summary>Składnik godzin pracy w dni wolne.</summary>
        public string KodGodzWolne { get; set; }
        public string Oper { get; set; }
        public DateTime? DataCzas { get; set; }

        private static string Tekst(DataRow dr, string kolumna)
        {
            return dr.IsNull(kolumna) ? null : Convert.ToString(dr[kolumna]).Trim();
        }

        /// <summary>Obiekt z wiersza tabeli KPTPowEKPLp (puste kody - null).</summary>
        public static KPTPowEKPLp DataRow2KPTPowEKPLp(DataRow dr)
        {
            KPTPowEKPLp p = new KPTPowEKPLp();
            p.RodzajGodzin = Tekst(dr, "RodzajGodzin");
            p.KodGodz2ZM = Tekst(dr, "KodGodz2ZM");
            p.KodGodz3Zm = Tekst(dr, "KodGodz3Zm");
            p.KodGodzSIN = Tekst(dr, "KodGodzSIN");
            p.KodGodzWolne = Tekst(dr, "KodGodzWolne");
            p.Oper = Tekst(dr, "Oper");
            p.DataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : Convert.ToDateTime(dr["DataCzas"]);
            return p;
        }
    }
}
