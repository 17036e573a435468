// Wydruk zestawienia składek do DRA (brakowało w części; woła go CntrlExpZus.KPEXPZUS_DRUK_DRA_Warunki)
// przez FrmWydruk (KP-ZUS-DRA01): nagłówek - zakład, okres, warianty i progi FP/FGŚP; pozycje - wiersze
// RobRCZA w kolejności źródła (osoba lub lista płac, podstawy i składki ubezpieczeń); stopki - sumy kolumn kwot
// zestawienia i (wariant 3) każdej listy płac.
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
    internal class FrmKPZUSDRA01
    {
        private readonly Uprawnienia upr;

        public FrmKPZUSDRA01(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public void DrukujZPodgladem(BindingSource bs, string syZak, char wariant, bool miesiacObr, string zakres, bool wynNal, bool sklFP, bool sklFGSP,
            bool czyFEP, decimal sumaOdUbMin, decimal sumaOdUbMax, IWin32Window oknoRodzica)
        {
            List<string> kolumny = new List<string> { "Zaklad", "NrEwid", "Nazwisko", "Imie1", "KodUbZUS" };
            if (wariant != '1')
                kolumny.InsertRange(1, new[] { "RejestrLP", "RokObrach", "McObrach", "NrListy" });
            kolumny.AddRange(new[] { "OE_Podst", "OE_Ub", "OE_Pl", "OR_Ub", "OR_Pl", "OC_Ub", "OW_Pl", "OZ_Podst", "OZ_Ub", "OZ_Pl", "WyplatyZUS" });
            if (czyFEP)
                kolumny.Add("FEP");
            DataTable zrodlo = ((DataSet)bs.DataSource).Tables[bs.DataMember];
            DataTable dane = new DataTable("DRA");
            foreach (string k in kolumny)
                dane.Columns.Add(k, zrodlo.Columns[k].DataType);
            foreach (DataRowView w in bs)
                dane.Rows.Add(kolumny.Select(k => w.Row[k]).ToArray());
            C1Report naglowek = new C1Report { ReportName = "DRA01Naglowek" };
            naglowek.Fields.Add("Zaklad", "Zestawienie składek do DRA" + (string.IsNullOrEmpty(syZak) ? "" : " - zakład " + syZak), 0, 0, 8000, 300);
            naglowek.Fields.Add("Okres", zakres + (wynNal ? " (kwoty naliczone)" : ""), 0, 300, 8000, 300);
            if (sklFP)
                naglowek.Fields.Add("FP", "FP od sumy podstaw ponad " + sumaOdUbMin.ToString("0.00"), 0, 600, 8000, 300);
            if (sklFGSP)
                naglowek.Fields.Add("FGSP", "FGŚP od sumy podstaw ponad " + sumaOdUbMax.ToString("0.00"), 0, 900, 8000, 300);
            foreach (Field f in naglowek.Fields) f.Section = SectionTypeEnum.Header;
            C1Report naglowki;
            C1Report detale = FrmWydruk.RaportKolumn("DRA01Wariant" + wariant, Kolumny(kolumny), k => 1200, k => false, out naglowki);
            // Sumy kolumn kwot pod zestawieniem, w wariancie 3 także pod każdą listą płac (grupy w kolejności wierszy).
            SectionTypeEnum[] stopki = wariant == '3' ? new[] { SectionTypeEnum.Footer, SectionTypeEnum.GroupFooter5 } : new[] { SectionTypeEnum.Footer };
            if (wariant == '3')
                foreach (string g in new[] { "Zaklad", "RejestrLP", "RokObrach", "McObrach", "NrListy" }) detale.Groups.Add(g, g, 1);
            foreach (Field f in detale.Fields.ToList()) if (dane.Columns[f.Name].DataType == typeof(decimal))
            {
                f.Format = "0.00";
                foreach (SectionTypeEnum s in stopki)
                {
                    Field suma = detale.Fields.Add("Suma" + s + f.Name, "Sum(" + f.Name + ")", f.Left, 0, f.Width, f.Height);
                    suma.Calculated = true; suma.Format = f.Format; suma.Section = s;
                }
            }
            foreach (SectionTypeEnum s in stopki)
            {
                Field razem = detale.Fields.Add("Razem" + s, s == SectionTypeEnum.Footer ? "\"Razem\"" : "\"Razem lista \" & [RejestrLP] & \"/\" & [RokObrach] & \"/\" & [McObrach] & \"/\" & [NrListy]", 0, 0, detale.Fields["OE_Podst"].Left, 255);
                razem.Calculated = true; razem.Section = s;
            }
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, "KP-ZUS-DRA01", naglowek, null, naglowki, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(oknoRodzica);
        }

        /// <summary>Kolumny wydruku (pole RobRCZA, nagłówek) w kolejności wariantu.</summary>
        private static string[,] Kolumny(List<string> pola)
        {
            Dictionary<string, string> opisy = new Dictionary<string, string> { { "Zaklad", "Zakład" }, { "RejestrLP", "Rejestr" }, { "RokObrach", "Rok" },
                { "McObrach", "Miesiąc" }, { "NrListy", "Lista" }, { "NrEwid", "Nr ewid." }, { "Nazwisko", "Nazwisko" }, { "Imie1", "Imię" },
                { "KodUbZUS", "Tytuł ubezp." }, { "OE_Podst", "Podstawa E/R" }, { "OE_Ub", "Emer. ubezp." }, { "OE_Pl", "Emer. płatnik" },
                { "OR_Ub", "Rent. ubezp." }, { "OR_Pl", "Rent. płatnik" }, { "OC_Ub", "Chor. ubezp." }, { "OW_Pl", "Wypadk. płatnik" },
                { "OZ_Podst", "Podstawa zdrow." }, { "OZ_Ub", "Zdrow. ubezp." }, { "OZ_Pl", "Zdrow. płatnik" }, { "WyplatyZUS", "Wypłaty ZUS" }, { "FEP", "FEP" } };
            string[,] k = new string[pola.Count, 2];
            for (int i = 0; i < pola.Count; i++) { k[i, 0] = pola[i]; k[i, 1] = opisy[pola[i]]; }
            return k;
        }
    }
}
