/*
 * Controller for a dictionary window over KPSLSTAZDataSet. It builds the typed dataset with two
 * computed columns, opens the SlKPStazNaglowki window in one of three modes, loads header and
 * dimension rows from the database, and writes headers, key lists and dimension tables back. Each
 * entry point sets trybPracySlownika first, creates the window and loads data only on first use,
 * and reuses it afterwards. Header and key-list writes go through the static baza, which SetBaza
 * must supply beforehand, while dimension-table writes run inside an IoC-provided transaction.
 * Many lookups simply delegate to static KPStazTWymiary methods.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Standardy;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP.Ogolne;
using Infra.Formy;

namespace Infra.XInfra.XKPSlowniki
{
    [Infra.Formy.InitDb]
    public class CtrlKPSlStaz : WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>
    {
        /// <summary>
        /// Shared by every controller instance; until this runs, baza is null and the save and
        /// delete methods below cannot open a connection.
        /// </summary>
        public static void SetBaza(Infra.Bazy.DostepBd baza1)
        {
            baza = baza1;
        }


        #region Pola
        private KPSLSTAZDataSet dataset = null;
        private static Infra.Bazy.DostepBd baza = null;

        /// <summary>
        /// Exposed read-only through TrybPracySlownika; each entry point overwrites it before
        /// opening or searching, so it reflects the most recent call.
        /// </summary>
        private TrybPracySlownikaEnum trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;

        #endregion Pola

        #region Właściwości

        public KPSLSTAZDataSet RefKPSLSTAZDataSet
        {
            get { return dataset; }
            set { dataset = value; }
        }

        public TrybPracySlownikaEnum TrybPracySlownika
        {
            get
            {
                return trybPracySlownika;
            }
        }

        #endregion Właściwości

        #region Konstruktory

        /// <summary>
        /// Private so that instances come only from DajUchwyt, which also builds the dataset.
        /// </summary>
        private CtrlKPSlStaz(Bezpieczenstwo.Uprawnienia par_uprawnienia)
            : base(par_uprawnienia)
        {
        }

        /// <summary>
        /// inicjuje kontroler
        /// </summary>
        public static CtrlKPSlStaz DajUchwyt(Uprawnienia par_uprawnienia)
        {
            // Returns null when InicjowanieObiektow reports failure, so callers must check the
            // result before use.
            CtrlKPSlStaz wynik = new CtrlKPSlStaz(par_uprawnienia);
            if (wynik.InicjowanieObiektow()) return wynik; else return null;
        }

        private bool InicjowanieObiektow()
        {
            bool wynik = false;
            //podłączanie słowników
            //słownik rodzajów stażu
            dataset = new KPSLSTAZDataSet();

            wynik = true;

            // Makes the description column computed: its expression is produced by
            // JednostkaWymiaruStazuList over the SyJeWymiaru column, so the value follows that
            // column instead of being stored.
            dataset.KPStazNaglowki._WymiarOpisColumn.Expression =
                (
                new JednostkaWymiaruStazuList()
                ).WyrazenieColumnExpression(dataset.KPStazNaglowki.SyJeWymiaruColumn.ColumnName);

            // Builds a text key from the table number padded to five digits plus the change date;
            // for NrTablicySt 7 the joined text is '000007', len is 1, and Substring from position
            // 2 for 5 characters gives '00007', so numbers of up to five digits sort in numeric
            // order as text.
            dataset.KPStazTWymiaryDataZmiany._kluczNrTablicyDataZmianyColumn.Expression =
                "Substring('00000'+Convert(NrTablicySt, 'System.String'),1+len(Convert(NrTablicySt, 'System.String')),5)+Convert(DataZmiany, 'System.String')"
                ;

            return wynik;
        }

        #endregion Konstruktory

        #region Metody IObslugaWywolaniaInfraMenu

        [InfraExecutable("NKP", "Słownik rodzajów stażu z pełną obsługą")]
        [InfraPerm("KP", "SLOWNIKI", "STAZ")]
        public void WywolanieSlownikPelnaObsluga()
        {
            trybPracySlownika = TrybPracySlownikaEnum.PelnaObsluga;


            // The window is created and the data loaded only once; later calls reuse the same
            // window and its loaded rows.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlKPStazNaglowki.InitSlownik(this);
                WczytanieDanychDataSet();
            }

            // An already visible window is brought to the front; otherwise it is shown with no
            // owner window.
            if (((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Visible)
            {
                ((IBazowyWywolaniaInfraMenu)ObslugaWywolaniaInfraMenu).Activate();
            }
            else
            {
                ObslugaWywolaniaInfraMenu.WywolanieInfraMenu((IWin32Window)null);
            }
        }

        #endregion Metody IObslugaWywolaniaInfraMenu

        #region Metody ogólne

        /// <summary>
        /// Switches to Pomoc mode and returns whatever the window's Szukaj returns for rodzStazu,
        /// so other screens can use the dictionary as a lookup.
        /// </summary>
        public KPStazNaglowki WywolanieSlownikPomoc(int okres_obrachunkowy, IWin32Window oknoRodzica, int? rodzStazu)
        {
            trybPracySlownika = TrybPracySlownikaEnum.Pomoc;

            SlKPStazNaglowki w = ObslugaWywolaniaInfraMenu as SlKPStazNaglowki;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = w = SlKPStazNaglowki.InitSlownik(this);
                WczytanieDanychDataSet();
            }

            return w.Szukaj(oknoRodzica, rodzStazu);
        }

        /// <summary>
        /// Same flow as WywolanieSlownikPomoc but in PelnaObslugaBezWyboru mode, with rodzStazu
        /// optional.
        /// </summary>
        public KPStazNaglowki WywolanieSlownikPomocZPelnaObsluga
            (IWin32Window oknoRodzica, int? rodzStazu = null)
        {
            trybPracySlownika = TrybPracySlownikaEnum.PelnaObslugaBezWyboru;

            SlKPStazNaglowki w = ObslugaWywolaniaInfraMenu as SlKPStazNaglowki;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = w = SlKPStazNaglowki.InitSlownik(this);
                WczytanieDanychDataSet();
            }

            return w.Szukaj(oknoRodzica, rodzStazu);
        }
        /// <summary>
        /// Returns false when no dataset exists or when loading throws; the exception message is
        /// shown to the user, and tables merged before the failure stay filled.
        /// </summary>
        public bool WczytanieDanychDataSet()
        {
            if (dataset == null) return false;

            dataset.CzyszczeniePrzedWczytaniemDanych();

            // Fresh tables in a throwaway DataSet receive the raw rows, so the bound dataset
            // changes only through the Merge calls below.
            KPSLSTAZDataSet.KPStazNaglowkiDataTable KPStazNaglowki_DataTable = new KPSLSTAZDataSet.KPStazNaglowkiDataTable();
            KPSLSTAZDataSet.KPStazTWymiaryDataTable KPStazTWymiary_DataTable = new KPSLSTAZDataSet.KPStazTWymiaryDataTable();
            KPSLSTAZDataSet.KPStazTWymiaryDataZmianyDataTable KPStazTWymiaryDataZmiany_DataTable = new KPSLSTAZDataSet.KPStazTWymiaryDataZmianyDataTable();
            DataSet ds = new DataSet();
            ds.Tables.Add(KPStazNaglowki_DataTable);
            ds.Tables.Add(KPStazTWymiary_DataTable);
            ds.Tables.Add(KPStazTWymiaryDataZmiany_DataTable);

            bool wynik = false;
            try
            {
                KPStazNaglowki.DajWszystko(ds, "KPStazNaglowki");
                KPStazTWymiary.DajWszystko(ds);


                // Merge with preserveChanges true keeps any pending edits already present in the
                // bound table.
                dataset.KPStazNaglowki.Merge(KPStazNaglowki_DataTable, true);

                // Distinct change dates are taken from the freshly read dimension rows before
                // those rows are merged.
                dataset.KPStazTWymiaryDataZmiany.LoadUnique_DataZmiany(KPStazTWymiary_DataTable);

                dataset.KPStazTWymiary.Merge(KPStazTWymiary_DataTable, true);
            }
            catch (Exception ex)
            {
                // wynik marks an error here, and the method returns its negation.
                wynik = true;
                MessageBox.Show(ex.Message);
            }
            return !wynik;
        }

        /// <summary>
        /// Updates only the in-memory table; ZapisanieDanychDoBazy writes the record to the
        /// database separately.
        /// </summary>
        public void ZapamietanieDanychDataSet(KPStazNaglowki kpsl)
        {
            dataset.KPStazNaglowki.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Stamps the audit time and operator login, then updates when a record with that rodzStazu
        /// exists and inserts otherwise, all in one transaction; any exception rolls back and
        /// yields false with no message.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPStazNaglowki kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                if (KPStazNaglowki.CzyIstnieje(kpsl.rodzStazu)) kpsl.Modyfikuj();
                else kpsl.Dopisz();
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();

            return true;
        }

        /// <summary>
        /// Replaces the whole set of KPStazKluczOdlicz rows for kodskl with the values in the
        /// provider's target table. Example: rows holding 3 and 5 delete every row for kodskl, then
        /// insert (3, kodskl) and (5, kodskl); a row holding "x" fails conversion and rolls
        /// everything back, keeping the old rows.
        /// </summary>
        public bool ZapisanieDanychDoBazy_KPStazKluczOdlicz
            (string kodskl, IManageListDataProvider dataprovider, ref string failuremessage)
        {
            int kolumna_indeksdanych = 0;
            failuremessage = "";

            // The symbol column is looked up by name; when it is absent the method fails before
            // touching the database.
            if (dataprovider.ListContentTargetTable.Columns.Contains(dataprovider.TargetTableSymbolColumnName))
                kolumna_indeksdanych = dataprovider.ListContentTargetTable.Columns[dataprovider.TargetTableSymbolColumnName].Ordinal;
            else
            {
                failuremessage =
                    XKP.KomunikatyXINFRA.XKP.XKP024("LISTA WYBRANYCH RODZAJÓW STAŻU");
                return false;
            }

            // One record object is reused: only rodzStazu changes per row, so all inserted rows
            // share the same kodSkl, operator and timestamp.
            KPStazKluczOdlicz rekord = new KPStazKluczOdlicz();
            rekord.kodSkl = kodskl;
            rekord.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null) rekord.oper = UprawnieniaOperatora.Login;

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                KPStazKluczOdlicz.UsunStaze_KodSkl(kodskl);

                foreach (DataRow dr in dataprovider.ListContentTargetTable.Rows)
                {
                    try
                    {
                        rekord.rodzStazu = Convert.ToInt32(dr[kolumna_indeksdanych]);
                    }
                    catch
                    {
                        failuremessage =
                            Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP008("SYMBOL RODZAJU STAŻU") + " ";
                        // Thrown only to reach the outer catch, which rolls back; the specific
                        // message set above is kept.
                        throw new Exception();
                    }
                    rekord.Dopisz();
                }
            }
            catch (Exception)
            {
                // The generic message is added only when no more specific one was set.
                if (failuremessage.Length < 1)
                    failuremessage += Infra.XInfra.XKP.KomunikatyXINFRA.XKP.XKP020("OPISY KLUCZY ZALICZENIA ZA POMOCĄ WYBRANEGO SKŁADNIKA");
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }

            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// The row leaves the in-memory table only when Usun reports success; on an exception the
        /// transaction is rolled back and the table is left as it was.
        /// </summary>
        public bool UsuniecieZapisu(KPStazNaglowki kpsl, Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                if (kpsl.Usun()) dataset.KPStazNaglowki.UsunZapisSlownika(kpsl.rodzStazu);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// Searches only the loaded dataset, not the database; returns the first matching header,
        /// or null when none matches.
        /// </summary>
        public KPStazNaglowki FindWgKodSkl(string kodskl)
        {
            DataRow[] wyniki;

            wyniki = RefKPSLSTAZDataSet.FindKPStazNaglowki_wg_KodSkl(kodskl);

            if (wyniki.Length < 1) return null;

            return KPStazNaglowki.DataRow2KPStazNaglowki(wyniki[0]);
        }

        public Infra.Typy.KodOpis[] DajTabeleDlaStazu(int rodzStazu)
        {
            return KPStazTWymiary.DajTabeleDlaStazu(rodzStazu);
        }

        public void DajWymiaryDlaStazuTabeli(int rodzStazu, int nrTabeli, DSKPStazWymiary dsWymiary)
        {
            KPStazTWymiary.DajWymiaryDlaStazuTabeli(rodzStazu, nrTabeli, dsWymiary);
        }

        public void DajWymiaryDlaStazuTabeliDatyZmiany(int rodzStazu, int nrTabeli, DateTime dataZmiany, DSKPStazWymiary dsWymiary)
        {
            KPStazTWymiary.DajWymiaryDlaStazuTabeliDatyZmiany(rodzStazu, nrTabeli, dataZmiany, dsWymiary);
        }

        public int DajNastepnyNumerTabeli(int rodzStazu)
        {
            return KPStazTWymiary.DajNastepnyNumerTabeli(rodzStazu);
        }

        public DateTime[] DajDatyZmianyDlaStazuTabeli(int rodzStazu, int nrTabeli)
        {
            return KPStazTWymiary.DajDatyZmianyDlaStazuTabeli(rodzStazu, nrTabeli);
        }

        public bool CzyIstniejeNazwaTabeli(int rodzajStazu, string nazwaTabeli, int? tabelaDoPominiecia)
        {
            return KPStazTWymiary.CzyIstniejeNazwaTabeli(rodzajStazu, nazwaTabeli, tabelaDoPominiecia);
        }

        public void ZmienNazweTablicyWymiaruStazu(int rodzajStazu, int numerTabeli, string nowaNazwa)
        {
            // The operator login for the rename comes from this.uprawnienia.
            KPStazTWymiary.ZmienNazwe(nowaNazwa, this.uprawnienia.Login, rodzajStazu, numerTabeli);
        }

        public void DopiszTabeleWymiarowStazu(int rodzajStazu, Infra.Typy.KodOpis numerNazwaTabeli, DateTime dataZmiany, DSKPStazWymiary dSKPStazWymiary)
        {
            // Kod must parse as a short, otherwise FormatException is thrown before any row is
            // written.
            short numerTabeli = short.Parse(numerNazwaTabeli.Kod);

            using (Infra.XInfra.Wspolne.ITransakcjaBD t = Infra.Testy.IoC.DajObiekt<Infra.XInfra.Wspolne.ITransakcjaBD>())
            {
                // Each row keeps its own dimension values but gets the given type, table number,
                // table name, change date, operator and current time before insertion.
                foreach (DSKPStazWymiary.KPStazTWymiaryRow dr in dSKPStazWymiary.KPStazTWymiary)
                {
                    KPStazTWymiary ktw = KPStazTWymiary.DataRow2KPStazTWymiary(dr);
                    ktw.rodzStazu = rodzajStazu;
                    ktw.nrTablicySt = numerTabeli;
                    ktw.nazwaTablicySt = numerNazwaTabeli.Opis;
                    ktw.dataZmiany = dataZmiany;
                    ktw.oper = this.uprawnienia.Login;
                    ktw.dataCzas = DateTime.Now;
                    ktw.Dopisz();
                }

                // Reached only when every row was inserted; an exception skips this call.
                t.ZatwierdzPrzyDispose();
            }
        }

        public void ZmienTabeleWymiarowStazu(int rodzajStazu, Infra.Typy.KodOpis numerNazwaTabeli, DateTime dataZmiany, DSKPStazWymiary dSKPStazWymiary)
        {
            short numerTabeli = short.Parse(numerNazwaTabeli.Kod);

            using (Infra.XInfra.Wspolne.ITransakcjaBD t = Infra.Testy.IoC.DajObiekt<Infra.XInfra.Wspolne.ITransakcjaBD>())
            {
                // Rows for that table and change date are deleted and then rewritten from
                // dSKPStazWymiary, both inside one outer transaction scope that is confirmed only
                // after the rewrite finishes.
                UsunTabeleWymiarowStazu(rodzajStazu, numerTabeli, dataZmiany);

                DopiszTabeleWymiarowStazu(rodzajStazu, numerNazwaTabeli, dataZmiany, dSKPStazWymiary);

                t.ZatwierdzPrzyDispose();
            }
        }

        public void UsunTabeleWymiarowStazu(int rodzajStazu, int numerTabeli, DateTime dataZmiany)
        {
            KPStazTWymiary.UsunTabeleWymiarowStazu(rodzajStazu, numerTabeli, dataZmiany);
        }



        #endregion Metody ogólne
    }
}
