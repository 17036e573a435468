// Wydruki kartotek płacowych, których definicji raportów nie ma w częściach (wykaz składników stałych, wykaz
// zasiłków): raport wyboru z liniami warunków, tabela nagłówków i detale z kolumnami danych, złożone i pokazane
// w oknie wydruku (Wydruki.Prezentacja.FrmWydruk) bez okna wyboru parametrów.
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Bezpieczenstwo;
using Wydruki.Prezentacja;

namespace Infra.KP.Kadry.KPPLA
{
    internal static class RaportKolumnowyKPPLA
    {
        private const double Wys = 250, Szer = 1400;

        /// <summary>Okno wydruku: linie warunków (puste pomija), nagłówki kolumn i detale z kolumn (nazwa, nagłówek) źródła.</summary>
        internal static FrmWydruk Utworz(IWin32Window oknoRodzica, Uprawnienia upr, string symbolWydruku, string[] linieWyboru, string[,] kolumny, object zrodlo)
        {
            C1Report wybor = new C1Report { ReportName = symbolWydruku + "_Wybor" };
            double top = 0;
            foreach (string linia in linieWyboru)
            {
                if (string.IsNullOrEmpty(linia)) continue;
                wybor.Fields.Add("Wybor" + top, linia, 0, top, 9000, Wys).Section = SectionTypeEnum.Header;
                top += Wys;
            }
            C1Report naglowki = new C1Report { ReportName = symbolWydruku + "_Naglowki" };
            C1Report detale = new C1Report { ReportName = symbolWydruku };
            for (int i = 0; i < kolumny.GetLength(0); i++)
            {
                naglowki.Fields.Add("Nagl" + kolumny[i, 0], kolumny[i, 1], i * Szer, 0, Szer, Wys).Section = SectionTypeEnum.Header;
                Field f = detale.Fields.Add(kolumny[i, 0], kolumny[i, 0], i * Szer, 0, Szer, Wys);
                f.Calculated = true;
                if (kolumny[i, 0].StartsWith("Data")) f.Format = "d";
            }
            detale.DataSource.Recordset = zrodlo;
            return new FrmWydruk(oknoRodzica, upr, "KP", symbolWydruku, wybor, null, naglowki, null, detale, null, null, true, null, zrodlo, null, null);
        }
    }
}
