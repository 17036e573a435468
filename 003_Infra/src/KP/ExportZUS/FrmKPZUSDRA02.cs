// Wydruk zestawienia absencji i zasiłków do DRA (brakowało w części; woła go
// CntrlExpZus.KPEXPZUS_DRUK_RSA) przez FrmWydruk (KP-ZUS-DRA02): pozycje - absencje osób z okresami,
// dniami i kwotami (RetAbsencje), na końcu sumy wg kodu zasiłku (RobSumySkl).
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Wydruki.Prezentacja;

namespace Infra.KP.ExportZUS
{
    /// <summary>
    /// Builds and shows the KP-ZUS-DRA02 printout. The permissions it receives are only passed on
    /// to FrmWydruk.
    /// </summary>
    internal class FrmKPZUSDRA02
    {
        private readonly Uprawnienia upr;

        public FrmKPZUSDRA02(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Rows are copied in order: every absence row first, then one "Razem" row per sum, so the
        /// totals print after all the details. Each absence row must have all eight column names,
        /// or the row lookup throws.
        /// </summary>
        public void DrukujZPodgladem(BindingSource absencje, BindingSource sumy, string syZak, string zakres, IWin32Window oknoRodzica)
        {
            DataTable dane = new DataTable("RSA");
            foreach (string k in new[] { "Nazwisko", "KodUbZUS", "KodZusP", "OdDnia", "DoDnia", "IleDni", "KodZasilku", "Kwota" })
                dane.Columns.Add(k, typeof(string));
            foreach (DataRowView w in absencje)
                dane.Rows.Add(dane.Columns.Cast<DataColumn>().Select(k => Tekst(w.Row[k.ColumnName])).ToArray());
            foreach (DataRowView w in sumy)
                dane.Rows.Add("Razem", "", "", "", "", "", Tekst(w.Row["KodZasilku"]) + " " + Tekst(w.Row["NazwaSkl"]), Tekst(w.Row["Kwota"]));
            C1Report naglowek = new C1Report { ReportName = "DRA02Naglowek" };
            naglowek.Fields.Add("Zaklad", "Zestawienie absencji i zasiłków do DRA" + (string.IsNullOrEmpty(syZak) ? "" : " - zakład " + syZak), 0, 0, 8000, 300);
            naglowek.Fields.Add("Okres", zakres, 0, 300, 8000, 300);
            // Both header fields are created in the default section and moved to the page header
            // here.
            foreach (Field f in naglowek.Fields) f.Section = SectionTypeEnum.Header;
            C1Report naglowki;
            C1Report detale = FrmWydruk.RaportKolumn("DRA02", new[,] { { "Nazwisko", "Nazwisko i imię" }, { "KodUbZUS", "Tytuł ubezp." }, { "KodZusP", "Kod ZUS" },
                { "OdDnia", "Od dnia" }, { "DoDnia", "Do dnia" }, { "IleDni", "Dni" }, { "KodZasilku", "Zasiłek" }, { "Kwota", "Kwota" } }, k => 1200, k => false, out naglowki);
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, "KP-ZUS-DRA02", naglowek, null, naglowki, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(oknoRodzica);
        }

        /// <summary>
        /// Turns a cell into report text. A DateTime becomes the current culture's short date, and
        /// a decimal gets two places (12.5 becomes "12.50", with the culture's decimal separator).
        /// Anything else goes through Convert.ToString, which turns null and DBNull into an empty
        /// string.
        /// </summary>
        private static string Tekst(object v)
        {
            if (v is System.DateTime)
                return ((System.DateTime)v).ToShortDateString();
            if (v is decimal)
                return ((decimal)v).ToString("0.00");
            return System.Convert.ToString(v);
        }
    }
}
