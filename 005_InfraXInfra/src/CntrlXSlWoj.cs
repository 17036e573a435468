using System;
using Infra.Bazy;
using Infra.Bezpieczenstwo;


namespace Infra.XInfra
{
	//**********************************************************************************
	// Sterownik zakresu CntrlXSlWoj. 
	//**********************************************************************************
  	
  	[Infra.Formy.InfraExecutable("Infra", "Obsługa słownika województw")]
	[Infra.Formy.DbVersion(1, 11)]
  	[Infra.Formy.InitDb]
	
    public class CntrlXSlWoj
    {
      	
	
      	//--------------------------------------------------------------------------------
	// Lokalne zmienne
	//--------------------------------------------------------------------------------
 	
	private FrmXSlWoj frmMain = null;
 	private Uprawnienia upr = null;
 	/// <summary>
 	/// Shared by all instances and set once through SetBaza; IntModyfikuj needs it assigned before
 	/// it is called.
 	/// </summary>
 	private static DostepBd baza = null;
	
	//--------------------------------------------------------------------------------
	// Konstruktory	
	//--------------------------------------------------------------------------------

	/// <summary>
	/// Konstruktor sterownika zakresu słownika województw.
	/// </summary>
	/// <param name="upr">Obiekt reprezentuj¥cy uprawnienia aplikacji </param>
	public CntrlXSlWoj(Uprawnienia upr)
	{
 		this.upr = upr;
	}

	public static void SetBaza(DostepBd baza1)
	{
		baza = baza1;
	}
	
	/// <summary>
	/// Metoda powoduje utwozenie obiektu pozwalającego steraga zakresem informacji.
	/// </summary>
	/// <param name="upr">Obiekt reprezentuj¥cy uprawnienia aplikacji </param>
	public static CntrlXSlWoj DajUchwyt(Uprawnienia upr)
	{
	 	return new CntrlXSlWoj(upr);
	}

	//--------------------------------------------------------------------------------
	// Funkcje obsługujące formy (wyświetlanie, wypełnianie danymi)
	//--------------------------------------------------------------------------------	
	/// <summary>
	/// Metoda menu - przegląd / modyfikacja słownika województw
	/// </summary>
	[Infra.Formy.InfraExecutable("Infra", "Saper - Słownik województw")]
	public void PokazSlownik()
	{
		// The menu entry always opens the dictionary modally with no parent window.
		PokazSlownik(true,null);
	}	
	

	public void PokazSlownik(bool modal, System.Windows.Forms.IWin32Window oknoRodzica)	
	{	//Wersja o bardziej rozbudowanym interfejsie używających formy
		// A new form is created on every call, and frmMain keeps only the most recently shown one.
		frmMain = new FrmXSlWoj(upr, this);
		if (modal)
		{
			frmMain.ShowDialog(oknoRodzica);
		}
		else
		{
			frmMain.Show(oknoRodzica);
		}	
	}			

	//--------------------------------------------------------------------------------
	// Funkcje obsługujące bazę danych (w postaci wewnętrznej)
	//--------------------------------------------------------------------------------	
	/// <summary>
	/// Realizacja polecenia pobrania danych umieszczenia w buforze jako kolekcji
	/// </summary>
	/// <param name="ds">Kolekcja przechowująca zbiór informacji</param>
	/// <returns>Kolekcja przechowująca zbiór informacji</returns>
	internal DSXSlWoj GetData(DSXSlWoj ds)
	{
		// Clears previously loaded rows so a reload does not duplicate entries in the buffer.
		ds.XSlWoj.Clear();
		XSlWoj.DajWszystko(ds);
		return ds;
	}

	/// <summary>
	/// Realizacja polecenie modyfikacji obiektu
	/// </summary>	
	/// <param name="ent">Obiekt klasy XSlWoj do modyfiacji</param>
	/// <param name="staryGus">Stary kod Gus</param>
	internal void IntModyfikuj(XSlWoj ent, string staryGus)
 	{
		// Opens one connection and transaction so the province update and the district and commune
		// code updates commit or roll back together.
		baza.OtworzPolaczenie();
		baza.OtworzTransakcje();
		try
		{
 			//wprowadzenie modyfikacji do słownika
 			ent.Modyfikuj();

			// Districts and communes store the province statistical code, so both are rewritten
			// from the old code to the new one inside the same transaction; a failure in either
			// undoes the province change as well.
			XSlPow.ModyfikujGUSWoj(staryGus, ent.kodGus);
			XSlGmin.ModyfikujGUSWoj(staryGus, ent.kodGus);
	
			// Commit only after all three updates succeed; the connection is closed on both the
			// success and failure paths.
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
		}
		catch (Exception ex)
		{
			// On any failure the transaction is rolled back before the connection closes. The
			// original exception is wrapped in a plain one, carrying its message and cause.
			baza.ZamknijTransakcje(false);
			baza.ZamknijPolaczenie();
			throw new Exception(ex.Message, ex);
		}
 	}

  	/// <summary>
	/// Realizacja polecenia dodania obiektu
	/// </summary>	
	/// <param name="ent">Obiekt klasy XSlWoj, który ma być dopisany</param>
	internal void IntDodaj(XSlWoj ent)
 	{
 		// Adding and deleting run without an explicit transaction, since only the province row
 		// itself is touched.
 		ent.Dopisz();
 	}

	/// <summary>
	/// Realizacja polecenia sprawdzenia czy województwo o podanym symbolu istnieje
	/// </summary>	
	/// <param name="symbol">Symbol wojewódzgwa</param>
	internal bool CzyIstnieje(string symbol)
	{
		return XSlWoj.CzyIstnieje(symbol);
	}

	/// <summary>
	/// Realizacja polecenia pobrania województwa o podanym symbolu
	/// </summary>	
	/// <param name="syWoj">Symbol województwa</param>
	internal XSlWoj DajObiekt(string syWoj)
	{
		return XSlWoj.DajObiekt(syWoj);
	}

 	/// <summary>
	/// Realizacja polecenia usunięcia obiektu
	/// </summary>	
	/// <param name="ent">Obiekt klasy XSlWoj, który ma być usunięty</param>
	internal void Usun(XSlWoj ent)
 	{
 		ent.Usun();
 	}
	
	
	//--------------------------------------------------------------------------------
	// Funkcje obsługujące bezpośrednio użytkownika		
	//--------------------------------------------------------------------------------	
   	/// <summary>
   	/// Procedura menu - inicjuje wprowadzanie województwa
   	/// </summary>
	public XSlWoj Dodaj(System.Windows.Forms.IWin32Window oknoRodzica)
 	{
 	 	//Inicjacja wprowadzenia obiektu
		FrmXSlWojDM frm = new FrmXSlWojDM(upr, this);

		return frm.Dodaj(oknoRodzica);
 	}
	
   	/// <summary>
   	/// Procedura menu - inicjuje modyfikację województwa
   	/// </summary>
	public XSlWoj Modyfikuj(XSlWoj ent, System.Windows.Forms.IWin32Window oknoRodzica)
 	{
 	 	//Inicjacja modyfikacji obiektu
		FrmXSlWojDM frm = new FrmXSlWojDM(upr, this);

		return frm.Modyfikuj(ent, oknoRodzica);
 	}
	
	/// <summary>
	/// Procedura menu - inicjuje szukanie w słowniku
	/// </summary>
	public XSlWoj Szukaj(System.Windows.Forms.IWin32Window oknoRodzica)
	{
 	 	//Inicjacja szukania obiektu
		FrmXSlWoj frm = new FrmXSlWoj(upr, this);

		// Returns the province chosen in the search form.
		return frm.Szukaj(oknoRodzica);
	}
    }
}
