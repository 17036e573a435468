// Wydruk wpłat przekazanych do PPK (brakował w części; woła go FrmUczestnicyPPK po oknie
// FrmWydrukWplatWarunki): tytuł, opis i data wydruku w nagłówku, pozycje - wiersze PPKWplaty
// (osoba, miesiąc, rejestr, rodzaj wpłaty, wpłaty podstawowe i dodatkowe pracodawcy i uczestnika,
// podstawa) przez FrmWydruk (PPK-WPLATY).
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Wydruki.Prezentacja;

namespace Infra.KP.PPK.Wydruki
{
    public class RptWplaty : IDisposable
    {
        private readonly Uprawnienia upr;
        private readonly CntrlPPK cntrl;

        public RptWplaty(Uprawnienia upr, CntrlPPK cntrl)
        {
            this.upr = upr;
            this.cntrl = cntrl;
        }

        /// <summary>Wydruk nie ma parametrów do wyboru.</summary>
        public bool PokazWyborParametrow(IWin32Window oknoRodzica)
        {
            return true;
        }

        /// <summary>Kolumny wydruku z tabeli PPKWplaty zbioru ds.</summary>
        public static readonly string[] Kolumny = { "NrEwid", "Rok", "mies", "RejestrLP", "RodzajWplaty", "SkladkaPodZak", "SkladkaPodUcz", "SkladkaDodZak", "SkladkaDodUcz", "PodstawaSkladek" };
        /// <summary>Podpisy kolumn (jak na zakładce Wpłaty okna uczestników).</summary>
        private static readonly string[] Podpisy = { "Nr ewid.", "Rok", "Miesiąc", "Rejestr", "Rodzaj wpłaty", "Podstawowa zakład", "Podstawowa uczestnik", "Dodatkowa zakład", "Dodatkowa uczestnik", "Podstawa składek" };

        public void PokazWydruk(DSPPK ds, string tytul, string opis, DateTime dataWydruku, IWin32Window oknoRodzica)
        {
            DataTable dane = ds.PPKWplaty.DefaultView.ToTable("PPKWplaty", false, Kolumny);
            C1Report naglowek = new C1Report { ReportName = "PPKWplatyNaglowek" };
            naglowek.Fields.Add("Tytul", tytul, 0, 0, 8000, 300).Section = SectionTypeEnum.Header;
            naglowek.Fields.Add("Opis", opis, 0, 300, 8000, 300).Section = SectionTypeEnum.Header;
            naglowek.Fields.Add("Data", dataWydruku.ToShortDateString(), 0, 600, 8000, 300).Section = SectionTypeEnum.Header;
            for (int i = 0; i < Kolumny.Length; i++)
                naglowek.Fields.Add("N" + Kolumny[i], Podpisy[i], i * 1000, 900, 1000, 600).Section = SectionTypeEnum.Header;
            C1Report detale = FrmWydruk.RaportKolumn("PPKWplaty", dane, 1000);
            FrmWydruk fw = new FrmWydruk(oknoRodzica, upr, XKPConst.SymbolModulu, "PPK-WPLATY", null, null, naglowek, null, detale, null, dane,
                new Dictionary<string, string>());
            fw.PokazSlownik(oknoRodzica);
        }

        public void Dispose()
        {
        }
    }
}
