// Contract type of KP. The value's first digit is the code kept in the database ('1' umowa o pracę,
// '2' zlecenie, '3' o dzieło, '4' inne cywilnoprawne); the other names are the callers' synonyms.
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Typ umowy. Pierwsza cyfra wartości jest kodem typu umowy (zob. TypUmowy.Symbol).
	/// </summary>
	public enum TypUmowyEnum {
		/// <summary>obie grupy umów (o pracę i cywilnoprawne)</summary>
		Oba = 0,
		dowolna = Oba,
		UmowaOPrace = 1,
		UMOWA = UmowaOPrace,
		UoP = UmowaOPrace,
		umowaOPrace = UmowaOPrace,
		UmowyOPrace = UmowaOPrace,
		OUmowaOPrace = UmowaOPrace,
		StosunekPracy = UmowaOPrace,
		Umowa_umowa = UmowaOPrace,
		kodex = UmowaOPrace,
		PracaNaEtatInVar = UmowaOPrace,
		O = UmowaOPrace,
		NPK = UmowaOPrace,
		UmowaZlecenie = 2,
		Zlecenie = UmowaZlecenie,
		zlecenie = UmowaZlecenie,
		UmowaCywilnoPrawnawZlecenie = UmowaZlecenie,
		ProwizyjneUmowyZlecenia_itp = UmowaZlecenie,
		UmowaODzielo = 3,
		UD = UmowaODzielo,
		UmowaCywilnoPrawnaoDzielo = UmowaODzielo,
		/// <summary>inne umowy cywilnoprawne (TypUmowy.UmowaCywilnoprawna)</summary>
		Inne = 4,
		UmowaCywilnoprawna = Inne,
		cywilna = Inne,
		CYWILNOPRAWNA = Inne,
		UmowaCywilnoPrawnaagencyjna = Inne,
		UmowaCywilnoPrawnaoPraceTymczasowa = Inne,
		TCH = Inne
	}
}
