/*
 * Exports one payroll list's cost rows as a pipe-delimited text file. The export method loads the
 * rows into a typed DataSet and builds two lists of lines: one ledger line per row and one
 * matching cost-center (MPK) line per row. It then writes both lists to KP2NAVI.TXT, in code page
 * 852, in the directory set by a global parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using System.IO;
using System.Windows.Forms;

using Infra.Standardy;

namespace Infra.KP.Eksport.Navision.Logika
{
    public class CntrlNavision
    {                

        Infra.Bezpieczenstwo.Uprawnienia upr;
        public CntrlNavision(Infra.Bezpieczenstwo.Uprawnienia upr)
        {
            this.upr = upr;
        }
        
        /// <summary>
        /// The optional splash dialog is hidden only while an error message is on screen.
        /// </summary>
        public void EksportXKPRozdKo(int rok, int mies, int nrListy, Formy.SplashDialog sd=null)
        {
            XInfra.XKP.Dziedzinowa.KPParGlob ParGlob = XInfra.XKP.Dziedzinowa.KPParGlob.DajObiekt(0, "DIR_FK_txt");

            Model.DSEksport ds = new Model.DSEksport();
            ds = (Model.DSEksport)XInfra.XKPRozdKo.DajdaneDoEksportuNavision((DataSet)ds, rok, mies, nrListy);        

            List<string> nagBuforaFK = new List<string>();
            List<string> NarozTopMPK = new List<string>();
            // Shared line number: each row gets i * 10000, so the third row is 30000 in both
            // lists, which ties each MPK line to its ledger line.
            int i = 0;
            foreach (Model.DSEksport.XKPRozdKoRow row in ds.XKPRozdKo.Rows)
            {
                i++;
                Infra.KP.Dziedzinowa.KPWyplatyRejestr cWypRej = Infra.KP.Dziedzinowa.KPWyplatyRejestr.DajObiekt(row.OkresO, row.rejestrLP[0], (int)row.rok, (int)row.miesiac, (int)row.listaPlac);
                // kontoKosztow needs at least six characters and dataWyplaty must have a value.
                // For "501-20-402100" the account is "402100" and the cost center is "501-20". The
                // amount is written four times with a pl-PL comma decimal.
                nagBuforaFK.Add("OGÓLNE|PK /" + row.miesiac.ToString().PadLeft(2, '0') + "/" + row.rok.ToString().PadLeft(4, '0') + "|" + (i * 10000).ToString()
                                + "|" + cWypRej.dataWyplaty.Value.Year.ToString().PadLeft(4, '0') + cWypRej.dataWyplaty.Value.Month.ToString().PadLeft(2, '0') + cWypRej.dataWyplaty.Value.Day.ToString().PadLeft(2, '0')
                                + "|Wynagrodzenie za mc " + mies.ToString().PadLeft(2, '0') + "/" + rok.ToString().PadLeft(4, '0')
                                + "|Konto K/G|" + row.kontoKosztow.Substring(row.kontoKosztow.Length - 6, 6)
                                + "|Konto K/G||" + row.Wartosc.ToString("f2", CultureInfo.GetCultureInfo("pl-PL"))
                                + "|" + row.Wartosc.ToString("f2", CultureInfo.GetCultureInfo("pl-PL"))
                                + "|" + row.Wartosc.ToString("f2", CultureInfo.GetCultureInfo("pl-PL"))
                                + "|" + row.Wartosc.ToString("f2", CultureInfo.GetCultureInfo("pl-PL"))
                                + "|0,00|" + row.kontoKosztow.Substring(0, 3) + "-" + row.kontoKosztow.Substring(4, 2) + "|LP");

                NarozTopMPK.Add("81|OGÓLNE|LP|" + (i * 10000).ToString() + "|MPK|" + row.kontoKosztow.Substring(0, 3) + "-" + row.kontoKosztow.Substring(4, 2));
            }

            DirectoryInfo di = new System.IO.DirectoryInfo(ParGlob.tekstParam);
            // If the directory is missing, no file is written, even though the rows were already
            // built.
            if (!di.Exists)
            {
                if (sd != null)
                    sd.Hide();
                Standardy.OknaDialogowe.ErrorSzablon("Katalog eksportu nie istnieje lub nie jest ustawiony. Proszę ustawić w parametrach systemu KP");
                if (sd != null)
                    sd.UnHide();
                return;
            }
            string nazwaPlik = "KP2NAVI.TXT";
            // A backslash is added only when the directory path lacks one.
            FileInfo fi = new System.IO.FileInfo(di.FullName + (di.FullName.EndsWith(@"\") ? "" : @"\") + nazwaPlik);
            // FileMode.Create replaces any earlier export file.
            Stream s = fi.Open(System.IO.FileMode.Create, System.IO.FileAccess.Write);
            StreamWriter sw = new StreamWriter(s, Encoding.GetEncoding(852));

            for (int i1 = 0; i1 < nagBuforaFK.Count; i1++)
            {
                sw.WriteLine(nagBuforaFK[i1]);
            }
            // A blank line separates the ledger section from the MPK section.
            sw.WriteLine("");
            for (int i1 = 0; i1 < NarozTopMPK.Count; i1++)
            {
                sw.WriteLine(NarozTopMPK[i1]);
            }
            sw.Close();
        }

    }
}
