// Days of the week with their Polish names; SymbolIndex is the day's number as DniTygodniaEnum counts it
// (Monday 1 ... Sunday 7), the value kept in KPKalenNorRok.WolnyDT.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Dzień tygodnia: numer (SymbolIndex), symbol i nazwa.</summary>
	public class DniTygodniaPL : SymbolOpis {
		public static readonly DniTygodniaPL Poniedzialek = new DniTygodniaPL(DniTygodniaEnum.Poniedzialek, "Pn", "poniedziałek");
		public static readonly DniTygodniaPL Wtorek = new DniTygodniaPL(DniTygodniaEnum.Wtorek, "Wt", "wtorek");
		public static readonly DniTygodniaPL Sroda = new DniTygodniaPL(DniTygodniaEnum.Sroda, "Śr", "środa");
		public static readonly DniTygodniaPL Czwartek = new DniTygodniaPL(DniTygodniaEnum.Czwartek, "Cz", "czwartek");
		public static readonly DniTygodniaPL Piatek = new DniTygodniaPL(DniTygodniaEnum.Piatek, "Pt", "piątek");
		public static readonly DniTygodniaPL Sobota = new DniTygodniaPL(DniTygodniaEnum.Sobota, "So", "sobota");
		public static readonly DniTygodniaPL Niedziela = new DniTygodniaPL(DniTygodniaEnum.Niedziela, "Nd", "niedziela");
		private readonly int symbolIndex;
		public DniTygodniaPL(DniTygodniaEnum dzien, string symbol, string opis) : base(symbol, opis) {
			this.symbolIndex = (int)dzien;
		}
		public int SymbolIndex { get { return this.symbolIndex; } }
	}
}
