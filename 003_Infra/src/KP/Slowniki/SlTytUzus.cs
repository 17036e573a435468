/*
 * Manages the KPSlTytUZUS dictionary table, whose rows are keyed by KodUbZUS. The controller
 * CntrlKPSLTytUZUS checks permissions through upr.CzyUprawniony and opens dialog forms. After each
 * add, change or delete it reloads one shared typed DataSet from four tables. The domain class
 * KPSlTytUZUS runs the SQL through a static DostepBd object and stamps the operator login and
 * server time on each write. SetBaza and SetUprawnienia must be called before any data method, and
 * dsKPSLTYTUZUS must be assigned before OdswiezDS runs.
 */
#region using...
using System;
using System.Windows.Forms;
using C1.Win.C1List;
using Infra.KP.Slowniki;
using Infra.Standardy;
using Infra.XInfra;
using Infra.Narzedzia;
using Infra.Bezpieczenstwo;
using Infra.Formy;
#endregion
namespace Infra.KP.Slowniki
    {
    [InitDb]
    [InfraExecutable("Infra", "Słownik tytułów ubezpieczenia ZUS")]
    public class CntrlKPSLTytUZUS
        {
        /// <summary>
        /// Shared by every controller instance and null until SetBaza is called. Within this class
        /// only CntrlUsun reads it, handing it to KPKUPiCUZUS before its lookup.
        /// </summary>
        static Infra.Bazy.DostepBd baza = null;

        /// <summary>
        /// Stays null until the dsKPSLTYTUZUS property is set, so calling OdswiezDS earlier throws
        /// a NullReferenceException at ds.Clear().
        /// </summary>
        KPSLTYTUZUSDataSet ds;
        private Infra.Bezpieczenstwo.Uprawnienia upr = null;

        public CntrlKPSLTytUZUS(Infra.Bezpieczenstwo.Uprawnienia upr)
            {
            this.upr = upr;
            }

        public static CntrlKPSLTytUZUS DajUchwyt(Infra.Bezpieczenstwo.Uprawnienia upr)
            {
            return new CntrlKPSLTytUZUS(upr);
            }

        public static void SetBaza(Infra.Bazy.DostepBd baza1)
            {
            baza = baza1;
            }

        public KPSLTYTUZUSDataSet dsKPSLTYTUZUS
            {
            get
                {
                return this.ds;
                }
            set
                {
                this.ds = value;
                }
            }

        /// <summary>
        /// Returns the form's selected row only when the dialog closes with OK. It returns null
        /// when the permission check fails or the dialog is cancelled. parTryb is passed to the
        /// form unchanged.
        /// </summary>
        public KPSLTYTUZUSDataSet.KPSlTytUZUSRow KPSLTYTUZUSView(string parKodUb, int parTryb, IWin32Window oknoRodzica)
            {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUS"))
                {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return null;
                }
            SLTytUzus form = new SLTytUzus(this, parTryb, upr);
            if (form.ShowDialog(oknoRodzica) == DialogResult.OK)
                return form.row;
            else
                return null;
            }

        [InfraExecutable("NKP", "Słownik tytułów ubezpieczenia ZUS")]
        [InfraPerm("KP", "SLOWNIKI", "SLTYTUZUS")]
        public KPSLTYTUZUSDataSet.KPSlTytUZUSRow KPSLTYTUZUSView()
            {
            // Entry point with no arguments: an empty code, mode 0 and no owner window.
            return KPSLTYTUZUSView("", 0, null);
            }

        public void OdswiezDS()
            {
            // Clearing first drops rows that no longer exist in the database. Each DajWszystko
            // then fills its own table into the same DataSet and returns it, so the cast keeps the
            // typed set.
            ds.Clear();
            ds = (KPSLTYTUZUSDataSet)KPSlTytUZUS.DajWszystko(ds);
            ds = (KPSLTYTUZUSDataSet)KPSlSklZUS.DajWszystko(ds);
            ds = (KPSLTYTUZUSDataSet)KPSlTytUZUSDef.DajWszystko(ds);
            ds = (KPSLTYTUZUSDataSet)KPSlTypSkPl.DajWszystko(ds);
           }

        public void CntrlDopisz(IWin32Window oknoRodzica)
            {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUS", "NOWY"))
                {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
                }
            SLTytUzusDopisz form = new SLTytUzusDopisz(this, Infra.XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.dopisz, new KPSlTytUZUS());
            if (form.ShowDialog(oknoRodzica) == DialogResult.OK)
                {
                // The warning appears after the dialog is accepted but before the insert, and it
                // cannot cancel the insert.
                OknaDialogowe.WarningSzablon("Zweryfikuj zasady podlegania ubezpieczeniom dls nowego tytułu ubezpieczenia zgodnie z aktualnymi wytycznymi ZUS");
                form.kPSlTytUZus.Dopisz();
                CntrlKPSlSklZUS cntrl = CntrlKPSlSklZUS.DajUchwyt(upr);
                // Right after the insert, entries are generated for the new code under both 'P'
                // and 'O' from a fixed start date. Day and month in "01-01-1999" are both 1, so
                // either culture order gives the same date.
                cntrl.KPSLSKLZUS_Gen(form.kPSlTytUZus.kodUbZUS, 'P', Convert.ToDateTime("01-01-1999"));
                cntrl.KPSLSKLZUS_Gen(form.kPSlTytUZus.kodUbZUS, 'O', Convert.ToDateTime("01-01-1999"));
                OdswiezDS();
                }
            }

        public void CntrlZmien(string kod, IWin32Window oknoRodzica)
            {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUS","ZMIANA"))
                {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return;
                }
            SLTytUzusDopisz form = new SLTytUzusDopisz(this, Infra.XInfra.XKP.StrukturyDanychKP.TrybPracyDopiszModyfikujEnum.modyfikuj, KPSlTytUZUS.DajObiekt(kod));
            if (form.ShowDialog(oknoRodzica) == DialogResult.OK)
                {
                form.kPSlTytUZus.Modyfikuj();
                OdswiezDS();
                }
            }

        public bool CntrlUsun(string kod )
            {
            if (!upr.CzyUprawniony("KP", "SLOWNIKI", "SLTYTUZUS", "USUN"))
                {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
                return false;
                }
            // The static database object must be handed to KPKUPiCUZUS before its query, because
            // that class holds its own separate reference.
            Infra.KP.Dziedzinowa.KPKUPiCUZUS.SetBaza(baza);
            if (Infra.KP.Dziedzinowa.KPKUPiCUZUS.CzyWystepujeKodUb(kod))
                {
                OknaDialogowe.ErrorSzablon("Są umowy z tym tytułem ubezpieczenia");
                return false;
                }
            // The delete runs only when no contracts use the code. If Usun throws, OdswiezDS is
            // skipped and the exception reaches the caller.
            bool ret = KPSlTytUZUS.DajObiekt(kod).Usun();
            OdswiezDS();
            return ret; ;
            }

        }
    #region klasa KPSlTytUZUS
    [InitUpr]
    [InitDb]
    public class KPSlTytUZUS : IKlasaDziedzinowa
        {
        private static Infra.Bazy.DostepBd baza;
        private static Infra.Bezpieczenstwo.Uprawnienia upr;

        public static void SetBaza(Infra.Bazy.DostepBd baza1)
            {
            baza = baza1;
            }

        public static void SetUprawnienia(Infra.Bezpieczenstwo.Uprawnienia upr1)
            {
            upr = upr1;
            }

        /// <summary>
        /// These public fields mirror the table columns. Dopisz and Modyfikuj do not write oper or
        /// dataCzas; they write upr.Login and GetDate() instead.
        /// </summary>
        public string kodUbZUS = null;
        public string nazwa = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public KPSlTytUZUS(string kodUbZUS, string nazwa, string oper, DateTime? dataCzas)
            {
            this.kodUbZUS = kodUbZUS; 
            this.nazwa = nazwa; 
            this.oper = oper; 
            this.dataCzas = dataCzas; 
            }

        public KPSlTytUZUS()
            {
            }

        public static System.Data.DataSet DajWszystko(System.Data.DataSet ds)
            {
            // Loads the whole table into the "KPSlTytUZUS" DataTable. The primary key on KodUbZUS
            // lets callers use Rows.Find by code.
            baza.PolDajDS_DA("select KodUbZUS, Nazwa, Oper, DataCzas from KPSlTytUZUS", "KPSlTytUZUS", ds);
            ds.Tables["KPSlTytUZUS"].PrimaryKey = new System.Data.DataColumn[] { ds.Tables["KPSlTytUZUS"].Columns["KodUbZUS"] };
            return ds;
            }

        public static KPSlTytUZUS DajObiekt(string kodUbZUS)
            {
            // Parameters are passed as triples of value, DbType and size. The size is the string
            // length, or 1 when the value is null and DBNull is sent. For example, code "110"
            // gives size 3. Without a match, the method returns null.
            System.Data.DataTable dt = baza.PolDajDT_DA("select kodUbZUS, nazwa, oper, dataCzas from KPSlTytUZUS where KodUbZUS=@0", kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length);
            KPSlTytUZUS ret = null;
            if (dt.Rows.Count > 0)
                ret = DataRow2KPSlTytUZUS(dt.Rows[0]);
            return ret;
            }

        public static bool CzyIstnieje(string kodUbZUS)
            {
            int ile = 0;
            // Any exception leaves ile at 0, so a database error reads as "does not exist".
            try { ile = baza.PolDajInt("select count(*) from KPSlTytUZUS where KodUbZUS=@0", kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length); } catch { }
            return ile > 0;
            }

        public bool Dopisz()
            {
            // upr.Login is used directly, so SetUprawnienia must have been called first. The
            // timestamp comes from the server's GetDate(), not from the client.
            baza.PolBezW("insert into KPSlTytUZUS(KodUbZUS, Nazwa, Oper, DataCzas) values (@0, @1, @2, GetDate())", kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length, nazwa ?? (object)DBNull.Value, System.Data.DbType.AnsiString, nazwa == null ? 1 : nazwa.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length);
            return true;
            }

        public bool Modyfikuj()
            {
            // The WHERE clause uses the same kodUbZUS as the SET, so this method cannot change a
            // key. Only Nazwa, Oper and DataCzas actually change.
            baza.PolBezW("update KPSlTytUZUS set KodUbZUS=@0, Nazwa=@1, Oper=@2, DataCzas=GetDate() where KodUbZUS=@3", kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length, nazwa ?? (object)DBNull.Value, System.Data.DbType.AnsiString, nazwa == null ? 1 : nazwa.Length, upr.Login, System.Data.DbType.AnsiString, upr.Login.Length, kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length);
            return true;
            }

        public bool Usun()
            {
            baza.OtworzPolaczenie();
            // poczatek is true only when this call opened the transaction. Inside a caller's
            // transaction, committing and closing are left to that caller.
            bool poczatek = baza.OtworzTransakcje();
                    oper = upr.Login;
                    dataCzas = DateTime.Now;
            try
                {
                // The row is updated before deletion inside the same transaction, so its last
                // state carries the deleting user's login and server time.
                this.Modyfikuj();
                baza.PolBezW("delete from KPSlTytUZUS where KodUbZUS=@0 ", kodUbZUS ?? (object)DBNull.Value, System.Data.DbType.AnsiString, kodUbZUS == null ? 1 : kodUbZUS.Length);
                if (poczatek) 
                    {
                    baza.ZamknijTransakcje(true);
                    baza.ZamknijPolaczenie();
                    }
                }
            catch (Exception e)
                {
                // A failure rolls back only the transaction this call owns and then rethrows, so
                // the method never returns false.
                if (poczatek) 
                    {
                    baza.ZamknijTransakcje(false);
                    baza.ZamknijPolaczenie();
                    }
                throw e;
                }
            return true;
            }

        /// <summary>
        /// The outer catch returns null. Each column is also read in its own try, so a missing or
        /// bad column leaves just that field null and the other fields are still filled.
        /// </summary>
        public static KPSlTytUZUS DataRow2KPSlTytUZUS(System.Data.DataRow dr)
            {
            try
                {
                KPSlTytUZUS k = new KPSlTytUZUS();
                try { k.kodUbZUS = dr.IsNull("KodUbZUS") ? null : dr["KodUbZUS"].ToString(); }                             catch { }
                try { k.nazwa = dr.IsNull("Nazwa") ? null : dr["Nazwa"].ToString(); }                                      catch { }
                try { k.oper = dr.IsNull("Oper") ? null : dr["Oper"].ToString(); }                                         catch { }
                // The date goes through ToString and back through DateTime.Parse, so both steps
                // use the current culture.
                try { k.dataCzas = dr.IsNull("DataCzas") ? (DateTime?)null : DateTime.Parse(dr["DataCzas"].ToString()); } catch { }
                return k;
                }
            catch
                {
                return null;
                }
            }

        /// <summary>
        /// Linear scan comparing the text of KodUbZUS. For rows "A", "B" and x.kodUbZUS "B", the
        /// result is 1. With no match, or a null x, the result is -1.
        /// </summary>
        public static int SzukajPozWDT(KPSlTytUZUS x, System.Data.DataTable dt)
            {
            if (x != null)
                {
                int i = 0;
                while (i < dt.Rows.Count && dt.Rows[i]["KodUbZUS"].ToString() != x.kodUbZUS.ToString()) 
                    {
                    i++;
                    }
                return (i == dt.Rows.Count) ? -1 : i;
                }
            return -1;
            }

        public static KPSlTytUZUS SzukajPozWDTPoKolumnie(string nazwaKolumny, string wartKolumny, System.Data.DataTable dt)
            {
            try
                {
                int i = 0;
                // Compares the string form of any named column and converts the first matching
                // row. A missing column throws inside the try and yields null, the same as no
                // match.
                while (i < dt.Rows.Count && dt.Rows[i][nazwaKolumny].ToString() != wartKolumny)
                    {
                    i ++;
                    }
                if (i == dt.Rows.Count)
                    return null;
                return DataRow2KPSlTytUZUS(dt.Rows[i]);
                }
            catch
                {
                return null;
                }
            }

        #region IKlasaDziedzinowa Members

        /// <summary>
        /// The interface methods all look up by kodUbZUS through the database, not through any
        /// loaded DataSet.
        /// </summary>
        public IKlasaDziedzinowa I_PobierzObiekt(string klucz)
            {
            return KPSlTytUZUS.DajObiekt(klucz);  
            }

        public bool I_SprawdzPoprawnosc(string klucz)
            {
            // Validity means existence only, and it inherits CzyIstnieje's treatment of errors as
            // false.
            return KPSlTytUZUS.CzyIstnieje(klucz);
            }

        public string I_PobierzOpis(string klucz)
            {
            KPSlTytUZUS obiekt = KPSlTytUZUS.DajObiekt(klucz);
            // Returns the nazwa value, or null when the key is not found.
            return obiekt == null ? null : obiekt.nazwa;
            }

       public string I_DajKlucz()
            {
            return this.kodUbZUS;
            }

        #endregion

        }
    #endregion
    }
