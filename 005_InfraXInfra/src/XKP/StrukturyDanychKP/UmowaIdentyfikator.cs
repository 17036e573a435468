// Identifier of an employment contract: employee number, contract type and contract number.
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Identyfikator umowy: nr ewidencyjny, typ umowy, nr umowy.
	/// </summary>
	public class UmowaIdentyfikator {
		private int nrEwid;
		private TypUmowyEnum typUmowy;
		private string nrUmowy;
		public UmowaIdentyfikator() { }
		public UmowaIdentyfikator(int nrEwid, TypUmowyEnum typUmowy, string nrUmowy) {
			this.nrEwid = nrEwid;
			this.typUmowy = typUmowy;
			this.nrUmowy = nrUmowy;
		}
		/// <summary>Typ umowy podany kodem zapisu w bazie ('1'..'4').</summary>
		public UmowaIdentyfikator(int nrEwid, char typUmowy, string nrUmowy)
			: this(nrEwid, KPEnumParser.DajTypUmowy(typUmowy), nrUmowy) { }
		public UmowaIdentyfikator(int nrEwid, string typUmowy, string nrUmowy)
			: this(nrEwid, KPEnumParser.DajTypUmowy(typUmowy), nrUmowy) { }
		public int NrEwid { get { return this.nrEwid; } set { this.nrEwid = value; } }
		public TypUmowyEnum TypUmowy { get { return this.typUmowy; } set { this.typUmowy = value; } }
		public string NrUmowy { get { return this.nrUmowy; } set { this.nrUmowy = value; } }
		/// <summary>Kod typu umowy, jak w bazie.</summary>
		public char TypUmowyKod { get { return KPEnumRozszerzenia.DajKod(this.typUmowy)[0]; } }
		public override bool Equals(object obj) {
			UmowaIdentyfikator u = obj as UmowaIdentyfikator;
			if (u == null) return false;
			return u.nrEwid == this.nrEwid && KPEnumRozszerzenia.DajKod(u.typUmowy) == KPEnumRozszerzenia.DajKod(this.typUmowy)
				&& string.Equals((u.nrUmowy ?? "").Trim(), (this.nrUmowy ?? "").Trim());
		}
		public override int GetHashCode() {
			return this.nrEwid.GetHashCode() ^ KPEnumRozszerzenia.DajKod(this.typUmowy).GetHashCode() ^ (this.nrUmowy ?? "").Trim().GetHashCode();
		}
		public override string ToString() {
			return this.nrEwid.ToString() + "/" + KPEnumRozszerzenia.DajKod(this.typUmowy) + "/" + this.nrUmowy;
		}
	}
}
