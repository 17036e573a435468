// Część klasy KPWyplatySkladniki z członami, których używa okno umowy cywilnoprawnej (CntrlKPZATR_UC_UMOWA.ZListy):
// składniki list płac z rachunku umowy (SymbDokPlac 'UCR', NrDokumZrodlo = numer dokumentu rachunku, zapisane przez
// CntrlListaPlac.KPLPEtap10_RachSkl).
using System.Collections.Generic;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        private const string WarunekRachunku = "RejestrLP='C' AND SymbDokPlac='UCR' AND NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND NrDokumZrodlo=@3";

        private static object[] ParametryRachunku(KPUCRachunki rachunek)
        {
            string typ = rachunek.typUmowy.HasValue ? rachunek.typUmowy.Value.ToString() : "";
            string nrUmowy = rachunek.nrUmowy ?? "", nrDok = rachunek.nrDokumZrodlo ?? "";
            return new object[] { rachunek.nrEwid ?? 0, DbType.Int32, 4, typ, DbType.AnsiStringFixedLength, 1,
                nrUmowy, DbType.AnsiString, System.Math.Max(1, nrUmowy.Length), nrDok, DbType.AnsiString, System.Math.Max(1, nrDok.Length) };
        }

        /// <summary>Numery list płac (rejestr umów cywilnoprawnych), na których są składniki rachunku.</summary>
        public static int[] DajListyPlacDlaRachunku(KPUCRachunki rachunek)
        {
            DataTable tab = baza.PolDajDT_DA("select distinct NrListy from KPWyplatySkladniki where " + WarunekRachunku + " order by NrListy", ParametryRachunku(rachunek));
            List<int> listy = new List<int>();
            foreach (DataRow r in tab.Rows) listy.Add(System.Convert.ToInt32(r[0]));
            return listy.ToArray();
        }

        /// <summary>Usuwa z list płac składniki rachunku.</summary>
        public static void UsunObiektyDlaRachunku(KPUCRachunki rachunek)
        {
            baza.PolBezW("delete from KPWyplatySkladniki where " + WarunekRachunku, ParametryRachunku(rachunek));
        }
    }
}
