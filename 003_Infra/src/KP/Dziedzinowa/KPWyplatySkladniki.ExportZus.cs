// Członkowie KPWyplatySkladniki, których woła tylko eksport ZUS (Infra.KP.ExportZUS.CntrlExpZus): składniki zasiłków
// listy płac do raportu RSA i nazwy, pod którymi podział składników na lata (RPA) czyta pola składnika.
using System;
using System.Data;
using Infra.KP.ExportZUS;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPWyplatySkladniki
    {
        /// <summary>Numer ewidencyjny osoby (0, gdy brak).</summary>
        public int NrEwid { get { return nrEwid ?? 0; } }
        /// <summary>Numer umowy, z której składnik pochodzi.</summary>
        public string NrUm { get { return nrUmowy; } }
        /// <summary>Rok, którego składnik dotyczy (0, gdy brak).</summary>
        public int RokNalezny { get { return rokNalezny ?? 0; } }
        /// <summary>Kod składnika płacowego.</summary>
        public string KodSkladnika { get { return kodSkPl; } }
        /// <summary>Kwota składnika (wartość na liście płac; 0, gdy brak).</summary>
        public decimal KUDoZAS { get { return wartoscLP ?? 0m; } }

        /// <summary>
        /// Składniki listy płac będące świadczeniami ZUS (składnik płacowy z kodem świadczenia KodZusP) do tabeli
        /// KpWyplatySkladniki zbioru eksportu (raport RSA, pozycja 5), wg osoby i numeru absencji.
        /// </summary>
        public static void DajWierszeDlaAbsencji_ExportZusRaportRSA5(DSExportZus ds, int okresO, char rejestrLP, int rokObrach, int mcObrach, int nrListy)
        {
            baza.PolDajDS_DA("select k.OkresO, k.RejestrLP, k.RokObrach, k.McObrach, k.NrListy, k.IdPozycjiLP, k.NrEwid, k.NrUmowyWyplaty, k.TypUmowy, k.NrUmowy,"
                + " k.KodSkPl, k.OpisPzycji, k.NrAbsencji, k.OkresAbsOd, k.OkresAbsDo, k.WartoscBilansowa from KPWyplatySkladniki k"
                + " join XSlSkPl s on s.KodSkl = k.KodSkPl where k.OkresO=@0 and k.RejestrLP=@1 and k.RokObrach=@2 and k.McObrach=@3 and k.NrListy=@4"
                + " and s.KodZusP is not null and s.KodZusP <> '' order by k.NrEwid, k.NrAbsencji, k.IdPozycjiLP",
                "KpWyplatySkladniki", ds, okresO, DbType.Int32, 4, rejestrLP.ToString(), DbType.StringFixedLength, 1, rokObrach, DbType.Int32, 4,
                mcObrach, DbType.Int32, 4, nrListy, DbType.Int32, 4);
        }
    }
}
