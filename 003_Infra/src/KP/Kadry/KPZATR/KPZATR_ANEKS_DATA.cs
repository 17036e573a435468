/*
 * A Windows Forms dialog that edits one employment-history record, held as KPKHP, for the contract
 * chosen in a CtrlKPZATR_UP_ANEKS controller. The fields are change date, plant, organisational
 * unit, position, work place, calendar, FTE fraction, pay system and payout place. One of the
 * three OtworzOkno* methods sets the mode and hands over the controller, and
 * WczytanieDanychWybranejOsoby fills the controls from the controller's selected record. The
 * nested WartosciPoczatkowe keeps a snapshot of nine controls, so a reload, for example after the
 * change date is edited, overwrites only the fields the user has not touched since the last
 * snapshot. buttonOK_Click writes the controls back into the same record object and saves it in a
 * transaction. The "Zapamiętaj/Powtórz zestaw" buttons copy field texts to and from the shared
 * CtrlKPZATR.WarZatrud_KPZATRANEKS holder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infra.Narzedzia;
using Infra.KP.Bazowe;
using Infra.XInfra;
using Infra.XInfra.Wspolne;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Exceptions;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra.XKPSlowniki;
using Infra.Formy;
using Infra.Standardy;
using Infra.Bezpieczenstwo;
using Infra.Testy;
using Infra.KP.Alerty;
using Infra.KP.Dziedzinowa;
using Infra.KP.Exceptions;
using Infra.KP.Kadry.KPZATR;
using Infra.KP.Komponent;
using Infra.KP.Komponent.KPZATR;
using Infra.KP.Slowniki;

namespace Infra.KP.Kadry.KPZATR
{
	public class KPZATR_ANEKS_DATA : OknoEdycjaDanychXKOPUmowa
	{
		private InfraDateEdit			datazmianyDateEdit;
        private Label                   labelDataZmiany;

        private Label                   labelZaklad;
		private ProstySlownikStruktKontrolka zakladProstySlStrukt;

		private ProstySlownikStruktKontrolka komorkaProstySlStrukt;
		private Label                   labelKomorka;
		private ProstySlownikStruktKontrolka stanowiskoProstySlStrukt;
		private Label                   labelStanowisko;
 
		private Label                   labelmiejscepracy;
		private Label                   labelKalendarz;
		private InfraTextBox			miejscepracyText;
		private Label                   labelWymiarEtatu;
		private ProstySlownikKontrolka  kalendarzProstySlownik;
		private ProstySlownikKontrolka	systemplacyProstySlownik;
		private Label					labelSystemPlacy;
		private ProstySlownikKontrolka	miejscewyplatyProstySlownik;
		private Label					labelMiejsceWyplaty;
		private HelpButton              helpButton;

        /// <summary>
        /// The controller whose WybranyZapisKPKHP record is both the source of the form's values
        /// and the object that buttonOK_Click mutates in place before saving.
        /// </summary>
        private CtrlKPZATR_UP_ANEKS     refctrlKPZATRUPANEKS = null;
        /// <summary>
        /// The same object as refctrlKPZATRUPANEKS, typed as the interface that ReferencjaCtrl must
        /// return; both are assigned together in OtworzOknoDoEdycji.
        /// </summary>
        private CtrlOknoWybranaUmowaXKOP  referencjaCtrl = null;
		/// <summary>
		/// Dictionary controllers from here down start null and are created on first use by the
		/// search handlers, so each is built at most once per form.
		/// </summary>
		private CntrlXZaklady			refctrlXZaklady = null;
		private CtrlKPSlKOrg			refctrlKPSlKOrg = null;
		private CtrlKPSlStPr			refctrlKPSlStPr = null;
		private CtrlKPSlSysPl			refctrlKPSlSysPl = null;
		private CtrlKPSlMPracy			refctrlKPSlMPracy = null;
		private CtrlKPSlMWyp			refctrlKPSlMWyp = null;
        private CtrlKPKalendarze refctrlKPKalendarze = null;
		/// <summary>
		/// The accounting period that contains the change date; it is recomputed on every load and
		/// on every change-date edit, and every dictionary lookup and search uses its okresO.
		/// </summary>
		private XOkresy					okresObrach = null;
		/// <summary>
		/// Plant used by SlStrukt_OnStrukturaClick when the chosen structure element's parent
		/// address holds no plant symbol.
		/// </summary>
		private XZaklady				pierwszyZaklad = null;
		private WartosciPoczatkowe      wartosciPoczatkowe = null;
		/// <summary>
		/// Decides whether the change date is editable, whether datawaznosci is null on save, and
		/// whether typZmiany is forced to Aneks.
		/// </summary>
		private TrybPracyDopiszModyfikujEnum trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.DopiszNowy;
		private Button buttonPowtorzZestaw;
		private Button buttonZapamietajZestaw;
		private InfraTextBox txtWymiarEtatuLicznik;
		private Label label3;
		private InfraTextBox txtWymiarEtatuMianownik;
        private Button btnKopiuj;
        private System.ComponentModel.IContainer components = null;

        protected override ICtrlOknoWybranaUmowaXKOP ReferencjaCtrl
        {
            get { return referencjaCtrl; }
        }

        protected override Uprawnienia UprawnieniaOperatora
        {
            // Reads through refctrlKPZATRUPANEKS, so it only works after OtworzOknoDoEdycji has
            // set that field; OtworzOknoDoEdycji also relies on this order when it copies the
            // permissions into uprawnienia.
            get { return refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora; }
        }

        public override void OtworzOknoDoEdycji(Form oknowywolujace, ICtrlOknoWybranaUmowaXKOP referencjaCtrl_par)
        {
            // The "as" cast passes null for any controller that is not a CtrlKPZATR_UP_ANEKS, and
            // the overload below would then fail as soon as it reads UprawnieniaOperatora.
            OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par as CtrlKPZATR_UP_ANEKS);
        }

        protected override void WczytanieDanychWybranejOsoby()
        {
            // The group is invalidated without its children first, and after loading it is
            // invalidated with its children and updated, so the repaint happens at once instead of
            // field by field.
            this.groupDaneDoEdycji.Invalidate(false);

            base.WczytanieDanychWybranejOsoby();

            KPKHP daneKPKHP = refctrlKPZATRUPANEKS.WybranyZapisKPKHP;
            datazmianyDateEdit.Value = daneKPKHP.dataZmiany;

            // Only a new entry may change its date; an existing record keeps its original change
            // date, which buttonOK_Click also passes to the save as datawaznosci.
            if (trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.DopiszNowy)
                datazmianyDateEdit.ReadOnly = false;
            else
                datazmianyDateEdit.ReadOnly = true;

            WczytanieDanychWgWartosciPocz();

            this.groupDaneDoEdycji.Invalidate(true);
            this.groupDaneDoEdycji.Update();
        }
        
        /// <summary>
        /// Fills the controls from the selected record, but only those whose WartosciPoczatkowe
        /// flag still says "unchanged". Sprawdzenie_ModyfikacjaWartosci therefore runs first to
        /// refresh the flags against the last snapshot, and ZapamietanieWartosciPocz runs last so
        /// the values just loaded become the new baseline.
        /// </summary>
        private void WczytanieDanychWgWartosciPocz()
        {
            wartosciPoczatkowe.Sprawdzenie_ModyfikacjaWartosci(this);
            // The period must be computed before any lookup below, because plant existence and the
            // organisation model are both checked per period.
            okresObrach = XOkresy.DajOkresDlaDaty(datazmianyDateEdit.Value, true);
            zakladProstySlStrukt.CzlonPrzed = XZaklady.CzlonPrzed(okresObrach.okresO);
            pierwszyZaklad = XZaklady.PierwszyZakladWOkresie(okresObrach.okresO, XKPConst.SymbolXZaklad);

            KPKHP daneKPKHP = refctrlKPZATRUPANEKS.WybranyZapisKPKHP;
            
            // An indexer value of true means the control still equals its snapshot. A dictionary
            // value is assigned only when the code is non-null and exists, so an unknown code
            // leaves the control as it was.
            if (wartosciPoczatkowe[systemplacyProstySlownik])
                if (daneKPKHP.sysWynagr != null && 
					KPSlSysPl.CzyIstnieje(XKPConst.SymbolSlSysPl, daneKPKHP.sysWynagr))
					systemplacyProstySlownik.Wartosc = KPSlSysPl.DajObiekt(XKPConst.SymbolSlSysPl, daneKPKHP.sysWynagr);

			if (wartosciPoczatkowe[miejscewyplatyProstySlownik])
				if (daneKPKHP.miejsceWypl != null &&
                    KPSlMWyp.CzyIstnieje(daneKPKHP.miejsceWypl))
					miejscewyplatyProstySlownik.Wartosc = KPSlMWyp.DajObiekt(daneKPKHP.miejsceWypl);

            // For a pay-change record, the fields below come from the employment conditions in
            // force at that date, fetched with MaskaAU. Pay system and payout place were read
            // above from the record itself, so this swap must come after them.
            if (daneKPKHP.typZmiany == TypZmianyHistoriaPracy.Place.Symbol[0])
            {
                daneKPKHP = refctrlKPZATRUPANEKS.WczytaniePoprzWarZatrudnienia(daneKPKHP.dataZmiany, TypZmianyHistoriaPracy.MaskaAU);
            }

            
			WymiarEtatu wymiarEtatu;

			// Plant, unit and position are reloaded only as a group, and only when none of the
			// three has been edited, so a user's partial choice is never mixed with stored values.
			if (wartosciPoczatkowe[zakladProstySlStrukt] &&
				wartosciPoczatkowe[komorkaProstySlStrukt] &&
				wartosciPoczatkowe[stanowiskoProstySlStrukt])
            {
                if(daneKPKHP.zaklad != null &&
					XZaklady.CzyIstnieje(okresObrach.okresO, daneKPKHP.zaklad))
					zakladProstySlStrukt.Wartosc = XZaklady.DajObiekt(okresObrach.okresO, daneKPKHP.zaklad);
                
                if (daneKPKHP.komorka != null &&
					KPSlKOrg.CzyIstnieje(XKPConst.SymbolSlKOrg, daneKPKHP.komorka))
					komorkaProstySlStrukt.Wartosc = KPSlKOrg.DajObiekt(XKPConst.SymbolSlKOrg, daneKPKHP.komorka);

                if (daneKPKHP.stanowPr != null &&
					KPSlStPr.CzyIstnieje(XKPConst.SymbolSlStPr, daneKPKHP.stanowPr))
					stanowiskoProstySlStrukt.Wartosc = KPSlStPr.DajObiekt(XKPConst.SymbolSlStPr, daneKPKHP.stanowPr);

                // All three dictionaries are unlocked first, and then locked again for each
                // segment symbol found in the module's basic organisation model. When nrDef is -1,
                // meaning no basic model, all three stay unlocked.
                zakladProstySlStrukt.BlokujSlownik = false;
                komorkaProstySlStrukt.BlokujSlownik = false;
                stanowiskoProstySlStrukt.BlokujSlownik = false;

                CntrlXSOUser ctrlXSOUser = new CntrlXSOUser(uprawnienia);
                int nrDef = ctrlXSOUser.DajPodstawowyModelModulu(okresObrach.okresO, XKPConst.SymbolModulu);

                if (nrDef != -1) 
                {
                    DSXSOModel dsXSOModel = new DSXSOModel();
                    XSOModel.DajWszystkoSortNrDef(okresObrach.okresO, nrDef, dsXSOModel);

                    if (dsXSOModel.XSOModel.Any(m => m.SySlowSegm == "XSZ"))
                    {
                        zakladProstySlStrukt.BlokujSlownik = true;
                    }
                    if (dsXSOModel.XSOModel.Any(m => m.SySlowSegm == "XSK"))
                    {
                        komorkaProstySlStrukt.BlokujSlownik = true;
                    }
                    if (dsXSOModel.XSOModel.Any(m => m.SySlowSegm == "XSS"))
                    {
                        stanowiskoProstySlStrukt.BlokujSlownik = true;
                    }
                }
            }
                    
            // An empty stored work place falls back to the default dictionary entry. When its
            // idRodzica is below 50, the entry's marker is evaluated as a function, with the unit
            // and plant set above as input. Otherwise the marker text is used with its double
            // quotes removed, so a marker written as "Biuro" with quotes gives Biuro.
            if (wartosciPoczatkowe[miejscepracyText])
            {
                String mp=daneKPKHP.miejscePracy;

                if (string.IsNullOrEmpty(mp))
                {
                    KPSlMPracy objDomyslny = KPSlMPracy.DajObiektDomyslny();
                    if (objDomyslny != null)
                    {
                        if (objDomyslny.idRodzica < 50)
                        {
                            // Any failure while evaluating the marker is swallowed, leaving mp
                            // with the record's empty or null value.
                            try
                            {
                                if (refctrlKPSlMPracy == null)
                                    refctrlKPSlMPracy = CtrlKPSlMPracy.DajUchwyt(this.UprawnieniaOperatora);

                                KPSlKOrg komorka = komorkaProstySlStrukt.Wartosc as KPSlKOrg;
                                if (komorka != null)
                                {
                                    refctrlKPSlMPracy.ZnacznikiFunkcje.MiejscaPracyInformacjeBazowe.SymbolKomorki = komorka.kod;
                                }
                                XZaklady zaklad = zakladProstySlStrukt.Wartosc as XZaklady;
                                if (zaklad != null)
                                {
                                    refctrlKPSlMPracy.ZnacznikiFunkcje.MiejscaPracyInformacjeBazowe.SymbolZakladu = zaklad.syZak;
                                }

                                MiejscaPracyZnacznikiFunkcje MiejscaPracyZnacznikiFunkcje = new MiejscaPracyZnacznikiFunkcje(refctrlKPSlMPracy);
                                mp = MiejscaPracyZnacznikiFunkcje.WywolanieFunkcji(objDomyslny.znacznik);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            mp=objDomyslny.znacznik.Replace("\"", "");
                        }
                    }
                }
                miejscepracyText.Text = mp;
            }
            // The calendar is written whatever its modification flag says, and 0 means none: 0
            // gives an empty box and 7 gives "07".
            kalendarzProstySlownik.Text = daneKPKHP.kalendarz == 0 ? "" : daneKPKHP.kalendarz.ToString("00");

			// A null etat is parsed as an empty string; the parts are cast to ushort because the
			// constructor set both FTE boxes to that DataType.
			wymiarEtatu = new WymiarEtatu().FromString00L00M(daneKPKHP.etat ?? "");

			if (wartosciPoczatkowe[txtWymiarEtatuLicznik])
				txtWymiarEtatuLicznik.Value = (ushort)wymiarEtatu.Licznik;
			
			if (wartosciPoczatkowe[txtWymiarEtatuMianownik])
				txtWymiarEtatuMianownik.Value = (ushort)wymiarEtatu.Mianownik;
			
			wartosciPoczatkowe.ZapamietanieWartosciPocz(this);
        }

        /// <summary>
        /// Always returns true, so Control_Validating below never cancels focus changes.
        /// </summary>
        protected override bool SprawdzKontrolke(object sender)
        {
            bool wynik = true;
			String nazwa = ((Control)sender).Name;

			return wynik;
		}
		
		protected override void Control_Validating(object sender, CancelEventArgs e)
		{
			if (!SprawdzKontrolke(sender))
				e.Cancel = true;
		}
		
		/// <summary>
		/// The order matters: datawaznosci keeps the record's old change date and must be read
		/// before dataZmiany is overwritten. Dictionary fields are overwritten only when a value is
		/// selected, so a cleared control leaves the old code in the record.
		/// </summary>
		protected override void buttonOK_Click(object sender, EventArgs e)
		{
			if (!InfraFormExtender.Validate(this))
				return;
			
			KPKHP daneKPKHP = refctrlKPZATRUPANEKS.WybranyZapisKPKHP;
            DateTime? datawaznosci = trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.DopiszNowy ? null : (DateTime?)daneKPKHP.dataZmiany;

			daneKPKHP.kodUmowy = ReferencjaCtrl.ReferencjaKPKUPiC.kodUmowy;
			daneKPKHP.dataZmiany = datazmianyDateEdit.Value.Date;
			daneKPKHP.etat = new WymiarEtatu {
				Licznik = Convert.ToInt32(txtWymiarEtatuLicznik.Value),
				Mianownik = Convert.ToInt32(txtWymiarEtatuMianownik.Value)
			}.ToString();
			
            // A direct cast, so any Wartosc that is not a KPSlKalen throws; a null value clears
            // both the calendar number and its name.
            KPSlKalen kalendarz = (KPSlKalen)kalendarzProstySlownik.Wartosc;
            if (kalendarz == null)
            {
                daneKPKHP.kalendarz = 0;
                daneKPKHP.nzKalendarz = "";
            }
            else
            {
                daneKPKHP.kalendarz = kalendarz.nrKal;
                // The short name is cut to 30 characters, for example a 45-character name keeps
                // its first 30.
                daneKPKHP.nzKalendarz = kalendarz.nazwaSkr.Substring(0, Math.Min(kalendarz.nazwaSkr.Length, 30));
            }

            KPSlKOrg komorka = komorkaProstySlStrukt.Wartosc as KPSlKOrg;
            if (komorka != null)
            {
                daneKPKHP.komorka = komorka.kod;
                daneKPKHP.nzKomorka = komorka.nazwa;
            }

			daneKPKHP.miejscePracy = miejscepracyText.Text;

            KPSlMWyp mw = miejscewyplatyProstySlownik.Wartosc as KPSlMWyp;
            if (mw != null)
            {
                daneKPKHP.miejsceWypl = mw.nrMWyp;
                daneKPKHP.nzMiejsceWypl=mw.nazwaSkr;
            }

            KPSlStPr sp = stanowiskoProstySlStrukt.Wartosc as KPSlStPr;
            if (sp != null)
            {
                daneKPKHP.stanowPr = sp.kod;

                // The limit for the position name is read from the KPKHP.NzStanowPr column
                // definition in the database, and the name is cut to that length.
                AnalizaBazySql abs = new AnalizaBazySql(UprawnieniaOperatora.DajDostepBd());
                DefPolTabeli rozmiar_nzStanowPr = abs.DajDefKolumnyTabeli("KPKHP", "NzStanowPr");

                daneKPKHP.nzStanowPr = sp.nazwa.Substring(0, sp.nazwa.Length > rozmiar_nzStanowPr.rozmiar ? rozmiar_nzStanowPr.rozmiar : sp.nazwa.Length);
            }

            KPSlSysPl systemPlacy = systemplacyProstySlownik.Wartosc as KPSlSysPl;
            if (systemPlacy != null)
			{
				daneKPKHP.sysWynagr = systemPlacy.kod;
                daneKPKHP.nzSysWynagr = systemPlacy.nazwaSkr.Substr(0, 30);
			}

			// The change type is set only for new entries; a modified record keeps its existing
			// type.
			if(trybpracyDopiszModyfikuj == TrybPracyDopiszModyfikujEnum.DopiszNowy)
				daneKPKHP.typZmiany = TypZmianyHistoriaPracy.Aneks.Symbol[0];

            XZaklady zaklad = zakladProstySlStrukt.Wartosc as XZaklady;

            if (zaklad != null)
            {
                daneKPKHP.zaklad = zaklad.syZak;
                daneKPKHP.nzZaklad = zaklad.naZak;
            }

			var czyzapisano = false;
			
			try
            {
                // The cache is refreshed with ZapamietanieKPKHPDataSet only after a successful
                // database write. The commit is requested whenever the write succeeded, even if
                // the refresh then returns false, while the window closes only when both succeed.
                using (var trans = IoC.DajObiekt<ITransakcjaBD>())
                {                    
                    czyzapisano = refctrlKPZATRUPANEKS.ZapisanieKPKHPDoBazy(datawaznosci);
				
    				if (czyzapisano)
    				{
    					czyzapisano = refctrlKPZATRUPANEKS.ZapamietanieKPKHPDataSet();
                        trans.ZatwierdzPrzyDispose();
    				}
				}
			}
            catch (Exception_NieokreslonyKPKalenNorRok exc)
			{
				Infra.Standardy.OknaDialogowe.AsteriskSzablon(exc.Message);
				// This exception keeps the window open, because ZatwierdzPrzyDispose is not
				// reached when a call inside the using throws. The other two handled
				// exceptions keep the window open, and any other exception propagates.
				czyzapisano = false;
			}
			catch (Exception_NieokreslonyObiektUmowy exc)
			{
				Infra.Standardy.OknaDialogowe.AsteriskSzablon(exc.Message);
			}
			catch (Exception_NieokreslonyObiektKPKHP exc)
			{
				Infra.Standardy.OknaDialogowe.AsteriskSzablon(exc.Message);
			}
			
            if (czyzapisano)
            {
                this.Close();
            }
        }

        /// <summary>
        /// A second handler on buttonOK.Click, wired in InitializeComponent, that runs the
        /// contract's history consistency check and only warns. int.Parse throws if nrewidText does
        /// not hold an integer.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            CntrlKPKUPICKontrola ctrlKUCPICKontrola = new CntrlKPKUPICKontrola(uprawnienia);

            KPKUPiC daneUmowy = ReferencjaCtrl.ReferencjaKPKUPiC;
            if (!ctrlKUCPICKontrola.KPKUPIC_Kontrola_Umowa(refctrlKPZATRUPANEKS.CtrlKontekstowa.UprawnieniaOperatora.Login, int.Parse(nrewidText.Text), daneUmowy.nrUmowy))
                OknaDialogowe.WarningSzablon("Historia zmian warunków umowy zawiera braki niektórych danych.");
        }

		protected override void buttonAnuluj_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		#region wykorzystanie jako ANEKS
		/// <summary>
		/// The constructor overrides the designer's int DataType of the FTE boxes with ushort,
		/// which every later (ushort) cast depends on. WartosciPoczatkowe is created after
		/// InitializeComponent because it reads the controls' names.
		/// </summary>
		public KPZATR_ANEKS_DATA()
		{
			InitializeComponent();
            this.Text = "Edycja danych";

            komorkaProstySlStrukt.CzlonPrzed = XKPConst.SymbolSlKOrg;
            komorkaProstySlStrukt.CzlonPo = "";

            stanowiskoProstySlStrukt.CzlonPrzed = XKPConst.SymbolSlStPr;
            stanowiskoProstySlStrukt.CzlonPo = "";

            systemplacyProstySlownik.CzlonPrzed = XKPConst.SymbolSlSysPl;
            systemplacyProstySlownik.CzlonPo = "";

			txtWymiarEtatuLicznik.DataType = typeof(ushort);
			txtWymiarEtatuMianownik.DataType = typeof(ushort);

			//
			//Obsluga schowka
			//
			wartosciPoczatkowe = new WartosciPoczatkowe(this);
			// The clipboard buttons are subscribed here, not in InitializeComponent.
			buttonPowtorzZestaw.Click += buttonPowtorzZestaw_Click;
		    buttonZapamietajZestaw.Click += buttonZapamietajZestaw_Click;
			
			//
			//Infra
			//
			infraFormExtender.ExtendForm();
		}

        /// <summary>
        /// refctrlKPZATRUPANEKS must be set before uprawnienia is read, because
        /// UprawnieniaOperatora goes through it; "Powtórz" is enabled only when the shared set has
        /// been stored at least once.
        /// </summary>
        public void OtworzOknoDoEdycji(Form oknowywolujace, CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
        {
            referencjaCtrl = refctrlKPZATRUPANEKS = referencjaCtrl_par;
            uprawnienia = UprawnieniaOperatora;
            buttonPowtorzZestaw.Enabled = CtrlKPZATR.WarZatrud_KPZATRANEKS.DaneReady;
            base.OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
        }

        /// <summary>
        /// The snapshot is taken from the still-empty form before loading, so loading fills every
        /// field that still matches that empty state.
        /// </summary>
        public void OtworzOknoDopisywanie(Form oknowywolujace, CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
		{
			this.TrybPracyOkna = TrybPracyOknaEnum.Edycja;
			this.trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.DopiszNowy;
			wartosciPoczatkowe.ZapamietanieWartosciPocz(this);
			OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
		}
		
		public void OtworzOknoModyfikacja(Form oknowywolujace, CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
		{
			this.TrybPracyOkna = TrybPracyOknaEnum.Edycja;
			this.trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.ModyfikujIstniejacy;
			OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
		}
		
		/// <summary>
		/// Browse mode uses the same load path as modification, with TrybPracyOkna set to
		/// PrzegladanieDanych.
		/// </summary>
		public void OtworzOknoPrzegladanie(Form oknowywolujace, CtrlKPZATR_UP_ANEKS referencjaCtrl_par)
		{
			this.TrybPracyOkna = TrybPracyOknaEnum.PrzegladanieDanych;
			this.trybpracyDopiszModyfikuj = TrybPracyDopiszModyfikujEnum.ModyfikujIstniejacy;
			OtworzOknoDoEdycji(oknowywolujace, referencjaCtrl_par);
		}

		
		/// <summary>
		/// Every data control except the change date follows TrybReadOnly. In read-only mode the
		/// cancel button becomes "Koniec" and Escape closes the form with DialogResult.Cancel,
		/// while in edit mode Escape is not bound to it.
		/// </summary>
		public override void TrybReadOnlyZmiana()
		{
            systemplacyProstySlownik.ReadOnly =
                miejscewyplatyProstySlownik.ReadOnly =
                txtWymiarEtatuMianownik.ReadOnly =
                txtWymiarEtatuLicznik.ReadOnly =
                kalendarzProstySlownik.ReadOnly =
                miejscepracyText.ReadOnly =
                stanowiskoProstySlStrukt.ReadOnly = 
                komorkaProstySlStrukt.ReadOnly = 
                zakladProstySlStrukt.ReadOnly = TrybReadOnly;

			buttonOK.Enabled = !this.TrybReadOnly;
            
            if (TrybReadOnly)
            {
                buttonAnuluj.Text = "Koniec";
                this.CancelButton = buttonAnuluj;
                buttonAnuluj.DialogResult = DialogResult.Cancel;
            }
            else
            {
                buttonAnuluj.Text = "Anuluj";
                this.CancelButton = null;
                buttonAnuluj.DialogResult = DialogResult.None;
            }
		}
		#endregion    
        #region "Obsługa zdarzeń - KPOC_HIST_ETAT_DATA"
        
		#region "functions KontrolkaCSP_Validating"
		
		
        /// <summary>
        /// A change date outside the contract's period is a critical error, which blocks the
        /// InfraFormExtender.Validate call in buttonOK_Click.
        /// </summary>
        private void datazmianyDateEdit_CustomValidation(object sender, CustomValidationEventArgs e)
        {
            if (!ReferencjaCtrl.ReferencjaKPKUPiC.SprawdzDateWOkresieUmowy(datazmianyDateEdit.Value))
            {
                e.ErrorMessage = "Data zmiany poza okresem umowy.";
                e.CriticalError = true;
            }
        }

		/// <summary>
		/// Validates the whole FTE fraction, though it is attached only to the denominator box.
		/// Both parts must be filled, the denominator must not be 0, and the numerator must not be
		/// 0; for example 0/1 fails with the numerator message and 1/0 with the denominator
		/// message.
		/// </summary>
		private void txtWymiarEtatuMianownik__CustomValidation(object sender, CustomValidationEventArgs e)
		{
			if (txtWymiarEtatuMianownik.ValueIsDbNull || txtWymiarEtatuLicznik.ValueIsDbNull)
			{
				e.CriticalError = true;
				e.ErrorMessage = "Wymiar etatu musi być wypełniony";
			}
			else
			{
				// Pushes the typed text into Value before Value is read, so the check sees what is
				// on screen.
				txtWymiarEtatuMianownik.UpdateValueWithCurrentText();
				var w = new WymiarEtatu {
					Licznik = Convert.ToInt32(txtWymiarEtatuLicznik.Value),
					Mianownik = Convert.ToInt32(txtWymiarEtatuMianownik.Value)
				};
				if (w.Mianownik == 0)
				{
					e.CriticalError = true;
					e.ErrorMessage = "Mianownik wymairu etatu nie może być liczbą 0";
				}
				else if (w.Licznik == 0)
				{
					e.CriticalError = true;
					e.ErrorMessage = "Wymiar etatu musi być liczbą większą od zera";
				}
			}
		}
		
		/// <summary>
		/// Pushes the typed numerator into Value when focus leaves, so the denominator check and
		/// the snapshot comparison read the current number.
		/// </summary>
		private void txtWymiarEtatuLicznik_Leave(object sender, EventArgs e)
		{
			txtWymiarEtatuLicznik.UpdateValueWithCurrentText();
		}
		#endregion

		#region "Obsługa Validated"
		/// <summary>
		/// Runs only when the date is editable, that is for a new entry. The conditions valid at
		/// the new date are loaded into the selected record with MaskaAPU, and then the fields are
		/// refilled, except those the user has already changed.
		/// </summary>
		private void datazmianyDateEdit_Validated(object sender, EventArgs e)
		{
			if (!this.datazmianyDateEdit.ReadOnly && this.datazmianyDateEdit.Enabled)
			{
				okresObrach = XOkresy.DajOkresDlaDaty(datazmianyDateEdit.Value, true);
				zakladProstySlStrukt.CzlonPrzed = XZaklady.CzlonPrzed(okresObrach.okresO);
                refctrlKPZATRUPANEKS.WczytaniePoprzWarZatrudnienia(datazmianyDateEdit.Value, refctrlKPZATRUPANEKS.WybranyZapisKPKHP, TypZmianyHistoriaPracy.MaskaAPU);
                WczytanieDanychWgWartosciPocz();
			}
		}
		#endregion

		#region "functions przeskakiwania"
		/// <summary>
		/// Lets the user pick an element from the module's basic organisation model and fills
		/// plant, unit and position from it. It returns quietly when there is no model or nothing
		/// is picked.
		/// </summary>
		private void SlStrukt_OnStrukturaClick(Object sender, EventArgs args)
		{
			int nrDef;
			XSOWykaz wykazDef;
			XSODef obiektType;
			CntrlXSODef cntrlXSODef;

			nrDef = XSOUser.DajNrDef(okresObrach.okresO, XKPConst.SymbolModulu, TypModeluXSO.Podstawowy.Symbol[0]);
			if (nrDef < 0)
				return;

			wykazDef = XSOWykaz.DajObiekt(nrDef, okresObrach.okresO);
			cntrlXSODef = CntrlXSODef.DajUchwyt(uprawnienia);

			obiektType = null;
			if (wykazDef != null)
				obiektType = cntrlXSODef.SzukajElementuWDefinicji(wykazDef, this);

			if (obiektType == null)
				return;

			// The plant is looked for by its symbol inside the element's parent address. When the
			// element itself is a plant with a code, that plant is set directly and zaklad stays
			// null.
			int indeks = obiektType.adresPop.IndexOf(XKPConst.SymbolXZaklad);
			XZaklady zaklad = null;
			string kodzakladu = "";

			string symbolpopzbioru = obiektType.sySlowPop;
			string kodpopzbioru = obiektType.kodPop;
			string symbolpozbioru = obiektType.sySlowSegm;
			string kodpozbioru = obiektType.kodElem;

			if (symbolpozbioru == XKPConst.SymbolXZaklad && kodpozbioru.Length > 0)
				zakladProstySlStrukt.Wartosc = XZaklady.DajObiekt(okresObrach.okresO, kodpozbioru);
			else if (indeks < 0)
				zaklad = pierwszyZaklad;
			else
			{
				// The plant code is read as the seven characters that begin three characters after
				// the symbol's position, trimmed.
				kodzakladu = obiektType.adresPop.Substring(indeks + 3, 7).Trim();
				zaklad = XZaklady.DajObiekt(okresObrach.okresO, kodzakladu);
			}

			string sp = sender.ToString();

			// For a unit, the parent code names the plant and the element the unit; for a
			// position, the parent names the unit and the element the position.
			if (symbolpozbioru == XKPConst.SymbolSlKOrg)
			{
				if (kodpopzbioru.Length > 0)
					zakladProstySlStrukt.Wartosc = XZaklady.DajObiekt(okresObrach.okresO, kodpopzbioru);

				if (kodpozbioru.Length > 0)
					komorkaProstySlStrukt.Wartosc = KPSlKOrg.DajObiekt(symbolpozbioru, kodpozbioru);
			}
			else if (symbolpozbioru == XKPConst.SymbolSlStPr)
			{
				if (kodpopzbioru.Length > 0)
					komorkaProstySlStrukt.Wartosc = KPSlKOrg.DajObiekt(symbolpopzbioru, kodpopzbioru);

				if (kodpozbioru.Length > 0)
					stanowiskoProstySlStrukt.Wartosc = KPSlStPr.DajObiekt(symbolpozbioru, kodpozbioru);
			}

			// A plant found in the address, or the first plant of the period, is applied last and
			// overrides any plant set from the parent code above.
			if (zaklad != null)
				zakladProstySlStrukt.Wartosc = zaklad;
		}
		
		private void zakladProstySlStrukt_OnStrukturaClick(Object sender, EventArgs args)
		{
			this.SlStrukt_OnStrukturaClick(sender, args);
		}
		
		/// <summary>
		/// The search and the dictionary reload are guarded separately, so a failed search leaves
		/// the control unchanged and still reloads the plant list into ZATRANEKSDataSet. The unit,
		/// position, pay-system and payout-place handlers below follow the same pattern.
		/// </summary>
		private void zakladProstySlStrukt_OnSzukajClick(Object sender, EventArgs args)
		{
			try
			{
				if (refctrlXZaklady == null)
					refctrlXZaklady = CntrlXZaklady.GetHandle(UprawnieniaOperatora);
				zakladProstySlStrukt.Wartosc = refctrlXZaklady.Search(okresObrach, this);
			}
			catch
			{
			}
			
			try
			{
				XZaklady.DajWszystko(refctrlKPZATRUPANEKS.ZATRANEKSDataSet);
			}
			catch
			{
			}
		}
		
		private void komorkaProstySlStrukt_OnSzukajClick(Object sender, EventArgs args)
		{
			try
			{
				if (refctrlKPSlKOrg == null)
					refctrlKPSlKOrg = CtrlKPSlKOrg.DajUchwyt(UprawnieniaOperatora);
				komorkaProstySlStrukt.Wartosc = refctrlKPSlKOrg.WywolanieSlKOrgPomocZPelnaObsluga(okresObrach.okresO, this, null);
			}
			catch
			{
			}
			
			try
			{
				KPSlKOrg.DajWszystko(refctrlKPZATRUPANEKS.ZATRANEKSDataSet);
			}
			catch
			{
			}
		}

		private void stanowiskoProstySlStrukt_OnSzukajClick(Object sender, EventArgs args)
		{
			try
			{
				if (refctrlKPSlStPr == null)
					refctrlKPSlStPr = CtrlKPSlStPr.DajUchwyt(UprawnieniaOperatora);
				stanowiskoProstySlStrukt.Wartosc = refctrlKPSlStPr.WywolanieSlStPrPomocZPelnaObsluga(okresObrach.okresO, this);
			}
			catch
			{
			}
			
			try
			{
				KPSlStPr.DajWszystko(refctrlKPZATRUPANEKS.ZATRANEKSDataSet);
			}
			catch
			{
			}
		}
		
		private void kalendarzProstySlownik_OnSzukajClick(Object sender, EventArgs args)
		{
			try
			{
                if (refctrlKPKalendarze == null)
                    refctrlKPKalendarze = CtrlKPKalendarze.DajUchwyt(UprawnieniaOperatora);
                // The calendar dictionary is searched by the year of the change date; non-numeric
                // text in the box starts the search with no preselected number.
                var datazatrudnienia = Convert.ToDateTime(datazmianyDateEdit.Value);
				int? kalendarz;
				int kalendarz_temp;
				if (int.TryParse(kalendarzProstySlownik.Text, out kalendarz_temp))
                    kalendarz = kalendarz_temp;
				else
					kalendarz = null;

				var kal = refctrlKPKalendarze.WywolanieKPSlKalendarzePomocZPelnaObsluga(datazatrudnienia.Year, kalendarz, this);
				if (kal != null)
					kalendarzProstySlownik.Text = kal.nrKal.ToString("00");
			}
			catch
			{
			}
		}

		private void systemplacyProstySlownik_OnSzukajClick(Object sender, EventArgs args)
        {
			try
			{
				if (refctrlKPSlSysPl == null)
					refctrlKPSlSysPl = CtrlKPSlSysPl.DajUchwyt(UprawnieniaOperatora);
				systemplacyProstySlownik.Wartosc = refctrlKPSlSysPl.WywolanieSlSysPlPomocZPelnaObsluga(okresObrach.okresO, this, null);
			}
			catch
			{
			}
			
			try
			{
				KPSlSysPl.DajWszystko(refctrlKPZATRUPANEKS.ZATRANEKSDataSet);
			}
			catch
			{
			}
		}
		
		private void miejscewyplatyProstySlownik_OnSzukajClick(Object sender, EventArgs args)
		{
			try
			{
				if (refctrlKPSlMWyp == null)
					refctrlKPSlMWyp = CtrlKPSlMWyp.DajUchwyt(UprawnieniaOperatora);
				miejscewyplatyProstySlownik.Wartosc = refctrlKPSlMWyp.WywolanieSlMWypPomocZPelnaObsluga(okresObrach.okresO, this);
			}
			catch
			{
			}
			
			try
			{
				KPSlMWyp.DajWszystko(refctrlKPZATRUPANEKS.ZATRANEKSDataSet);
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Passes the current unit and plant codes, or empty strings when none are selected, to the
		/// work-place helper. sk is reset in between so the plant cannot inherit the unit code.
		/// Only a non-empty result replaces the text.
		/// </summary>
		private void helpButton_Click(object sender, EventArgs e)
		{
			String sk = "";

			try
			{
				if (refctrlKPSlMPracy == null)
					refctrlKPSlMPracy = CtrlKPSlMPracy.DajUchwyt(UprawnieniaOperatora);

				KPSlKOrg komorka = komorkaProstySlStrukt.Wartosc as KPSlKOrg;
				if (komorka != null)
					sk = komorka.kod;
				refctrlKPSlMPracy.ZnacznikiFunkcje.MiejscaPracyInformacjeBazowe.SymbolKomorki = sk;

                sk = "";
                XZaklady zaklad = zakladProstySlStrukt.Wartosc as XZaklady;
                if (zaklad != null)
                    sk = zaklad.syZak;
                refctrlKPSlMPracy.ZnacznikiFunkcje.MiejscaPracyInformacjeBazowe.SymbolZakladu = sk;

                String mp = refctrlKPSlMPracy.WywolanieSlMPracyPomoc(this);
				if (mp != null && mp.Length > 0)
					miejscepracyText.Text = mp;
			}
			catch
			{
			}
		}
		#endregion

        #region "Schowek"


		/// <summary>
		/// Stores the displayed texts and the FTE fraction in the shared
		/// CtrlKPZATR.WarZatrud_KPZATRANEKS holder, where an empty FTE box is stored as 0. It then
		/// marks the holder ready, which OtworzOknoDoEdycji checks for later dialogs.
		/// </summary>
		private void buttonZapamietajZestaw_Click(object sender, EventArgs e)
		{
			// An empty or non-numeric calendar is stored as 0, the same as no calendar.
			short kalendarz_temp;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.Kalendarz = short.TryParse(kalendarzProstySlownik.Text, out kalendarz_temp) ? kalendarz_temp : (short)0;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.Komorka = komorkaProstySlStrukt.Text;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.MiejscePracy = miejscepracyText.Text;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.MiejsceWypl = miejscewyplatyProstySlownik.Text;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.StanowPr = stanowiskoProstySlStrukt.Text;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.SystemWynagr = systemplacyProstySlownik.Text;

            var wymEtatu = new WymiarEtatu
            {
                Licznik = (txtWymiarEtatuLicznik.ValueIsDbNull) ? 0 : Convert.ToInt32(txtWymiarEtatuLicznik.Value),
                Mianownik = (txtWymiarEtatuMianownik.ValueIsDbNull) ? 0 : Convert.ToInt32(txtWymiarEtatuMianownik.Value)
            };
            CtrlKPZATR.WarZatrud_KPZATRANEKS.WymEtatu = wymEtatu;
			CtrlKPZATR.WarZatrud_KPZATRANEKS.Zaklad = zakladProstySlStrukt.Text;
			
			CtrlKPZATR.WarZatrud_KPZATRANEKS.DaneReady = true;
			buttonPowtorzZestaw.Enabled = true;
		}

		/// <summary>
		/// Writes the stored texts back into the controls. Layout is suspended so the nine
		/// assignments cause a single layout pass, and a stored calendar of 0 gives an empty box.
		/// </summary>
		private void buttonPowtorzZestaw_Click(object sender, EventArgs e)
		{
			if (CtrlKPZATR.WarZatrud_KPZATRANEKS.DaneReady)
			{
				SuspendLayout();
				kalendarzProstySlownik.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.Kalendarz == 0 ? "" : CtrlKPZATR.WarZatrud_KPZATRANEKS.Kalendarz.ToString("00");
				komorkaProstySlStrukt.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.Komorka;
				miejscepracyText.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.MiejscePracy;
				miejscewyplatyProstySlownik.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.MiejsceWypl;
				stanowiskoProstySlStrukt.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.StanowPr;
				systemplacyProstySlownik.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.SystemWynagr;
				txtWymiarEtatuLicznik.Value = (ushort)CtrlKPZATR.WarZatrud_KPZATRANEKS.WymEtatu.Licznik;
				txtWymiarEtatuMianownik.Value = (ushort)CtrlKPZATR.WarZatrud_KPZATRANEKS.WymEtatu.Mianownik;
				zakladProstySlStrukt.Text = CtrlKPZATR.WarZatrud_KPZATRANEKS.Zaklad;
				ResumeLayout();
			}
		}
		#endregion

        #region "Obsluga ReadOnly"
        /// <summary>
        /// A read-only change date is skipped by the Tab key.
        /// </summary>
        private void datazmianyDateEdit_ReadOnlyChanged(object sender, EventArgs e)
        {
            this.datazmianyDateEdit.TabStop = !this.datazmianyDateEdit.ReadOnly;
        }
        #endregion

		/// <summary>
		/// Copies fields from the last UA-type record dated before the contract start, for the same
		/// employee number and podstDodat. The calendar is written without zero padding, so 5
		/// becomes "5". etat is split on '/', so "1/2" gives 1 and 2. A value with no '/' or a null
		/// etat throws inside the try and is ignored, so the numerator may already be set while the
		/// denominator is left unchanged.
		/// </summary>
		private void btnKopiuj_Click(object sender, EventArgs e)
		{
            KPKHP daneKPKHP = refctrlKPZATRUPANEKS.WybranyZapisKPKHP;
            KPKHP daneKPKHP_poprzednia = KPKHP.DajObiektOstatniPrzedDataDla_PodstDodat_NrEwid_TylkoUA(daneKPKHP.nrEwid, refctrlKPZATRUPANEKS.ReferencjaKPKUPiC.podstDodat, refctrlKPZATRUPANEKS.ReferencjaKPKUPiC.dataUmowyOd);
            if (daneKPKHP_poprzednia != null)
			{
                zakladProstySlStrukt.Text = daneKPKHP_poprzednia.zaklad;
                komorkaProstySlStrukt.Text = daneKPKHP_poprzednia.komorka;
                stanowiskoProstySlStrukt.Text = daneKPKHP_poprzednia.stanowPr;
                miejscepracyText.Text = daneKPKHP_poprzednia.miejscePracy;
                kalendarzProstySlownik.Text = daneKPKHP_poprzednia.kalendarz.ToString();
				try
                {
                    txtWymiarEtatuLicznik.Text = daneKPKHP_poprzednia.etat.Split(new Char[] { '/' })[0];
                    txtWymiarEtatuMianownik.Text = daneKPKHP_poprzednia.etat.Split(new Char[] { '/' })[1];
				}
				catch
				{
				}
                systemplacyProstySlownik.Text = daneKPKHP_poprzednia.sysWynagr;
                miejscewyplatyProstySlownik.Text = daneKPKHP_poprzednia.miejsceWypl;
			}
			else
			{
				MessageBox.Show("Brak odpowiadającego poprzedniego wpisu");
			}
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the change date to its custom validation, read-only and validated handlers, and
        /// adds buttonOK_Click_1 as an extra handler on buttonOK.Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KPZATR_ANEKS_DATA));
            this.datazmianyDateEdit = new InfraDateEdit();
            this.labelDataZmiany = new Label();
            this.labelZaklad = new Label();
            this.zakladProstySlStrukt = new ProstySlownikStruktKontrolka();
            this.komorkaProstySlStrukt = new ProstySlownikStruktKontrolka();
            this.labelKomorka = new Label();
            this.stanowiskoProstySlStrukt = new ProstySlownikStruktKontrolka();
            this.labelStanowisko = new Label();
            this.labelmiejscepracy = new Label();
            this.miejscepracyText = new InfraTextBox();
            this.labelKalendarz = new Label();
            this.kalendarzProstySlownik = new ProstySlownikKontrolka();
            this.labelWymiarEtatu = new Label();
            this.labelSystemPlacy = new Label();
            this.systemplacyProstySlownik = new ProstySlownikKontrolka();
            this.miejscewyplatyProstySlownik = new ProstySlownikKontrolka();
            this.labelMiejsceWyplaty = new Label();
            this.helpButton = new HelpButton();
            this.buttonZapamietajZestaw = new Button();
            this.buttonPowtorzZestaw = new Button();
            this.txtWymiarEtatuLicznik = new InfraTextBox();
            this.label3 = new Label();
            this.txtWymiarEtatuMianownik = new InfraTextBox();
            this.btnKopiuj = new Button();
            this.groupDaneDoEdycji.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).BeginInit();
            this.panelPrzyciski.SuspendLayout();
            this.groupWybranaOsoba.SuspendLayout();
            this.panelMid.SuspendLayout();
            this.groupUmowa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazmianyDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.miejscepracyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWymiarEtatuLicznik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWymiarEtatuMianownik)).BeginInit();
            this.SuspendLayout();
            // 
            // groupDaneDoEdycji
            // 
            this.groupDaneDoEdycji.Controls.Add(this.btnKopiuj);
            this.groupDaneDoEdycji.Controls.Add(this.txtWymiarEtatuMianownik);
            this.groupDaneDoEdycji.Controls.Add(this.label3);
            this.groupDaneDoEdycji.Controls.Add(this.txtWymiarEtatuLicznik);
            this.groupDaneDoEdycji.Controls.Add(this.helpButton);
            this.groupDaneDoEdycji.Controls.Add(this.miejscewyplatyProstySlownik);
            this.groupDaneDoEdycji.Controls.Add(this.labelMiejsceWyplaty);
            this.groupDaneDoEdycji.Controls.Add(this.systemplacyProstySlownik);
            this.groupDaneDoEdycji.Controls.Add(this.labelSystemPlacy);
            this.groupDaneDoEdycji.Controls.Add(this.labelWymiarEtatu);
            this.groupDaneDoEdycji.Controls.Add(this.kalendarzProstySlownik);
            this.groupDaneDoEdycji.Controls.Add(this.labelKalendarz);
            this.groupDaneDoEdycji.Controls.Add(this.miejscepracyText);
            this.groupDaneDoEdycji.Controls.Add(this.labelmiejscepracy);
            this.groupDaneDoEdycji.Controls.Add(this.stanowiskoProstySlStrukt);
            this.groupDaneDoEdycji.Controls.Add(this.labelStanowisko);
            this.groupDaneDoEdycji.Controls.Add(this.komorkaProstySlStrukt);
            this.groupDaneDoEdycji.Controls.Add(this.labelKomorka);
            this.groupDaneDoEdycji.Controls.Add(this.zakladProstySlStrukt);
            this.groupDaneDoEdycji.Controls.Add(this.labelZaklad);
            this.groupDaneDoEdycji.Controls.Add(this.labelDataZmiany);
            this.groupDaneDoEdycji.Controls.Add(this.datazmianyDateEdit);
            this.groupDaneDoEdycji.Size = new System.Drawing.Size(573, 288);
            this.groupDaneDoEdycji.Text = "Warunki zatrudnienia";
            // 
            // imionanazwiskoText
            // 
            this.imionanazwiskoText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.imionanazwiskoText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.imionanazwiskoText.ErrorInfo.ShowErrorMessage = false;
            this.imionanazwiskoText.Size = new System.Drawing.Size(250, 20);
            // 
            // panelPrzyciski
            // 
            this.panelPrzyciski.Controls.Add(this.buttonPowtorzZestaw);
            this.panelPrzyciski.Controls.Add(this.buttonZapamietajZestaw);
            this.panelPrzyciski.Location = new System.Drawing.Point(0, 474);
            this.panelPrzyciski.Size = new System.Drawing.Size(589, 37);
            this.panelPrzyciski.Controls.SetChildIndex(this.infraFormExtender, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonOK, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonAnuluj, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonZapamietajZestaw, 0);
            this.panelPrzyciski.Controls.SetChildIndex(this.buttonPowtorzZestaw, 0);
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonAnuluj.Location = new System.Drawing.Point(495, 7);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(409, 7);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click_1);
            // 
            // groupWybranaOsoba
            // 
            this.groupWybranaOsoba.Size = new System.Drawing.Size(573, 53);
            // 
            // infraFormExtender
            // 
            this.infraFormExtender.Location = new System.Drawing.Point(12, 14);
            // 
            // panelMid
            // 
            this.panelMid.Size = new System.Drawing.Size(573, 288);
            // 
            // groupUmowa
            // 
            this.groupUmowa.Size = new System.Drawing.Size(573, 109);
            // 
            // symbolnazwaumowyText
            // 
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.symbolnazwaumowyText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.symbolnazwaumowyText.ErrorInfo.ShowErrorMessage = false;
            this.symbolnazwaumowyText.Size = new System.Drawing.Size(406, 20);
            // 
            // sposobzakonczText
            // 
            this.sposobzakonczText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.sposobzakonczText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.sposobzakonczText.ErrorInfo.ShowErrorMessage = false;
            this.sposobzakonczText.Size = new System.Drawing.Size(289, 20);
            // 
            // okreswaznosciodDate
            // 
            this.okreswaznosciodDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage1")));
            this.okreswaznosciodDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage1")));
            this.okreswaznosciodDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // okreswaznoscidoDate
            // 
            this.okreswaznoscidoDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage2")));
            this.okreswaznoscidoDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage2")));
            this.okreswaznoscidoDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // datazakonczDate
            // 
            this.datazakonczDate.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage3")));
            this.datazakonczDate.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage3")));
            this.datazakonczDate.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            // 
            // datazmianyDateEdit
            // 
            this.datazmianyDateEdit._NazwaPola = "Data zmiany";
            this.datazmianyDateEdit._Wymagane = true;
            this.datazmianyDateEdit.ButtonImages.DropImage = ((System.Drawing.Image)(resources.GetObject("resource.DropImage")));
            this.datazmianyDateEdit.ButtonImages.ModalImage = ((System.Drawing.Image)(resources.GetObject("resource.ModalImage")));
            this.datazmianyDateEdit.Calendar.UIStrings.Content = new string[] {
        "&Clear:&Wyczyść",
        "&Today:&Dziś"};
            this.datazmianyDateEdit.CustomFormat = "dd-MM-yyyy";
            this.datazmianyDateEdit.EmptyAsNull = true;
            this.datazmianyDateEdit.FormatType = C1.Win.C1Input.FormatTypeEnum.ShortDate;
            this.datazmianyDateEdit.Location = new System.Drawing.Point(108, 25);
            this.datazmianyDateEdit.MaxLength = 10;
            this.datazmianyDateEdit.Name = "datazmianyDateEdit";
            this.datazmianyDateEdit.Size = new System.Drawing.Size(115, 20);
            this.datazmianyDateEdit.TabIndex = 1;
            this.datazmianyDateEdit.Tag = null;
            this.datazmianyDateEdit.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.datazmianyDateEdit._CustomValidation += new ValidateControl(this.datazmianyDateEdit_CustomValidation);
            this.datazmianyDateEdit.ReadOnlyChanged += new System.EventHandler(this.datazmianyDateEdit_ReadOnlyChanged);
            this.datazmianyDateEdit.Validated += new System.EventHandler(this.datazmianyDateEdit_Validated);
            // 
            // labelDataZmiany
            // 
            this.labelDataZmiany.AutoSize = true;
            this.labelDataZmiany.Location = new System.Drawing.Point(9, 28);
            this.labelDataZmiany.Name = "labelDataZmiany";
            this.labelDataZmiany.Size = new System.Drawing.Size(68, 13);
            this.labelDataZmiany.TabIndex = 0;
            this.labelDataZmiany.Text = "Data zmiany:";
            // 
            // labelZaklad
            // 
            this.labelZaklad.AutoSize = true;
            this.labelZaklad.Location = new System.Drawing.Point(9, 60);
            this.labelZaklad.Name = "labelZaklad";
            this.labelZaklad.Size = new System.Drawing.Size(45, 13);
            this.labelZaklad.TabIndex = 2;
            this.labelZaklad.Text = "Zakład:";
            // 
            // zakladProstySlStrukt
            // 
            this.zakladProstySlStrukt._MaskaInfra = false;
            this.zakladProstySlStrukt._NazwaPola = "Zakład";
            this.zakladProstySlStrukt.CharacterCasing = CharacterCasing.Upper;
            this.zakladProstySlStrukt.CzlonPo = "";
            this.zakladProstySlStrukt.CzlonPrzed = "";
            this.zakladProstySlStrukt.EditMask = null;
            this.zakladProstySlStrukt.KlasaDziedzinowa = "Infra.XInfra.XZaklady";
            this.zakladProstySlStrukt.Location = new System.Drawing.Point(108, 56);
            this.zakladProstySlStrukt.MaxLength = 3;
            this.zakladProstySlStrukt.Name = "zakladProstySlStrukt";
            this.zakladProstySlStrukt.NullText = null;
            this.zakladProstySlStrukt.PlikDLL = "xinfra.dll";
            this.zakladProstySlStrukt.Size = new System.Drawing.Size(454, 20);
            this.zakladProstySlStrukt.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.zakladProstySlStrukt.StronaBledow = StronaWyswietlania.Prawa;
            this.zakladProstySlStrukt.StronaOpisu = StronaWyswietlania.Prawa;
            this.zakladProstySlStrukt.TabIndex = 3;
            this.zakladProstySlStrukt.Wartosc = null;
            this.zakladProstySlStrukt.OnStrukturaClick += new ProstySlownikStruktKontrolka.Struktura(this.zakladProstySlStrukt_OnStrukturaClick);
            this.zakladProstySlStrukt.OnSzukajClick += new Szukaj(this.zakladProstySlStrukt_OnSzukajClick);
            // 
            // komorkaProstySlStrukt
            // 
            this.komorkaProstySlStrukt._MaskaInfra = false;
            this.komorkaProstySlStrukt._NazwaPola = "Komórka";
            this.komorkaProstySlStrukt.CharacterCasing = CharacterCasing.Upper;
            this.komorkaProstySlStrukt.CzlonPo = "";
            this.komorkaProstySlStrukt.CzlonPrzed = "";
            this.komorkaProstySlStrukt.EditMask = null;
            this.komorkaProstySlStrukt.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlKOrg";
            this.komorkaProstySlStrukt.Location = new System.Drawing.Point(108, 78);
            this.komorkaProstySlStrukt.MaxLength = 7;
            this.komorkaProstySlStrukt.Name = "komorkaProstySlStrukt";
            this.komorkaProstySlStrukt.NullText = null;
            this.komorkaProstySlStrukt.PlikDLL = "kpnet.dll";
            this.komorkaProstySlStrukt.Size = new System.Drawing.Size(454, 20);
            this.komorkaProstySlStrukt.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.komorkaProstySlStrukt.StronaBledow = StronaWyswietlania.Prawa;
            this.komorkaProstySlStrukt.StronaOpisu = StronaWyswietlania.Prawa;
            this.komorkaProstySlStrukt.TabIndex = 5;
            this.komorkaProstySlStrukt.Wartosc = null;
            this.komorkaProstySlStrukt.Wymagane = false;
            this.komorkaProstySlStrukt.OnStrukturaClick += new ProstySlownikStruktKontrolka.Struktura(this.SlStrukt_OnStrukturaClick);
            this.komorkaProstySlStrukt.OnSzukajClick += new Szukaj(this.komorkaProstySlStrukt_OnSzukajClick);
            // 
            // labelKomorka
            // 
            this.labelKomorka.AutoSize = true;
            this.labelKomorka.Location = new System.Drawing.Point(9, 82);
            this.labelKomorka.Name = "labelKomorka";
            this.labelKomorka.Size = new System.Drawing.Size(92, 13);
            this.labelKomorka.TabIndex = 4;
            this.labelKomorka.Text = "Komórka organiz.:";
            // 
            // stanowiskoProstySlStrukt
            // 
            this.stanowiskoProstySlStrukt._MaskaInfra = false;
            this.stanowiskoProstySlStrukt._NazwaPola = "Stanowisko";
            this.stanowiskoProstySlStrukt.CharacterCasing = CharacterCasing.Upper;
            this.stanowiskoProstySlStrukt.CzlonPo = "";
            this.stanowiskoProstySlStrukt.CzlonPrzed = "";
            this.stanowiskoProstySlStrukt.EditMask = null;
            this.stanowiskoProstySlStrukt.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlStPr";
            this.stanowiskoProstySlStrukt.Location = new System.Drawing.Point(108, 100);
            this.stanowiskoProstySlStrukt.MaxLength = 7;
            this.stanowiskoProstySlStrukt.Name = "stanowiskoProstySlStrukt";
            this.stanowiskoProstySlStrukt.NullText = null;
            this.stanowiskoProstySlStrukt.PlikDLL = "kpnet.dll";
            this.stanowiskoProstySlStrukt.Size = new System.Drawing.Size(454, 20);
            this.stanowiskoProstySlStrukt.StosunekDlugosci = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.stanowiskoProstySlStrukt.StronaBledow = StronaWyswietlania.Prawa;
            this.stanowiskoProstySlStrukt.StronaOpisu = StronaWyswietlania.Prawa;
            this.stanowiskoProstySlStrukt.TabIndex = 7;
            this.stanowiskoProstySlStrukt.Wartosc = null;
            this.stanowiskoProstySlStrukt.OnStrukturaClick += new ProstySlownikStruktKontrolka.Struktura(this.SlStrukt_OnStrukturaClick);
            this.stanowiskoProstySlStrukt.OnSzukajClick += new Szukaj(this.stanowiskoProstySlStrukt_OnSzukajClick);
            // 
            // labelStanowisko
            // 
            this.labelStanowisko.AutoSize = true;
            this.labelStanowisko.Location = new System.Drawing.Point(9, 104);
            this.labelStanowisko.Name = "labelStanowisko";
            this.labelStanowisko.Size = new System.Drawing.Size(97, 13);
            this.labelStanowisko.TabIndex = 6;
            this.labelStanowisko.Text = "Stanowisko służb.:";
            // 
            // labelmiejscepracy
            // 
            this.labelmiejscepracy.AutoSize = true;
            this.labelmiejscepracy.Location = new System.Drawing.Point(9, 143);
            this.labelmiejscepracy.Name = "labelmiejscepracy";
            this.labelmiejscepracy.Size = new System.Drawing.Size(75, 13);
            this.labelmiejscepracy.TabIndex = 8;
            this.labelmiejscepracy.Text = "Miejsce pracy:";
            // 
            // miejscepracyText
            // 
            this.miejscepracyText._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.miejscepracyText._NazwaPola = "Miejsce pracy";
            this.miejscepracyText._PoleWymagane = false;
            this.miejscepracyText._PowiekszajPierwszaLitere = false;
            this.miejscepracyText.EditMask = null;
            this.miejscepracyText.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.miejscepracyText.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.miejscepracyText.ErrorInfo.ShowErrorMessage = false;
            this.miejscepracyText.Location = new System.Drawing.Point(108, 140);
            this.miejscepracyText.Name = "miejscepracyText";
            this.miejscepracyText.NullText = null;
            this.miejscepracyText.Size = new System.Drawing.Size(429, 20);
            this.miejscepracyText.TabIndex = 9;
            this.miejscepracyText.Tag = null;
            this.miejscepracyText.Value = "";
            // 
            // labelKalendarz
            // 
            this.labelKalendarz.AutoSize = true;
            this.labelKalendarz.Location = new System.Drawing.Point(9, 182);
            this.labelKalendarz.Name = "labelKalendarz";
            this.labelKalendarz.Size = new System.Drawing.Size(57, 13);
            this.labelKalendarz.TabIndex = 11;
            this.labelKalendarz.Text = "Kalendarz:";
            // 
            // kalendarzProstySlownik
            // 
            this.kalendarzProstySlownik._MaskaInfra = false;
            this.kalendarzProstySlownik._NazwaPola = "Kalendarz";
            this.kalendarzProstySlownik.CharacterCasing = CharacterCasing.Upper;
            this.kalendarzProstySlownik.CzlonPo = "";
            this.kalendarzProstySlownik.CzlonPrzed = "";
            this.kalendarzProstySlownik.EditMask = "aa";
            this.kalendarzProstySlownik.KlasaDziedzinowa = "Infra.XInfra.XKPSlowniki.KPSlKalen";
            this.kalendarzProstySlownik.Location = new System.Drawing.Point(108, 178);
            this.kalendarzProstySlownik.MaxLength = 2;
            this.kalendarzProstySlownik.Name = "kalendarzProstySlownik";
            this.kalendarzProstySlownik.NullText = null;
            this.kalendarzProstySlownik.PlikDLL = "XInfra.dll";
            this.kalendarzProstySlownik.Size = new System.Drawing.Size(454, 20);
            this.kalendarzProstySlownik.StosunekDlugosci = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.kalendarzProstySlownik.StronaBledow = StronaWyswietlania.Prawa;
            this.kalendarzProstySlownik.StronaOpisu = StronaWyswietlania.Prawa;
            this.kalendarzProstySlownik.TabIndex = 12;
            this.kalendarzProstySlownik.Wartosc = null;
            this.kalendarzProstySlownik.Wymagane = false;
            this.kalendarzProstySlownik.OnSzukajClick += new Szukaj(this.kalendarzProstySlownik_OnSzukajClick);
            // 
            // labelWymiarEtatu
            // 
            this.labelWymiarEtatu.AutoSize = true;
            this.labelWymiarEtatu.Location = new System.Drawing.Point(9, 205);
            this.labelWymiarEtatu.Name = "labelWymiarEtatu";
            this.labelWymiarEtatu.Size = new System.Drawing.Size(72, 13);
            this.labelWymiarEtatu.TabIndex = 13;
            this.labelWymiarEtatu.Text = "Wymiar etatu:";
            // 
            // labelSystemPlacy
            // 
            this.labelSystemPlacy.AutoSize = true;
            this.labelSystemPlacy.Location = new System.Drawing.Point(9, 230);
            this.labelSystemPlacy.Name = "labelSystemPlacy";
            this.labelSystemPlacy.Size = new System.Drawing.Size(74, 13);
            this.labelSystemPlacy.TabIndex = 17;
            this.labelSystemPlacy.Text = "System płacy:";
            // 
            // systemplacyProstySlownik
            // 
            this.systemplacyProstySlownik._MaskaInfra = false;
            this.systemplacyProstySlownik._NazwaPola = "System płacy";
            this.systemplacyProstySlownik.CharacterCasing = CharacterCasing.Upper;
            this.systemplacyProstySlownik.CzlonPo = "";
            this.systemplacyProstySlownik.CzlonPrzed = "";
            this.systemplacyProstySlownik.EditMask = "aaaaaaa";
            this.systemplacyProstySlownik.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlSysPl";
            this.systemplacyProstySlownik.Location = new System.Drawing.Point(108, 226);
            this.systemplacyProstySlownik.MaxLength = 7;
            this.systemplacyProstySlownik.Name = "systemplacyProstySlownik";
            this.systemplacyProstySlownik.NullText = null;
            this.systemplacyProstySlownik.PlikDLL = "kpnet.dll";
            this.systemplacyProstySlownik.Size = new System.Drawing.Size(454, 20);
            this.systemplacyProstySlownik.StosunekDlugosci = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.systemplacyProstySlownik.StronaBledow = StronaWyswietlania.Prawa;
            this.systemplacyProstySlownik.StronaOpisu = StronaWyswietlania.Prawa;
            this.systemplacyProstySlownik.TabIndex = 18;
            this.systemplacyProstySlownik.Wartosc = null;
            this.systemplacyProstySlownik.Wymagane = false;
            this.systemplacyProstySlownik.OnSzukajClick += new Szukaj(this.systemplacyProstySlownik_OnSzukajClick);
            // 
            // miejscewyplatyProstySlownik
            // 
            this.miejscewyplatyProstySlownik._MaskaInfra = false;
            this.miejscewyplatyProstySlownik._NazwaPola = "Miejsce wypłaty";
            this.miejscewyplatyProstySlownik.CharacterCasing = CharacterCasing.Upper;
            this.miejscewyplatyProstySlownik.CzlonPo = "";
            this.miejscewyplatyProstySlownik.CzlonPrzed = "";
            this.miejscewyplatyProstySlownik.EditMask = null;
            this.miejscewyplatyProstySlownik.KlasaDziedzinowa = "Infra.KP.Slowniki.KPSlMWyp";
            this.miejscewyplatyProstySlownik.Location = new System.Drawing.Point(108, 250);
            this.miejscewyplatyProstySlownik.MaxLength = 2;
            this.miejscewyplatyProstySlownik.Name = "miejscewyplatyProstySlownik";
            this.miejscewyplatyProstySlownik.NullText = null;
            this.miejscewyplatyProstySlownik.PlikDLL = "kpnet.dll";
            this.miejscewyplatyProstySlownik.Size = new System.Drawing.Size(454, 20);
            this.miejscewyplatyProstySlownik.StosunekDlugosci = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.miejscewyplatyProstySlownik.StronaBledow = StronaWyswietlania.Prawa;
            this.miejscewyplatyProstySlownik.StronaOpisu = StronaWyswietlania.Prawa;
            this.miejscewyplatyProstySlownik.TabIndex = 20;
            this.miejscewyplatyProstySlownik.Wartosc = null;
            this.miejscewyplatyProstySlownik.Wymagane = false;
            this.miejscewyplatyProstySlownik.OnSzukajClick += new Szukaj(this.miejscewyplatyProstySlownik_OnSzukajClick);
            // 
            // labelMiejsceWyplaty
            // 
            this.labelMiejsceWyplaty.AutoSize = true;
            this.labelMiejsceWyplaty.Location = new System.Drawing.Point(9, 254);
            this.labelMiejsceWyplaty.Name = "labelMiejsceWyplaty";
            this.labelMiejsceWyplaty.Size = new System.Drawing.Size(86, 13);
            this.labelMiejsceWyplaty.TabIndex = 19;
            this.labelMiejsceWyplaty.Text = "Miejsce wypłaty:";
            // 
            // helpButton
            // 
            this.helpButton.FlatStyle = FlatStyle.System;
            this.helpButton.Location = new System.Drawing.Point(538, 140);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(24, 20);
            this.helpButton.TabIndex = 10;
            this.helpButton.Text = "...";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // buttonZapamietajZestaw
            // 
            this.buttonZapamietajZestaw.Image = Properties.Resources.Zapisz;
            this.buttonZapamietajZestaw.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonZapamietajZestaw.Location = new System.Drawing.Point(10, 7);
            this.buttonZapamietajZestaw.Name = "buttonZapamietajZestaw";
            this.buttonZapamietajZestaw.Size = new System.Drawing.Size(175, 23);
            this.buttonZapamietajZestaw.TabIndex = 3;
            this.buttonZapamietajZestaw.Text = "&Zapamiętaj zestaw danych";
            this.buttonZapamietajZestaw.UseVisualStyleBackColor = true;
            // 
            // buttonPowtorzZestaw
            // 
            this.buttonPowtorzZestaw.Image = Properties.Resources.otworz;
            this.buttonPowtorzZestaw.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPowtorzZestaw.Location = new System.Drawing.Point(191, 7);
            this.buttonPowtorzZestaw.Name = "buttonPowtorzZestaw";
            this.buttonPowtorzZestaw.Size = new System.Drawing.Size(175, 23);
            this.buttonPowtorzZestaw.TabIndex = 4;
            this.buttonPowtorzZestaw.Text = "&Powtórz zestaw danych";
            this.buttonPowtorzZestaw.UseVisualStyleBackColor = true;
            // 
            // txtWymiarEtatuLicznik
            // 
            this.txtWymiarEtatuLicznik._AktualizujWartosc = false;
            this.txtWymiarEtatuLicznik._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtWymiarEtatuLicznik._NazwaPola = "Wymiar etatu - licznik";
            this.txtWymiarEtatuLicznik._PoleWymagane = false;
            this.txtWymiarEtatuLicznik._PowiekszajPierwszaLitere = false;
            this.txtWymiarEtatuLicznik._WyswietlajBledy = false;
            this.txtWymiarEtatuLicznik.DataType = typeof(int);
            this.txtWymiarEtatuLicznik.DisplayFormat.CustomFormat = "000";
            this.txtWymiarEtatuLicznik.DisplayFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtWymiarEtatuLicznik.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)((((C1.Win.C1Input.FormatInfoInheritFlags.NullText | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.txtWymiarEtatuLicznik.EditFormat.CustomFormat = "###";
            this.txtWymiarEtatuLicznik.EditFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtWymiarEtatuLicznik.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)((((C1.Win.C1Input.FormatInfoInheritFlags.NullText | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.txtWymiarEtatuLicznik.EditMask = null;
            this.txtWymiarEtatuLicznik.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtWymiarEtatuLicznik.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtWymiarEtatuLicznik.ErrorInfo.ShowErrorMessage = false;
            this.txtWymiarEtatuLicznik.Location = new System.Drawing.Point(108, 202);
            this.txtWymiarEtatuLicznik.Name = "txtWymiarEtatuLicznik";
            this.txtWymiarEtatuLicznik.NullText = null;
            this.txtWymiarEtatuLicznik.Size = new System.Drawing.Size(44, 20);
            this.txtWymiarEtatuLicznik.TabIndex = 14;
            this.txtWymiarEtatuLicznik.Tag = null;
            this.txtWymiarEtatuLicznik.TextDetached = false;
            this.txtWymiarEtatuLicznik.Value = 0;
            this.txtWymiarEtatuLicznik.Leave += new System.EventHandler(this.txtWymiarEtatuLicznik_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 205);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "/";
            // 
            // txtWymiarEtatuMianownik
            // 
            this.txtWymiarEtatuMianownik._AktualizujWartosc = false;
            this.txtWymiarEtatuMianownik._ErrorText = "Proszę wypełnić poprawną wartością.";
            this.txtWymiarEtatuMianownik._NazwaPola = "Wymiar etatu - mianownik";
            this.txtWymiarEtatuMianownik._PoleWymagane = false;
            this.txtWymiarEtatuMianownik._PowiekszajPierwszaLitere = false;
            this.txtWymiarEtatuMianownik.DataType = typeof(int);
            this.txtWymiarEtatuMianownik.DisplayFormat.CustomFormat = "000";
            this.txtWymiarEtatuMianownik.DisplayFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtWymiarEtatuMianownik.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)((((C1.Win.C1Input.FormatInfoInheritFlags.NullText | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.txtWymiarEtatuMianownik.EditFormat.CustomFormat = "###";
            this.txtWymiarEtatuMianownik.EditFormat.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtWymiarEtatuMianownik.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)((((C1.Win.C1Input.FormatInfoInheritFlags.NullText | C1.Win.C1Input.FormatInfoInheritFlags.EmptyAsNull) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimStart) 
            | C1.Win.C1Input.FormatInfoInheritFlags.TrimEnd)));
            this.txtWymiarEtatuMianownik.EditMask = null;
            this.txtWymiarEtatuMianownik.ErrorInfo.ErrorMessage = "Wartość nie pasuje do maski";
            this.txtWymiarEtatuMianownik.ErrorInfo.ErrorMessageCaption = "Błąd maski";
            this.txtWymiarEtatuMianownik.ErrorInfo.ShowErrorMessage = false;
            this.txtWymiarEtatuMianownik.Location = new System.Drawing.Point(172, 202);
            this.txtWymiarEtatuMianownik.Name = "txtWymiarEtatuMianownik";
            this.txtWymiarEtatuMianownik.NullText = null;
            this.txtWymiarEtatuMianownik.Size = new System.Drawing.Size(44, 20);
            this.txtWymiarEtatuMianownik.TabIndex = 16;
            this.txtWymiarEtatuMianownik.Tag = null;
            this.txtWymiarEtatuMianownik.TextDetached = false;
            this.txtWymiarEtatuMianownik.Value = 0;
            this.txtWymiarEtatuMianownik._CustomValidation += new ValidateControl(this.txtWymiarEtatuMianownik__CustomValidation);
            // 
            // btnKopiuj
            // 
            this.btnKopiuj.Image = Properties.Resources.otworz;
            this.btnKopiuj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnKopiuj.Location = new System.Drawing.Point(247, 23);
            this.btnKopiuj.Name = "btnKopiuj";
            this.btnKopiuj.Size = new System.Drawing.Size(175, 23);
            this.btnKopiuj.TabIndex = 21;
            this.btnKopiuj.TabStop = false;
            this.btnKopiuj.Text = "Kopiuj z poprzedniej umowy";
            this.btnKopiuj.UseVisualStyleBackColor = true;
            this.btnKopiuj.Click += new System.EventHandler(this.btnKopiuj_Click);
            // 
            // KPZATR_ANEKS_DATA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(589, 511);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "KPZATR_ANEKS_DATA";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edycja danych umowy / aneksu";
            this.groupDaneDoEdycji.ResumeLayout(false);
            this.groupDaneDoEdycji.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imionanazwiskoText)).EndInit();
            this.panelPrzyciski.ResumeLayout(false);
            this.groupWybranaOsoba.ResumeLayout(false);
            this.groupWybranaOsoba.PerformLayout();
            this.panelMid.ResumeLayout(false);
            this.groupUmowa.ResumeLayout(false);
            this.groupUmowa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolnazwaumowyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sposobzakonczText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznosciodDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okreswaznoscidoDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazakonczDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datazmianyDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.miejscepracyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWymiarEtatuLicznik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWymiarEtatuMianownik)).EndInit();
            this.ResumeLayout(false);
        }

        #region Klasa wartości początkowych
        /// <summary>
        /// Tracks, for nine fixed controls, whether each still holds the value recorded by the last
        /// ZapamietanieWartosciPocz. slistModif is keyed by control name and sorted, and both
        /// snapshot lists use the same index as the sorted keys, found with IndexOfKey.
        /// </summary>
        internal class WartosciPoczatkowe
        {
            private String			miejscepracyDefault = "";

			private ArrayList		alistPocz = null;
            private ArrayList		alistNowe = null;
            private SortedList<String, Boolean> slistModif = null;
            private Int32			rozmiartablic = 0;

            /// <summary>
            /// Returns true when the control was unchanged at the last
            /// Sprawdzenie_ModyfikacjaWartosci and false before any check has run; a control
            /// outside the nine names throws KeyNotFoundException.
            /// </summary>
            public Boolean this[Control kontrolka]
            {
                get
                {
                    return (Boolean)this.slistModif[kontrolka.Name];
                }
            }

			internal WartosciPoczatkowe(KPZATR_ANEKS_DATA ref_src)
			{
				this.slistModif = new SortedList<String, Boolean>();
                this.slistModif.Add(ref_src.txtWymiarEtatuLicznik.Name, false);
                this.slistModif.Add(ref_src.txtWymiarEtatuMianownik.Name, false);
                this.slistModif.Add(ref_src.kalendarzProstySlownik.Name, false);
                this.slistModif.Add(ref_src.komorkaProstySlStrukt.Name, false);
                this.slistModif.Add(ref_src.miejscepracyText.Name, false);
				this.slistModif.Add(ref_src.miejscewyplatyProstySlownik.Name, false);
				this.slistModif.Add(ref_src.stanowiskoProstySlStrukt.Name, false);
				this.slistModif.Add(ref_src.systemplacyProstySlownik.Name, false);
                this.slistModif.Add(ref_src.zakladProstySlStrukt.Name, false);

				this.rozmiartablic = this.slistModif.Count;
                // Both lists are pre-filled with nulls so that ZapamietanieWartosci can assign by
                // index; a null slot means "empty".
                this.alistPocz = new ArrayList(this.rozmiartablic);
                this.alistNowe = new ArrayList(this.rozmiartablic);
                for (int i = 0; i < this.rozmiartablic; i++)
                {
                    this.alistNowe.Add(null);
                    this.alistPocz.Add(null);
                }
			}

            /// <summary>
            /// Normalises each value before it is stored: an FTE part that is DBNull or 0 becomes
            /// null, otherwise its text; a work place equal to miejscepracyDefault becomes null;
            /// dictionary controls store their Wartosc object as is.
            /// </summary>
            private void ZapamietanieWartosci(ArrayList ref_alist, KPZATR_ANEKS_DATA ref_src)
            {
				String nazwakontrolki = ref_src.txtWymiarEtatuLicznik.Name;
                Int32 indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
				ref_alist[indkolwydruku] = (ref_src.txtWymiarEtatuLicznik.ValueIsDbNull || (ushort)ref_src.txtWymiarEtatuLicznik.Value == 0) ? null : ref_src.txtWymiarEtatuLicznik.Value.ToString();
				
				nazwakontrolki = ref_src.txtWymiarEtatuMianownik.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
				ref_alist[indkolwydruku] = (ref_src.txtWymiarEtatuMianownik.ValueIsDbNull || (ushort)ref_src.txtWymiarEtatuMianownik.Value == 0) ? null : ref_src.txtWymiarEtatuMianownik.Value.ToString();
				
                nazwakontrolki = ref_src.kalendarzProstySlownik.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.kalendarzProstySlownik.Wartosc;

				nazwakontrolki = ref_src.komorkaProstySlStrukt.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.komorkaProstySlStrukt.Wartosc;

                nazwakontrolki = ref_src.miejscepracyText.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = (ref_src.miejscepracyText.Text == this.miejscepracyDefault) ? null : ref_src.miejscepracyText.Text;

				nazwakontrolki = ref_src.miejscewyplatyProstySlownik.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.miejscewyplatyProstySlownik.Wartosc;

				nazwakontrolki = ref_src.stanowiskoProstySlStrukt.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.stanowiskoProstySlStrukt.Wartosc;

                nazwakontrolki = ref_src.systemplacyProstySlownik.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.systemplacyProstySlownik.Wartosc;

				nazwakontrolki = ref_src.zakladProstySlStrukt.Name;
                indkolwydruku = this.slistModif.IndexOfKey(nazwakontrolki);
                ref_alist[indkolwydruku] = ref_src.zakladProstySlStrukt.Wartosc;
			}
			
			internal void ZapamietanieWartosciPocz(KPZATR_ANEKS_DATA ref_src)
			{
			    this.ZapamietanieWartosci(this.alistPocz, ref_src);
			}

			/// <summary>
			/// Snapshots the current values into alistNowe and compares each slot with alistPocz,
			/// using null equality or Equals. It sets each control's flag to true when unchanged
			/// and returns true if at least one control differs.
			/// </summary>
			internal Boolean Sprawdzenie_ModyfikacjaWartosci(KPZATR_ANEKS_DATA ref_src)
			{
			    this.ZapamietanieWartosci(this.alistNowe, ref_src);
			    Boolean brak_modif;
			    Boolean zwrotmodyfikacja = false;
				String klucz = "";

				for (int i = 0; i < this.rozmiartablic; i++)
                {
					klucz = this.slistModif.Keys[i];
					
					if (this.alistPocz[i] == null)
                        brak_modif = (this.alistNowe[i] == null);
					else
						brak_modif = (this.alistPocz[i].Equals(this.alistNowe[i]));
					
					this.slistModif[klucz] = brak_modif;
                    if (zwrotmodyfikacja == false)
                        zwrotmodyfikacja = !brak_modif;
                }
				return zwrotmodyfikacja;
			}
        }
        #endregion
    }
}
