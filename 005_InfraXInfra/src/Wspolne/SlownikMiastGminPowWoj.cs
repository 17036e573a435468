using System;


namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Klasa do pobierania obiektów: Miasto, Gmina, Powiat, Województwo.
    /// Powstała dlatego, że przy pobraniu obiektu Miasto należało pobrać dane z innych danych słownikowych,
    /// np. Gmina, Powiat, Województwo.
    /// </summary>
    /// <remarks>
    /// Zacząłem w niej używać dataset, zamiast całości Obiektu budować pobraną wartość przechowuję
    /// w postaci wcześniej przygotowanej w dataset'cie.
    /// </remarks>
    public class SlownikMiastGminPowWoj
    {
        /// <summary>
        /// Each dataset holds one whole dictionary table in memory; lookups below search these
        /// copies, not the database.
        /// </summary>
        private DSXSlWoj dsWoj;
        private DSXSlPow dsPow;
        private DSXSlGmin dsGmin;
        private DSXSlMiast dsMiast;

        /// <summary>
        /// Pobrano obiekty Województwa
        /// </summary>
        public bool PobranoWojewodztwa { get; private set; } = false;

        /// <summary>
        /// Pobrano obiekty Powiaty
        /// </summary>
        public bool PobranoPowiaty { get; private set; } = false;

        /// <summary>
        /// Pobrano obiekty Gminy
        /// </summary>
        public bool PobranoGminy { get; private set; } = false;

        /// <summary>
        /// Pobrano obiekty Miasta
        /// </summary>
        public bool PobranoMiasta { get; private set; } = false;

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public SlownikMiastGminPowWoj() : this(true)
        {
        }

        /// <summary>
        /// Tworzy instancję obiektu slownik i inicjalizuje go.
        /// </summary>
        /// <param name="inicjalizuj">
        /// Jeśli wartość prawda to jest wywoływana funkcja <see cref="Inicjalizacja"/>.
        /// W przeciwnym przypadku należy samodzielnie wywołać this.Inicjalizacja.
        /// </param>
        public SlownikMiastGminPowWoj(bool inicjalizuj)
        {
            if (inicjalizuj)
            {
                // With true the four tables load at once, each with a database read.
                this.Inicjalizacja();
            }
        }

        /// <summary>
        /// Inicjalizuje wszystkie obiekty obsługiwane przez Slownik.
        /// </summary>
        public void Inicjalizacja()
        {
            this.Inicjalizacja(true, true, true, true);
        }

        /// <summary>
        /// Inicjalizuje wybrane obiekty obsługiwane przez Slownik.
        /// </summary>
        /// <param name="pobierzWojewodztwa">Jeśli prawda to pobierz Województwa.</param>
        /// <param name="pobierzPowiaty">Jeśli prawda to pobierz Powiaty.</param>
        /// <param name="pobierzGminy">Jeśli prawda to pobierz Gminy.</param>
        /// <param name="pobierzMiasta">Jeśli prawda to pobierz Miasta.</param>
        public void Inicjalizacja(bool pobierzWojewodztwa, bool pobierzPowiaty, bool pobierzGminy, bool pobierzMiasta)
        {
            // Flags are cleared and datasets recreated first, so a repeated call drops earlier
            // data and tables not requested become unusable.
            this.PobranoWojewodztwa = false;
            this.PobranoPowiaty = false;
            this.PobranoGminy = false;
            this.PobranoMiasta = false;

            this.dsWoj = new DSXSlWoj();
            this.dsPow = new DSXSlPow();
            this.dsGmin = new DSXSlGmin();
            this.dsMiast = new DSXSlMiast();
            if (pobierzWojewodztwa)
            {
                XSlWoj.DajWszystko(this.dsWoj);
                this.PobranoWojewodztwa = true;
            }
            if (pobierzPowiaty)
            {
                XSlPow.DajWszystko(this.dsPow);
                this.PobranoPowiaty = true;
            }
            if (pobierzGminy)
            {
                XSlGmin.DajWszystko(this.dsGmin);
                this.PobranoGminy = true;
            }
            if (pobierzMiasta)
            {
                XSlMiast.DajWszystko(this.dsMiast);
                this.PobranoMiasta = true;
            }
        }

        /// <summary>
        /// Funkcja służąca do pobrania obiektu klasy XSlWoj.
        /// </summary>
        /// <param name="syWoj">Kod województwa.</param>
        /// <returns>Obiekt klasy <see cref="XSlWoj"/> lub null jeżeli nie znaleziono.</returns>
        public XSlWoj DajWojewodztwo(string syWoj)
        {
            if (!this.PobranoWojewodztwa)
            {
                throw new System.InvalidOperationException("Nie można wykonać, ponieważ nie pobrano województw. Zobacz metodę Inicjalizacja.");
            }

            XSlWoj wojewodztwo = null;
            // Finds by primary key; null when the code is absent.
            DSXSlWoj.XSlWojRow row = this.dsWoj.XSlWoj.FindBySyWoj(syWoj);
            if (row != null)
            {
                wojewodztwo = XSlWoj.DataRow2XSlWoj(row);
            }
            return wojewodztwo;
        }

        /// <summary>
        /// Funkcja służąca do pobrania obiektu klasy <see cref="XSlPow"/>
        /// </summary>
        /// <param name="lpPow">Lp. powiatu.</param>
        /// <returns>Obiekt klasy <see cref="XSlPow"/> lub null jeżeli nie znaleziono.</returns>
        public XSlPow DajPowiat(Int16 lpPow)
        {
            if (!this.PobranoPowiaty)
            {
                throw new System.InvalidOperationException("Nie można wykonać, ponieważ nie pobrano powiatów. Zobacz metodę Inicjalizacja.");
            }

            XSlPow powiat = null;
            DSXSlPow.XSlPowRow row = this.dsPow.XSlPow.FindByLpPow(lpPow);
            if (row != null)
            {
                powiat = XSlPow.DataRow2XSlPow(row);
            }
            return powiat;
        }

        /// <summary>
        /// Funkcja służąca do pobrania obiektu klasy <see cref="XSlGmin"/>
        /// </summary>
        /// <param name="lpGmina">Lp. gminy.</param>
        /// <returns>Obiekt klasy <see cref="XSlGmin"/> lub null jeżeli nie znaleziono.</returns>
        public XSlGmin DajGmine(Int16 lpGmina)
        {
            if (!this.PobranoGminy)
            {
                throw new System.InvalidOperationException("Nie można wykonać, ponieważ nie pobrano gmin. Zobacz metodę Inicjalizacja.");
            }

            XSlGmin gmina = null;
            DSXSlGmin.XSlGminRow row = this.dsGmin.XSlGmin.FindByLpGmina(lpGmina);
            if (row != null)
            {
                gmina = XSlGmin.DataRow2XSlGmin(row);
            }
            return gmina;
        }

        /// <summary>
        /// Funkcja służąca do pobrania obiektu klasy <see cref="XSlMiast"/>
        /// </summary>
        /// <param name="nrMiasta">Numer miasta.</param>
        /// <returns>Obiekt klasy <see cref="XSlMiast"/> lub null jeżeli nie znaleziono.</returns>
        public XSlMiast DajMiast(Int16 nrMiasta)
        {
            if (!this.PobranoMiasta)
            {
                throw new System.InvalidOperationException("Nie można wykonać, ponieważ nie pobrano miast. Zobacz metodę Inicjalizacja.");
            }

            XSlMiast miasto = null;
            DSXSlMiast.XSlMiastRow row = this.dsMiast.XSlMiast.FindByNrMiasta(nrMiasta);
            if (row != null)
            {
                miasto = XSlMiast.DataRow2XSlMiast(row);
            }
            return miasto;
        }

        /// <summary>
        /// Sprawdzenie gmin, powiatów i miast w celu określenia, czy miasto jest stolicą gminy, powiatu, województwa.
        /// </summary>
        /// <param name="nrMiasta">Numer miasta.</param>
        /// <returns>Zwraca null, w przypadku, gdy miasto nie będzie istniało.</returns>
        public MiastoGminaPowiatWoj DajDaneDlaMiasta(Int16 nrMiasta)
        {
            // All four tables are required because the chain town, municipality, county, province
            // is followed in full.
            if ((!this.PobranoMiasta || !this.PobranoGminy) || (!this.PobranoPowiaty || !this.PobranoWojewodztwa))
            {
                throw new System.InvalidOperationException("Nie można wykonać, ponieważ nie pobrano miast, gmin, powiatów lub województw. Zobacz metodę Inicjalizacja.");
            }

            MiastoGminaPowiatWoj miastoGminaPowiatWoj = null;
            DSXSlMiast.XSlMiastRow rowMiasto = this.dsMiast.XSlMiast.FindByNrMiasta(nrMiasta);
            if (rowMiasto != null)
            {
                miastoGminaPowiatWoj = new MiastoGminaPowiatWoj();
                miastoGminaPowiatWoj.NrMiasta = rowMiasto.NrMiasta;
                miastoGminaPowiatWoj.NzMiasta = rowMiasto.NMiasta;
                // A town with no municipality is still returned, with only its number and name
                // filled; the other numbers stay 0 and the names null.
                if (!rowMiasto.IsLpGminaNull())
                {
                    DSXSlGmin.XSlGminRow rowGmina = this.dsGmin.XSlGmin.FindByLpGmina(rowMiasto.LpGmina);
                    if (rowGmina != null)
                    {
                        miastoGminaPowiatWoj.LpGmina = rowGmina.LpGmina;
                        miastoGminaPowiatWoj.NzGmina = rowGmina.NGmina;
                        // Each level is looked up from the one above; a missing row stops the
                        // chain and leaves the lower levels at default values.
                        DSXSlPow.XSlPowRow rowPowiat = this.dsPow.XSlPow.FindByLpPow(rowGmina.LpPow);
                        if (rowPowiat != null)
                        {
                            miastoGminaPowiatWoj.LpPowiat = rowPowiat.LpPow;
                            miastoGminaPowiatWoj.NzPowiat = rowPowiat.NPowiat;
                            DSXSlWoj.XSlWojRow rowWoj = this.dsWoj.XSlWoj.FindBySyWoj(rowPowiat.SyWoj);
                            if (rowWoj != null)
                            {
                                miastoGminaPowiatWoj.SyWoj = rowWoj.SyWoj;
                                miastoGminaPowiatWoj.NzWojewodztwo = rowWoj.NWojew;
                            }
                        }
                    }
                }
            }
            return miastoGminaPowiatWoj;
        }
    }
}
