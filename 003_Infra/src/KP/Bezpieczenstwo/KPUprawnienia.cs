/*
 * Maps each named permission check onto a call to CzyUprawniony on the passed Uprawnienia object,
 * always with "KP" as the first key, then a section, a group and, for most methods, an action.
 * Every method first returns false for a null object, so a caller with no loaded permissions is
 * denied instead of failing. The methods are stateless and independent, so no order of calls is
 * needed and nothing is shared between them. The checks come in families per group (UPABS, UCABS,
 * HARCZP), each with a view variant and several action variants.
 */
namespace Infra.KP.Bezpieczenstwo {
    public static class KPUprawnienia {
        /// <summary>
        /// This is the only check under the ZATR section, and it asks for the EDYCJA action on
        /// group UPPLACE.
        /// </summary>
        public static bool ZATR_UPPLACE_EDYCJA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper) {
            // The null test comes before any member access, which would otherwise throw a
            // NullReferenceException.
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "ZATR", "UPPLACE", "EDYCJA");			
		}

        /// <summary>
        /// This passes exactly the same keys as EKP_UPABS_EDYCJA, so the two methods always give
        /// the same answer for the same object.
        /// </summary>
        public static bool EKP_UPABS_OGOLNE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "EDYCJA");
        }

        /// <summary>
        /// This calls the three-argument overload with no action key, unlike the other UPABS
        /// checks, which all name an action.
        /// </summary>
        public static bool EKP_UPABS_PRZEGLADANIE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS");
        }

        public static bool EKP_UPABS_EDYCJA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "EDYCJA");
        }

        /// <summary>
        /// The action key sits in the fourth position, the same place EDYCJA, ZMIANA and USUN take
        /// in their checks.
        /// </summary>
        public static bool EKP_UPABS_NOWY(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "NOWY");
        }


        public static bool EKP_UPABS_ZMIANA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "ZMIANA");
        }

        public static bool EKP_UPABS_USUN(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "USUN");
        }

        /// <summary>
        /// The action key passed is DRUKUJ, not DRUK as in the method name, so a grant must use the
        /// key as written here.
        /// </summary>
        public static bool EKP_UPABS_DRUK(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UPABS", "DRUKUJ");
        }


        /// <summary>
        /// This mirrors the UPABS family for group UCABS, and as there, OGOLNE and EDYCJA pass
        /// identical keys. This family has no print check.
        /// </summary>
        public static bool EKP_UCABS_OGOLNE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS", "EDYCJA");
        }

        /// <summary>
        /// This is the view check for UCABS, again through the three-argument overload without an
        /// action.
        /// </summary>
        public static bool EKP_UCABS_PRZEGLADANIE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS");
        }

        public static bool EKP_UCABS_EDYCJA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS", "EDYCJA");
        }

        public static bool EKP_UCABS_NOWY(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS", "NOWY");
        }


        public static bool EKP_UCABS_ZMIANA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS", "ZMIANA");
        }

        public static bool EKP_UCABS_USUN(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "UCABS", "USUN");
        }

        /// <summary>
        /// The HARCZP family follows the same layout: OGOLNE repeats the EDYCJA keys, and the view
        /// check omits the action.
        /// </summary>
        public static bool EKP_HARCZP_OGOLNE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP", "EDYCJA");
        }

        public static bool EKP_HARCZP_PRZEGLADANIE(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP");
        }

        public static bool EKP_HARCZP_EDYCJA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP", "EDYCJA");
        }

        public static bool EKP_HARCZP_NOWY(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP", "NOWY");
        }

        public static bool EKP_HARCZP_ZMIANA(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP", "ZMIANA");
        }

        public static bool EKP_HARCZP_USUN(Infra.Bezpieczenstwo.Uprawnienia uprawnoper)
        {
            if (uprawnoper == null)
                return false;
            else
                return uprawnoper.CzyUprawniony("KP", "EKP", "HARCZP", "USUN");
        }

    }
}
