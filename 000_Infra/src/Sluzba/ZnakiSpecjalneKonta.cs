// Framework type (missing from the given parts): the special characters of an account number of
// the chart of accounts (XTPKOpis), used to split an account into its levels: the separator of
// levels, and the opening and closing characters between which a separator does not split.
namespace Infra.Sluzba
{
    /// <summary>Znaki specjalne numeru konta: rozdzielający poziomy oraz otwierający i zamykający.</summary>
    public class ZnakiSpecjalneKonta
    {
        /// <summary>Znak rozdzielający poziomy konta.</summary>
        public char ZnakRozdzielajacy { get; set; }

        /// <summary>Znak otwierający fragment, w którym znak rozdzielający nie dzieli konta.</summary>
        public char ZnakOtwierajacy { get; set; }

        /// <summary>Znak zamykający ten fragment.</summary>
        public char ZnakZamykajacy { get; set; }
    }
}
