// Część klasy KPPodatki dla wydruku podatków za okres (FrmKPPLA_Podatki_DRUK_01_Wydruk): zapisy typu podatku z okresu
// jednego rodzaju przychodu. Brakowało w częściach; treść z wywołania.
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
	public partial class KPPodatki
	{
		/// <summary>Zapisy podatkowe typu podatku i rodzaju przychodu z przychodów od-do (włącznie) do tabeli "KPPodatki" (wg osób i dat).</summary>
		public static DataSet DajWszystkoTypPodatkuOkresOdOkresDoRodzPrzych(DataSet ds, char typPodatku, DateTime okresOd, DateTime okresDo, string kodPrzych)
		{
			return baza.PolDajDS_DA("select " + Kolumny + " from KPPodatki where TypPodatku=@0 AND DataPrzychodu>=@1 AND DataPrzychodu<=@2 AND KodPrzych=@3 order by NrEwid, DataPrzychodu, LpZapisu", "KPPodatki", ds,
				typPodatku.ToString(), DbType.StringFixedLength, 1, okresOd.Date, DbType.DateTime, 8, okresDo.Date, DbType.DateTime, 8,
				kodPrzych ?? "", DbType.AnsiString, Math.Max(1, (kodPrzych ?? "").Length));
		}
	}
}
