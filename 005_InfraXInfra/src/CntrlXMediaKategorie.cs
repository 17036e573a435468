using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
  public class CntrlXMediaKategorie
  {
     private Uprawnienia upr=null;
	// konstruktor
  
	public CntrlXMediaKategorie (Uprawnienia upr)
	{
	this.upr=upr;
	}
	
	// Wyszukanie
	// parametry: oknoRodzica - ustala rodzica wyświetlanej formatki
	public XMediaKategorie Szukaj(IWin32Window oknoRodzica)
	{
		// A new form is built per call; the result is whatever the form returns, null when nothing
		// is chosen.
		FrmXMediaKategorie f = new FrmXMediaKategorie(upr, this);
		return f.Szukaj(oknoRodzica);
	}
	
	// Pokazanie słownika
	// parametry: modal - ustala czy formatka wyświetlana jest modalnie, oknoRodzica - ustala rodzica wyświetlanej formatki
	public void PokazSlownik(bool modal, IWin32Window oknoRodzica)
	{
		FrmXMediaKategorie f = new FrmXMediaKategorie(upr, this);
		// A non-modal form returns at once, so the caller cannot wait for changes made in it.
		if (modal)
			f.ShowDialog(oknoRodzica);
		else
			f.Show(oknoRodzica);
	}

	// Odświeżenie danych
	//parametry: ds - zbiór danych słownikowych
	internal void GetData(DSXMediaKategorie ds)
	{
		// The table is cleared first so reloading does not duplicate rows or clash with the
		// primary key.
		ds.XMediaKategorie.Clear();
		XMediaKategorie.DajWszystko(ds);
	}
	
	// Dopisanie
	//parametry: oknoRodzica - ustala rodzica wyświetlanej formatki
	internal XMediaKategorie Dopisz(IWin32Window oknoRodzica)
	{
		FrmXMediaKategorieDM f = new FrmXMediaKategorieDM(upr, this);
		return f.Dopisz(oknoRodzica);
	}
	
	// Modyfikacja
	//parametry: ent - obiekt do modyfikacji, 
	// oknoRodzica - ustala rodzica wyświetlanej formatki
	internal XMediaKategorie Modyfikuj(XMediaKategorie ent, IWin32Window oknoRodzica)
	{
		FrmXMediaKategorieDM f = new FrmXMediaKategorieDM(upr, this);
		return f.Modyfikuj(ent, oknoRodzica);
	}
	
	
	/// <summary>
	/// Saves straight to the database without opening a form, for use by the edit form.
	/// </summary>
	internal void DopiszInt(XMediaKategorie ent)
	{
		ent.Dopisz();
	}
	
	internal void ModyfikujInt(XMediaKategorie ent)
	{
		ent.Modyfikuj();
	}
	
	// Usunięcie
	//parametry: ent - obiekt do usunięcia
	internal void Usun(XMediaKategorie ent)
	{
				
		// Deleting is immediate; any confirmation must happen in the caller.
		ent.Usun();
	}
	
	
	
  }
}
