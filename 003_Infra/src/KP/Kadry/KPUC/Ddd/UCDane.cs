/*
 * Queries the contract table KPKUPiC through the DostepBd passed to the constructor, which every
 * method shares. One method fills a typed dataset with an employee's contracts other than type
 * '1'. The others return single values: the end date of the newest contract of a given code, the
 * status and code of the main type '1' contract in force on a date, and the highest contract
 * number used in a year, which the caller uses to build the next one. No method opens or closes a
 * connection or transaction itself.
 */
using System;
using Infra.XInfra;

namespace Infra.KP.Kadry.KPUC.Ddd
{
    public class UCDane
    {
        Bazy.DostepBd baza;

        public UCDane(Bazy.DostepBd baza)
        {
            this.baza = baza;
        }

        /// <summary>
        /// Adds to ds.KPKUPiC every contract of nrEwid except type '1', with the latest start date
        /// first. The contract name and the termination reason name are joined in as NzUm and
        /// SpZak, each '' when no dictionary row matches.
        /// </summary>
        public void DajWszystko(Model.DSFrmUC ds, int nrEwid)
        {
            // The termination reason row is the dictionary version with the latest DataZmUstawy on
            // or before the contract's DataZakoncz, so the name valid at the end date is shown.
            string sql = @"select UP.typUmowy, nrEwid, nrUmowy, podstDodat, kodUmowy, dataUmowyOd, dataUmowyDo, dataZakoncz, kodZakoncz, lLMMDD, pierwszaPraca, kierunPrzyj, statusZatrudn, przedmUC, nrUmSwiadPr, skOkWyp, skOkWypPodst, dzienWypl, iloscRatUC, ilMcyPowt, kodPrzych, UP.oper, UP.dataCzas, IsNull(KPSlUmowy.Nazwa,'') NzUm, IsNull(SlZak.Nazwa,'') SpZak
FROM KPKUPiC UP
LEFT OUTER JOIN KPSlUmowy
	ON	UP.KodUmowy = KPSlUmowy.Kod
	AND	UP.TypUmowy = KPSlUmowy.TypUmowy
LEFT OUTER JOIN KPSlZUmowy SlZak
	ON	UP.KodZakoncz = SlZak.Kod
	AND	UP.TypUmowy = SlZak.TypUmowy
	AND SlZak.DataZmUstawy = (SELECT MAX(DataZmUstawy)
								FROM KPSlZUmowy SlZakWew
								WHERE SlZakWew.Kod = SlZak.Kod
									AND SlZakWew.TypUmowy = SlZak.TypUmowy
									AND SlZakWew.DataZmUstawy <= UP.DataZakoncz)
WHERE UP.NrEwid = @0
	AND	UP.TypUmowy <> '1'
ORDER BY DataUmowyOd DESC";
            baza.PolDajDS_DA(sql, ds.KPKUPiC.TableName,
                (System.Data.DataSet)ds,
                nrEwid, System.Data.DbType.Int32, 4
               );
        }


        /// <summary>
        /// Returns DataZakoncz of the contract with code k (types other than '1') that has the
        /// latest DataUmowyOd for this employee. It returns null when no such contract exists or
        /// two contracts share that start date. It also returns null when the date is NULL, because
        /// the cast then throws and is caught. k must not be null, since its Length sizes the
        /// parameter.
        /// </summary>
        public DateTime? daj_max_dod(int nr_ewid, string k)
        {
            string sql =
                                    @"SELECT DataZakoncz
                           FROM	KPKUPiC
                           WHERE NrEwid=@0 
	                         and TypUmowy <> '1' 
	                         and KodUmowy = @1 
	                         and DataUmowyOd = 
		                   (SELECT max(DataUmowyOd)
		                   FROM   KPKUPiC
		                   WHERE  NrEwid=@0 
			                      and TypUmowy <> '1' 
			                      and KodUmowy = @1)";
            System.Data.DataTable szuk =
                    baza.PolDajDT_DA(sql, nr_ewid, System.Data.DbType.Int32, 4,
                                     k, System.Data.DbType.AnsiString, k.Length);
            if (szuk.Rows.Count != 1) return null;
            else
            {
                try
                {
                    return (DateTime)szuk.Rows[0][0];
                }
                catch
                {
                    return null;
                }
            }
        }
        public string daj_stat(int nr_ewid, DateTime d)
        {
            


                string sql = @"SELECT	UM.StatusZatrud 
FROM	KPKUPiC UP
LEFT OUTER JOIN KPSlUmowy UM ON UP.TypUmowy = UM.TypUmowy and UP.KodUmowy=UM.Kod
WHERE	UP.NrEwid=@0 
	and UP.TypUmowy = '1' 
	and UP.PodstDodat ='P'
	and ((@1 between UP.DataUmowyOd and UP.DataUmowyDo) OR (@2>=UP.DataUmowyOd AND UP.DataUmowyDo IS NULL))
";
                return baza.PolDajStr(sql, nr_ewid, System.Data.DbType.Int32, 4,
                                      d, System.Data.DbType.DateTime, 4,
                                      d, System.Data.DbType.DateTime, 4);
            }

        /// <summary>
        /// Uses the same contract filter as daj_stat but returns the contract's own KodUmowy.
        /// </summary>
        public string daj_KodUmowy(int nr_ewid, DateTime d)
        {

            

            string sql = @"SELECT UP.KodUmowy
FROM	KPKUPiC UP
WHERE	UP.NrEwid=@0 
	and UP.TypUmowy = '1' 
	and UP.PodstDodat ='P'
	and ((@1 between UP.DataUmowyOd and UP.DataUmowyDo) OR (@2>=UP.DataUmowyOd AND UP.DataUmowyDo IS NULL))
";
                return baza.PolDajStr(sql, nr_ewid, System.Data.DbType.Int32, 4,
                                      d, System.Data.DbType.DateTime, 4,
                                      d, System.Data.DbType.DateTime, 4);
            }

        //KODSLOWSO  ParSySlow
        public string daj_kol_nr_um(string p_ParSySlow,
       DateTime p_data_od, int pNrEwid, string pRodzajUmowy)
        {
            // GFNUMERUC picks the query. By default it takes the highest number among non-type-1
            // contracts in the SySlow unit whose first four characters equal the start year.
            // Setting '1' also limits this to pNrEwid. Setting '2' compares the first five
            // characters with the year followed by pRodzajUmowy.
            string strWartosc =
                 XInfra.XKP.Dziedzinowa.KPParGlob.DajWartosc(0, "GFNUMERUC");

            string sql =
                @"SELECT max(NrUmowy) FROM KPKUPiC UP 
JOIN XKOP ON UP.NrEwid=XKOP.NrEwid
WHERE TypUmowy<>'1' AND XKOP.SySlow=@0 AND Left(UP.NrUmowy,4)=@1
";
            if (strWartosc == "1")
            {
                sql =
                        @"SELECT max(NrUmowy) FROM KPKUPiC UP 
JOIN XKOP ON UP.NrEwid=XKOP.NrEwid
WHERE TypUmowy<>'1' AND XKOP.SySlow=@0 AND Left(UP.NrUmowy,4)=@1 and UP.NrEwid=@2
";
            }
            else if (strWartosc == "2")
            {
                sql =
                        @"SELECT max(NrUmowy) FROM KPKUPiC UP 
JOIN XKOP ON UP.NrEwid=XKOP.NrEwid
WHERE TypUmowy<>'1' AND XKOP.SySlow=@0 AND Left(UP.NrUmowy,5)=@1+@3
";
            }
            // All four parameters are bound whichever query was chosen; each query uses only the
            // placeholders it names.
            System.Data.DataTable pobrany =
                        baza.PolDajDT_DA(sql,
                            p_ParSySlow, System.Data.DbType.AnsiString, p_ParSySlow.Length,
                            p_data_od.Year.ToString(), System.Data.DbType.AnsiString, 4,
                            pNrEwid, System.Data.DbType.Int32, 32,
                            pRodzajUmowy, System.Data.DbType.String, pRodzajUmowy.Length);

            // With no maximum found, the seed is the year plus zeros, e.g. 2023000000. Setting '2'
            // with kind Z gives 2023Z00000. Any other setting returns null.
            if (pobrany.Rows.Count != 1 || pobrany.Rows[0].IsNull(0))
            {
                if (strWartosc == "0" || strWartosc == "1")
                {
                    return (p_data_od.Year) + "000000";
                }
                else if (strWartosc == "2")
                {
                    return (p_data_od.Year) + pRodzajUmowy + "00000";
                }
            }
            else
            {
                return (string)pobrany.Rows[0][0];
            }
            return null;
        }

    }
}
