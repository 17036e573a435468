/*
 * Manages the company-data dictionary with the code "XFC", scoped to the current company period
 * `CntrlXOkresy.okresFirmy.okresO`. `PokazSlownik` opens `FrmDaneFirmy` to browse the dictionary,
 * and `Szukaj` opens it to pick a record. In picking mode the form reports the choice back through
 * `UstawZnaleziony`. The add and edit dialogs are opened through `Dopisz`, `Modyfikuj`,
 * `DopiszAdres` and `ModyfikujAdres`, and they call back into the `...Int` methods. Each `...Int`
 * method writes in its own transaction and keeps the active-record and default-address flags
 * consistent. The company logo is read from a file and stored per `syPodm`.
 */
namespace Infra.XInfra.DaneFirmy {
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Wydruki;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.Slowniki;
using Infra.XInfra.MDF;

[InfraExecutable("Infra", "Dane firmy")]
public class CntrlDaneFirmy
{
	/// <summary>
	/// Gives the permission checks, the database access used by the `...Int` methods, and the login
	/// stamped on a saved logo.
	/// </summary>
	private Uprawnienia upr = null;

	/// <summary>
	/// Static so that `DajDomyslneXFirmaCechy` can use it without an instance; every query in this
	/// class is keyed by it.
	/// </summary>
	private static string sySlow = "XFC";

	/// <summary>
	/// Holds the record chosen in picking mode; it stays null when the dialog closes without a
	/// choice.
	/// </summary>
	private XFirmaCechy znaleziony = null;

	public string SySlow {get { return sySlow; }}

	public CntrlDaneFirmy(Uprawnienia upr)
	{
		this.upr = upr;
	}

	/// <summary>
	/// "PL" returns the dictionary header name directly. Any other language uses its translated
	/// term and falls back to the header name when `WordName` is empty.
	/// </summary>
	public string NzSlow(string syJezyka)
	{

		XNagObEw nag = XNagObEw.DajXNagObEw(sySlow);

		if (syJezyka == "PL")
			return nag.nzSlow;

		LanguageTerm nagJez = LanguageTerm.DajObiekt(syJezyka, sySlow);
		
		if(nagJez.WordName != "" )
			return nagJez.WordName;
		else
			return nag.nzSlow;
	}
	
	public static XFirmaCechy DajDomyslneXFirmaCechy()
	{
		// Returns the record flagged active for the current period.
		return XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, sySlow);
	}
	
	// ==========   CntrlDaneFirmy  ==============

	public static CntrlDaneFirmy DajUchwyt(Uprawnienia upr)
	{
		return new CntrlDaneFirmy(upr);
	}
	[InfraExecutable("Infra", "Dane firmy")]
	[InfraPerm("XX", "SLOW", "FIRMACECHY")]
	public void PokazSlownik()
	{
		// Uses the same permission triple that `InfraPerm` declares above.
		if(!upr.CzyUprawniony("XX", "SLOW", "FIRMACECHY"))
		{
			OknaDialogowe.BrakUprawnieniaDoFunkcji();
			return;
		}
		// false selects full mode, which shows every tab.
		FrmDaneFirmy f = new FrmDaneFirmy(this, upr, false);
		f.ShowDialog();
	}

    public XFirmaCechy Szukaj(IWin32Window oknoRodzica)
    {
	   // Cleared before the permission check, so a denied or cancelled search returns null rather
	   // than an earlier choice.
	   znaleziony= null;
       if(!upr.CzyUprawniony("XX", "SLOW", "FIRMACECHY"))
       {
           OknaDialogowe.BrakUprawnieniaDoFunkcji();
           return null;
       }
       // true selects picking mode: the form drops all tabs except the general one and shows an OK
       // button.
       FrmDaneFirmy f = new FrmDaneFirmy(this, upr, true);

       f.ShowDialog(oknoRodzica);
       // `ShowDialog` doesn't dispose the form when it closes, so it is disposed here.
       f.Dispose();
       return znaleziony;
    }

	// ==========   W systemie  ==============

	internal void UstawZnaleziony(XFirmaCechy ent)
	{
		znaleziony = ent;
	}

	// ==========   CntrlDaneFirmy -> DSDaneFirmy  ==============

	internal void GetData(DSDaneFirmy  ds)
	{
		// Both tables are emptied before refilling, so repeated calls replace the rows instead of
		// adding to them.
		ds.XFirmaCechyKoresp.Clear();
		ds.XFirmaCechy.Clear();
		XFirmaCechy.DajWszystkoDlaCechOgolnych(ds, CntrlXOkresy.okresFirmy.okresO);
		XFirmaCechyKoresp.DajWszystkoDlaDFAdresyKoresp(ds, CntrlXOkresy.okresFirmy.okresO);
		
	}

	internal void Metryczka(String syPodm, Int32 nrKol, IWin32Window oknoRodzica)
	{
		FrmDaneFirmyMetryczkaFirmy fmf = new FrmDaneFirmyMetryczkaFirmy(upr, this, syPodm, nrKol);
		fmf.ShowDialog(oknoRodzica);
	}

	// ==========   Cechy ogólne   ==============

	internal bool SprawdzSyPodm(string syPodm)
	{
		// Returns true when `syPodm` is still free in this dictionary and period.
		return !XFirmaCechy.CzyIstnieje(CntrlXOkresy.okresFirmy.okresO, sySlow, syPodm);
	}

	internal bool CzyPierwszyPodmiotWKluczu()
	{
		return XFirmaCechy.IlePodmiotówWSySlowOkresO(sySlow, CntrlXOkresy.okresFirmy.okresO) == 0;
	}
	
	internal XFirmaCechy Dopisz(DSDaneFirmy ds, IWin32Window oknoRodzica)
	{
		FrmDaneFirmyCechyOgolneDM f = new FrmDaneFirmyCechyOgolneDM(upr, this, ds); 
		return f.Dopisz(sySlow, oknoRodzica);
	}

	internal XFirmaCechy Modyfikuj(DSDaneFirmy ds, XFirmaCechy ent, IWin32Window oknoRodzica)
	{
		FrmDaneFirmyCechyOgolneDM f = new FrmDaneFirmyCechyOgolneDM(upr, this, ds); 
		return f.Modyfikuj(ent, oknoRodzica);
	}

	internal void DopiszInt(XFirmaCechy ent)
	{
		// Deactivation and insert run in one transaction, so a failed insert also rolls back the
		// deactivation.
		DostepBd bd = upr.DajDostepBd();
		bd.OtworzPolaczenie();
		bd.OtworzTransakcje();
		try {
			if (ent.aktywny)
				// kasujemy aktywność we wszystkich encjach
				XFirmaCechy.UstawWszystkieNieaktywne(sySlow, CntrlXOkresy.okresFirmy.okresO);
			ent.Dopisz();
			bd.ZamknijTransakcje(true);
			bd.ZamknijPolaczenie();
		} 
		catch(Exception e) {
			bd.ZamknijTransakcje(false);
			bd.ZamknijPolaczenie();
			throw e;
		}
	}

	internal void ModyfikujInt(XFirmaCechy ent, 
		XFirmaCechy modyfikowany, XFirmaCechy nowy)
	{
		DostepBd bd = upr.DajDostepBd();
		bd.OtworzPolaczenie();
		bd.OtworzTransakcje();
		try {
			// When `ent` is saved inactive while `modyfikowany` is active, the active flag is
			// given to the key of `nowy`. Otherwise `ent` is saved and, if it is active, flagged
			// again on its own key.
			if (!ent.aktywny && modyfikowany.aktywny)
			{
				ent.Modyfikuj();
				XFirmaCechy.UstawAktywny(nowy.sySlow, nowy.okresO, nowy.syPodm);
			}
			else
			{
				ent.Modyfikuj();
				if (ent.aktywny)
					XFirmaCechy.UstawAktywny(ent.sySlow, ent.okresO, ent.syPodm);
			}
			bd.ZamknijTransakcje(true);
			bd.ZamknijPolaczenie();
		} 
		catch(Exception e) {
			bd.ZamknijTransakcje(false);
			bd.ZamknijPolaczenie();
			throw e;
		}
	}

	internal void Usun(XFirmaCechy ent, XFirmaCechy nowy)
	{
		DostepBd bd = upr.DajDostepBd();
		bd.OtworzPolaczenie();
		bd.OtworzTransakcje();
		try {
			// `nowy` is read only when an active record is deleted. It receives the active flag in
			// the same transaction.
			if (ent.aktywny)
			{
				ent.Usun();
				XFirmaCechy.UstawAktywny(nowy.sySlow, nowy.okresO, nowy.syPodm);
			}
			else
				ent.Usun();
			
			bd.ZamknijTransakcje(true);
			bd.ZamknijPolaczenie();
		} 
		catch(Exception e) {
			bd.ZamknijTransakcje(false);
			bd.ZamknijPolaczenie();
			throw e;
		}
	}

	internal XFirmaCechy DajObiekt(string syPodm)
	{
		return XFirmaCechy.DajObiekt(CntrlXOkresy.okresFirmy.okresO, sySlow, syPodm);
	}

	internal int IlePodmiotow()
	{
		return XFirmaCechy.IlePodmiotówWSySlowOkresO(sySlow, CntrlXOkresy.okresFirmy.okresO);
	}

	// ==========  Adresy do koresp ==============

	internal XFirmaCechyKoresp DopiszAdres(XFirmaCechy firma, IWin32Window oknoRodzica)
	{
		FrmDaneFirmyAdresyKorespDM f = new FrmDaneFirmyAdresyKorespDM(upr, this, firma); 
		return f.Dopisz(oknoRodzica);
	}

	internal void DopiszAdresInt(XFirmaCechyKoresp ent)
	{
		DostepBd bd = upr.DajDostepBd();
		bd.OtworzPolaczenie();
		bd.OtworzTransakcje();
		try {
			// A `nrKol` of 0 means no number has been assigned yet; `DajNrKol` supplies one for
			// the key `okresO`/`sySlow`/`syPodm` inside the transaction.
			if (ent.nrKol == 0)
				ent.nrKol = XFirmaCechyKoresp.DajNrKol(ent.okresO, ent.sySlow, ent.syPodm);
			// Clears the default flag on the company's other addresses before inserting a new
			// default.
			if (ent.domyslny)
				XFirmaCechyKoresp.OdznaczDomyslne(ent.okresO, ent.sySlow, ent.syPodm);
			ent.Dopisz();
			bd.ZamknijTransakcje(true);
			bd.ZamknijPolaczenie();
		} 
		catch(Exception e) {
			bd.ZamknijTransakcje(false);
			bd.ZamknijPolaczenie();
			throw e;
		}
	}

	internal XFirmaCechyKoresp ModyfikujAdres(XFirmaCechyKoresp koresp, XFirmaCechy firma, IWin32Window oknoRodzica)
	{
		FrmDaneFirmyAdresyKorespDM f = new FrmDaneFirmyAdresyKorespDM(upr, this, firma); 
		return f.Modyfikuj(koresp, oknoRodzica);
	}
	
	internal void ModyfikujAdresInt(XFirmaCechyKoresp ent)
	{
		DostepBd bd = upr.DajDostepBd();
		bd.OtworzPolaczenie();
		bd.OtworzTransakcje();
		try {
			if (ent.domyslny)
				XFirmaCechyKoresp.OdznaczDomyslne(ent.okresO, ent.sySlow, ent.syPodm);
			ent.Modyfikuj();
			bd.ZamknijTransakcje(true);
			bd.ZamknijPolaczenie();
		} 
		catch(Exception e) {
			bd.ZamknijTransakcje(false);
			bd.ZamknijPolaczenie();
			throw e;
		}
	}

	/// <summary>
	/// Runs without the explicit transaction that the `...Int` methods open.
	/// </summary>
	internal void UstawDomyslny(XFirmaCechyKoresp ent)
	{
		ent.UstawDomyslny();
	}
	
	internal void UsunAdres(XFirmaCechyKoresp ent)
	{
		ent.Usun();
	}

    // ======= logo =========

    internal XFirmaCechyLogo DajLogo(string syPodm)
	{
		return XFirmaCechyLogo.DajObiekt(CntrlXOkresy.okresFirmy.okresO, sySlow, syPodm);
	}

	internal void ZapiszLogo(string fileName, string syPodm)
	{
		// An error opening or reading the file propagates to the caller, while a failed database
		// write is only reported in a dialog. The stream is closed in every case.
		System.IO.FileStream f = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		try {
		byte[] plik = new byte[f.Length];
		f.Read(plik, 0, int.Parse(f.Length.ToString()));
		
		// An existing logo for the key is overwritten; otherwise a new row is inserted. Both paths
		// stamp the operator's login and the current time.
		XFirmaCechyLogo logo = XFirmaCechyLogo.DajObiekt(CntrlXOkresy.okresFirmy.okresO, sySlow, syPodm);
		if (logo != null) {
			logo.logo = plik;
			logo.oper = upr.Login;
			logo.dataCzas = System.DateTime.Now;
			try { logo.Modyfikuj(); } 
			catch (Exception e) { OknaDialogowe.ModyfikacjaNiePowiodlaSie(null, e); }
		} else {
			logo = new XFirmaCechyLogo(
					CntrlXOkresy.okresFirmy.okresO, 
					sySlow, 
					syPodm, 
					plik, 
					upr.Login, 
					System.DateTime.Now);
			try { logo.Dopisz(); } 
			catch (Exception e) { OknaDialogowe.DodawanieNiePowiodloSie(null, e); }
		}
		} finally {
			f.Close();
		}
	}	
}
}
