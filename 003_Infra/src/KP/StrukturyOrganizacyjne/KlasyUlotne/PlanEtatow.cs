/*
 * A plain data holder pairing a planned decimal count and an optional actual count with a level, a
 * leaf flag, an optional ordinal and a model node. Every stored value is set and read through
 * plain properties with no checks, and the three read-only properties derive their text from the
 * node.
 */
using System;
using Wydruki;
using Infra.XInfra;

namespace Infra.KP.StrukturyOrganizacyjne.KlasyUlotne
{
    class PlanEtatow
    {
        private decimal iloscEtatowPlan;
        /// <summary>
        /// Nullable, unlike the planned count, so an actual figure may be absent.
        /// </summary>
        private decimal? iloscEtatowRzeczywista;
        private int poziom;
        private bool czyJestLisciem;
        private int? lpPrez;
        /// <summary>
        /// Source for the derived code, name and description properties below.
        /// </summary>
        private WezelModelu wezelModelu;

        public decimal IloscEtatowPlan
        {
            get
            {
                return iloscEtatowPlan;
            }
            set
            {
                this.iloscEtatowPlan = value;
            }
        }

        public decimal? IloscEtatowRzeczywista
        {
            get
            {
                return iloscEtatowRzeczywista;
            }
            set
            {
                this.iloscEtatowRzeczywista = value;
            }
        }

        public int Poziom
        {
            get
            {
                return poziom;
            }

            set
            {
                this.poziom = value;
            }
        }

        public bool CzyJestLisciem
        {
            get
            {
                return czyJestLisciem;
            }

            set
            {
                this.czyJestLisciem = value;
            }
        }

        public int? LpPrez
        {
            get
            {
                return lpPrez;
            }

            set
            {
                this.lpPrez = value;
            }
        }

        public WezelModelu WezelModelu
        {
            get
            {
                return wezelModelu;
            }

            set
            {
                this.wezelModelu = value;
            }
        }

        /// <summary>
        /// Reads the node directly, so WezelModelu must be set before this or NazwaWezla is read.
        /// </summary>
        public String KodWezla
        {
            get
            {
                return this.WezelModelu.Kod;
            }
        }

        public String NazwaWezla
        {
            get
            {
                return this.WezelModelu.Nazwa;
            }
        }
        /// <summary>
        /// Unlike KodWezla and NazwaWezla, this tolerates a missing node by returning fixed
        /// placeholder text instead of calling UcXSOTree.DajOpisWezla.
        /// </summary>
        public String KodINazwaWezla
        {
            get
            {

                if (this.wezelModelu != null)
                {
                    return UcXSOTree.DajOpisWezla(this.wezelModelu);
                }
                else
                {
                    return "(brak wezla)";
                }
            }
        }
    }
}
