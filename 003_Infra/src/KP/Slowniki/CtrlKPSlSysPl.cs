/*
 * Manages the pay-system dictionary through one object that the static DajUchwyt keeps only if
 * InicjowanieObiektow succeeds. That setup resolves the dictionary header, builds the
 * settlement-period collection and obtains two helper handles. The three Wywolanie methods set the
 * working mode, create the SlSysPl form on first use, load this dictionary's rows into the shared
 * dataset, and then show the form or search it. Edits made in the form are copied into the dataset
 * by ZapamietanieDanychDataSet. ZapisanieDanychDoBazy and UsuniecieZapisu write to the database
 * inside a transaction on the static connection, which SetBaza must supply first.
 */
using System;
using Infra.Standardy;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using System.Windows.Forms;
using Infra.Formy;

namespace Infra.KP.Slowniki
{
    [InitDb]
    public class CtrlKPSlSysPl: WywolaniePozycjiInfraMenu<IObslugaWOkresieWywolaniaInfraMenu>
    {
        /// <summary>
        /// Created at the end of InicjowanieObiektow whatever the outcome, then replaced by the
        /// object that DajObszarSlownika returns on each load.
        /// </summary>
        private KPSLSYSPLDataSet dataset = null;
        public KPSLSYSPLDataSet KPSlSysPlDataSet
        {
            get { return dataset; }
            set { dataset = value; }
        }

        private CtrlKPTerminy refCtrlKPTerminy = null;
        public CtrlKPTerminy RefCtrlKPTerminy { get { return refCtrlKPTerminy; } }
        private CtrlXSlSkPl refCtrlXSlSkPl = null;
        public CtrlXSlSkPl RefCtrlXSlSkPl { get { return refCtrlXSlSkPl; } }

        private OkresyObrachKPCollection okresyObrachKP = null;
        public OkresyObrachKPCollection OkresyObrachKP 
        {
            get { return okresyObrachKP; }
            set { okresyObrachKP = value; }
        }

        /// <summary>
        /// Being virtual, a derived class can supply another symbol. Both the header lookup and the
        /// data load use this value.
        /// </summary>
        public virtual string SymbolSlSysPl
        {
            get { return XKPConst.SymbolSlSysPl; }
        }

        private XNagObEw xkpNagObEw = null;
        public XNagObEw XKPNagObEw { get { return xkpNagObEw; } }

		private TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
		public TrybPracySlownikaEnum TrybPracySlownika { get { return trybPracySlownika; } }

		/// <summary>
		/// Shared by every instance. SetBaza must be called before ZapisanieDanychDoBazy or
		/// UsuniecieZapisu, which use it directly.
		/// </summary>
		private static Infra.Bazy.DostepBd baza = null;
		public static void SetBaza(Infra.Bazy.DostepBd baza1) { baza = baza1; }


		/// <summary>
		/// Private, so instances can only come from DajUchwyt, which runs the initialisation.
		/// </summary>
		private CtrlKPSlSysPl(Uprawnienia par_uprawnienia) : base(par_uprawnienia) { }

		/// <summary>
		/// Returns null when any initialisation step fails; the matching message has already been
		/// shown by then.
		/// </summary>
		public static CtrlKPSlSysPl DajUchwyt(Uprawnienia par_uprawnienia)
        {
            CtrlKPSlSysPl uch = new CtrlKPSlSysPl(par_uprawnienia);
            if (uch.InicjowanieObiektow())
                return uch;
            else
                return null;
        }

        /// <summary>
        /// Each step runs only if all earlier steps succeeded, so the first failure decides which
        /// message the user sees. The dataset is created regardless.
        /// </summary>
        private bool InicjowanieObiektow()
        {
            bool ok = false;
            string symb = SymbolSlSysPl;
            // Checking existence before fetching gives separate messages for a missing symbol
            // (KP006) and a failed fetch (KP007).
            if (XNagObEw.PoszukiwanyXNagObEwSymbol(symb))
            {
                xkpNagObEw = XNagObEw.DajXNagObEw(symb);
                if (xkpNagObEw == null)
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP007(symb));
                else
                    ok = true;
            }
            else
                OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP006(symb));

            if(ok)
            {
                try
                {
                    okresyObrachKP = new OkresyObrachKPCollection(false);
                }
                catch
                {
                    ok = false;
                    OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP008);
                }
            }

            if (ok)
            {
            	// A null handle means the helper refused to initialise. It is reported under the
            	// XSlSkPl object name.
            	refCtrlXSlSkPl = CtrlXSlSkPl.DajUchwyt(uprawnienia);
            	if (refCtrlXSlSkPl == null) ok = false;
                if (!ok) OknaDialogowe.AsteriskSzablon(KomunikatyXINFRA.XKP.XKP001(XKPNazwyObiektow.XSlSkPl));
            }
            if (ok)
            {
            	try 
                {
                    refCtrlKPTerminy = CtrlKPTerminy.DajUchwyt(uprawnienia);
                    refCtrlKPTerminy.UstawTerminyKPWyplata();
                    if (refCtrlKPTerminy == null) ok = false; 
            	} 
            	catch 
            	{
            		ok = false;
            	}
               	if (!ok) OknaDialogowe.AsteriskSzablon(KomunikatyKP.KP.KP003("KPTerminy"));
            }

            // Built even when ok is false, so a failed instance still holds an empty dataset with
            // the computed column.
            dataset = new KPSLSYSPLDataSet();
            RodzajStawkiSystemuPlacyLista rs = new RodzajStawkiSystemuPlacyLista();
            // Sets the description column as a computed expression from the rate-kind list, so
            // descriptions follow the stored rate-kind code without extra queries.
            dataset.KPSlSysPl._RodzajStawkiOpisColumn.Expression = rs.WyrazenieColumnExpression();
            return ok;
        }

        [InfraExecutable("NKP", "Słownik systemów płacy z pełną obsługą")]
        [InfraPerm("KP", "SLKADRY", "ORGANIZ")]
        public void WywolanieSlSysPlPelnaObsluga() { WywolanieSlSysPlPelnaObsluga(null); }
        /// <summary>
        /// The form is created and the data loaded only on the first call. Later calls reuse the
        /// same form and bring it to the front if it is already visible.
        /// </summary>
        public void WywolanieSlSysPlPelnaObsluga(IWin32Window oknoRodzica)
       	{
			trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;
        	if (ObslugaWywolaniaInfraMenu == null)
        	{
        		ObslugaWywolaniaInfraMenu = SlSysPl.InitSlSysPl( this );
        		WczytanieDanychKPSLSYSPLDataSet();
			}
			if (ObslugaWywolaniaInfraMenu.Visible)
			{
				ObslugaWywolaniaInfraMenu.Activate();
			}
			else
			{
				ObslugaWywolaniaInfraMenu.WywolanieInfraMenu( 0, oknoRodzica );
			}
        }


        /// <summary>
        /// Returns whatever record the form's Szukaj yields for the given period and optional
        /// system code. The data is loaded only when the form is first created.
        /// </summary>
        public KPSlSysPl WywolanieSlSysPlPomoc( int okresobrach, IWin32Window oknoRodzica, string sysPl = null )
        { 
   			trybPracySlownika = TrybPracySlownikaEnum.Pomoc;
            SlSysPl spl = ObslugaWywolaniaInfraMenu as SlSysPl;
        	if (ObslugaWywolaniaInfraMenu == null)
        	{
        		ObslugaWywolaniaInfraMenu = spl = SlSysPl.InitSlSysPl(this);
        		WczytanieDanychKPSLSYSPLDataSet();
			}
        	return spl.Szukaj(okresobrach, oknoRodzica, sysPl);
        }

        public KPSlSysPl WywolanieSlSysPlPomocZPelnaObsluga(int okresobrach, IWin32Window oknoRodzica, string sysPl = null) 
        {
   			trybPracySlownika = TrybPracySlownikaEnum.PomocZPelnaObsluga;
            SlSysPl spl = ObslugaWywolaniaInfraMenu as SlSysPl;
        	if (ObslugaWywolaniaInfraMenu == null)
        	{
        		ObslugaWywolaniaInfraMenu = spl = SlSysPl.InitSlSysPl(this);
        		WczytanieDanychKPSLSYSPLDataSet();
			}
        	return spl.Szukaj(okresobrach, oknoRodzica, sysPl);
        }

        /// <summary>
        /// Does nothing until InicjowanieObiektow has created the dataset. Load errors are
        /// shown to the user, and the dataset may stay cleared after a failed load.
        /// </summary>
        public void WczytanieDanychKPSLSYSPLDataSet()
        {
        	if (dataset == null) return;
            dataset.CzyszczeniePrzedWczytaniemDanych();
            try
            {
            	// The reference is replaced with the object returned by the loader. On an
            	// exception the cleared dataset stays and only the message is shown.
            	dataset = (KPSLSYSPLDataSet)KPSlSysPl.DajObszarSlownika(SymbolSlSysPl, dataset);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void ZapamietanieDanychDataSet(KPSlSysPl kpsl)
        {
            // Changes only the in-memory row; nothing reaches the database here.
            dataset.KPSlSysPl.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Stamps the current time and operator login, then updates the row if the key exists or
        /// inserts it otherwise. Any exception rolls back and returns false, and the exception is
        /// not passed on.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPSlSysPl kpsl)
		{
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			try
			{
			    kpsl.dataCzas = DateTime.Now;
            if (this.UprawnieniaOperatora != null) kpsl.oper = this.UprawnieniaOperatora.Login;
				// The connection is already open here, so Modyfikuj joins this transaction instead
				// of opening its own.
				if (KPSlSysPl.CzyIstnieje(kpsl.sySlow, kpsl.kod)) kpsl.Modyfikuj(); else kpsl.Dopisz();
			}
			catch (Exception)
			{
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;
		}

                        /// <summary>
                        /// The dataset row is removed only after Usun returns without throwing, and
                        /// before the commit. The window parameter is not used.
                        /// </summary>
                        public bool UsuniecieZapisu(KPSlSysPl kpsl, Form oknowywolujace)
		{
			baza.OtworzPolaczenie();
			baza.OtworzTransakcje();
			try
			{
                if (kpsl.Usun())
                    dataset.KPSlSysPl.UsunZapisSlownika(kpsl.sySlow, kpsl.kod);
			}
			catch (Exception)
			{
				baza.ZamknijTransakcje(false);
				baza.ZamknijPolaczenie();
				return false;
			}
			baza.ZamknijTransakcje(true);
			baza.ZamknijPolaczenie();
			return true;
		}
    }
}
