/*
 * Holds a pair of strings, a symbol and a type mask. The constructor turns null arguments into
 * empty strings, and only the mask can be changed later, through its setter.
 */
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Summary description for TypSkladnikaPlacy.
	/// </summary>
	public class TypSkladnikaPlacy {
		
		private string symbolSlSkPl="";
		public string SymbolSlSkPl { get { return this.symbolSlSkPl; } }
		
		private string maskaTypu="";
		public string MaskaTypu { get { return this.maskaTypu; } set { this.maskaTypu = value; } }

		public TypSkladnikaPlacy(string symbolslskpl, string maskatypu) { 
			if (symbolslskpl==null)
				this.symbolSlSkPl="";
			else
				this.symbolSlSkPl=symbolslskpl;
			if (maskatypu==null)
				this.maskaTypu="";
			else
				this.maskaTypu=maskatypu;
		}
	}
}
