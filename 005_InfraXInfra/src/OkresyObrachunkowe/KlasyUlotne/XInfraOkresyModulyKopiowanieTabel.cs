/*
 * Defines, per table name, how that table's records are carried from the previous accounting
 * period into a new one, plus the row object the progress grid binds to. KopiujTabele switches on
 * the name: eight tables are loaded for the old period into a typed dataset, and each row becomes
 * an entity that gets the new period, the current time and the operator before being written.
 * FKZrodloDanych is handed to a routine loaded by reflection from NFK.dll, and the
 * installation-data entry only returns a marker. Errors are collected into one text rather than
 * thrown, and callers detect failure from that text being non-empty. StatusKopiowaniaTabeli pairs
 * a definition with its status, description and error text.
 */
using System;
using System.Reflection;
using System.Text;
using CostCenter = Infra.XInfra.XMPK;

namespace Infra.XInfra.OkresyObrachunkowe.KlasyUlotne
{
    /// <summary>
    /// Definicja pojedynczej tabeli, która ma zostać skopiowana do nowego okresu obrachunkowego
    /// </summary>
    internal class XInfraTabelaDoKopiowania
    {
        #region Definicje tabel, które mogą zostać skopiowane

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela010XFirmaCechy = "XFirmaCechy";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela020XFirmaCechyKoresp = "XFirmaCechyKoresp";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela030XFirmaCechyLogo = "XFirmaCechyLogo";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela040XMPK = "XMPK";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela050XParDok = "XParDok";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela060XZaklady = "XZaklady";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela070XStanKosz = "XStanKosz";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela080XTabVat = "XTabVat";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela090FKZrodloDanych = "FKZrodloDanych";

        /// <summary>
        /// Nazwa tabeli w definicjach kopiowania
        /// </summary>
        public const string Tabela990Parametry = "Dane instalacyjne";

        #endregion

        /// <summary>
        /// Its Login is stored as the operator of every record written by KopiujTabele.
        /// </summary>
        private Bezpieczenstwo.Uprawnienia upr;
        /// <summary>
        /// nazwa selects the branch in KopiujTabele and decides equality; it must match one of the
        /// constants above, or the default branch reports an error.
        /// </summary>
        private string nazwa;
        /// <summary>
        /// Shown by ToString; the constructor sets it to the same value as nazwa, and the private
        /// setters are never called in this class, so the two stay equal.
        /// </summary>
        private string wyswietlanaNazwa;

        public XInfraTabelaDoKopiowania(string nazwa, Bezpieczenstwo.Uprawnienia upr)
        {
            this.nazwa = nazwa;
            this.wyswietlanaNazwa = nazwa;
            this.upr = upr;
        }

        public string Nazwa
        {
            get { return nazwa; }
            private set { nazwa = value; }
        }

        public string WyswietlanaNazwa
        {
            get { return wyswietlanaNazwa; }
            private set { wyswietlanaNazwa = value; }
        }

        public override string ToString()
        {
            return wyswietlanaNazwa;
        }

        /// <summary>
        /// Hashes the display name while Equals compares nazwa; the two agree only because both
        /// fields hold the same value. A null name makes this call throw.
        /// </summary>
        public override int GetHashCode()
        {
            return wyswietlanaNazwa.GetHashCode();
        }

        /// <summary>
        /// Two definitions with the same name are equal whatever their permissions object.
        /// </summary>
        public override bool Equals(object obj)
        {
            XInfraTabelaDoKopiowania tabela = obj as XInfraTabelaDoKopiowania;
            return tabela != null && tabela.nazwa == this.nazwa;
        }

        public bool Equals(XInfraTabelaDoKopiowania tabela)
        {
            return tabela != null && tabela.nazwa == this.nazwa;
        }

        /// <summary>
        /// Returns the number of records written, -999 for the installation-data entry, and 0 when
        /// loading fails or the name is unknown; wyjatek is empty when nothing failed.
        /// </summary>
        public int KopiujTabele(int poprzOkr, int okres, out string wyjatek)
        {
            // Gathers every error of this call; it is handed back through wyjatek instead of being
            // thrown, so one failing table never stops the caller's loop.
            StringBuilder sbWyjatek = new StringBuilder();
            // A new dataset per call keeps rows loaded for one table apart from those of another.
            DSOtwarciexsd ds = new DSOtwarciexsd();
            int rekordowSkopiowano = 0;
            switch (nazwa)
            {
                case Tabela010XFirmaCechy:
                    #region Tabela XFirmaCechy
                    // The outer try catches a failure to load the old period; the inner try per
                    // row lets the remaining rows still be copied. Example: 10 rows with 2 failing
                    // return 8 plus two messages.
                    try
                    {
                        XFirmaCechy.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XFirmaCechyRow row in ds.XFirmaCechy.Rows)
                        {
                            try
                            {
                                XFirmaCechy wiersz = XFirmaCechy.DataRow2XFirmaCechy(row);
                                // Only the period, timestamp and operator change; every other
                                // value comes from the source row.
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                // Counted only after Dopisz returns, so the result is the number
                                // of records actually written.
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela020XFirmaCechyKoresp:
                    #region Tabela XFirmaCechyKoresp
                    try
                    {
                        XFirmaCechyKoresp.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XFirmaCechyKorespRow row in ds.XFirmaCechyKoresp.Rows)
                        {
                            try
                            {
                                XFirmaCechyKoresp wiersz = XFirmaCechyKoresp.DataRow2XFirmaCechyKoresp(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela030XFirmaCechyLogo:
                    #region Tabela XFirmaCechyLogo
                    try
                    {
                        XFirmaCechyLogo.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XFirmaCechyLogoRow row in ds.XFirmaCechyLogo.Rows)
                        {
                            try
                            {
                                XFirmaCechyLogo wiersz = XFirmaCechyLogo.DataRow2XFirmaCechyLogo(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela040XMPK:
                    #region Tabela XMPK
                    try
                    {
                        // CostCenter is the alias for XMPK from the using list.
                        CostCenter.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XMPKRow row in ds.XMPK.Rows)
                        {
                            try
                            {
                                CostCenter wiersz = CostCenter.DataRow2XMPK(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela050XParDok:
                    #region Tabela XParDok
                    try
                    {
                        DocumentParameter.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XParDokRow row in ds.XParDok.Rows)
                        {
                            try
                            {
                                DocumentParameter wiersz = DocumentParameter.DataRow2XParDok(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela060XZaklady:
                    #region Tabela XZaklady
                    try
                    {
                        XZaklady.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XZakladyRow row in ds.XZaklady.Rows)
                        {
                            try
                            {
                                XZaklady wiersz = XZaklady.DataRow2XZaklady(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela070XStanKosz:
                    #region Tabela XStanKosz
                    try
                    {
                        XStanKosz.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XStanKoszRow row in ds.XStanKosz.Rows)
                        {
                            try
                            {
                                XStanKosz wiersz = XStanKosz.DataRow2XStanKosz(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela080XTabVat:
                    #region Tabela XTabVat
                    try
                    {
                        XTabVat.DajWszystkoOkresO(poprzOkr, ds);
                        foreach (DSOtwarciexsd.XTabVatRow row in ds.XTabVat.Rows)
                        {
                            try
                            {
                                XTabVat wiersz = XTabVat.DataRow2XTabVat(row);
                                wiersz.okresO = okres;
                                wiersz.dataCzas = DateTime.Now;
                                wiersz.oper = upr.Login;
                                wiersz.Dopisz();
                                ++rekordowSkopiowano;
                            }
                            catch (Exception exc)
                            {
                                DopiszBladDoStringBuildera(sbWyjatek, exc);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela090FKZrodloDanych:
                    #region Tabela FKZrodloDanych
                    try
                    {
                        // The library is loaded from the application's base directory on every
                        // call; a missing file, type or method ends in the catch below with the
                        // count left at 0.
                        Assembly assembly = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "NFK.dll");
                        Type type = assembly.GetType("Infra.NFK.FKZrodloDanych");
                        // If GetType found no such type, type is null here and the resulting
                        // NullReferenceException is recorded by the catch.
                        MethodInfo methodInfo = type.GetMethod("KopiujDoNowegoOkresu");
                        // A static method, hence the null target; its return must be an int or the
                        // cast throws. Exceptions raised inside arrive wrapped in
                        // TargetInvocationException, so the recorded message is the wrapper's.
                        rekordowSkopiowano = (int)methodInfo.Invoke(null, new object[] { ds, poprzOkr, okres });
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                case Tabela990Parametry:
                    #region Tabela Parametry
                    try
                    {
                        // Nothing is copied; -999 is a marker the form turns into the description
                        // about created installation data.
                        rekordowSkopiowano = -999;
                    }
                    catch (Exception exc)
                    {
                        DopiszBladDoStringBuildera(sbWyjatek, exc);
                    }
                    break;
                #endregion
                default:
                    // An unknown name adds an error but leaves the count at 0.
                    DopiszBladDoStringBuildera(sbWyjatek, "Brak tabeli " + nazwa + " w definicjach kopiowania");
                    break;
            }
            // An empty string means success; the form compares wyjatek with "".
            wyjatek = sbWyjatek.ToString();
            return rekordowSkopiowano;
        }

        /// <summary>
        /// The separator goes only between entries, so a single error gives plain text. Example:
        /// errors A and B give A, a line break, the dash line, a line break, then B.
        /// </summary>
        private void DopiszBladDoStringBuildera(StringBuilder sbWyjatek, string tresc)
        {
            if (sbWyjatek.Length > 0)
            {
                sbWyjatek.AppendLine();
                sbWyjatek.Append("--------------------------------------------");
                sbWyjatek.AppendLine();
            }
            sbWyjatek.Append(tresc);
        }

        private void DopiszBladDoStringBuildera(StringBuilder sbWyjatek, Exception exc)
        {
            // Only the message is kept; stack trace and inner exceptions are dropped.
            DopiszBladDoStringBuildera(sbWyjatek, exc.Message);
        }
    }

    /// <summary>
    /// Obsługuje definicje tabel z nazwą i statusem kopiowania
    /// </summary>
    internal class StatusKopiowaniaTabeli
    {
        /// <summary>
        /// Written by the form's worker thread and read by the UI thread when the grid refreshes.
        /// </summary>
        private XInfraTabelaDoKopiowania tabela;
        /// <summary>
        /// Must be one of the form's status strings for the Status column to show an image.
        /// </summary>
        private string status;
        private string opis;
        /// <summary>
        /// A non-null value makes the form draw the description as a link and show this text on
        /// click; it stays null for rows that have not failed in the current run.
        /// </summary>
        private string wyjatek;

        /// <summary>
        /// Opis and Wyjatek start null, so a new row shows no description and no link.
        /// </summary>
        public StatusKopiowaniaTabeli(XInfraTabelaDoKopiowania tabela, string status)
        {
            this.tabela = tabela;
            this.status = status;
        }

        public StatusKopiowaniaTabeli()
        {

        }

        public XInfraTabelaDoKopiowania Tabela
        {
            get { return tabela; }
            set { tabela = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string Opis
        {
            get { return opis; }
            set { opis = value; }
        }

        public string Wyjatek
        {
            get { return wyjatek; }
            set { wyjatek = value; }
        }
    }
}
