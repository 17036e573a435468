/*
 * Manages a conversion table that maps symbols from a chosen source dictionary to target entries.
 * The public entry points check the ("XX","SLOW","TABKONW") permission and then open
 * FrmTabKonwObKonto, either to browse it or to pick and return one XTabKonwWyk. The internal
 * methods are called back by the forms to add, edit or delete XTabKonwWyk entries (through the
 * FrmTabKonwObKontoDM dialog or by direct persistence) and to reload the form's dataset.
 * Aktualizacja brings the stored XTabKonwSymbole rows of one table into line with the current
 * source dictionary inside a single database transaction. All database access and the operator
 * login come from the shared upr object.
 */
using System;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using System.Data;
using Infra.XInfra.Refleksja;
using Infra.GarmeTor;

namespace Infra.XInfra.TabKonwObKonto
{
    /// <summary>
    /// Controller for the conversion-table screens; the same permission triple appears on
    /// PokazSlownik and is checked again in code, so a caller that skips the attribute still cannot
    /// open the form.
    /// </summary>
    [InfraExecutable("Infra", "Tablica konwersji obiekty - konto")]
    public class CntrlTabKonwObKonto
    {
        /// <summary>
        /// Supplies the permission checks, the database access for transactions and the login
        /// written as operator on every modified symbol row; every method dereferences it without a
        /// null check.
        /// </summary>
        Infra.Bezpieczenstwo.Uprawnienia upr = null;
        /// <summary>
        /// Holds the most recently created main form; each PokazSlownik or Szukaj call replaces it,
        /// and the dialog methods use their own local form instead.
        /// </summary>
        FrmTabKonwObKonto f = null;

        /// <summary>
        /// Only stores the permissions object; no form or database work happens until one of the
        /// methods is called.
        /// </summary>
        public CntrlTabKonwObKonto(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>
        /// Returns a fresh controller on every call, so separate callers never share the form
        /// field.
        /// </summary>
        public static CntrlTabKonwObKonto DajUchwyt(
            Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            return new CntrlTabKonwObKonto(upr);
        }
        /// <summary>
        /// Parameterless entry point that opens the form modally with no parent window.
        /// </summary>
        [InfraExecutable("Infra", "Tablica konwersji obiekty - konto")]
        [InfraPerm("XX", "SLOW", "TABKONW")]
        public void PokazSlownik()
        {
             PokazSlownik(true, null);
        }
        /// <summary>
        /// The permission check comes first; without permission only the message is shown and no
        /// form is created. With modal true, ShowDialog blocks until the form closes; otherwise
        /// Show returns at once and the form stays referenced by f.
        /// </summary>
        public void PokazSlownik(
            bool modal, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKONW"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
            else
            {
                f = new FrmTabKonwObKonto(upr, this);

                if (modal)
                {
                    f.ShowDialog(oknoRodzica);
                }
                else
                {
                    f.Show(oknoRodzica);
                }
            }
        }

        /// <summary>
        /// Opens the form in search mode and returns what it yields; a caller without permission
        /// gets null after the message, so callers must handle a null result.
        /// </summary>
        public XTabKonwWyk Szukaj(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            if (!upr.CzyUprawniony("XX", "SLOW", "TABKONW"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
            }
            else
            {
                f = new FrmTabKonwObKonto(upr, this);
                return f.Szukaj(oknoRodzica);  
            }
        }

        /// <summary>
        /// Persists an entry already edited by a form, with no dialog and no transaction of its
        /// own.
        /// </summary>
        internal void DopiszWykInt(XTabKonwWyk ent)
        {
            ent.Dopisz();
        }

        /// <summary>
        /// Like DopiszWykInt, saves changes directly, with no dialog and no transaction of its own.
        /// </summary>
        internal void ModyfikujWykInt(XTabKonwWyk ent)
        {
            ent.Modyfikuj();
        }


        /// <summary>
        /// Opens the add dialog and returns whatever entry it produces; the dialog takes the
        /// controller first and the permissions second, the reverse of the main form's constructor.
        /// </summary>
        internal XTabKonwWyk DopiszWyk(System.Windows.Forms.IWin32Window oknoRodzica)
        {
            FrmTabKonwObKontoDM f = new FrmTabKonwObKontoDM(this,upr);
            return f.Dopisz(oknoRodzica);
        }


        /// <summary>
        /// Opens the edit dialog on an existing entry and returns its result.
        /// </summary>
        internal XTabKonwWyk ModyfikujWyk(XTabKonwWyk ent,
            System.Windows.Forms.IWin32Window oknoRodzica)
        {
            FrmTabKonwObKontoDM f = new FrmTabKonwObKontoDM(this,upr);
            return f.Modyfikuj(ent, oknoRodzica);
        }

        /// <summary>
        /// Picks the confirmation by counting symbol rows for this table: with one or more rows the
        /// user is warned that the whole definition goes, with zero the standard delete prompt is
        /// shown. Only a Yes answer leads to any database work.
        /// </summary>
        internal void UsunWyk(XTabKonwWyk ent)
        {
            int il = XTabKonwSymbole.IleSymboliDlaTablicyKonwersji(ent.syTabKonw);
            System.Windows.Forms.DialogResult dr;
            if (il > 0)
                dr = OknaDialogowe.QuestionSzablon(
                    "Dla konwersji " + ent.syTabKonw + " występuje definicja konwersji. Usunąć całą definicję?",
                    "Uwaga");
            else
                dr = OknaDialogowe.Usunac(null);

            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                // The connection must be open before the transaction starts, and both are closed
                // on success and on failure alike.
                DostepBd db = upr.DajDostepBd();
                db.OtworzPolaczenie();
                // The delete runs in its own transaction so that a failure inside Usun leaves no
                // partial removal; the failure is then passed on to the caller.
                db.OtworzTransakcje();
                try
                {
                    ent.Usun();
                    db.ZamknijTransakcje(true);
                    db.ZamknijPolaczenie();
                }
                catch
                {
                    db.ZamknijTransakcje(false);
                    db.ZamknijPolaczenie();
                    throw;
                }
            }
        }


        /// <summary>
        /// Both tables are emptied first, so reloading the same dataset replaces its contents
        /// instead of adding duplicate rows.
        /// </summary>
        internal void GetData(DSTabKonwObKonto ds)
        {
            ds.XTabKonwSymbole.Clear();
            ds.XTabKonwWyk.Clear();

            XTabKonwWyk.DajWszystkoFrmTabKonwObKonto(ds);
            XTabKonwSymbole.DajWszystkoFrmTabKonwObKonto(ds);
        }

        /// <summary>
        /// Two passes run in one transaction. The first adds or renames symbol rows for every
        /// source row. The second checks every stored row against the source, deleting rows that no
        /// longer match and refreshing the analytic or account name. Any exception rolls back both
        /// passes and is reported here, not rethrown.
        /// </summary>
        internal void Aktualizacja(XTabKonwWyk ent)
        {
            DostepBd bd = upr.DajDostepBd();
            bd.OtworzPolaczenie();
            bd.OtworzTransakcje();
            try
            {
                // walor holds every row of the source dictionary and is used by both passes; the
                // second pass calls Rows.Find, which needs a primary key on this table and matches
                // it in the key order built for each dictionary.
                CntrlRefleksja cr = new CntrlRefleksja(upr);
                DataTable walor = cr.DajWszystko(ent.sySlow);
                foreach (DataRow row in walor.Rows)
                {
                    string sy = "";
                    string na = "";
                    // The first character of the dictionary code chooses the symbol and name
                    // columns, and for 'X' the full code decides. For 'S', an unlisted 'X' code or
                    // any other first letter, sy and na stay empty, so the lookup below uses an
                    // empty symbol. An empty sySlow throws here and the whole update is rolled
                    // back.
                    switch (ent.sySlow[0])
                    {
                        case 'K':
                            sy = row["SyKth"].ToString();
                            na = row["NaSkrKth"].ToString();
                            break;
                        case 'I':
                            sy = row["SyAnal"].ToString();
                            na = row["NazwaSkr"].ToString();
                            break;
                        case 'R':
                            sy = row["SyAnal"].ToString();
                            na = row["NazwaSkr"].ToString();
                            break;
                        case 'O':
                            sy = row["NrEwid"].ToString();
                            na = row["NazwaSkr"].ToString();
                            break;
                        case 'S':
                            break;
                        case 'X':
                            switch (ent.sySlow)
                            {
                                case "XUS":
                                    sy = row["NrUs"].ToString();
                                    na = row["NazwaSkr"].ToString();
                                    break;
                                case "XKP":
                                    sy = row["NrEwid"].ToString();
                                    na = row["NazwaSkr"].ToString();
                                    break;
                                case "XSK":
                                    sy = row["Kod"].ToString();
                                    na = row["NazwaSkr"].ToString();
                                    break;
                                case "XSS":
                                    sy = row["Kod"].ToString();
                                    na = row["NazwaSkr"].ToString();
                                    break;
                                case "XSW":
                                    sy = row["Kod"].ToString();
                                    na = row["NazwaSkr"].ToString();
                                    break;
                                case "XSZ":
                                    sy = row["SyZak"].ToString();
                                    na = row["NaZak"].ToString();
                                    break;
                                case "XSM":
                                    sy = row["SyZaMa"].ToString();
                                    na = row["NaMag"].ToString();
                                    break;
                                case "XGA":
                                    sy = row["SyGrAsort"].ToString();
                                    na = row["NaGrAsort"].ToString();
                                    break;
                                case "XRA":
                                    sy = row["SyParRoAsCiag"].ToString();
                                    na = row["NaRoAs"].ToString();
                                    break;
                                case "XTA":
                                    sy = row["SyTypAs"].ToString();
                                    na = row["NaTypAs"].ToString();
                                    break;
                                case "XPA":
                                    sy = row["SyParRoAs"].ToString();
                                    na = row["NaParRoAs"].ToString();
                                    break;
                                case "XFP":
                                    sy = row["SyFormyPraw"].ToString();
                                    na = row["Nazwa"].ToString();
                                    break;
                                default:
                                    break;
                            }
                            break;

                    }
                    // Stored rows are looked up in the current period of the company, not in the
                    // row's own target period.
                    XTabKonwSymbole ts = XTabKonwSymbole.DajObiekt(
                        CntrlXOkresy.okresFirmy.okresO, ent.syTabKonw, sy);
                    if (ts != null)
                    {
                        // When the target period is not set or equals the stored period the name
                        // from the source row is used as is; otherwise the name is re-read from the
                        // object valid in the target period, because the row belongs to the current
                        // period.
                        if (!ts.okresODocelowy.HasValue || ts.okresODocelowy == ts.okresO)
                        {
                            if (ts.nzSymbolSySlow != na)
                            {
                                ts.nzSymbolSySlow = na;
                                ts.dataCzas = DateTime.Now;
                                ts.oper = upr.Login;
                                ts.Modyfikuj();
                            }
                        }
                        else
                        {
                            // The object is read as of the target period and its name is taken
                            // through INazwaSkr, replacing the name taken from the source row.
                            Infra.Standardy.IKlasaDziedzinowa obj = cr.DajObiekt(ent.sySlow, sy, ts.okresODocelowy.Value);
                            if (obj != null)
                            {
                                na = (obj as INazwaSkr).DajNazweSkr();
                                if (ts.nzSymbolSySlow != na)
                                {
                                    ts.nzSymbolSySlow = na;
                                    ts.dataCzas = DateTime.Now;
                                    ts.oper = upr.Login;
                                    ts.Modyfikuj();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A symbol missing from the table is added with the source name, the
                        // current period and the current login and time.
                        ts = new XTabKonwSymbole(
                            CntrlXOkresy.okresFirmy.okresO, 
                            ent.syTabKonw,
                            sy, na, CntrlXOkresy.okresFirmy.okresO, null,
                            "", "", upr.Login, DateTime.Now, upr.Login, DateTime.Now);
                        ts.Dopisz();
                    }
                }
                // Second pass: dsw holds all stored rows of this conversion table, including any
                // just added above, since it is read inside the same transaction.
                DataSet dsw = new DataSet();
                XTabKonwSymbole.DajWszystkoOkresOSyTabKonw(dsw, ent.syTabKonw);
                foreach (DataRow row in dsw.Tables[0].Rows)
                {
                    DataRow wal = null;
                    string na = "";
                    // Each stored symbol is looked up in walor with a key shaped for its
                    // dictionary. For example, with a code starting 'I', period 5 and symbol "A1",
                    // the key is (5 as short, sySlow, "A1"); with a 'K' code it is (sySlow, "A1").
                    switch (ent.sySlow[0])
                    {
                        case 'K':
                            wal = walor.Rows.Find(new object[] { ent.sySlow, row["SymbolSySlow"].ToString() });
                            na = wal?["NaSkrKth"].ToString();
                            break;
                        case 'I':
                            wal = walor.Rows.Find(new object[] { 
                                short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()),
                                ent.sySlow, row["SymbolSySlow"].ToString() });
                            na = wal?["NazwaSkr"].ToString();
                            break;
                        case 'R':
                            wal = walor.Rows.Find(new object[] { 
                                short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()),
                                ent.sySlow, row["SymbolSySlow"].ToString() });
                            na = wal?["NazwaSkr"].ToString();
                            break;
                        case 'O':
                            // The stored symbol is parsed as an int; a non-numeric symbol throws
                            // and rolls back the whole update.
                            wal = walor.Rows.Find(new object[] { int.Parse(row["SymbolSySlow"].ToString()), ent.sySlow });
                            na = wal?["NazwaSkr"].ToString();
                            break;
                        case 'S':
                            // For 'S' no lookup is made, so wal stays null and every stored row of
                            // this table is deleted below; the same holds for any unlisted code.
                            break;
                        case 'X':
                            switch (ent.sySlow)
                            {
                                case "XUS":
                                    wal = walor.Rows.Find(new object[] { row["SymbolSySlow"].ToString() });
                                    na = wal?["NazwaSkr"].ToString();
                                    break;
                                case "XKP":
                                    wal = walor.Rows.Find(new object[] { int.Parse(row["SymbolSySlow"].ToString()), ent.sySlow });
                                    na = wal?["NazwaSkr"].ToString();
                                    break;
                                case "XSK":
                                    wal = walor.Rows.Find(new object[] { ent.sySlow, row["SymbolSySlow"].ToString() });
                                    na = wal?["NazwaSkr"].ToString();
                                    break;
                                case "XSS":
                                    wal = walor.Rows.Find(new object[] { ent.sySlow, row["SymbolSySlow"].ToString() });
                                    na = wal?["NazwaSkr"].ToString();
                                    break;
                                case "XSW":
                                    wal = walor.Rows.Find(new object[] { ent.sySlow, row["SymbolSySlow"].ToString() });
                                    na = wal?["NazwaSkr"].ToString();
                                    break;
                                case "XSZ":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaZak"].ToString();
                                    break;
                                case "XSM":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaMag"].ToString();
                                    break;
                                case "XGA":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaGrAsort"].ToString();
                                    break;
                                case "XRA":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaRoAs"].ToString();
                                    break;
                                case "XTA":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaTypAs"].ToString();
                                    break;
                                case "XPA":
                                    wal = walor.Rows.Find(new object[] { short.Parse(CntrlXOkresy.okresFirmy.okresO.ToString()), 
                                        row["SymbolSySlow"].ToString() });
                                    na = wal?["NaParRoAs"].ToString();
                                    break;
                                case "XFP":
                                    wal = walor.Rows.Find(new object[] { row["SymbolSySlow"].ToString() });
                                    na = wal?["Nazwa"].ToString();
                                    break;
                                default:
                                    break;
                            }
                            break;

                    }
                    // A stored symbol with no matching source row is removed.
                    if (wal == null)
                    {
                        XTabKonwSymbole ts = XTabKonwSymbole.DataRow2XTabKonwSymbole(row);
                        ts.Usun();
                    }
                    else
                    {
                        XTabKonwSymbole ts = XTabKonwSymbole.DataRow2XTabKonwSymbole(row);
                        // The conversion algorithm decides what gets refreshed: 'A' and 'B'
                        // refresh the analytic name, 'K' and 'L' refresh the account name, and any
                        // other value leaves the row unchanged.
                        switch (ent.algKonw)
                        {
                            case 'A':
                            case 'B':
                                // The analytic is looked up in the separate dictionary sySlowAnal,
                                // not in the source dictionary.
                                Infra.Standardy.IKlasaDziedzinowa obj = cr.DajObiekt(ent.sySlowAnal, ts.analityka);
                                if (obj == null)
                                {
                                    // If the analytic no longer resolves, both it and its name are
                                    // cleared, but only when it was not already empty, which
                                    // avoids a write on every run.
                                    if (ts.analityka != "")
                                    {
                                        ts.analityka = "";
                                        ts.nzAnalitykiKonta = "";
                                        ts.oper = upr.Login;
                                        ts.dataCzas = DateTime.Now;
                                        ts.Modyfikuj();
                                    }
                                }
                                else
                                {
                                    // na is reused here for the analytic name; the source name is
                                    // no longer needed at this point.
                                    na = (obj as INazwaSkr).DajNazweSkr();
                                    if (ts.nzAnalitykiKonta != na)
                                    {
                                        ts.nzAnalitykiKonta = na;
                                        ts.oper = upr.Login;
                                        ts.dataCzas = DateTime.Now;
                                        ts.Modyfikuj();
                                    }
                                }
                                break;
                            case 'K':
                            case 'L':
                                // The account name comes from the chart of accounts in the row's
                                // target period; rows without a target period or without an
                                // account are skipped.
                                if (ts.okresODocelowy.HasValue && !row.IsNull("Konto"))
                                {
                                    XTPKOpis xtpkOpis = XTPKOpis.DajObiekt(ts.okresODocelowy.Value, row["Konto"].ToString());
                                    if (ts.nzAnalitykiKonta != xtpkOpis.nzKonta)
                                    {
                                        ts.nzAnalitykiKonta = xtpkOpis.nzKonta;
                                        ts.oper = upr.Login;
                                        ts.dataCzas = DateTime.Now;
                                        ts.Modyfikuj();
                                    }
                                }
                                break;
                        }
                    }
                }
                // The commit happens only after both passes complete, so partial synchronisation
                // is never saved.
                bd.ZamknijTransakcje(true);
                bd.ZamknijPolaczenie();
            }
            catch(Exception ec)
            {
                // The rollback undoes every insert, update and delete from both passes; the error
                // is shown to the user and the method returns normally.
                bd.ZamknijTransakcje(false);
                bd.ZamknijPolaczenie();
                OknaDialogowe.ErrorSzablon("Aktualizacja nie powiodła się", ec);
            }
        }

        /// <summary>
        /// Saves a symbol row edited in the form directly, with no transaction of its own.
        /// </summary>
        internal void ModyfikujSymInt(XTabKonwSymbole ent)
        {
            ent.Modyfikuj();
        }
    }
}
