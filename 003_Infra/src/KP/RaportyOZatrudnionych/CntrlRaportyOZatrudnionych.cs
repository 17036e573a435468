// Kontroler raportów o zatrudnionych (brakował w części): wykaz definicji raportów symbolu, z którego korzysta
// CntrlRaportyPlacowe (raporty płacowe R4), okno tłumaczenia raportów R1-R3 (HR_WYDRUKI_TLUMACZ, woła je przycisk
// Tłumacz wykazu wydruków) z danymi jego zakładek, oraz definicje kolumn, sumy i tytuł dla wydruku RptRaportyWydruk.
// Raporty prywatne widzi tylko ich autor.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.RaportyOZatrudnionych
{
    public class CntrlRaportyOZatrudnionych
    {
        private readonly Uprawnienia upr;

        /// <summary>Symbole raportów o zatrudnionych (wydruki KP-RK-R1, KP-RK-R2, KP-RK-R3).</summary>
        private static readonly string[] SymboleRaportow = { "R1", "R2", "R3" };

        public CntrlRaportyOZatrudnionych(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlRaportyOZatrudnionych DajUchwyt(Uprawnienia upr)
        {
            return new CntrlRaportyOZatrudnionych(upr);
        }

        /// <summary>Okno tłumaczenia tekstów, tytułów, kolumn i pytań raportów o zatrudnionych.</summary>
        public void HR_WYDRUKI_TLUMACZ()
        {
            using (FrmTlumaczRaportyOZatrudnionych f = new FrmTlumaczRaportyOZatrudnionych(this, upr))
                f.ShowDialog();
        }

        /// <summary>Definicje raportów symbolu syRaportu do tabeli KPRaportyTytuly zbioru (bez cudzych prywatnych).</summary>
        public void DajDaneWykaz(DSRaportyWykaz ds, string syRaportu)
        {
            ds.KPRaportyTytuly.Clear();
            KPRaportyTytuly.DajWszystkoDlaSyRaportu(syRaportu, ds);
            foreach (var w in ds.KPRaportyTytuly.Where(r => !r.IsPrywatnyNull() && r.Prywatny && (r.IsOperNull() || r.Oper != upr?.Login)).ToArray())
                ds.KPRaportyTytuly.RemoveKPRaportyTytulyRow(w);
            ds.KPRaportyTytuly.AcceptChanges();
        }

        #region Tłumaczenia (zakładki okna FrmTlumaczRaportyOZatrudnionych)

        /// <summary>Tytuły raportów R1-R3 (Tekst) z tłumaczeniem na syJezyka (Tlumaczenie).</summary>
        public DataTable DajTytulyDoTlumaczenia(string syJezyka)
        {
            return KPRaportyTytulyJez.DajDoTlumaczenia(syJezyka, SymboleRaportow);
        }

        public void ZapiszTlumaczenieTytulu(string syJezyka, DataRow w)
        {
            KPRaportyTytulyJez.Zapisz(syJezyka, (string)w["SyRaportu"], Convert.ToInt32(w["NrRaportu"]), w["Tlumaczenie"] as string, upr?.Login);
        }

        /// <summary>Kolumny raportów R1-R3 (Tekst) z tłumaczeniem na syJezyka (Tlumaczenie).</summary>
        public DataTable DajKolumnyDoTlumaczenia(string syJezyka)
        {
            return KPRaportyDefKolumnyJez.DajDoTlumaczenia(syJezyka, SymboleRaportow);
        }

        public void ZapiszTlumaczenieKolumny(string syJezyka, DataRow w)
        {
            KPRaportyDefKolumnyJez.Zapisz(syJezyka, (string)w["SyKolumny"], w["Tlumaczenie"] as string, upr?.Login);
        }

        /// <summary>Pytania (warunki) raportów (Tekst) z tłumaczeniem na syJezyka (Tlumaczenie).</summary>
        public DataTable DajPytaniaDoTlumaczenia(string syJezyka)
        {
            return KPRaportyDefPytaniaJez.DajDoTlumaczenia(syJezyka);
        }

        public void ZapiszTlumaczeniePytania(string syJezyka, DataRow w)
        {
            KPRaportyDefPytaniaJez.Zapisz(syJezyka, Convert.ToInt32(w["NrPytania"]), w["Tlumaczenie"] as string, upr?.Login);
        }

        #endregion

        #region Wydruk raportu (RptRaportyWydruk)

        /// <summary>Kolumny raportu, których wartość jest wprost przy umowie (powtarza się w każdym wierszu umowy).</summary>
        public readonly string[] KolumnyBezposrednioPrzyUmowie = { "R2Etat" };

        /// <summary>Kolumny grupy wybranych składników płac (każdy wiersz umowy ma własny składnik).</summary>
        public readonly string[] KolumnyGrupySkladniki = { "R2KodSkl", "R2Kwota" };

        /// <summary>Rodzaje kolumn raportu symbolu syRaportu z nagłówkami (opisy kolumn KPRaportyDefKolumny).</summary>
        public void DajDefinicjeKolumny(DSRaportyDefinicja ds, string syRaportu)
        {
            ds.KPRaportyDefKolumny.Clear();
            foreach (var k in KPRaportyDefKolumny.DajSyKolumnyOpisKolumnyDlaSyRaportu(syRaportu))
                ds.KPRaportyDefKolumny.AddKPRaportyDefKolumnyRow(k.Kod, k.Opis);
            ds.KPRaportyDefKolumny.AcceptChanges();
        }

        /// <summary>Wybrane kolumny raportu, które są sumowane: kolumny liczbowe (kwoty, wymiar etatu) danych wydruku.</summary>
        public string[] DajKolumnyKtoreSumowac(WarunkiWydruku warunki)
        {
            DataColumnCollection kolumny = new DSRaportyWydruk().Dane.Columns;
            return (warunki.SyKolumn ?? new string[0])
                .Where(k => kolumny.Contains(k) && kolumny[k].DataType == typeof(decimal))
                .ToArray();
        }

        /// <summary>
        /// Liczba osób (różne numery ewidencyjne) i suma etatów (wymiar etatu każdej umowy raz) w wierszach danych
        /// bds, bez wierszy sum.
        /// </summary>
        public void DajSumeIloscOsobIloscEtatow(BindingSource bds, out int liczbaOsob, out WymiarEtatu wymiarEtatu)
        {
            List<DSRaportyWydruk.DaneRow> wiersze = new List<DSRaportyWydruk.DaneRow>();
            foreach (object o in bds)
            {
                DSRaportyWydruk.DaneRow w = (o as DataRowView)?.Row as DSRaportyWydruk.DaneRow;
                if (w == null || (!w.IsCustWierszSumyNull() && w.CustWierszSumy) || (!w.IsCustSumaCalkowitaNull() && w.CustSumaCalkowita))
                    continue;
                wiersze.Add(w);
            }
            liczbaOsob = wiersze.Where(w => !w.IsRobNrEwidNull()).Select(w => w.RobNrEwid).Distinct().Count();
            decimal etaty = wiersze
                .GroupBy(w => new { NrEwid = w.IsRobNrEwidNull() ? 0 : w.RobNrEwid, Typ = w.IsRobTypUmowyNull() ? "" : w.RobTypUmowy, Nr = w.IsRobNrUmowyNull() ? "" : w.RobNrUmowy })
                .Sum(g => g.Select(w => w.IsR2EtatNull() ? 0m : w.R2Etat).FirstOrDefault());
            wymiarEtatu = new WymiarEtatu { DecimalEtat = etaty };
        }

        /// <summary>Tytuł raportu (pusty, gdy raportu nie ma).</summary>
        public string DajTytulRaportu(string syRaportu, int nrRaportu)
        {
            return KPRaportyTytuly.DajTytulRaportu(syRaportu, nrRaportu) ?? "";
        }

        #endregion
    }
}
