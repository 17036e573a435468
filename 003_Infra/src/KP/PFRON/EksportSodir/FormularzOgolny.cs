/*
 * Holds a named XML document together with a validator and an optional map of decimal values keyed
 * by code; validation is delegated to the validator and values are looked up by code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Infra.Xml;

namespace Infra.KP.PFRON.EksportSodir {
    public class FormularzOgolny : IFormularz {
        private XmlValidator validator = null;
        private Dictionary<string, decimal> wartosci = null;

        /// <summary>
        /// Chains with no value map, so KodyWartosci returns null and DajWartosc returns null for
        /// every code.
        /// </summary>
        public FormularzOgolny(XmlDocument xml, string nazwa, XmlValidator validator): this(xml, nazwa, validator, null) {
        }

        public FormularzOgolny(XmlDocument xml, string nazwa, XmlValidator validator, Dictionary<string, decimal> wartosci) {
            XML = xml;
            Nazwa = nazwa;
            this.validator = validator;
            this.wartosci = wartosci;
        }

        public string Nazwa { get; private set; }

        public XmlDocument XML { get; private set; }

        public string[] KodyWartosci {
            get {
                string[] result = null;

                // A missing or empty map both give null, never an empty array.
                if(wartosci != null && wartosci.Count > 0) {
                    result = wartosci.Keys.ToArray();
                }

                return result;
            }
        }

        public decimal? DajWartosc(string kodWartosci) {
            decimal? result = null;
            decimal wartosc;
            
            // Without a map, or for an unknown code, the result stays null.
            if(wartosci != null && wartosci.TryGetValue(kodWartosci, out wartosc)) {
                result = wartosc;
            }

            return result;
        }

        public bool Waliduj(out string[] bledy) {
            bledy = validator.Validate(XML);
            // Counts as valid when the validator returns either null or an empty array; bledy
            // receives the validator's result as is.
            return bledy == null || bledy.Length == 0;
        }
    }
}
