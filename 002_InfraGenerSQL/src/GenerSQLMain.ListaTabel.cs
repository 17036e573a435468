// Part of the main window (its callers are in GenerSQLMain.Start.cs and GenerSQLMain.ObslugaBazy.cs):
// filling the two table lists, optionally narrowed by the filter text, with progress reported (on the tabs of
// procedures and views the filter narrows their list).
using System;
using System.Collections;
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.Standardy;

namespace Infra.GenerSQL
{
	public partial class GenerSQLMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Wypełnia listy tabel bazy: tabeleCheck - tabele podstawowe, tabeleTechniczne - tabele
		/// techniczne InfraSQL (dzienniki zmian &lt;tabela&gt;_LOG, INFRALog, tabela wersji; tylko gdy
		/// baza je ma). Wiersz tabeli podstawowej to numer na 5 znakach ("  1. "), nazwa i " - Log",
		/// gdy tabela ma dziennik zmian; wiersz tabeli technicznej to numer na 4 znakach (" 1. ") i nazwa.
		/// Pole tabele dostaje nazwy wszystkich tabel bazy.
		/// </summary>
		/// <param name="zFiltrem">true - tylko tabele, których nazwa zawiera tekst pola filtr</param>
		/// <param name="reporter">raport postępu (może być null)</param>
		private void DajTabeleDoCheckBoxa(bool zFiltrem, IRaportPostepu reporter)
		{
			string wzorzec = zFiltrem ? filtr.Text.Trim() : "";
			// Na zakładkach procedur i widoków filtr zawęża ich listę (nie wstawia w jej miejsce tabel).
			if (tabControl.SelectedTab == procedury || tabControl.SelectedTab == widoki)
			{
				if (tabControl.SelectedTab == procedury) DajProceduryDoCheckBoxa(); else DajWidokiDoCheckBoxa();
				for (int i = tabeleCheck.Items.Count - 1; i >= 0; i--)
					if (tabeleCheck.Items[i].ToString().IndexOf(wzorzec, StringComparison.OrdinalIgnoreCase) < 0)
						tabeleCheck.Items.RemoveAt(i);
				return;
			}
			tabele = analBazy.DajNazwyTabel();
			if (reporter != null)
				reporter.RaportPoczatekPracy(tabele.Count);

			// Nazwy tabel bez rozróżniania wielkości liter (SQL Server i jego zastępca tak je porównują).
			Hashtable wszystkie = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (object t in tabele)
				wszystkie[t.ToString()] = t;

			tabeleCheck.BeginUpdate();
			tabeleTechniczne.BeginUpdate();
			tabeleCheck.Items.Clear();
			tabeleTechniczne.Items.Clear();
			int nrPodst = 0, nrTechn = 0;
			foreach (object t in tabele)
			{
				string tabela = t.ToString();
				if (reporter != null)
				{
					reporter.RaportWiadomosc(tabela);
					reporter.RaportPostep(1);
				}
				if (wzorzec.Length > 0 && tabela.IndexOf(wzorzec, StringComparison.OrdinalIgnoreCase) < 0)
					continue;
				if (CzyTabelaTechniczna(tabela))
				{
					if (widzialneTabeleTechniczne)
						tabeleTechniczne.Items.Add((++nrTechn).ToString().PadLeft(2) + ". " + tabela);
				}
				else
				{
					string wiersz = (++nrPodst).ToString().PadLeft(3) + ". " + tabela;
					if (wszystkie.ContainsKey(tabela + DajStringSQL.PrzyrostekLogu))
						wiersz += " - Log";
					tabeleCheck.Items.Add(wiersz);
				}
			}
			tabeleTechniczne.EndUpdate();
			tabeleCheck.EndUpdate();
			if (reporter != null)
				reporter.RaportKoniecPracy();
		}

		/// <summary>
		/// Tabela techniczna InfraSQL: dziennik zmian (&lt;tabela&gt;_LOG), INFRALog lub tabela wersji bazy.
		/// </summary>
		private static bool CzyTabelaTechniczna(string tabela)
		{
			return tabela.EndsWith(DajStringSQL.PrzyrostekLogu, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(tabela, "INFRALog", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(tabela, AnalizaBazySql.TabelaWersji, StringComparison.OrdinalIgnoreCase);
		}
	}
}
