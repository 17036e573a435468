// Część klasy KPKUPiCSklZUS z członami, których używają okresy ubezpieczeń umowy (CtrlKPZUS_OKUB: zapis obowiązków
// składek nowego okresu) i umowy cywilnoprawne (CntrlKPZATR_UC_UMOWA, KP_UC_RACH_SUMY: obowiązek w dniu, następny obowiązek).
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiCSklZUS
    {
        /// <summary>Rodzaj zapisu obowiązku ('1' - ustalony w oknie okresów ubezpieczeń).</summary>
        public char typZapisu = ' ';

        private const string KolumnyUmowy = "NrEwid, TypUmowy, NrUmowy, KodUbZUS, OkresOd, TypSkladki, DataZmiany, ObowUbezp, ObowPlatnik, TypZapisu";

        private static object[] Parametry(params object[] wartosciTypy)
        {
            List<object> p = new List<object>();
            for (int i = 0; i < wartosciTypy.Length; i += 2) p.AddRange(P(wartosciTypy[i], (DbType)wartosciTypy[i + 1]));
            return p.ToArray();
        }

        private static KPKUPiCSklZUS Pierwszy(DataTable dt)
        {
            return dt.Rows.Count == 0 ? null : DataRow2KPKUPiCSklZUS(dt.Rows[0]);
        }

        /// <summary>Obowiązek z wiersza tabeli lub okna okresów (kolumn, których wiersz nie ma, nie ustawia).</summary>
        public static KPKUPiCSklZUS DataRow2KPKUPiCSklZUS(DataRow r)
        {
            Func<string, bool> jest = k => r.Table.Columns.Contains(k) && !r.IsNull(k);
            Func<string, string> t = k => jest(k) ? Convert.ToString(r[k]).Trim() : "";
            Func<string, char?> zn = k => t(k).Length == 0 ? (char?)null : t(k)[0];
            KPKUPiCSklZUS s = new KPKUPiCSklZUS();
            if (jest("NrEwid")) s.nrEwid = Convert.ToInt32(r["NrEwid"]);
            if (zn("TypUmowy").HasValue) s.typUmowy = zn("TypUmowy").Value;
            s.nrUmowy = t("NrUmowy");
            s.kodUbZUS = t("KodUbZUS");
            if (jest("OkresOd")) s.okresOd = Convert.ToDateTime(r["OkresOd"]);
            s.typSkladki = t("TypSkladki");
            if (jest("DataZmiany")) s.dataZmiany = Convert.ToDateTime(r["DataZmiany"]);
            s.obowUbezp = zn("ObowUbezp");
            s.obowPlatnik = zn("ObowPlatnik");
            if (zn("TypZapisu").HasValue) s.typZapisu = zn("TypZapisu").Value;
            return s;
        }

        /// <summary>
        /// Obowiązek typu składki umowy w dniu data: z okresu ubezpieczenia rozpoczętego najpóźniej do tego dnia, z najpóźniejszą
        /// datą zmiany nie późniejszą niż data; brak - null.
        /// </summary>
        public static KPKUPiCSklZUS DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, DateTime data, string typSkladki)
        {
            return Pierwszy(baza.PolDajDT_DA("select " + KolumnyUmowy + " from KPKUPiCSklZUS where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND TypSkladki=@3"
                + " AND OkresOd<=@4 AND DataZmiany<=@4 order by OkresOd desc, DataZmiany desc",
                Parametry(nrEwid, DbType.Int32, typUmowy, DbType.AnsiString, nrUmowy, DbType.AnsiString, typSkladki, DbType.AnsiString, data, DbType.DateTime)));
        }

        /// <summary>Obowiązek typu składki umowy w okresie ubezpieczenia (tytuł, początek okresu), z najpóźniejszą datą zmiany; brak - null.</summary>
        public static KPKUPiCSklZUS DajObiekt(int? nrEwid, char? typUmowy, string nrUmowy, string kodUbZUS, DateTime okresOd, string typSkladki)
        {
            return Pierwszy(baza.PolDajDT_DA("select " + KolumnyUmowy + " from KPKUPiCSklZUS where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodUbZUS=@3"
                + " AND OkresOd=@4 AND TypSkladki=@5 order by DataZmiany desc",
                Parametry(nrEwid, DbType.Int32, typUmowy, DbType.AnsiString, nrUmowy, DbType.AnsiString, kodUbZUS, DbType.AnsiString, okresOd, DbType.DateTime, typSkladki, DbType.AnsiString)));
        }

        /// <summary>Najnowszy obowiązek typu składki umowy z okresu ubezpieczenia rozpoczętego po dniu data; brak - null.</summary>
        public static KPKUPiCSklZUS DajObiektDataZmianyWiekszaOd(int? nrEwid, char? typUmowy, string nrUmowy, DateTime data, string typSkladki)
        {
            return Pierwszy(baza.PolDajDT_DA("select " + KolumnyUmowy + " from KPKUPiCSklZUS where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND TypSkladki=@3"
                + " AND OkresOd>@4 order by OkresOd desc, DataZmiany desc",
                Parametry(nrEwid, DbType.Int32, typUmowy, DbType.AnsiString, nrUmowy, DbType.AnsiString, typSkladki, DbType.AnsiString, data, DbType.DateTime)));
        }

        private const string Klucz = "NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND KodUbZUS=@3 AND OkresOd=@4 AND TypSkladki=@5 AND DataZmiany=@6";

        /// <summary>Wartości kolumn (kolejno jak KolumnyUmowy); data zmiany niepodana - początek okresu.</summary>
        private object[] Wartosci()
        {
            DateTime zmiana = dataZmiany.Year > 1 ? dataZmiany : okresOd.GetValueOrDefault();
            return Parametry(nrEwid, DbType.Int32, typUmowy, DbType.AnsiString, nrUmowy, DbType.AnsiString, kodUbZUS, DbType.AnsiString, okresOd, DbType.DateTime,
                typSkladki, DbType.AnsiString, zmiana, DbType.DateTime, obowUbezp, DbType.AnsiString, obowPlatnik, DbType.AnsiString, typZapisu, DbType.AnsiString);
        }

        public bool CzyIstnieje()
        {
            return baza.PolDajInt("select count(*) from KPKUPiCSklZUS where " + Klucz, Wartosci()) > 0;
        }

        public bool Dopisz()
        {
            baza.PolBezW("insert into KPKUPiCSklZUS (" + KolumnyUmowy + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)", Wartosci());
            return true;
        }

        public bool Modyfikuj()
        {
            baza.PolBezW("update KPKUPiCSklZUS set ObowUbezp=@7, ObowPlatnik=@8, TypZapisu=@9 where " + Klucz, Wartosci());
            return true;
        }
    }
}
