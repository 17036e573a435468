// Wydruki.Podstawy.CntrlXWydrukiPar: kontroler okna parametrów wydruku (FrmXWydrukiPar), otwieranego
// z wykazu wydruków przyciskiem Parametry. Napisany według wywołania w FrmWykazWydrukow.
namespace Wydruki.Podstawy
{
	using System;
	using System.Data;
	using System.Windows.Forms;
	using Infra.Bezpieczenstwo;

	/// <summary>
	/// Cntrl formularza FrmXWydrukiPar: parametry jednego wydruku w jednym języku.
	/// </summary>
	public class CntrlXWydrukiPar
	{
		private Uprawnienia upr = null;
		private string syModulu = "";
		private string syWydruku = "";
		private string syJezyka = "";

		public CntrlXWydrukiPar(Uprawnienia upr, string syModulu, string syWydruku, string syJezyka)
		{
			this.upr = upr;
			this.syModulu = syModulu;
			this.syWydruku = syWydruku;
			this.syJezyka = syJezyka;
		}

		/// <summary>
		/// Pokazuje parametry wydruku do zmiany wartości. Gdy wydruk nie ma zainstalowanych
		/// parametrów, zgłasza wyjątek (wywołujący zgłasza wtedy brak parametrów).
		/// </summary>
		public void PokazSlownik(IWin32Window oknoRodzica)
		{
			DataTable dt = GetData();
			if (dt.Rows.Count == 0)
				throw new InvalidOperationException("Brak parametrów wydruku " + syModulu + " " + syWydruku);
			using (FrmXWydrukiPar f = new FrmXWydrukiPar(this, dt, "Parametry wydruku " + syWydruku + " (moduł " + syModulu + ")"))
				f.ShowDialog(oknoRodzica);
		}

		#region Pobranie danych - metody wewnetrzne

		internal DataTable GetData()
		{
			return XWydrukiPar.DajParametryWydruku(syJezyka, syModulu, syWydruku);
		}

		/// <summary>
		/// Zapisuje wartości zmienionych wierszy w jednej transakcji; błąd wycofuje wszystkie.
		/// </summary>
		internal bool Zapisz(DataTable dt)
		{
			Infra.Bazy.DostepBd db = upr.DajDostepBd();
			db.OtworzPolaczenie();
			db.OtworzTransakcje();
			try
			{
				foreach (DataRow r in dt.Rows)
				{
					if (r.RowState != DataRowState.Modified)
						continue;
					if (!XWydrukiPar.ZmienWartosc(r, r["Wartosc"].ToString(), upr.Login))
					{
						db.ZamknijTransakcje(false);
						db.ZamknijPolaczenie();
						return false;
					}
				}
			}
			catch
			{
				db.ZamknijTransakcje(false);
				db.ZamknijPolaczenie();
				return false;
			}
			db.ZamknijTransakcje(true);
			db.ZamknijPolaczenie();
			dt.AcceptChanges();
			return true;
		}

		#endregion
	}
}
