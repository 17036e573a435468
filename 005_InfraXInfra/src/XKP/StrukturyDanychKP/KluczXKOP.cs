// Key of a person in the personal lists (XKOP): dictionary symbol and employee number.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Klucz osoby w kartotece osobowej XKOP: symbol słownika (np. "XKP") i nr ewidencyjny.
	/// </summary>
	public class KluczXKOP {
		private string sySlow;
		private int nrEwid;
		public KluczXKOP(string sySlow, int nrEwid) {
			this.sySlow = sySlow;
			this.nrEwid = nrEwid;
		}
		public string SySlow { get { return this.sySlow; } }
		public int NrEwid { get { return this.nrEwid; } }
		public override bool Equals(object obj) {
			KluczXKOP k = obj as KluczXKOP;
			return k != null && k.nrEwid == this.nrEwid && string.Equals(k.sySlow, this.sySlow);
		}
		public override int GetHashCode() { return this.nrEwid.GetHashCode() ^ (this.sySlow ?? "").GetHashCode(); }
		public override string ToString() { return this.sySlow + "/" + this.nrEwid; }
	}
}
