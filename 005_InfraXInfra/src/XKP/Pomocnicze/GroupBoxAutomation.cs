/*
 * Helpers that act on the direct child controls of a container: reflection sets a ReadOnly or
 * "required" flag on each child, data bindings are cleared, and validation controls are registered
 * with or removed from their form through InfraFormExtender. The two "required" methods try four
 * property names in a fixed order through UstawWlasciwosc, stopping at the first one the control's
 * type has. Registration recurses only into children that are not validation controls.
 * Unregistration recurses into every child.
 */
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace Infra.XInfra.XKP.Pomocnicze
{
    /// <summary>
    /// Klasa ułatwiająca obsługę GroupBox.
    /// </summary>
    public static class GroupBoxAutomation
    {
        /// <summary>
        /// Ustawia właściwość ReadOnly każdej z kontrolek GroupBoxa na wymagana wartosć.
        /// </summary>
        /// <param name="groupbox">GroupBox, którego kontrolki mają zostać ustawione.</param>
        /// <param name="czyreadonly">Wartość ReadOnly dla każdej z kontrolek GroupBoxa.</param>
        public static void WszystkieKontrolkiReadOnly(Control groupbox, bool czyreadonly)
        {
            // Only direct children are visited; controls nested inside a child panel keep their
            // current ReadOnly value.
            foreach (Control control in groupbox.Controls)
            {
                // The property is looked up by name on the runtime type, so any control exposing
                // ReadOnly is affected. It must be writable and accept a bool for SetValue to
                // succeed.
                PropertyInfo prop = control.GetType().GetProperty("ReadOnly");

                if (prop != null)
                {
                    prop.SetValue(control, czyreadonly, null);
                }
            }
        }

        public static void WszystkieKontrolkiWymagane(Control panel, bool czyWymagane)
        {
            foreach (Control control in panel.Controls)
            {
                Infra.Formy.IKontrolkaDoWalidacji kontroldowalidacji = control as Infra.Formy.IKontrolkaDoWalidacji;
                if(kontroldowalidacji != null)
                {
                    // Names are tried in the order _PoleWymagane, _Wymagane, Wymagane,
                    // PoleWymagane, and only the first one found is set. For example, a control
                    // with both Wymagane and PoleWymagane gets only Wymagane changed.
                    PropertyInfo prop = kontroldowalidacji.GetType().GetProperty("_PoleWymagane");
                    if(!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                    {
                        prop = kontroldowalidacji.GetType().GetProperty("_Wymagane");
                        if(!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                        {
                            prop = kontroldowalidacji.GetType().GetProperty("Wymagane");
                            if (!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                            {
                                prop = kontroldowalidacji.GetType().GetProperty("PoleWymagane");
                                UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane);
                            }
                        }
                    }

                    // Errors are cleared for every validation control, even when none of the four
                    // property names was found.
                    kontroldowalidacji._ClearErrors();
                }
            }
        }

        public static void WszystkieKontrolkiWymaganeTag(Control panel)
        {
            foreach (Control control in panel.Controls)
            {
                Infra.Formy.IKontrolkaDoWalidacji kontroldowalidacji = control as Infra.Formy.IKontrolkaDoWalidacji;
                if (kontroldowalidacji != null)
                {
                    object tag = control.Tag;

                    // Tag must hold a boxed bool. Controls whose Tag is null or of another type,
                    // such as the string "true", are skipped completely, including the error
                    // clearing.
                    if(tag != null && tag is bool)
                    {
                        bool czyWymagane = (bool)tag;

                        PropertyInfo prop = kontroldowalidacji.GetType().GetProperty("_PoleWymagane");
                        if (!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                        {
                            prop = kontroldowalidacji.GetType().GetProperty("_Wymagane");
                            if (!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                            {
                                prop = kontroldowalidacji.GetType().GetProperty("Wymagane");
                                if (!UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane))
                                {
                                    prop = kontroldowalidacji.GetType().GetProperty("PoleWymagane");
                                    UstawWlasciwosc(prop, kontroldowalidacji, czyWymagane);
                                }
                            }
                        }

                        kontroldowalidacji._ClearErrors();
                    }
                }
            }
        }

        /// <summary>
        /// Odłącza powiązania danych od kontrolek GroupBoxa.
        /// </summary>
        /// <param name="groupbox">GroupBox, kontrolki którego zostaną odłączone.</param>
        public static void WylaczDataBindings(Control groupbox)
        {
            // Layout is suspended while bindings are removed and resumed once at the end, so
            // layout is not recalculated for each child.
            groupbox.SuspendLayout();
            foreach (Control control in groupbox.Controls)
            {
                // Clears bindings of direct children only; grandchildren keep theirs.
                control.DataBindings.Clear();
            }
            groupbox.ResumeLayout();
        }

        /// <summary>
        /// Returns true only when the property exists and was set. The callers use a false result
        /// to move on to the next candidate name.
        /// </summary>
        private static bool UstawWlasciwosc(PropertyInfo prop, object obiekt, object wartosc)
        {
            if (prop != null)
            {
                prop.SetValue(obiekt, wartosc, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rejestruje wszystkie znalezione kotnrolki do walidacji podrzędnie.
        /// </summary>
        /// <param name="kontener">Kontrolka, od której zaczyna się szukanie kontrolek</param>
        public static void WszystkieKotnrolkiDoWalidacjiRejestruj(Control kontener)
        {
            // The form is looked up once from the starting container and reused for every control,
            // including those reached through recursion.
            Form form = kontener.FindForm();

            foreach(Control kontrolka in kontener.Controls)
            {
                Infra.Formy.IKontrolkaDoWalidacji kontrolkadowalidacji = kontrolka as Infra.Formy.IKontrolkaDoWalidacji;
                if(kontrolkadowalidacji != null)
                {
                    // For each validation control, removal from the form's list happens before
                    // adding it again.
                    Infra.Formy.InfraFormExtender.UsunZListy(kontrolkadowalidacji, form);
                    Infra.Formy.InfraFormExtender.DodajDoListy(kontrolkadowalidacji, form);
                }

                else
                {
                    // Recursion happens only through non-validation controls. Validation controls
                    // nested inside another validation control are not registered here.
                    WszystkieKotnrolkiDoWalidacjiRejestruj(kontrolka);
                }
            }
        }

        /// <summary>
        /// Wyrejestrowuje kontrolki do walidacji kontenera oraz kontrolki do walidacji zawarte w nich.
        /// </summary>
        /// <param name="kontener">Kontrolka, której kontrolki należy sprawdzić, czy dziedziczą po IKontrolkaDoWalidacji</param>
        public static void WszystkieKotnrolkiDoWalidacjiWyrejestruj(Control kontener)
        {
            Form form = kontener.FindForm();

            // The query is deferred and filters the direct children down to validation controls.
            var wszystkiekontrolkidowalidacji = from Control kontrolka in kontener.Controls
                                                where kontrolka is Infra.Formy.IKontrolkaDoWalidacji
                                                select kontrolka;

            foreach(Control kontrolkadowalidacji in wszystkiekontrolkidowalidacji)
            {
                Infra.Formy.InfraFormExtender.UsunZListy((Infra.Formy.IKontrolkaDoWalidacji)kontrolkadowalidacji, form);
                // Unlike registration, this recurses into validation controls too, so nested ones
                // are also removed.
                WszystkieKotnrolkiDoWalidacjiWyrejestruj(kontrolkadowalidacji);
            }

            // A second pass over the same children recurses into the non-validation ones. Together
            // the two passes visit every direct child exactly once.
            foreach(Control kontrolka in kontener.Controls)
            {
                if(!(kontrolka is Infra.Formy.IKontrolkaDoWalidacji))
                {
                    WszystkieKotnrolkiDoWalidacjiWyrejestruj(kontrolka);
                }
            }
        }
    }
}
