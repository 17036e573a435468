// Part of the table browser (its caller is Browse.UsunInteligentnie): deleting a row
// together with the rows that depend on it. Rows whose foreign key deletes by cascade are left to
// the database; for other foreign keys the referencing columns are set to null where they all may
// be null, otherwise the referencing rows are deleted the same way first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infra.Narzedzia;

namespace Infra.GenerSQL
{
	public partial class Browse
	{
		/// <summary>
		/// Usuwa wiersz dr przeglądanej tabeli wraz z wierszami od niego zależnymi; w kluczach obcych,
		/// które mogą przyjąć null, wstawia null. Działa w transakcji otwartej przez wywołującego.
		/// </summary>
		/// <param name="pola">Kolumny klucza głównego tabeli.</param>
		/// <param name="powiazania">Klucze obce innych tabel wskazujące tę tabelę (<see cref="KluczeObce"/>).</param>
		/// <param name="dr">Usuwany wiersz.</param>
		private void UsunWierszInteligentnie(ArrayList pola, ArrayList powiazania, DataRow dr)
		{
			UsunWierszInteligentnie(tabela, pola, powiazania, dr, 0);
		}

		private void UsunWierszInteligentnie(string tab, ArrayList pola, ArrayList powiazania, DataRow dr, int glebokosc)
		{
			if (glebokosc > 20)
				throw new InvalidOperationException("Zbyt głęboki łańcuch powiązań przy usuwaniu z tabeli " + tab);
			foreach (IGrouping<string, KluczeObce> klucz in powiazania.Cast<KluczeObce>().GroupBy(k => k.nazwaKlucza + "|" + k.tabela))
			{
				KluczeObce pierwszy = klucz.First();
				if (pierwszy.deleteRule.ToUpper() == "CASCADE")
					continue;
				string tabPodrz = pierwszy.tabela;
				List<object> par = new List<object>();
				string warunek = "";
				foreach (KluczeObce k in klucz)
				{
					if (warunek.Length > 0) warunek += " and ";
					warunek += "[" + k.pole + "] = @" + (par.Count / 3);
					DodajParametr(par, dr[k.poleWskazywane]);
				}
				bool nullable = klucz.All(k =>
				{
					DefPolTabeli d = analBazy.DajDefKolumnyTabeli(tabPodrz, k.pole);
					return d != null && d.nullable;
				});
				if (nullable)
				{
					baza.PolBezW("update [" + tabPodrz + "] set " + string.Join(", ", klucz.Select(k => "[" + k.pole + "] = null"))
						+ " where " + warunek, par.ToArray());
				}
				else
				{
					DataTable zalezne = baza.PolDajDT_DA("select * from [" + tabPodrz + "] where " + warunek, par.ToArray());
					ArrayList pkPodrz = analBazy.DajPKTabeli(tabPodrz);
					ArrayList powPodrz = analBazy.DajFKDoTabeli(tabPodrz, true);
					foreach (DataRow z in zalezne.Rows)
						UsunWierszInteligentnie(tabPodrz, pkPodrz, powPodrz, z, glebokosc + 1);
				}
			}
			List<object> parPk = new List<object>();
			string warunekPk = "";
			foreach (object p in pola)
			{
				if (warunekPk.Length > 0) warunekPk += " and ";
				warunekPk += "[" + p + "] = @" + (parPk.Count / 3);
				DodajParametr(parPk, dr[p.ToString()]);
			}
			if (warunekPk.Length == 0)
				throw new InvalidOperationException("Tabela " + tab + " nie ma klucza głównego");
			baza.PolBezW("delete from [" + tab + "] where " + warunekPk, parPk.ToArray());
		}

		/// <summary>Dopisuje trójkę (wartość, DbType, rozmiar) parametru o podanej wartości.</summary>
		private static void DodajParametr(List<object> par, object w)
		{
			DbType typ;
			int rozmiar = 8;
			if (w is DateTime) typ = DbType.DateTime;
			else if (w is short) { typ = DbType.Int16; rozmiar = 2; }
			else if (w is int) { typ = DbType.Int32; rozmiar = 4; }
			else if (w is long) typ = DbType.Int64;
			else if (w is decimal || w is double || w is float) typ = DbType.Decimal;
			else if (w is bool) { typ = DbType.Boolean; rozmiar = 1; }
			else if (w is byte[]) { typ = DbType.Binary; rozmiar = Math.Max(1, ((byte[])w).Length); }
			else
			{
				typ = DbType.String;
				rozmiar = Math.Max(1, w == null || w == DBNull.Value ? 1 : w.ToString().Length);
			}
			par.Add(w);
			par.Add(typ);
			par.Add(rozmiar);
		}
	}
}
