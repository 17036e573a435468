/*
 * Offsets a negative net pay by cutting deduction amounts in a caller's table, highest deduction
 * order first, and builds an empty keyed table for per-key sums. The deduction table is changed in
 * place and must hold KolejnoscPotracania and WartoscWalutyLP columns.
 */
namespace Infra.KP.ListaPlac
{


   using System;
   using System.Data;
   using Infra.Formy;
   using Infra.KP.Wspolne;

    public partial class CntrlListaPlac
    {
        public DataTable ROBSumaKlucza()
        {
            DataTable leRet = new DataTable();

            leRet.Columns.Add("KodKlucza", Type.GetType("System.String"));
            leRet.Columns.Add("WartoscLP", Type.GetType("System.Decimal"));
            leRet.Columns.Add("WartoscBilansowa", Type.GetType("System.Decimal"));
            leRet.Columns.Add("WartoscWalutyLP", Type.GetType("System.Decimal"));
            // KodKlucza is the primary key, so adding a second row with the same code throws.
            leRet.PrimaryKey = new DataColumn[] { leRet.Columns["KodKlucza"] };
            return leRet;
        }



        public decimal KPLPKontr_NettoUjemne(decimal pNetto, DataTable pROBPotracenia)
        {
            // Zero or positive netto needs no offset, so no row is changed.
            if (pNetto >= 0) return 0;
            int aMaxPotraceniePoziom = 0;
            decimal aNettoDoZwrotu;
            for (int aI = 0; aI < pROBPotracenia.Rows.Count; aI++)
            {
                int aPotracenieNowyPoziom = int.Parse(pROBPotracenia.Rows[aI]["KolejnoscPotracania"].ToString());
                if (aPotracenieNowyPoziom > aMaxPotraceniePoziom)
                    aMaxPotraceniePoziom = aPotracenieNowyPoziom;
            }

            aNettoDoZwrotu = Math.Abs(pNetto);

            // The loop stops above order 1, so rows with order 1 or lower are never reduced.
            for (int aPoziomPotracenia = aMaxPotraceniePoziom; aPoziomPotracenia > 1 && aNettoDoZwrotu > 0; aPoziomPotracenia--)
            {
                for (int aI = 0; aI < pROBPotracenia.Rows.Count && aNettoDoZwrotu > 0; aI++)
                {
                    if (int.Parse(pROBPotracenia.Rows[aI]["KolejnoscPotracania"].ToString()) == aPoziomPotracenia
                        && aNettoDoZwrotu > 0)
                    {
                        decimal aKwota = Math.Min(aNettoDoZwrotu, (decimal)pROBPotracenia.Rows[aI]["WartoscWalutyLp"]);
                        pROBPotracenia.Rows[aI]["WartoscWalutyLP"] = (decimal)pROBPotracenia.Rows[aI]["WartoscWalutyLP"] - aKwota;
                        aNettoDoZwrotu = aNettoDoZwrotu - aKwota;
                    }
                }
            }
            // Returns the amount covered. For example, netto -100 with rows of order 3 worth 60
            // and order 2 worth 70 leaves those rows at 0 and 30 and returns 100.
            return Math.Abs(pNetto) - aNettoDoZwrotu;
        }

    }

}
