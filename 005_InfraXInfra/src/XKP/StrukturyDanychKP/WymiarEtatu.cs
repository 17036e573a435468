using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Struktura do przechowywania wymiaru etatu (to samo co wektor wymiaru)
	/// Zawiera licznik i mianownik
	/// </summary>
	public struct WymiarEtatu {
		/// <summary>
		/// Being a struct field, it is copied along with every copy of WymiarEtatu.
		/// </summary>
		private UlamekZwykly Fraction;
		public static WymiarEtatu Zero { 
			get {
				// Gives a fraction that reads as zero through DecimalValue.
				return new WymiarEtatu() { DecimalEtat = decimal.Zero } ;
			}
		}
	
		///<summary>Konstruktor z parametrem w postaci etatu00L00M</summary>
		public WymiarEtatu(string etat00L00M) {
			this.Fraction=new UlamekZwykly();
			this.FromString00L00M(etat00L00M);
		}
		public static WymiarEtatu DajWymiar(string etat00L00M) {
			return new WymiarEtatu(etat00L00M);
		}
		public int Licznik {
			get { return this.Fraction.Licznik; }
			set { this.Fraction.Licznik = value; }
		}
		public int Mianownik {
			get { return this.Fraction.Mianownik; }
			set { this.Fraction.Mianownik = value; }
		}
		///<summary>
		///Wektor wymiaru zostanie ustawiony na domyslny (jedynkowy)
		///</summary>
		public WymiarEtatu SetDefaultEtat() { 
			Fraction.Default();
			return this;
		}
		///<summary>
		///Inicjalizowanie wektora wymiaru na etatu00L00M
		///</summary>
		///<param name="etattxt">"000/111"</param>
		public WymiarEtatu FromString00L00M(string etattxt) {
			try {
				// The expected format is "LLL/MMM", for example "001/002" gives 1/2.
				if(etattxt.Length == 7 && etattxt[3] == '/') {	// poprawny format
					int l = int.Parse(etattxt.Substring(0, 3));
					int m = int.Parse(etattxt.Substring(4, 3));
					// A zero on either side is stored as 0/1, so the fraction is never 0/0.
					if(l == 0 || m == 0) {	// poprawne dane, ale ZERO etat (okres wyeliminowany)
						this.Licznik = 0;
						this.Mianownik = 1;
					}
					else {
						this.Licznik = l;
						this.Mianownik = m;
					}
					// Returns a copy; the caller's variable is updated only through the
					// constructor or direct use.
					return this;
				}
			}
			catch {}
			// probujemy dalej interpretować string
			if(!int.TryParse(etattxt.PadRight(3, '0').Substring(0, 3), out this.Fraction.Licznik))
				this.Licznik = 0;
			// A short string is padded with '0', for example "1" becomes "1000000", giving 100/1
			// through this path.
			if(!int.TryParse(etattxt.PadRight(7, '0').Substring(4, 3), out this.Fraction.Mianownik) || this.Mianownik == 0) {
				this.Mianownik = 1;
			}
			return this;
		}
		/// <summary>
		/// Hides object.ToString with a new member, so a call through object or string formatting
		/// does not use it.
		/// </summary>
		public new string ToString() {
			return this.Licznik.ToString("000") + "/" + this.Mianownik.ToString("000");
		}
		public decimal DecimalEtat { get { return Fraction.DecimalValue; } set { Fraction.DecimalValue = value; } }
	} // public struct WymiarEtatu
}
