/*
 * Provides a test entry point, tagged with InfraExecutable, that builds a ZUS_ZZA form and returns
 * the XmlDocument produced by its TworzFormularz. An instance keeps the Uprawnienia given to its
 * constructor or to DajUchwyt, but test() does not read it. The private helpers build sample KEDU
 * objects from constant values and the current time: a t_ZSWA block, a one-element feature list,
 * and a header with program data.
 */
using Infra.Bezpieczenstwo;
using Infra.KP;
using Infra.Formy;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.ZUSKedu_2_1;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;


namespace Infra.KP.FormularzeZUS_2_1
{
    [InfraExecutable("Infra", "test kedu")]
    public class KeduTest
    {
        Uprawnienia upr;


        public KeduTest(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Factory form of the constructor; each call returns a new instance and nothing is cached.
        /// </summary>
        public static KeduTest DajUchwyt(Uprawnienia upr)
        {
            return new KeduTest(upr);
        }


        [InfraExecutable("Infra", "test kedu")]
        public XmlDocument test()
        {
            // The constructor exception is passed on to the caller, so a failed construction
            // does not reach the call below.
            ZUS_ZZA zza = null;
            ZUS_ZZA_Item zzaItem = null;

            try
            {
                zza = new ZUS_ZZA();
            }
            catch { throw; };


            // zzaItem is still null here, so the form is built with no item, fixed arguments and
            // the current time as the document date.
            return zza.TworzFormularz(zzaItem, true, "", 0, DateTime.Now);

        }

        private object[] ZSWA()
        {
            t_ZSWA zswa = new t_ZSWA();
            zswa.I = zswaI();
            return new object[] { zswa } ;
        }

        private t_DOZD zswaI()
        {
            t_DOZD dozd = new t_DOZD();
            dozd.p1 = new t_IdentyfikatorZgl_7 { p1 = "a", p2 ="b" };
            dozd.p2 = DateTime.Now;
            dozd.p3 = "alamakota";
            return dozd;
        }
        private t_cecha[] cechy()
        {
            List<t_cecha> cechy = new List<t_cecha>();

            t_cecha cecha1 = new t_cecha();
            cecha1.nazwa = "test";
            cecha1.wartosc = "wart1";

            cechy.Add(cecha1);

            // Returns a one-element array holding the single test feature.
            return cechy.ToArray();
        }

        private t_naglowek_KEDU naglowek()
        {
            t_naglowek_KEDU tmp = new t_naglowek_KEDU()
            {
                data_utworzenia_KEDU = DateTime.Now,
                program = programKedu()
            };
            return tmp;
        }

        private t_program programKedu()
        {
            t_program prg = new t_program 
            { 
                producent = "INFRA", 
                symbol = "INFRA", 
                wersja = "1.0" 
            };
            return prg;
        }
    }
}
