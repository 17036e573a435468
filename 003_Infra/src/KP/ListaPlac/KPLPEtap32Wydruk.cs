// Wydruk podstaw składek PPK w miesiącu (CntrlListaPlac.KPLPEtap32_PPK): brakowało go w częściach.
// Osoby z podstawą co najmniej minimalną (DTTak) i/lub niższą (DTNie) zbioru DSKPLPEtap32Wydruk przez
// FrmWydruk (KP-PPK-PODST); tekst - opis minimalnej podstawy miesiąca.
using System;
using System.Collections.Generic;
using System.Data;
using C1.Win.C1Report;
using Infra.Standardy;
using Wydruki.Prezentacja;

namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// Dispose does nothing, so wrapping the class in using only ends its scope.
    /// </summary>
    public class KPLPEtap32Wydruk : IDisposable
    {
        /// <summary>
        /// Copies the chosen tables into one flat table, with a group column marking where each row
        /// came from. With both flags set, the rows from DTTak come before those from DTNie.
        /// </summary>
        public void PokazRaport(DSKPLPEtap32Wydruk ds, bool osobyTak, bool osobyNie, string tekst)
        {
            DataTable dane = new DataTable("Podstawy");
            dane.Columns.Add("Grupa", typeof(string));
            dane.Columns.Add("NrEwid", typeof(int));
            dane.Columns.Add("NazwaSkr", typeof(string));
            dane.Columns.Add("PodstawaPPK", typeof(decimal));
            dane.Columns.Add("Wskaznik", typeof(decimal));
            if (osobyTak)
                foreach (DSKPLPEtap32Wydruk.DTTakRow r in ds.DTTak)
                    dane.Rows.Add("Podstawa co najmniej minimalna", r.NrEwid, r.IsNazwaSkrNull() ? "" : r.NazwaSkr, r.PodstawaPPK, r.Wskaznik);
            if (osobyNie)
                foreach (DSKPLPEtap32Wydruk.DTNieRow r in ds.DTNie)
                    dane.Rows.Add("Podstawa niższa od minimalnej", r.NrEwid, r.IsNazwaSkrNull() ? "" : r.NazwaSkr, r.PodstawaPPK, r.Wskaznik);
            // A warning is shown and no report is built when neither group was chosen or the
            // chosen tables are empty.
            if (dane.Rows.Count == 0)
            {
                OknaDialogowe.WarningSzablon("Brak danych spełniających warunki");
                return;
            }
            C1Report naglowek = new C1Report { ReportName = "PodstawyPPKNaglowek" };
            // The caller's text becomes the single header field.
            naglowek.Fields.Add("Opis", tekst, 0, 0, 8000, 300);
            C1Report detale = FrmWydruk.RaportKolumn("PodstawyPPK", dane, 1600);
            FrmWydruk fw = new FrmWydruk(null, null, "NKP", "KP-PPK-PODST", null, null, naglowek, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(null);
        }

        public void Dispose()
        {
        }
    }
}
