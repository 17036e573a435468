using System;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using Infra.XInfra.XKP.XKOPEWOS;
using C1.Win.C1Input;
using C1.Win.C1List;
using C1.Win.C1Report;
using Wydruki;
using Infra.XInfra.DaneFirmy;
using Infra.XInfra;
using Infra.Formy;
using Infra.XInfra.XKP;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;


namespace Infra.XInfra.XKP.XKOPEWOS
{
	/// <summary>
	/// Klasa kontolera zapytan dotyczacych wyksztalcenia osoby.
	/// </summary>
	public class CtrlXKOPEWOS_WYKSZT : CtrlOknoWybranaOsobaXKOP
	{

		#region Pola.
		private ICtrlXKOPEWOS cntrlXKOPEWOS = null;
		private FrmXKOPEWOS_WYKSZT oknoEdycji = null;
		private XKOP xKop = null;

		public static readonly string idElementKolekcji = "XKOPEWOS_WYKSZT";
		public static readonly string opismenuElementKolekcji = "Wykształcenie, zawody";

		#endregion


		#region Konstruktor.

		/// <summary>
		/// Tworzy kontroler dla podanego kontrolera-rodzica.
		/// </summary>
		/// <param name="cntrlXKOPEWOS">Obiekt kontroler-rodzic.</param>
		public CtrlXKOPEWOS_WYKSZT(ICtrlXKOPEWOS cntrlXKOPEWOS)
			: base(cntrlXKOPEWOS)
		{
			this.cntrlXKOPEWOS = cntrlXKOPEWOS;
			wybranaosobaXKOP = this.cntrlXKOPEWOS.WybranaOsoba;
		}

		#endregion


		#region Interfejs.

		/// <summary>
		/// Zwraca id do wstawiania okienka do kolekcji.
		/// </summary>
		public override string IDElementKolekcji { get { return idElementKolekcji; } }


		/// <summary>
		/// Zwraca opis do wstawiania okienka w menu.
		/// </summary>
		public override string OPISMENUElementKolekcji { get { return opismenuElementKolekcji; } }


		/// <summary>
		/// Obiekt kontroler-rodzic
		/// </summary>
		public ICtrlXKOPEWOS CntrlXKOPEWOS { get { return cntrlXKOPEWOS; } }

		
		/// <summary>
		/// Wczytany rekord glowny do edycji.
		/// </summary>
		public XKOP WybranyXKOP { get { return xKop; } }


		#endregion


		#region Metody.

		public void WywolanieKPEWOS_WYKSZT(System.Windows.Forms.Form oknowywolujace)
		{
			// The collection of selected people is set up before the window opens, so the window
			// works on the current selection.
			CntrlXKOPEWOS.WybranaOsoba.InicjowanieKolekcjiWybranychOsob(WyborOsobKontekst.WyborOsobDataSet.XKOPWybraneOsobyforWYBOROSOB);

			OtwarcieOknaDoEdycji(oknowywolujace);
		}

		


		/// <summary>
		/// Otwiera okno dialogowe do edycji wykształcenia. 
		/// </summary>
		/// <param name="oknowywolania">Okno z ktorego wywolano edycje.</param>
		public override void OtwarcieOknaDoEdycji(System.Windows.Forms.Form oknowywolania)
		{
			Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;

			// Checked before any window is created, so an operator without the right never gets an
			// edit window.
			if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT"))
				throw new BrakUprawnienException();


			//jesli nie istnieje okno edycji to je tworzymy, jesli istnieje ale zostalo
			//zamkniete lub juz jest usuniete to tworzymy dodatkowe okno
			if ((oknoEdycji == null || oknoEdycji.Disposing || (oknoEdycji.CanFocus == false)))
				oknoEdycji = new FrmXKOPEWOS_WYKSZT(this);

			oknoEdycji.OtworzOknoDoEdycji( oknowywolania);
		}
				
		#endregion


		#region Przeslonieta metoda obslugi danych wyksztalcenia.

		/// <summary>
		/// Wczytuje wybranej osoby XKOP do pola xKop. Odswieza grida z wyksztalceniem.
		/// </summary>
		public override bool WczytanieDanychWybranejOsobyDataSet()
		{
			// The selected person is read again from the parent, because the selection may have
			// changed since the constructor ran.
			wybranaosobaXKOP = cntrlXKOPEWOS.WybranaOsoba;

			//wiersz z danymi XKOP z bazy dancyh
			XKOPEWOSDataSet.XKOPRow xkopREkord = cntrlXKOPEWOS.EWOSDataSet.XKOP.PobierzRekord(WybranaOsoba.SymbolXNagObEw, WybranaOsoba.NrEwid);
			//wiersz danymi z BD
			if (xkopREkord != null)
				xKop = XKOP.DataRow2XKOP(xkopREkord);
			else
				xKop = null;

			//odswieza grid wyksztalcenia na oknie glownym
			XKOPEWOSDataSet.KPKOPRow KPKOPREkord = CntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(CntrlXKOPEWOS.SymbolXNagObEw, WybranaOsoba.NrEwid);
			// Reloads the education rows for the person's record number so the grid on the main
			// window shows current data.
			cntrlXKOPEWOS.EWOSDataSet.KPKOPWykszt.PobierzRekordy(WybranaOsoba.NrEwid);

			return true;
		}


		/// <summary>
		/// Dopisanie rekordu do BD.
		/// </summary>
		public KPKOPWykszt Dopisz(System.Windows.Forms.IWin32Window oknoRodzica)
		{
			Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;

			// Either the general EDYCJA right or the specific NOWY right is enough to add an
			// entry.
			if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "NOWY"))
				throw new BrakUprawnienException();

			KPKOPWykszt WyksztalcenieNEW = null;

			FrmXKOPEWOS_WYKSZT_Dopisz frmDodaj = new FrmXKOPEWOS_WYKSZT_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);
			DialogResult r = frmDodaj.Dopisz(WybranaOsoba.NrEwid, oknoRodzica);
			if (r == DialogResult.OK)
			{
				WyksztalcenieNEW = frmDodaj.KPKOPWykszt;
				WyksztalcenieNEW.Dopisz();

				// The summary in the main record is recomputed only after the new entry is stored,
				// so it includes that entry; on Cancel nothing is written and null is returned.
				PoprawWyksztalcenieWKPKOP();
			}

			return WyksztalcenieNEW;
		}

		/// <summary>
		/// Modyfikacja rekordu w BD.
		/// </summary>
		public KPKOPWykszt Modyfikuj(KPKOPWykszt ent, System.Windows.Forms.IWin32Window oknoRodzica)
		{
			Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;

			// Either EDYCJA or ZMIANA is enough to edit an entry.
			if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "ZMIANA"))
				throw new BrakUprawnienException();
			
			KPKOPWykszt WyksztalcenieNEW = null;

			FrmXKOPEWOS_WYKSZT_Dopisz frmDodaj = new FrmXKOPEWOS_WYKSZT_Dopisz(CntrlXKOPEWOS.UprawnieniaOperatora);
			DialogResult r = frmDodaj.Modyfikuj(ent, oknoRodzica);
			if (r == DialogResult.OK)
			{
				WyksztalcenieNEW = frmDodaj.KPKOPWykszt;
				// The values passed are read from ent, the entry as it was before editing, not
				// from the edited object, and both must be non-null or Value throws.
				WyksztalcenieNEW.Modyfikuj(ent.glowneRownol.Value, ent.dataUkonczenia.Value);
				PoprawWyksztalcenieWKPKOP();
			}

			return WyksztalcenieNEW;
		}

		/// <summary>
		/// Usunięcie rekordu z BD.
		/// </summary>
		public void UsunInt(KPKOPWykszt ent)
		{
			Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;

			// Either EDYCJA or USUN is enough to delete; no confirmation is asked here.
			if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "EDYCJA") && !uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "USUN"))
				throw new BrakUprawnienException();

			ent.Usun();

			// Called after the delete so the summary in the main record no longer counts the
			// removed entry.
			PoprawWyksztalcenieWKPKOP();
		}


		/// <summary>
		/// Wywołanie drukowania listy wykształcenia tylko dla jednego pracownika. 
		/// </summary>
		public void Drukuj(InfraFlexGrid grid, BindingSource dane, IWin32Window oknoRodzica)
		{
			Uprawnienia uprawnienia = cntrlXKOPEWOS.UprawnieniaOperatora;

			// Printing needs its own DRUK right; EDYCJA does not grant it.
			if (!uprawnienia.CzyUprawniony("KP", "EWOSOB", "WYKSZT", "DRUK"))
				throw new BrakUprawnienException();


			string tytul = "Ewidencja osobowa. Wykształcenie, zawody.";
			// Trim removes the trailing space left when the second first name is empty, e.g.
			// "Nowak Jan " becomes "Nowak Jan".
			string nazwa = string.Format("{0} {1} {2}", wybranaosobaXKOP.Nazwisko, wybranaosobaXKOP.Imie1, wybranaosobaXKOP.Imie2).Trim();
			string podtytul = "Pracownik: " + nazwa;


			DrukowanieGrida dg = new DrukowanieGrida(grid, dane, OrientationEnum.Landscape);
			dg.Tytul = tytul;
			dg.Podtytul = podtytul;

			XFirmaCechy XFirmaCechyDoNaglowka = XInfra.DaneFirmy.CntrlDaneFirmy.DajDomyslneXFirmaCechy();
			// With no default company features the header gets no company name instead of failing.
			dg.NazwaFirmy = ((object)XFirmaCechyDoNaglowka != null) ? XFirmaCechyDoNaglowka.naSkrFirmy : null;

			dg.PokazPodgladWydruku(oknoRodzica);
		} 
		#endregion



		/// <summary>
		/// Uaktualnia w KPKOP dane wyksztalcenia.
		/// </summary>
		private void PoprawWyksztalcenieWKPKOP()
		{
			int nrEw = WybranaOsoba.NrEwid;

			//Odczyt z bazy produkcyjnej rekordu glownego
			KPKOP recGlow = KPKOP.DajObiekt(CntrlXKOPEWOS.SymbolXNagObEw, nrEw);

			string ukonczone;
			string gl;
			string zwodOd;
			// The three out values are not written to same-named fields: the second goes to
			// tytulNauk, the first to kodWykszt and the third to kodZawoduWyucz; keep this mapping
			// if the call order changes.
			Infra.KP.Dziedzinowa.KPKOPWykszt.DajDaneWyksztalcenia(nrEw, out zwodOd, out gl, out ukonczone);

			//uaktualnia i modyfikuje rec "glowny" w produkcyjnej bazie
			recGlow.tytulNauk = gl;
			recGlow.kodWykszt = zwodOd;
			recGlow.kodZawoduWyucz = ukonczone;
		
			// The main record is saved to the database first and the DataSet row is refreshed from
			// that object afterwards, so the grid on the main window shows what was stored.
			recGlow.Modyfikuj();

			//odczyt rekordu glownego z DataSet i aktualizacja wyksztalcenia
			XKOPEWOSDataSet.KPKOPRow recTest = cntrlXKOPEWOS.EWOSDataSet.KPKOP.PobierzRekord(recGlow.sySlow, recGlow.nrEwid);
			recTest.AktualizujWyksztalcenie(recGlow);
		}

	}
}
