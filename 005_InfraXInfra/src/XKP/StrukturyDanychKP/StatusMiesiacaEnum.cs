// Status miesięcy, które okno warunków akcji grupowej dopuszcza (otwarty, zamknięty albo oba). Brakował w
// częściach (wywołanie: 003 KPEKP_HARCZP/Widok/CntrlMenu.cs).
namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>Status miesiąca harmonogramów / okresu.</summary>
	public enum StatusMiesiacaEnum {
		Otwarty,
		Zamkniety,
		ZamknietyLubOtwarty
	}
}
