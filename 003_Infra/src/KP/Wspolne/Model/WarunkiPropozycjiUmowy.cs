/*
 * Conditions for choosing a default contract. KontekstWybranychOsob fills only NrEwid and leaves
 * the three nullable filters null.
 */
using Infra.Typy;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Wspolne.Model
{
    public class WarunkiPropozycjiUmowy
    {
        public int NrEwid { get; set; }
        public TypUmowyOPraceEnum? TypUmowyOPrace { get; set; }
        public TypUmowyEnum? TypUmowy { get; set; }
        public PrzedzialCzasu PrzedzialCzasu { get; set; }
    }
}
