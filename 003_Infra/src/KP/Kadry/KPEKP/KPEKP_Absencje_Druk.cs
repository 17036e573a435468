// Wydruk absencji osoby za rok (przycisk Drukuj okna absencji karty pracy KPEKP_ABSENC; brakował w części): dane
// z CtrlKPEKP_ABSENC.KP_EKP_Absencje_DrukDajDane do zbioru KPEKP_ABSENC.Model.KPEKP_Absencje_Druk; w nagłówku firma,
// osoba, rok i kod absencji (pusty: wszystkie absencje), pozycje - absencje osoby przez FrmWydruk (KP-EKP-ABS).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Wydruki.Prezentacja;
using DaneDruku = Infra.KP.Kadry.KPEKP_ABSENC.Model.KPEKP_Absencje_Druk;

namespace Infra.KP.Kadry.KPEKP
{
    public class KPEKP_Absencje_Druk
    {
        /// <summary>Kolumny pozycji wydruku z tabeli KPAbsenc zbioru danych.</summary>
        public static readonly string[] Kolumny = { "KodAbsencji", "NazwaAbsencji", "DataOd", "DataDo", "DniKalend", "DniRobocze", "GodzRobocze", "TrybUdzielenia", "Opis10" };

        /// <summary>Dane wydruku: absencje osoby w roku, osoba i firma.</summary>
        public DaneDruku Dane { get; private set; }

        /// <summary>Pozycje wydruku w postaci tekstu (kolumny jak Kolumny; gdy podano kod - tylko absencje tego kodu).</summary>
        public DataTable Pozycje { get; private set; }

        public KPEKP_Absencje_Druk(Uprawnienia upr, string sySlow, int nrEwid, int rok, string nazwiskoImie, string kodAbsencji, IWin32Window oknoRodzica)
        {
            CtrlKPEKP ctrl = CtrlKPEKP.DajUchwyt(upr);
            if (ctrl == null)
                return;
            Dane = ctrl.RefCtrlKPEKP_ABSENC.KP_EKP_Absencje_DrukDajDane(sySlow, nrEwid, new DateTime(rok, 1, 1), new DateTime(rok, 12, 31), new DaneDruku());
            Pozycje = new DataTable("KPAbsenc");
            foreach (string k in Kolumny)
                Pozycje.Columns.Add(k, typeof(string));
            foreach (DaneDruku.KPAbsencRow r in Dane.KPAbsenc)
                if (string.IsNullOrEmpty(kodAbsencji) || (!r.IsKodAbsencjiNull() && r.KodAbsencji.Trim() == kodAbsencji.Trim()))
                    Pozycje.Rows.Add(Kolumny.Select(k => Tekst(r[k])).ToArray());

            DataTable firma = Dane.Tables["XFirmaCechy"];
            C1Report naglowek = new C1Report { ReportName = "KPEKPAbsencjeNaglowek" };
            naglowek.Fields.Add("Firma", firma == null || firma.Rows.Count == 0 ? "" : Tekst(firma.Rows[0]["naFirmy1"]), 0, 0, 8000, 300).Section = SectionTypeEnum.Header;
            naglowek.Fields.Add("Tytul", "Absencje pracownika w roku " + rok, 0, 300, 8000, 300).Section = SectionTypeEnum.Header;
            naglowek.Fields.Add("Osoba", nrEwid + " " + nazwiskoImie, 0, 600, 8000, 300).Section = SectionTypeEnum.Header;
            naglowek.Fields.Add("Kod", string.IsNullOrEmpty(kodAbsencji) ? "Wszystkie absencje" : "Absencja: " + kodAbsencji, 0, 900, 8000, 300).Section = SectionTypeEnum.Header;
            C1Report detale = FrmWydruk.RaportKolumn("KPEKPAbsencje", Pozycje, 1100);
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, "KP-EKP-ABS", naglowek, null, null, null, detale, null, Pozycje,
                new Dictionary<string, string>());
            if (!fw.Anuluj)
                fw.PokazSlownik(oknoRodzica);
        }

        private static string Tekst(object v)
        {
            if (v is DateTime)
                return ((DateTime)v).ToShortDateString();
            if (v is decimal)
                return ((decimal)v).ToString("0.00");
            return v == DBNull.Value ? "" : Convert.ToString(v);
        }
    }
}
