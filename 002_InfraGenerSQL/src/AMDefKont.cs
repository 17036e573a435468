// Missing domain class (its caller: FrmAmorPobierzExcel): the cost accounts of a fixed asset in a
// month (table AMDefKont, key Rok + Mies + KRST + NrInw + NrKol) - the account of the depreciation
// that counts as tax cost (MPKSKUP) and the one that does not (MPKNSKUP), with the share in percent.
namespace Infra.GenerSQL
{
	/// <summary>
	/// Konto kosztów amortyzacji środka trwałego w miesiącu (tabela AMDefKont).
	/// </summary>
	public class AMDefKont : Infra.NFK.FKTabela
	{
		static readonly string[] klucz = { "rok", "mies", "kRST", "nrInw", "nrKol" };
		protected override string[] Klucz { get { return klucz; } }

		public int rok;
		public int mies;
		public int kRST;
		public string nrInw;
		public int nrKol;
		public string grNum;
		public int nrDok;
		public int rokS;
		public string mPKSKUP;
		public string mPKNSKUP;
		public decimal udzialProcent;
	}
}
