// Wydruki.Podstawy.XWydrukiWykJez: klasa danych wykazu wydruków (tabela XWydrukiWykJez: wydruk
// modułu z tytułami w jednym języku, kluczem uprawnienia i metodą, która go drukuje). Napisana
// według wywołań w CntrlWykazWydrukow, FrmWykazWydrukow, PrintTranslationController i
// CntrlRocznaKartaPracy.
namespace Wydruki.Podstawy
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using Infra.Bazy;
	using Infra.Formy;
	using Wydruki.Wykaz;

	/// <summary>
	/// Klasa danych dla obiektów typu XWydrukiWykJez.
	/// </summary>
	[InitDb()]
	public class XWydrukiWykJez
	{
		static DostepBd baza;

		///<summary>Ustawia bazę używaną przez klasę.</summary>
		public static void SetBaza(DostepBd baza1) { baza = baza1; }

		/// <summary>Kolumny tablicy XWydrukiWykJez w kolejności pól obiektu.</summary>
		const string kolumny = "SyJezyka, SymbolModulu, SymbolWydruku, WersjaOd, Tytul1, Tytul2, Tytul3, Tytul4, TytulSkrot, CzyTlumacz, CzyWydrukZListy, Opis512, KluczUprawnienie, PlikDLL, NazwaMetody, SciezkaKlasy, Oper, DataCzas, OperZaloz, DataCzasZaloz";

		/// <summary>Symbol języka.</summary>
		public string syJezyka = "";
		/// <summary>Symbol modułu.</summary>
		public string symbolModulu = "";
		/// <summary>Symbol wydruku.</summary>
		public string symbolWydruku = "";
		/// <summary>Wersja programu, od której wydruk jest dostępny.</summary>
		public string wersjaOd = "";
		/// <summary>Tytuł, linia 1.</summary>
		public string tytul1 = "";
		/// <summary>Tytuł, linia 2.</summary>
		public string tytul2 = "";
		/// <summary>Tytuł, linia 3.</summary>
		public string tytul3 = "";
		/// <summary>Tytuł, linia 4.</summary>
		public string tytul4 = "";
		/// <summary>Tytuł skrócony (na liście wydruków).</summary>
		public string tytulSkrot = "";
		/// <summary>Czy wydruk jest dostępny do tłumaczenia.</summary>
		public bool czyTlumacz = false;
		/// <summary>Czy wydruk można drukować z listy wydruków.</summary>
		public bool czyWydrukZListy = false;
		/// <summary>Opis wydruku.</summary>
		public string opis512 = "";
		/// <summary>Klucz uprawnienia do wydruku: MODUL-OBSZAR-FUNKCJA[-DZIALANIE].</summary>
		public string kluczUprawnienie = "";
		/// <summary>Plik biblioteki z klasą drukującą (pusty - ta biblioteka).</summary>
		public string plikDLL = "";
		/// <summary>Nazwa bezparametrowej metody drukującej.</summary>
		public string nazwaMetody = "";
		/// <summary>Pełna nazwa klasy z metodą drukującą.</summary>
		public string sciezkaKlasy = "";
		/// <summary>Operator ostatniej zmiany.</summary>
		public string oper = "";
		/// <summary>Data i czas ostatniej zmiany.</summary>
		public DateTime dataCzas = Convert.ToDateTime("1-1-1753");
		/// <summary>Operator, który założył rekord.</summary>
		public string operZaloz = "";
		/// <summary>Data i czas założenia rekordu.</summary>
		public DateTime dataCzasZaloz = Convert.ToDateTime("1-1-1753");

		/// <summary>
		/// Konstruktor ustawia pola obiektu.
		/// </summary>
		public XWydrukiWykJez(string syJezyka, string symbolModulu, string symbolWydruku, string wersjaOd,
			string tytul1, string tytul2, string tytul3, string tytul4, string tytulSkrot,
			bool czyTlumacz, bool czyWydrukZListy, string opis512, string kluczUprawnienie,
			string plikDLL, string nazwaMetody, string sciezkaKlasy,
			string oper, DateTime dataCzas, string operZaloz, DateTime dataCzasZaloz)
		{
			this.syJezyka = syJezyka;
			this.symbolModulu = symbolModulu;
			this.symbolWydruku = symbolWydruku;
			this.wersjaOd = wersjaOd;
			this.tytul1 = tytul1;
			this.tytul2 = tytul2;
			this.tytul3 = tytul3;
			this.tytul4 = tytul4;
			this.tytulSkrot = tytulSkrot;
			this.czyTlumacz = czyTlumacz;
			this.czyWydrukZListy = czyWydrukZListy;
			this.opis512 = opis512;
			this.kluczUprawnienie = kluczUprawnienie;
			this.plikDLL = plikDLL;
			this.nazwaMetody = nazwaMetody;
			this.sciezkaKlasy = sciezkaKlasy;
			this.oper = oper;
			this.dataCzas = dataCzas;
			this.operZaloz = operZaloz;
			this.dataCzasZaloz = dataCzasZaloz;
		}

		/// <summary>
		/// Konstruktor bezparametrowy ustawia wszystko na wartości domyślne.
		/// </summary>
		public XWydrukiWykJez() { }

		#region Zbiory danych

		///<summary>Daje wszystkie wydruki w języku polskim (wykaz wydruków systemu).</summary>
		///<param name="ds">DataSet wykazu.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWykazWydrukow DajWszystkoPL(DSWykazWydrukow ds)
		{
			baza.PolDajDS_DA("select " + kolumny + " from XWydrukiWykJez where SyJezyka=@0 order by SymbolModulu, SymbolWydruku",
				"XWydrukiWykJez", ds, "PL", DbType.AnsiString, 2);
			UzupelnijOpisy(ds);
			return ds;
		}

		///<summary>Daje wydruki jednego modułu w języku polskim.</summary>
		///<param name="ds">DataSet wykazu.</param>
		///<param name="modul">Symbol modułu.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWykazWydrukow DajWszystkoPLModul(DSWykazWydrukow ds, string modul)
		{
			baza.PolDajDS_DA("select " + kolumny + " from XWydrukiWykJez where SyJezyka=@0 and SymbolModulu=@1 order by SymbolWydruku",
				"XWydrukiWykJez", ds, "PL", DbType.AnsiString, 2, modul, DbType.AnsiString, modul.Length);
			UzupelnijOpisy(ds);
			return ds;
		}

		/// <summary>
		/// Kolumna TytulOpis (podpowiedź przy tytule skróconym) to pełny tytuł: niepuste linie
		/// Tytul1..Tytul4, każda w osobnym wierszu.
		/// </summary>
		static void UzupelnijOpisy(DSWykazWydrukow ds)
		{
			foreach (DSWykazWydrukow.XWydrukiWykJezRow r in ds.XWydrukiWykJez)
			{
				List<string> linie = new List<string>();
				foreach (string t in new string[] { r.Tytul1, r.Tytul2, r.Tytul3, r.Tytul4 })
					if (t.Trim() != "")
						linie.Add(t);
				r.TytulOpis = string.Join(Environment.NewLine, linie.ToArray());
			}
			ds.XWydrukiWykJez.AcceptChanges();
		}

		///<summary>Daje wersje językowe wydruku (tytuły w językach innych niż polski) z nazwami języków.</summary>
		///<param name="ds">DataSet tłumaczeń.</param>
		///<param name="symbolModulu">Symbol modułu.</param>
		///<param name="symbolWydruku">Symbol wydruku.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSTlumaczenia DajJezykiWydruku(DSTlumaczenia ds, string symbolModulu, string symbolWydruku)
		{
			baza.PolDajDS_DA("select w.SyJezyka, j.Nazwa NazwaJezyka, w.SymbolModulu, w.SymbolWydruku, w.TytulSkrot, w.Tytul1, w.Tytul2, w.Tytul3, w.Tytul4, w.Oper, w.DataCzas, w.OperZaloz, w.DataCzasZaloz"
				+ " from XWydrukiWykJez w left join XJezyki j on j.SyJezyka=w.SyJezyka"
				+ " where w.SymbolModulu=@0 and w.SymbolWydruku=@1 and w.SyJezyka<>@2 order by w.SyJezyka",
				"XWydrukiWykJez", ds,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length,
				"PL", DbType.AnsiString, 2);
			return ds;
		}

		///<summary>Daje wydruk w jednym języku do zbioru danych tłumaczenia.</summary>
		///<param name="ds">DataSet tłumaczenia wydruku.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWydruki DajWszystkoSyJezykaSyModuluSyWydruku(DSWydruki ds, string syJezyka, string symbolModulu, string symbolWydruku)
		{
			baza.PolDajDS_DA("select " + kolumny + " from XWydrukiWykJez where SyJezyka=@0 and SymbolModulu=@1 and SymbolWydruku=@2",
				"XWydrukiWykJez", ds,
				syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			return ds;
		}

		///<summary>Daje wykaz wydruków (polskie tytuły) do wydruku listy wydruków.</summary>
		///<param name="ds">DataSet wydruku wykazu.</param>
		///<returns>Zwraca zmodyfikowany dataset.</returns>
		public static DSWydrukWykaz XWydrukiWykJezWykazWydruk(DSWydrukWykaz ds)
		{
			baza.PolDajDS_DA("select SymbolModulu, SymbolWydruku, WersjaOd, TytulSkrot, Tytul1, Tytul2, Tytul3, Tytul4, Opis512 Opis, Opis512, CzyTlumacz, CzyWydrukZListy"
				+ " from XWydrukiWykJez where SyJezyka=@0 order by SymbolModulu, SymbolWydruku",
				"XWydrukiWykJez", ds, "PL", DbType.AnsiString, 2);
			return ds;
		}

		///<summary>
		/// Daje symbole polskich wydruków modułu pasujące do maski (wzorca LIKE, np. "KP-RK-R%").
		///</summary>
		public static string[] DajSymboleWydrukowZMaski(string modul, string maska)
		{
			DataTable dt = baza.PolDajDT_DA("select SymbolWydruku from XWydrukiWykJez where SyJezyka=@0 and SymbolModulu=@1 and SymbolWydruku like @2 order by SymbolWydruku",
				"PL", DbType.AnsiString, 2, modul, DbType.AnsiString, modul.Length, maska, DbType.AnsiString, maska.Length);
			string[] symbole = new string[dt.Rows.Count];
			for (int i = 0; i < dt.Rows.Count; i++)
				symbole[i] = dt.Rows[i]["SymbolWydruku"].ToString();
			return symbole;
		}

		#endregion

		#region Obiekty

		/// <summary>
		/// Daje obiekt z wybranymi danymi (null, gdy wydruku w tym języku nie ma).
		/// </summary>
		public static XWydrukiWykJez DajObiekt(string syJezyka, string symbolModulu, string symbolWydruku)
		{
			DataTable dt = baza.PolDajDT_DA("select " + kolumny + " from XWydrukiWykJez where SyJezyka=@0 and SymbolModulu=@1 and SymbolWydruku=@2",
				syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			XWydrukiWykJez x = null;
			if (dt.Rows.Count > 0) x = DataRow2XWydrukiWykJez(dt.Rows[0]);
			return x;
		}

		/// <summary>
		/// Sprawdza czy istnieje obiekt danego klucza.
		/// </summary>
		public static bool CzyIstnieje(string syJezyka, string symbolModulu, string symbolWydruku)
		{
			int i = baza.PolDajInt("select count(*) from XWydrukiWykJez where SyJezyka=@0 and SymbolModulu=@1 and SymbolWydruku=@2",
				syJezyka, DbType.AnsiString, syJezyka.Length,
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length);
			return i > 0;
		}

		/// <summary>
		/// Sprawdza czy wydruk ma tytuły w językach innych niż polski (wykonane tłumaczenia).
		/// </summary>
		public static bool CzySaWersjeJezykowe(string symbolModulu, string symbolWydruku)
		{
			int i = baza.PolDajInt("select count(*) from XWydrukiWykJez where SymbolModulu=@0 and SymbolWydruku=@1 and SyJezyka<>@2",
				symbolModulu, DbType.AnsiString, symbolModulu.Length,
				symbolWydruku, DbType.AnsiString, symbolWydruku.Length,
				"PL", DbType.AnsiString, 2);
			return i > 0;
		}

		/// <summary>
		/// Dopisuje obiekt bieżący do tablicy XWydrukiWykJez.
		/// </summary>
		public bool Dopisz()
		{
			baza.PolBezW("insert into XWydrukiWykJez(" + kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19)",
				Parametry(false));
			return true;
		}

		/// <summary>
		/// Modyfikuje w tablicy XWydrukiWykJez rekord o kluczu głównym jak w obiekcie bieżącym.
		/// </summary>
		public bool Modyfikuj()
		{
			baza.PolBezW("update XWydrukiWykJez set SyJezyka=@0, SymbolModulu=@1, SymbolWydruku=@2, WersjaOd=@3, Tytul1=@4, Tytul2=@5, Tytul3=@6, Tytul4=@7, TytulSkrot=@8,"
				+ " CzyTlumacz=@9, CzyWydrukZListy=@10, Opis512=@11, KluczUprawnienie=@12, PlikDLL=@13, NazwaMetody=@14, SciezkaKlasy=@15, Oper=@16, DataCzas=@17, OperZaloz=@18, DataCzasZaloz=@19"
				+ " where SyJezyka=@20 and SymbolModulu=@21 and SymbolWydruku=@22",
				Parametry(true));
			return true;
		}

		/// <summary>
		/// Trójki parametrów pól obiektu (dla Modyfikuj także klucz na końcu).
		/// </summary>
		object[] Parametry(bool zKluczem)
		{
			List<object> p = new List<object>();
			foreach (string s in new string[] { syJezyka, symbolModulu, symbolWydruku, wersjaOd, tytul1, tytul2, tytul3, tytul4, tytulSkrot })
				p.AddRange(new object[] { s, DbType.String, s.Length });
			p.AddRange(new object[] { czyTlumacz, DbType.Boolean, 1, czyWydrukZListy, DbType.Boolean, 1 });
			foreach (string s in new string[] { opis512, kluczUprawnienie, plikDLL, nazwaMetody, sciezkaKlasy, oper })
				p.AddRange(new object[] { s, DbType.String, s.Length });
			p.AddRange(new object[] { dataCzas, DbType.DateTime, 8, operZaloz, DbType.String, operZaloz.Length, dataCzasZaloz, DbType.DateTime, 8 });
			if (zKluczem)
				foreach (string s in new string[] { syJezyka, symbolModulu, symbolWydruku })
					p.AddRange(new object[] { s, DbType.String, s.Length });
			return p.ToArray();
		}

		/// <summary>
		/// Tworzy obiekt z wiersza tablicy XWydrukiWykJez.
		/// </summary>
		public static XWydrukiWykJez DataRow2XWydrukiWykJez(DataRow dr)
		{
			return new XWydrukiWykJez(
				dr["SyJezyka"].ToString(), dr["SymbolModulu"].ToString(), dr["SymbolWydruku"].ToString(), dr["WersjaOd"].ToString(),
				dr["Tytul1"].ToString(), dr["Tytul2"].ToString(), dr["Tytul3"].ToString(), dr["Tytul4"].ToString(), dr["TytulSkrot"].ToString(),
				Convert.ToBoolean(dr["CzyTlumacz"]), Convert.ToBoolean(dr["CzyWydrukZListy"]),
				dr["Opis512"].ToString(), dr["KluczUprawnienie"].ToString(),
				dr["PlikDLL"].ToString(), dr["NazwaMetody"].ToString(), dr["SciezkaKlasy"].ToString(),
				dr["Oper"].ToString(), Convert.ToDateTime(dr["DataCzas"]),
				dr["OperZaloz"].ToString(), Convert.ToDateTime(dr["DataCzasZaloz"]));
		}

		#endregion

		#region Wywołanie wydruku

		/// <summary>
		/// Daje wywołanie metody drukującej wydruk: klasa SciezkaKlasy z biblioteki PlikDLL (katalog
		/// programu; pusty - biblioteka tej klasy) tworzona jak pozycje menu (statyczne
		/// GetHandle/DajUchwyt(Uprawnienia) albo konstruktor z Uprawnieniami albo bezparametrowy),
		/// potem jej bezparametrowa metoda NazwaMetody. Zgłasza wyjątek, gdy wydruku, klasy albo
		/// metody nie ma.
		/// </summary>
		public static MethodInvoker DajMethodInvoker(string syJezyka, string symbolModulu, string symbolWydruku, Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			XWydrukiWykJez w = DajObiekt(syJezyka, symbolModulu, symbolWydruku);
			if (w == null)
				throw new ArgumentException("Brak wydruku " + symbolModulu + " " + symbolWydruku + " w języku " + syJezyka);

			Assembly asm = w.plikDLL.Trim() == ""
				? typeof(XWydrukiWykJez).Assembly
				: Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, w.plikDLL.Trim()));
			Type typ = asm.GetType(w.sciezkaKlasy.Trim(), true);
			MethodInfo metoda = typ.GetMethod(w.nazwaMetody.Trim(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (metoda == null)
				throw new MissingMethodException(typ.FullName, w.nazwaMetody);

			return delegate
			{
				object obiekt = metoda.IsStatic ? null : UtworzObiekt(typ, upr);
				metoda.Invoke(obiekt, null);
			};
		}

		/// <summary>
		/// Tworzy obiekt klasy drukującej tak, jak klasa to oferuje.
		/// </summary>
		static object UtworzObiekt(Type typ, Infra.Bezpieczenstwo.Uprawnienia upr)
		{
			foreach (string nazwa in new string[] { "GetHandle", "DajUchwyt" })
			{
				MethodInfo m = typ.GetMethod(nazwa, BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(Infra.Bezpieczenstwo.Uprawnienia) }, null);
				if (m != null)
					return m.Invoke(null, new object[] { upr });
			}
			ConstructorInfo k = typ.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Infra.Bezpieczenstwo.Uprawnienia) }, null);
			if (k != null)
				return k.Invoke(new object[] { upr });
			return Activator.CreateInstance(typ, true);
		}

		#endregion
	}

	/// <summary>
	/// Uruchomienie wywołania wydruku danego przez <see cref="XWydrukiWykJez.DajMethodInvoker"/>.
	/// </summary>
	public static class MethodInvokerRozszerzenia
	{
		/// <summary>
		/// Wykonuje wywołanie (w wątku okna, które je uruchamia); wyjątek metody drukującej
		/// przekazuje dalej.
		/// </summary>
		public static void Start(this MethodInvoker invoker)
		{
			try
			{
				invoker();
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
		}
	}
}
