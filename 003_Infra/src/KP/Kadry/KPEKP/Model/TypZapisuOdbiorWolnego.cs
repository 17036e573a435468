// Rodzaj zapisu odbioru czasu wolnego za nadgodziny (KPCzPOdbiorWolnego.TypZapisu): brakował w
// częściach; CntrlHarmonogramy.OdbiorWolnego zapisuje odbiór powiązany z wpisem ewidencji czasu pracy.
namespace Infra.KP.Kadry.KPEKP.Model
{
    /// <summary>Rodzaj zapisu odbioru wolnego.</summary>
    public enum TypZapisuOdbiorWolnego
    {
        /// <summary>Odbiór wolnego za godziny wpisu ewidencji czasu pracy (KPCzPEwid).</summary>
        KPCzPEwid
    }

    public static class TypZapisuOdbiorWolnegoRozszerzenia
    {
        /// <summary>Kod rodzaju zapisu w bazie.</summary>
        public static string DajKod(this TypZapisuOdbiorWolnego typ)
        {
            switch (typ)
            {
                case TypZapisuOdbiorWolnego.KPCzPEwid: return "E";
                default: return typ.ToString().Substring(0, 1);
            }
        }
    }
}
