/*
 * Defines dictionary types for pay components as symbol/description pairs. Each also carries a
 * plural description and a list of measure kinds, which the constructor picks by symbol. Every
 * static property builds a new instance. ListaTypow is built once, during type initialisation,
 * from one instance of each type keyed by symbol, and ListaTypowArray copies its values into a new
 * array on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	public class TypSlownikaSklPlac : SymbolOpis {
		
		public static TypSlownikaSklPlac Absencja { get { return new TypSlownikaSklPlac("A","absencja","absencje"); } }
		public static TypSlownikaSklPlac Delegacja { get { return new TypSlownikaSklPlac("D","delegacja","delegacje"); } }
		public static TypSlownikaSklPlac EwidCzasuPracy { get { return new TypSlownikaSklPlac("E","ewidencja czasu pracy","ewidencja czasu pracy"); } }
		public static TypSlownikaSklPlac Pozyczka { get { return new TypSlownikaSklPlac("P","pożyczka","pożyczki"); } }
		public static TypSlownikaSklPlac Rodzinne { get { return new TypSlownikaSklPlac("R","świadczenie rodzinne","świadczenia rodzinne"); } }
		public static TypSlownikaSklPlac SkladnikiPlac { get { return new TypSlownikaSklPlac("S","składnik płac","składniki płac"); } }
		public static TypSlownikaSklPlac Ubezpieczenie { get { return new TypSlownikaSklPlac("U","składnik [%] ubezpieczenia","składniki [%] ubezpieczenia"); } }
		public static TypSlownikaSklPlac ZUSChorobowe { get { return new TypSlownikaSklPlac("Z","zasiłek ZUS chorobowy","zasiłki ZUS chorobowe"); } }
		/// <summary>
		/// Used as the list capacity and as the array size in ListaTypowArray. It must equal the
		/// number of types added in InitListaTypow: with fewer, CopyTo throws because the array is
		/// too small, and with more, the array ends in null slots.
		/// </summary>
		public static readonly int LiczbaTypow = 8; 
		
		/// <summary>
		/// The SortedList orders entries by symbol, A, D, E, P, R, S, U, Z, and ListaTypowArray
		/// returns them in that order.
		/// </summary>
		public static readonly SortedList<string, TypSlownikaSklPlac> ListaTypow = InitListaTypow();
		public static TypSlownikaSklPlac[] ListaTypowArray{
			get{
				TypSlownikaSklPlac[] res=new TypSlownikaSklPlac[TypSlownikaSklPlac.LiczbaTypow];
				// Values come out in key order, so index 0 is the A entry and index 7 is the Z
				// entry.
				TypSlownikaSklPlac.ListaTypow.Values.CopyTo(res, 0);
				return res;
			}
		}
		
		/// <summary>
		/// Adds one new instance per type under its symbol. A repeated symbol would make Add throw,
		/// and static initialisation of the type would fail.
		/// </summary>
		private static SortedList<string, TypSlownikaSklPlac> InitListaTypow(){
			SortedList<string, TypSlownikaSklPlac> res=new SortedList<string, TypSlownikaSklPlac>(LiczbaTypow);
			TypSlownikaSklPlac tsp = TypSlownikaSklPlac.Absencja; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.Delegacja; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.EwidCzasuPracy; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.Pozyczka; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.Rodzinne; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.SkladnikiPlac; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.Ubezpieczenie; 
			res.Add(tsp.Symbol, tsp); 
			tsp=TypSlownikaSklPlac.ZUSChorobowe; 
			res.Add(tsp.Symbol, tsp);
			return res;
		}
		/// <summary>
		/// Plural description, set from the third constructor argument; the field is public and
		/// writable.
		/// </summary>
		public string OpisBasis="";
		public readonly RodzajMiaryEwidLista RodzajeMiaryDlaTypuSkladnika=null;

		/// <summary>
		/// Only the static properties call this constructor, each with one of the eight symbols
		/// handled below.
		/// </summary>
		private TypSlownikaSklPlac(string symbol, string opis, string opisbasis) : base(symbol, opis) { 
			OpisBasis = opisbasis;
			// Chooses the measure-kind list from the symbol; a symbol outside the eight would
			// leave the field null.
			if (symbol == "A") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaAbsencja;
			else if (symbol == "D") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaDelegacja;
			else if (symbol == "E") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaCzas;
			else if (symbol == "P") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikePozyczka;
			else if (symbol == "R") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaRodzinne;
			else if (symbol == "S") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaPlacowy;
			else if (symbol == "U") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaProcentUbezp;
			else if (symbol == "Z") RodzajeMiaryDlaTypuSkladnika = RodzajMiaryEwidLista.DlaSkladnikaChorobowe;
		}
	}
}
