using Infra.Formy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Infra.Typy;
using Infra.XInfra;
using Infra.KP.ListaPlac.Wydruki;
using static Infra.KP.ListaPlac.Wydruki.DSWarunkiWydrukuListyPlac;
using Infra.KP.Dziedzinowa;
using Infra.KP.Slowniki;
using Infra.Obliczenia;


namespace Infra.KP.ListaPlac
{
    /// <summary>
    /// Entry point for payroll lists: fetches runs for a register with a formatted list number,
    /// sums components over lists, months and years for formula sources, evaluates and rounds
    /// formulas, and enforces monthly and yearly limits.
    /// </summary>
    [InfraExecutable("Infra", "Lista płac")]
    [DbVersion(1, 84)]
    public partial class CntrlListaPlac
    {
        #region funkcje listpocz

        /// <summary>
        /// Pobiera listy dla podanego rejestru, wedlug miesiaca (rok-miesiac) obrachunku. Listy maja id!=0.
        /// </summary>
        /// <param name="rejestr">Kod rejestru, wedlug którego pobierac. Jesli null -> tylko miesiac obrachunku.
        /// Jeśli enumerable.Count() zwróci 0, to zostanie ustawione na jednoelementową listę ze spacją w środku. </param>
        /// <param name="rokMiesiacObrachOd">Rok-miesiac początku obrachunku, wedlug którego pobierać.  .
        ///     Jeśli tylko rok jest istotny - miesiac jako -1.</param>
        /// <param name="rokMiesiacObrachDo">Rok-miesiac końca obrachunku, wedlug którego pobierać, włącznie. 
        ///     Jeśli tylko rok jest istotny - miesiac jako -1. Jesli null -> toi samo co pole rokMiesiacObrachOd.</param>
        /// <param name="dt">DataTable, w którym zostaja zapisane wyniki. Zostaje przedtem wyczyszczony.</param>

        public void DajListyPlacDlaRejestruMcyObrachBezListy0(
                char? rejestrLP
            , RokMiesiac rokMiesiacObrachOd, RokMiesiac rokMiesiacObrachDo, DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            // The table is cleared before filling, so rows from an earlier call never mix with
            // this result.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruMcyObrachBezListy0(rejestrLP, rokMiesiacObrachOd, rokMiesiacObrachDo, dt);
            // CustNrListy is rebuilt on every fetch as register/year/month/list, with the register
            // upper-cased, the year padded to four digits, the month to two and the list number to
            // four; register k, month 3, list 7 gives "K/<year>/03/0007".
            foreach (KPWyplatyRejestrRow r in dt)
                r.CustNrListy = $"{r.RejestrLP.ToUpper()}/{r.RokObrach:0000}/{r.McObrach:00}/{r.NrListy:0000}";
        }

        /// <summary>
        /// Pobiera listy dla podanego rejestru, wedlug miesiaca (rok-miesiac) obrachunku. 
        /// Listy maja id!=0. Ograniczenie na walute.
        /// </summary>
        /// <param name="rejestrLp">Kod rejestru, wedlug którego pobierac. Jesli null -> tylko miesiac obrachunku.
        /// Jeśli enumerable.Count() zwróci 0, to zostanie ustawione na jednoelementową listę ze spacją w środku. </param>
        /// <param name="rokMiesiacObrach">Rok-miesiac początku obrachunku, wedlug którego pobierać.  .
        ///     Jeśli tylko rok jest istotny - miesiac jako -1.</param>
        /// <param name="walutaLp">Waluta wypłaty listy</param>
        /// <param name="dt">DataTable, w którym zostaja zapisane wyniki. Zostaje przedtem wyczyszczony.</param>

        public void DajListyPlacDlaRejestruWalutyMcaObrachBezListy0(char rejestrLP
            , RokMiesiac rokMiesiacObrach, string walutaLp, KPWyplatyRejestrDataTable dt)
        {
            // Same clear, fetch and format order as the settlement-month variant, with the fetch
            // also limited to the given payout currency.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruWalutyMcaObrachBezListy0(rejestrLP, rokMiesiacObrach, walutaLp, dt);
            foreach (KPWyplatyRejestrRow r in dt)
                r.CustNrListy = $"{r.RejestrLP.ToUpper()}/{r.RokObrach:0000}/{r.McObrach:00}/{r.NrListy:0000}";
        }

        /// <summary>
        /// Pobiera listy dla podanego rejestru, wedlug miesiaca (rok-miesiac) wyplaty. Listy maja id!=0.
        /// </summary>
        /// <param name="rejestr">Kod rejestru, wedlug którego pobierac. Jesli null -> tylko miesiac obrachunku.
        /// Jeśli enumerable.Count() zwróci 0, to zostanie ustawione na jednoelementową listę ze spacją w środku. </param>
        /// <param name="rokMiesiacWyplaty">Rok-miesiac wyplaty wedlug którego pobierać.  .
        ///     Jeśli tylko rok jest istotny - miesiac jako -1.</param>
        /// <param name="dt">DataTable, w którym zostaja zapisane wyniki. Zostaje przedtem wyczyszczony.</param>

        public void DajListyPlacDlaRejestruMcaWyplatyBezListy0(
            char rejestrLP, RokMiesiac rokMiesiacWyplaty, DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            // Rows are selected by payout month, but CustNrListy is still built from the
            // settlement year and month stored on each row.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruMcaWyplatyBezListy0(rejestrLP, rokMiesiacWyplaty, dt);
            foreach (KPWyplatyRejestrRow r in dt)
                r.CustNrListy = $"{r.RejestrLP.ToUpper()}/{r.RokObrach:0000}/{r.McObrach:00}/{r.NrListy:0000}";
        }

        /// <summary>
        /// Pobiera listy dla podanego rejestru, wedlug miesiaca 
        /// (rok-miesiac) wyplaty. Listy maja id!=0. Ograniczenie na walute.
        /// </summary>
        /// <param name="rejestrLP">Kod rejestru, wedlug którego pobierac. Jesli null -> tylko miesiac obrachunku.
        /// Jeśli enumerable.Count() zwróci 0, to zostanie ustawione na jednoelementową listę ze spacją w środku. </param>
        /// <param name="rokMiesiacObrach">Rok-miesiac wyplaty wedlug którego pobierać.  .
        ///     Jeśli tylko rok jest istotny - miesiac jako -1.</param>
        /// <param name="walutaLp">Waluta wypłaty listy</param>
        /// <param name="dt">DataTable, w którym zostaja zapisane wyniki. Zostaje przedtem wyczyszczony.</param>

        public void DajListyPlacDlaRejestruWalutyMcaWyplatyBezListy0(char rejestrLP
            , RokMiesiac rokMiesiacWyplaty, string walutaLp, KPWyplatyRejestrDataTable dt)
        {
            // Payout-month fetch limited to one currency; the list number is still formatted from
            // the settlement year and month.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruWalutyMcaWyplatyBezListy0(rejestrLP, rokMiesiacWyplaty, walutaLp, dt);
            foreach (KPWyplatyRejestrRow r in dt)
                r.CustNrListy = $"{r.RejestrLP.ToUpper()}/{r.RokObrach:0000}/{r.McObrach:00}/{r.NrListy:0000}";
        }

        /// <summary>
        /// Pobiera listy dla podanego rejestru, wedlug miesiaca (rok-miesiac) obrachunku. 
        /// Listy maja id!=0.
        /// </summary>
        /// <param name="rejestrLp">Kod rejestru, wedlug którego pobierac. Jesli null -> tylko miesiac obrachunku.
        /// Jeśli enumerable.Count() zwróci 0, to zostanie ustawione na jednoelementową listę ze spacją w środku. </param>
        /// <param name="rokMiesiacNaleznyOd">Rok-miesiac początku obrachunku, wedlug którego pobierać.  .
        ///     Jeśli tylko rok jest istotny - miesiac jako -1.</param>
        /// <param name="rokMiesiacNaleznyDo">Rok-miesiac końca obrachunku, włącznie, wedlug którego pobierać. 
        ///     Jeśli tylko rok jest istotny - miesiac jako -1. Jesli null -> toi samo co pole rokMiesiacNaleznyOd.</param>
        /// <param name="dt">DataTable, w którym zostaja zapisane wyniki. Zostaje przedtem wyczyszczony.</param>

        public void DajListyPlacDlaRejestruMcyNaleznychBezListy0(
            char? rejestrLP, RokMiesiac rokMiesiacNaleznyOd, RokMiesiac rokMiesiacnaleznyDo, DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable dt)
        {
            // Rows are selected by the due-month range, but CustNrListy is still built from the
            // settlement year and month.
            dt.Clear();
            KPWyplatyRejestr.DajListyPlacDlaRejestruMcyNaleznychBezListy0(rejestrLP, rokMiesiacNaleznyOd, rokMiesiacnaleznyDo, dt);
            foreach (KPWyplatyRejestrRow r in dt)
                r.CustNrListy = $"{r.RejestrLP.ToUpper()}/{r.RokObrach:0000}/{r.McObrach:00}/{r.NrListy:0000}";
        }
        #endregion

        #region funkcje wywoływane w źródłach składników wyliczanych

        /// <summary>
        /// Component sums come in one variant per scope: LP one list, MK calendar month, MO
        /// settlement month, MN due month, RK/RO/RN the same three year kinds. Each variant only
        /// forwards to KPWyplatySkladniki.
        /// </summary>
        public decimal SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
            , string kodSkl, char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(nrEwid, rejestr, rokMiesiac, nrListy, kodSkl, walutaSumowania);
        }
        public decimal SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
            , string kodSkl, char walutaSumowania, char podstDodat)
        {
            return KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(nrEwid, rejestr, rokMiesiac, nrListy, kodSkl, walutaSumowania, podstDodat);
        }

        public decimal SS_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
            , string kodSkl, char walutaSumowania, char podstDodat, string nrUmowyWyplaty)
        {
            return KPWyplatySkladniki.SumujSkladnikZJednejListy_SS_LP(
                nrEwid, rejestr, rokMiesiac, nrListy, kodSkl, walutaSumowania, podstDodat, nrUmowyWyplaty);
        }

        /// <summary>
        /// nrListyDoPominiecia lets the list being computed be left out of the month total, so its
        /// own value is not counted twice.
        /// </summary>
        public decimal SS_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
            , char walutaSumowania, int? nrListyDoPominiecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaKal_SS_MK(
                nrEwid, rejestr, rokMiesiac, kodSkl, walutaSumowania, nrListyDoPominiecia);
        }

        public decimal SSO_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
           , char walutaSumowania, string opisPozycji)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaKal_SSO_MK(  nrEwid, rejestr, rokMiesiac, 
                                                                    kodSkl, walutaSumowania, opisPozycji);
        }
        
        /// <summary>
        /// This overload takes a non-nullable list number to skip, so callers must always name one.
        /// </summary>
        public decimal SS_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
            , char walutaSumowania, int pListaDoPominiecia)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaObrach_SS_MO(nrEwid, rejestr, rokMiesiac, kodSkl, walutaSumowania, pListaDoPominiecia);
        }
        public decimal SS_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
            , char walutaSumowania, int pListaDoPominiecia, char podstDodat)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaObrach_SS_MO(nrEwid, rejestr, rokMiesiac, kodSkl, walutaSumowania, pListaDoPominiecia, podstDodat);
        }

        public decimal SS_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
            , char walutaSumowania, int? nrListyDoPominiecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaNal_SS_MN(nrEwid, rejestr, rokMiesiac, kodSkl, walutaSumowania, nrListyDoPominiecia);
        }

        public decimal SS_MN1(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodSkl
            , char walutaSumowania, char pPodstDodat)
        {
            return KPWyplatySkladniki.SumujSkladnikZMcaNal_SS_MN1(nrEwid, rejestr, rokMiesiac, kodSkl, walutaSumowania, pPodstDodat);
        }

        public decimal SS_RK(int nrEwid, char rejestr, int rok, string kodSkl
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikZRokuKal_SS_RK(nrEwid, rejestr, rok, kodSkl, walutaSumowania);
        }

        public decimal SS_RO(int nrEwid, char rejestr, int rok, string kodSkl
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikZRokuObrach_SS_RO(nrEwid, rejestr, rok, kodSkl, walutaSumowania);
        }

        public decimal SS_RN(int nrEwid, char rejestr, int rok, string kodSkl
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikZRokuNal_SS_RN(nrEwid, rejestr, rok, kodSkl, walutaSumowania);
        }

        /// <summary>
        /// SK_* sum every component assigned to a key code rather than a single component code.
        /// </summary>
        public decimal SK_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
            , string kodKlucza, char walutaSumowania, string pnrumowyWyplaty = "")
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP(nrEwid, rejestr, rokMiesiac, nrListy, kodKlucza, walutaSumowania, pnrumowyWyplaty);
        }

        public decimal SK_LP_PodstDodat(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
            , string kodKlucza, char walutaSumowania, char pPodstDodat)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaListy_SK_LP_PodstDodat(nrEwid, rejestr, rokMiesiac, nrListy, kodKlucza, walutaSumowania, pPodstDodat);
        }

        public decimal SK_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza
            , char walutaSumowania, int? nrListyDoPominiecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaKal_SK_MK(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, nrListyDoPominiecia);
        }
        public decimal PodstDodat_SK_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac,
            string kodKlucza, char walutaSumowania, char podstDodat, int? nrListyDoPominiecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaKalPodstDodat_SK_MK(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, podstDodat, nrListyDoPominiecia);
        }
        public decimal SK_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza
       , char walutaSumowania, int pNrListyDoPominiecia, string pOpisPozycjiDoPomieniecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaObrach_SK_MO(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, pNrListyDoPominiecia, pOpisPozycjiDoPomieniecia);
        }
        public decimal SK_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza
            , char walutaSumowania, int pNrListyDoPominiecia, char podstDodat, string pOpisPozycjiDoPomieniecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaObrach_SK_MO(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, pNrListyDoPominiecia, pOpisPozycjiDoPomieniecia, podstDodat);
        }

        public decimal SK_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza
            , char walutaSumowania, int? nrListyDoPominiecia = null)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaNal_SK_MN(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, nrListyDoPominiecia);
        }
        public decimal SK_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodKlucza
            , char walutaSumowania, char podstDodat)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZMcaNal_SK_MN(nrEwid, rejestr, rokMiesiac, kodKlucza, walutaSumowania, podstDodat);
        }

        public decimal SK_RK(int nrEwid, char rejestr, int rok, string kodKlucza
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZRokuKal_SK_RK(nrEwid, rejestr, rok, kodKlucza, walutaSumowania);
        }

        public decimal SK_RO(int nrEwid, char rejestr, int rok, string kodKlucza
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZRokuObrach_SK_MO(nrEwid, rejestr, rok, kodKlucza, walutaSumowania);
        }

        public decimal SK_RN(int nrEwid, char rejestr, int rok, string kodKlucza
            , char walutaSumowania)
        {
            return KPWyplatySkladniki.SumujSkladnikNalDoKluczaZRokuNal_SK_RN(nrEwid, rejestr, rok, kodKlucza, walutaSumowania);
        }

        /// <summary>
        /// SP_* sum components by income code and take no summing currency.
        /// </summary>
        public decimal SP_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy, string kodPrzych)
        {
            return KPWyplatySkladniki.SumujSkladnikZJednejListyKodPrzych_SP_LP(nrEwid, rejestr, rokMiesiac, nrListy, kodPrzych);
        }

        public decimal SP_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodPrzych)
        {
            return KPWyplatySkladniki.SumujSkladnikKodPrzychZMcaKal_SP_MK(nrEwid, rejestr, rokMiesiac, kodPrzych);
        }

        public decimal SP_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac, string kodPrzych)
        {
            return KPWyplatySkladniki.SumujSkladnikKodPrzychZMcaObrach_SP_MO(nrEwid, rejestr, rokMiesiac, kodPrzych);
        }

        public decimal SP_RK(int nrEwid, char rejestr, int rok, string kodPrzych)
        {
            return KPWyplatySkladniki.SumujSkladnikKodPrzychZRokuKal_SP_RK(nrEwid, rejestr, rok, kodPrzych);
        }

        public decimal SP_RO(int nrEwid, char rejestr, int rok, string kodPrzych)
        {
            return KPWyplatySkladniki.SumujSkladnikKodPrzychZRokuObrach_SP_RO(nrEwid, rejestr, rok, kodPrzych);
        }

        /// <summary>
        /// Sums one component over rows still being computed, not over stored lists. Components
        /// with measure 'W' take the balance value when walutaSumowania is 'B' and the
        /// list-currency value otherwise; every other measure takes WartoscLP, whatever the
        /// currency argument says.
        /// </summary>
        public decimal SS_OB(string kodSkl, char walutaSumowania, DataTable robSkladniki)
        {
            decimal suma = 0;

            char miaraEw = Infra.XInfra.XSlSkPl.DajRodzajMiaryEw(kodSkl);

            foreach (DataRow row in robSkladniki.Rows)
            {
                // The cast throws if KodSkPl is DBNull, so every working row must carry a
                // component code.
                if ((string)row["KodSkPl"] == kodSkl)
                {
                    if (miaraEw != 'W')
                        suma += (decimal)row["WartoscLP"];
                    else
                    {
                        if (walutaSumowania == 'B')
                            suma += (decimal)row["WartoscBilansowa"];
                        else
                            suma += (decimal)row["WartoscWalutyLP"];
                    }
                }
            }

            return suma;
        }

        /// <summary>
        /// Same as SS_OB, but only rows whose PodstDodat matches pPodsDodat are counted; the match
        /// is by string, so a DBNull cell never matches.
        /// </summary>
        public decimal SS_OB1(string kodSkl, char walutaSumowania, char pPodsDodat, DataTable robSkladniki)
        {
            decimal suma = 0;
            char miaraEw = Infra.XInfra.XSlSkPl.DajRodzajMiaryEw(kodSkl);
            foreach (DataRow row in robSkladniki.Rows)
            {
                if(row["PodstDodat"].ToString()==pPodsDodat.ToString())
                {
                    if ((string)row["KodSkPl"] == kodSkl)
                    {
                        if (miaraEw != 'W')
                            suma += (decimal)row["WartoscLP"];
                        else
                        {
                            if (walutaSumowania == 'B')
                                suma += (decimal)row["WartoscBilansowa"];
                            else
                                suma += (decimal)row["WartoscWalutyLP"];
                        }
                    }
                }
            }
            return suma;
        }

        /// <summary>
        /// Sums over working rows the components assigned to a key, using each component's measure
        /// taken from the key definition.
        /// </summary>
        public decimal SK_OB(string kodKlucza, char walutaSumowania, DataTable robSkladniki)
        {
            decimal suma = 0;

            Dictionary<string, char> kodySkl = XInfra.XKPSlowniki.KPOpisKlZal
                .DajKodySkladnikowDlaKlZalWrazZMiaraEwid(kodKlucza);

            // Components listed under this fixed key code enter the 'W' currency sum with a minus
            // sign; sums of other measures never look at this list.
            string[] kodySkladnikowUjEwW = XInfra.XKPSlowniki.KPOpisKlZal.DajKodySkladnikowDlaKlZal(KluczPotracen);

            foreach (DataRow row in robSkladniki.Rows)
            {
                string kodSkl = row["KodSkPl"].ToString();
                char miaraEw;
                // Rows whose component does not belong to the key are skipped, so an unknown key
                // simply gives 0.
                if(kodySkl.TryGetValue(kodSkl, out miaraEw))
                {
                    if(miaraEw != 'W')
                    {
                        suma+=(decimal)row["WartoscLP"];
                    }
                    else
                    {   //tego skladnika nie nalezy uwzgledniac jako plusa w odpowiedniej walucie
                        int znakSkładnika = 1;
                        for(int i = 0; i < kodySkladnikowUjEwW.Length; i++)
                        {
                            if(kodSkl== kodySkladnikowUjEwW[i])
                            {
                                znakSkładnika = -1;
                                break;
                            }
                        }

                        if (walutaSumowania == 'B')
                            suma += decimal.Parse( row["WartoscBilansowa"].ToString() )*znakSkładnika;
                        else
                            suma += decimal.Parse(row["WartoscWalutyLP"].ToString()) * znakSkładnika;
                    }
                }
            }

            return suma;
        }

        /// <summary>
        /// Convenience overload for callers that do not need to know whether any component matched.
        /// </summary>
        public decimal SP_OB(string kodPrzych, DataTable robSkladniki)
        {
            bool wystepowalySkladniki;
            return SP_OB(kodPrzych, robSkladniki, out wystepowalySkladniki);
        }

        /// <summary>
        /// Sums balance values of working rows whose component belongs to an income code. With an
        /// empty or null kodPrzych it loops over every income kind of the register read from the
        /// first row, so robSkladniki must then have at least one row.
        /// </summary>
        public decimal SP_OB(string kodPrzych, DataTable robSkladniki, out bool wystepowalySkladniki)
        {
            decimal suma = 0;

            wystepowalySkladniki = false;
            DataTable t = new DataTable();
            // When a code is given, the do-while body runs exactly once for that code.
            bool pKodPrzychzSkladnikuEwidencyjnego = kodPrzych != null && kodPrzych.Length > 0;


            if (!pKodPrzychzSkladnikuEwidencyjnego)
            {
                t = KPSlRodzPrzy.DajObiektyDlaRejestruTypPodatkuZ(robSkladniki.Rows[0]["RejestrLP"].ToString());
                // No income kinds for the register gives 0 and leaves wystepowalySkladniki false.
                if (t == null || t.Rows.Count <= 0) return suma;
            }
            // traverser steps through income kinds; the loop condition stops once every row of t
            // has been used.
            int traverser = 0;
            do
            {
                if (!pKodPrzychzSkladnikuEwidencyjnego)
                {
                    KPSlRodzPrzy rodzPrzy = KPSlRodzPrzy.DataRow2KPSlRodzPrzy(t.Rows[traverser]);
                    kodPrzych = rodzPrzy.kodPrzych;
                    traverser++;
                }
                //w przeciwnym wypadku mamy określony kodPrzych i do niego szukamy skłądników
                Typy.KodOpis[] kodySkladnikow = XInfra.XSlSkPl.DajSkladnikiDlaKodPrzych(kodPrzych);
                // The array is sorted by Kod so the binary search below can be used; sorting and
                // searching must keep the same ordering or matches are missed.
                Array.Sort(kodySkladnikow, (Typy.KodOpis kodOpis1, Typy.KodOpis kodOpis2) => string.Compare(kodOpis1.Kod, kodOpis2.Kod));
                // One probe object is reused for every row; only Kod is set before each search.
                Typy.KodOpis kodOpis = new Typy.KodOpis();

                foreach (DataRow row in robSkladniki.Rows)
                {
                    kodOpis.Kod = (string)row["KodSkPl"];

                    if (Array.BinarySearch<Typy.KodOpis>(kodySkladnikow, kodOpis) >= 0)
                    {
                        // Set as soon as one row matches, even if the matched values add up to
                        // zero, so callers can tell "no components" apart from "sum is zero".
                        wystepowalySkladniki = true;
                        // Always the balance value, whatever the component's currency.
                        suma += (decimal)row["WartoscBilansowa"];
                    }
                }

            } while (!pKodPrzychzSkladnikuEwidencyjnego && traverser < t.Rows.Count);

            return suma;
        }
        #region Obsługa skladników odsyłających do inne godziny nieobecności na podstawie umowy

        /// <summary>
        /// SKA_* sum absence hours, not amounts, of components assigned to a key.
        /// </summary>
        public decimal SKA_LP(int nrEwid, char rejestr, RokMiesiac rokMiesiac, int nrListy
        , string kodKlucza)
        {
            return KPWyplatySkladniki.SumujGodzinyAbsNalDoKluczaListy_SKA_LP(nrEwid, rejestr, rokMiesiac, nrListy, kodKlucza);
        }

        public decimal SKA_MO(int nrEwid, char rejestr, RokMiesiac rokMiesiac
            , string kodKlucza, int? nrListyDoPominiecia)
        {
            return KPWyplatySkladniki.SumujGodzinyAbsNalDoKluczaZMcaObrach_SKA_MO(nrEwid, rejestr, rokMiesiac, kodKlucza, nrListyDoPominiecia);
        }

        public decimal SKA_MK(int nrEwid, char rejestr, RokMiesiac rokMiesiac
            , string kodKlucza, int? nrListyDoPominiecia)
        {
            return KPWyplatySkladniki.SumujGodzinyAbsNalDoKluczaZMcaKal_SKA_MK(nrEwid, rejestr, rokMiesiac, kodKlucza, nrListyDoPominiecia);
        }

        public decimal SKA_MN(int nrEwid, char rejestr, RokMiesiac rokMiesiac
            , string kodKlucza, int? nrListyDoPominiecia)
        {
            return KPWyplatySkladniki.SumujGodzinyAbsNalDoKluczaZMcaNal_SKA_MN(nrEwid, rejestr, rokMiesiac, kodKlucza, nrListyDoPominiecia);
        }

        /// <summary>
        /// Adds GodzRobAbsencji of working rows whose component belongs to the key; the measure
        /// stored in the dictionary is not used here. A DBNull or empty cell throws while parsing.
        /// </summary>
        public decimal SKA_OB(string kodKlucza, DataTable robSkladniki)
        {
            decimal suma = 0;
            Dictionary<string, char> kodySkl = XInfra.XKPSlowniki.KPOpisKlZal
                .DajKodySkladnikowDlaKlZalWrazZMiaraEwid(kodKlucza);

            foreach (DataRow row in robSkladniki.Rows)
            {
                string kodSkl = row["KodSkPl"].ToString();
                if (kodySkl.ContainsKey(kodSkl))
                {
                    suma += decimal.Parse(row["GodzRobAbsencji"].ToString());
                }
            }
            return suma;
        }
        #endregion
        #endregion

        #region funkcje do kontroli przekroczeń limitów
        /// <summary>
        /// Funkcja służy do oblliczania wyrażenia. Dodatkowo wyrażenia ujęt w 
        /// nawiasy klamrowe i pralormwy { }, [ ] są zmienian na nawiasy okrągłe () 
        /// i interpretowane w ten sposób.
        /// Uwaga! Jako separator części dziesiętnej wyrażenia należy stosować znak '.' (kropka)
        /// Znak ',' (przecinek) jest zwracany jako błąd.
        /// </summary>
        /// <param name="wyrazenie">Może być nazwą modyfkatora lub absencji. 
        /// Wartość funkcji wtedy jest zawsze całością.</param>
        /// <param name="parametry">Slownik parametrów używanych w funkcji</param>
        /// <returns>obliczona wartość składnika</returns>
        public decimal KPObliczWyrazenie(string wyrazenie, Dictionary<string, decimal> parametry = null)
        {
            // The comma is rejected before any parsing so that "1,5" cannot be read as two
            // arguments or under a comma-decimal culture; '.' is the only accepted separator.
            if (wyrazenie.Contains(','))
                throw new ArgumentException(
                    "Wyrażenie nie może zawierać znaku \',\'. Użyj znaku \'.\' aby oddzielić część ułamkową od części całkowitej.");

            //2.sprawdz czy nie ma nawiasów kwadratowych i klamr, zamień na okrągłe
            StringBuilder parsowany = new StringBuilder(wyrazenie.Length);
            // Square brackets and braces are mapped to parentheses character by character, so
            // "[a+{b}]" becomes "(a+(b))". Pairing is not checked here.
            for (int i = 0; i < wyrazenie.Length; i++)
            {
                char z = wyrazenie[i];
                switch (z)
                {
                    //jesli to nawias wtedy zamien na okrągły
                    case '[':
                    case '{':
                        parsowany.Append('(');
                        break;
                    case ']':
                    case '}':
                        parsowany.Append(')');
                        break;
                    default:
                        parsowany.Append(z);
                        break;
                }
            }
            //przygotowanie słownika
            Dictionary<string, object> dict = null;
            // Without parametry the evaluator receives null instead of an empty dictionary.
            if (parametry != null)
            {
                dict = new Dictionary<string, object>();
                foreach (string nazwaPar in parametry.Keys)
                {

                    // Keys come from a dictionary, so Add cannot hit a duplicate.
                    dict.Add(nazwaPar, parametry[nazwaPar]);

                }

            }

            // The result goes through its text form before decimal.Parse, so it must print as a
            // number the current culture can parse.
            return decimal.Parse(Math2.ObliczWyrazenie(parsowany.ToString(), dict).ToString());


        }

        /// <summary>
        /// Runs the same comma check and bracket mapping as KPObliczWyrazenie, so an expression
        /// accepted here is the text that would be evaluated there.
        /// </summary>
        public bool KPSprawdzWyrazenie(string wyrazenie, Dictionary<string, decimal> parametry = null)
        {
            if (wyrazenie.Contains(','))
                throw new ArgumentException(
                    "Wyrażenie nie może zawierać znaku \',\'. Użyj znaku \'.\' aby oddzielić część ułamkową od części całkowitej.");

            //2.sprawdz czy nie ma nawiasów kwadratowych i klamr, zamień na okrągłe
            StringBuilder parsowany = new StringBuilder(wyrazenie.Length);
            for (int i = 0; i < wyrazenie.Length; i++)
            {
                char z = wyrazenie[i];
                switch (z)
                {
                    //jesli to nawias wtedy zamien na okrągły
                    case '[':
                    case '{':
                        parsowany.Append('(');
                        break;
                    case ']':
                    case '}':
                        parsowany.Append(')');
                        break;
                    default:
                        parsowany.Append(z);
                        break;
                }
            }
            //przygotowanie słownika
            Dictionary<string, object> dict = null;
            if (parametry != null)
            {
                dict = new Dictionary<string, object>();
                foreach (string nazwaPar in parametry.Keys)
                {

                    dict.Add(nazwaPar, parametry[nazwaPar]);

                }

            }

            return Math2.SprawdzWyrazenie(parsowany.ToString(), dict);


        }

        /// <summary>
        /// Rounds a component result to the component's precision and rounding method.
        /// </summary>
        public decimal KPAlg_ZaokrWyniku(string kodSkl, decimal wartosc)
        {
            XSlSkPl sk = XSlSkPl.DajObiekt(kodSkl);
            decimal dokladnosc = 0.01M;
            // An unknown component code throws, so rounding never silently falls back to defaults.
            if (sk == null) throw new ArgumentException("Brak składnika o podanym kodzie: " + kodSkl);
            
            // A precision of 0 on the component means the default of 0.01.
            if (sk.dokladnosc != 0) dokladnosc = sk.dokladnosc;
            decimal res;
            bool czyWartoscUjemna = wartosc < 0;
            // The magnitude is rounded and the sign restored afterwards, so '+' moves away from
            // zero and '-' toward zero for negatives too, making rounding symmetric about zero.
            if (czyWartoscUjemna) wartosc = wartosc * -1;
            switch (sk.metodaZaokr)
            {
                case '+':
                    res = Math2.ZaokraglijWGore(wartosc, dokladnosc);
                    break;
                case '-':
                    res = Math2.ZaokraglijWDol(wartosc, dokladnosc);
                    break;
                // Any method other than '+' or '-' uses mathematical rounding.
                default:
                    res = Math2.ZaokraglijMat(wartosc, dokladnosc);
                    break;
            }
            if (czyWartoscUjemna) res = res * -1;
            return res;
        }

        /// <summary>
        /// Funkcja sprawdzajac limity skorygowanych wynikow sklaniika K, przy wyplacie listy (rejestr)
        /// za wskazany okres obrachunku (rokMiesiacObrach).
        /// Sprawdza wynik w okresie wyplaty - okresKontrolny i w przypadku przekroczenia limitu
        /// zabiera kwote przekroczenia z przekazanego w parametrach arugmentu ref decimal wynik.
        /// </summary>
        /// <param name="nrEwid">Nr ewid pracownika</param>
        /// <param name="rejestr">Kod reejstru wyplaty</param>
        /// <param name="rokMiesiacObrach">Miesiac wyplaty</param>
        /// <param name="kodSklWynik">Kod składnika wynikowego do kontroli</param>
        /// <param name="okresKontrolny">Kod okresu kontroli M - miesiąc, R - rok,  ' ' lub 0 - oba</param>
        /// <param name="pNrListyDoPominiecia">Nr listy do pominięcia przy kontroli limitów</param>
        /// <param name="wynik">Skorygowany wynik sładnika wynikowego</param>

        public void KPAlg_KontrolujWynik_T(int nrEwid, char rejestr, RokMiesiac rokMiesiacObrach, DateTime dataWyplaty
        , string kodSklWynik, char okresKontrolny, int pNrListyDoPominiecia, ref decimal wynik)
        {

            // Components without a limit table number, or with 0, are never limited and leave
            // wynik unchanged.
            int? idListyDegr = XSlSkPl.DajNrTablicyKP(kodSklWynik);

            if (idListyDegr != null && idListyDegr != 0)
            {
                XInfra.XKPSlowniki.KPLimityNaglowki sl = XInfra.XKPSlowniki.KPLimityNaglowki.DajObiekt(idListyDegr);

                // Limits defined by categories are handled elsewhere; wynik is returned unchanged.
                if (sl.czyKategorie.Value)
                {
                    //dla kategorii nie kontrolujemy na poziomie składników
                    return;
                }

                // Calendar mode sums by payout date, settlement mode sums by the settlement month
                // or year.
                bool czyKalendarzowo = sl.kalendarzowo.Value;
                //kontrola miesiaca
                if ((char.ToUpper(okresKontrolny) == 'M' || okresKontrolny == ' ') || (okresKontrolny == (char)0))
                {
                    decimal res = 0;
                    decimal maxExcess = 0;
                    if (czyKalendarzowo)
                    {
                        XInfra.XKPSlowniki.KPLimityMc limitMc = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(
                            idListyDegr.Value, dataWyplaty);
                        if (limitMc != null)
                        {
                            // Outside an interval limit, or when min equals max, the minimum
                            // counts as 0. The change is made on the fetched limit object itself.
                            if (!limitMc.czyPrzedzial || limitMc.minMc == limitMc.maxMc) limitMc.minMc = 0;
                            // The calendar month is taken from dataWyplaty, not from
                            // rokMiesiacObrach, and no list is skipped in this sum.
                            decimal sukBrutto = this.SS_MK(nrEwid, rejestr, new RokMiesiac(dataWyplaty),
                                kodSklWynik, 'B');
                            //Za każdą korektą odkłada brakującą kwotę
                            res = sukBrutto - limitMc.minMc;
                            // Example: month sum 2800 with min 3000 gives res -200.
                            maxExcess = sukBrutto + wynik - limitMc.maxMc;
                        }
                    }
                    //obrachunkowo
                    else
                    {
                        XInfra.XKPSlowniki.KPLimityMc limitMc = XInfra.XKPSlowniki.KPLimityMc.DajObiektNajstarszyDoDatyMinLp(
                            idListyDegr.Value, rokMiesiacObrach.PoczatekMiesiaca);
                        if (limitMc != null)
                        {
                            if (!limitMc.czyPrzedzial || limitMc.minMc == limitMc.maxMc) limitMc.minMc = 0;
                            // The settlement-month sum leaves out pNrListyDoPominiecia, normally
                            // the list being computed.
                            decimal sukBrutto = this.SS_MO(nrEwid, rejestr, rokMiesiacObrach,
                                kodSklWynik, 'B', pNrListyDoPominiecia);
                            //Za każdą korektą odkłada brakującą kwotę
                            res = sukBrutto - limitMc.minMc;
                            maxExcess = sukBrutto + wynik - limitMc.maxMc;
                        }
                    }

                    // A negative res means the month total is below the minimum; the shortfall is
                    // added to wynik. Example: res -200 raises wynik by 200, and this amount is
                    // not rounded.
                    if (res < 0) //cos mamy do doplacenia
                    {
                        wynik = wynik - res; //na wypadek zmiany kalkulatora składników
                        //kwota sie nie Zaokrągla! co kontroluje - co wyplacamy
                    }

                    if (maxExcess > decimal.Zero)
                        wynik = wynik - maxExcess; //uwzglednij przekroczenie maksimum

                }
                //kontrola roku
                if ((char.ToUpper(okresKontrolny) == 'R' || okresKontrolny == ' ') || (okresKontrolny == (char)0))
                {
                    decimal res = 0;
                    decimal maxExcess = 0;
                    if (czyKalendarzowo)
                    {
                        // The yearly limit is looked up as of January 1 of the payout year.
                        XInfra.XKPSlowniki.KPLimityRok limitRok = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(
                            idListyDegr.Value, new DateTime(dataWyplaty.Year, 1, 1));
                        if (limitRok != null)
                        {
                            if (!limitRok.czyPrzedzial || limitRok.minRok == limitRok.maxRok) limitRok.minRok = 0;
                            // Year total is the calendar-year sum minus the skipped list plus the
                            // current wynik, so the new value is counted once. Example: year
                            // 10000, skipped list 1500, wynik 2000 gives 10500.
                            decimal sukBrutto = SS_RK(nrEwid, rejestr,
                                                    dataWyplaty.Year, kodSklWynik, 'B')
                                                - SS_LP(nrEwid, rejestr, rokMiesiacObrach, pNrListyDoPominiecia,
                                                    kodSklWynik, 'B')
                                                + wynik;
                            res = sukBrutto - limitRok.minRok;
                            maxExcess = sukBrutto - limitRok.maxRok;
                        }
                    }
                    //obrachunkowo
                    else
                    {
                        // In settlement mode the yearly limit is looked up as of January 1 of the
                        // settlement year.
                        XInfra.XKPSlowniki.KPLimityRok limitRok = XInfra.XKPSlowniki.KPLimityRok.DajObiektNajnowszyDoDatyMinLP(
                            idListyDegr.Value, new DateTime(rokMiesiacObrach.Rok, 1, 1));
                        if (limitRok != null)
                        {
                            if (!limitRok.czyPrzedzial || limitRok.minRok == limitRok.maxRok) limitRok.minRok = 0;
                            // This settlement-year sum neither removes the skipped list nor adds
                            // wynik.
                            decimal sukBrutto = SS_RO(nrEwid, rejestr, rokMiesiacObrach.Rok, kodSklWynik, 'B');
                            res = sukBrutto - limitRok.minRok;
                            maxExcess = sukBrutto - limitRok.maxRok;
                        }
                    }

                    // A yearly total below the minimum raises wynik by the shortfall, unrounded.
                    if (res < 0) //cos mamy do doplacenia
                    {
                        wynik = wynik - res; //na wypadek zmiany kalkulatora składników
                        //kwota sie nie Zaokrągla! co kontroluje - co wyplacamy
                    }

                    // Example: year total 10500 with max 10000 gives an excess of 500, so wynik
                    // 2000 drops to 1500.
                    if (maxExcess > decimal.Zero)
                        wynik = wynik - maxExcess; //uwzglednij przekroczenie maksimum

                }
            } /*Koniec if (idListyDegr != 0)*/
        }
        #endregion
    }
}
