/*
 * Stores the static database access and permission objects the XKPRozdKo queries and writes rely
 * on.
 */
namespace Infra.XInfra {
	[Formy.InitDb]
	[Formy.InitUpr]
    public partial class XKPRozdKo {
		public static void SetBaza( Bazy.DostepBd baza1 ) { baza = baza1; }
		public static void SetUprawnienia(Bezpieczenstwo.Uprawnienia upr1) { upr = upr1; }
		private static Bazy.DostepBd baza;
		private static Bezpieczenstwo.Uprawnienia upr;
	}
}
