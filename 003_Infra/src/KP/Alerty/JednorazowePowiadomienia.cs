/*
 * Shows each operator a one-time message about new fields in the ZUS forms. Alert passes the
 * current login and a fixed parameter code to PokazInformacjeDlaOperatora. That method looks up
 * the flag stored under the login and, if it is not yet marked, shows the message box and then
 * marks the flag "T". Because the flag is keyed by login, every operator sees the message once on
 * any machine. upr must be set before Alert is called.
 */
using System;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;
using Infra.KP.Kadry.KPEKP.Logika;
using Infra.Narzedzia;
using Infra.Formy;
using Infra.XInfra.XKP;
using Automaty = Infra.Automaty;
using System.Windows.Forms;

namespace Infra.KP.Alerty
{
    [InitDb]
    [InitUpr]
    [InfraAlert]
    public class JednorazowePowiadomienia
    {
        #region atrybuty klasy

        private static Bazy.DostepBd baza = null;
        private static Uprawnienia upr = null;

        #endregion
        
        #region statyczne init

        private const string KodParamCzyWykonano_NowaFunkcjaEksportSUZ = "INF_KEDU_5_3";

       
        #endregion

        #region ustawienie uprawnień zewnętrzne, metoda DajUchwyt

        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }

        public static JednorazowePowiadomienia DajUchwyt(Uprawnienia upr)
        {
            return new JednorazowePowiadomienia(upr);
        }
        public JednorazowePowiadomienia(Uprawnienia upr)
        {
            // Sets the static rights that Alert reads the login from.
            JednorazowePowiadomienia.upr = upr;
        }

        #endregion

        public static void Alert()
        {
            PokazInformacjeDlaOperatora(upr.Login, KodParamCzyWykonano_NowaFunkcjaEksportSUZ, 
                "Moduł Kadry-Płace",
                "Ta wersja zawiera zmianę formularzy ZUS ZUA i ZZA - dodano obsługę nowych pól \"Zawód wykonywany\"");
        }

        private static void PokazInformacjeDlaOperatora(string login, string kodParamInformacji,
            string tytulInformacji, string tresc)
        {
            Automaty.UtilParams uparam = Automaty.UtilParams.DajObiekt(login, kodParamInformacji);
            // A missing or empty flag, or F, FALSE or N (case-insensitive), means not yet shown;
            // any other value suppresses the message.
            if (uparam == null || String.IsNullOrEmpty(uparam.wartosc) ||
                       (uparam.wartosc.ToUpper() == "F" || uparam.wartosc.ToUpper() == "FALSE" || uparam.wartosc.ToUpper() == "N"))
            {
                MessageBox.Show(tresc, tytulInformacji, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The flag is written only after the modal box is closed; a row is created the
                // first time and updated otherwise.
                if (uparam == null)
                {
                    uparam = new Automaty.UtilParams(login, kodParamInformacji, "T", login, DateTime.Now);
                    uparam.Dopisz();
                }
                else
                {
                    uparam.wartosc = "T";
                    uparam.Modyfikuj();
                }
            }
        }
    }
}
