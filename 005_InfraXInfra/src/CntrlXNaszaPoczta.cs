/*
 * Opens and backs a dialog for managing mail accounts, using the permissions object given at
 * construction. PokazSlownik shows the main form modally and hands it this controller; GetData
 * reloads the table; Dodaj and Modyfikuj open a new detail form per call.
 */
using System.Windows.Forms;
using Infra;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;


namespace Infra.XInfra
{
	[Infra.Formy.InfraExecutable("Infra", "Słownik naszych kont pocztowych")]
	public class CntrlXNaszaPoczta
	{
		
		public int idPoczty;
		public MailAccount xNaszaPoczta = null;

		private FrmXNaszaPoczta frmMain = null;

        /// <summary>
        /// Passed to every form this controller creates.
        /// </summary>
        private Uprawnienia upr = null;


        public CntrlXNaszaPoczta(Uprawnienia pUpr)
	    {
	        upr = pUpr;
	    }

	    public static CntrlXNaszaPoczta DajUchwyt(Uprawnienia pUpr)
	    {
            return new CntrlXNaszaPoczta(pUpr);
	    }

		[Infra.Formy.InfraExecutable("Infra", "Słownik naszych kont pocztowych")]
		[Infra.Formy.InfraPerm("INFRA", "ADMINISTRATOR", "POCZTA")]
		public void PokazSlownik()
		{
			frmMain = new FrmXNaszaPoczta(upr, this);
            frmMain.ShowDialog();
            // Forms shown with ShowDialog are not disposed when closed, so this is done here.
            frmMain.Dispose();
		}

		public DSXNaszaPoczta GetData(DSXNaszaPoczta dsXNaszaPoczta)
		{
			// Clearing first leaves only the rows that DajWszystko adds, not those from an earlier
			// load.
			dsXNaszaPoczta.XNaszaPoczta.Clear();			
			MailAccount.DajWszystko(dsXNaszaPoczta);
			
			return dsXNaszaPoczta;
		}

        public MailAccount Dodaj(IWin32Window oknoRodzica)
		{
			
            // The form's return value is passed back to the caller unchanged.
            FrmXNaszaPocztaDM frmXNaszaPoczta = new FrmXNaszaPocztaDM(upr, this);
			return frmXNaszaPoczta.Dodaj(oknoRodzica);
		}

		public MailAccount Modyfikuj(MailAccount ent, IWin32Window oknoRodzica)
		{			
            FrmXNaszaPocztaDM frmXNaszaPoczta = new FrmXNaszaPocztaDM(upr, this);
			return frmXNaszaPoczta.Modyfikuj(ent,oknoRodzica);
            
		}
		
	}
}
