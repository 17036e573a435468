/*
 * Keeps a typed DataSet table of absence rows in step with KPAbsenc objects. Rows are keyed by
 * contract type, personnel number and absence number. They are created and filled on demand,
 * copied field by field from an absence object, deleted per person, per contract or singly, and
 * selected with DataTable.Select filter strings built by concatenation. PobierzRekord is the read
 * path and calls AktualizujRekord to fill a new or not yet loaded row. AktualizujPobierzRekord
 * chains the two so that an existing row is then overwritten from a given object.
 */
using System;
using System.Linq;

using Infra.KP.Kadry.KPEKP;
using System.Data;
using Infra.XInfra.XKP.Pomocnicze;

namespace Infra.KP.Dziedzinowa
{
    public static class KPAbsencInfraTable
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside '...' in a Select expression, e.g.
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string Literal( string value )
        {
            return value == null ? value : value.Replace( "'", "''" );
        }

        public static void UsunZapisyOsoby(int nrewid, KPEKPDataSet.KPAbsencDataTable table)
        {
            // Select returns an array of matching rows, so deleting rows inside the loop does not
            // disturb the iteration.
            foreach ( DataRow row in table.Select( table.NrEwidColumn.ColumnName + "=" + nrewid.ToString() ) )
             {
               // Delete followed by the row's AcceptChanges removes the row from the table at
               // once, so no pending deletion is left behind.
               row.Delete();
               row.AcceptChanges();
             }
            // Table-level AcceptChanges also commits pending edits in rows that did not match the
            // filter.
            table.AcceptChanges();        
        }
        
        public static void UsunZapisyUmowy( KPKUPiC kpkupic, KPEKPDataSet.KPAbsencDataTable table )
        {
            // The filter has the form "NrEwid=n and TypUmowy='t' and NrUmowy='u'" (column names
            // from the table), so only rows of this one contract of the person are removed.
            foreach ( DataRow row in table.Select( table.NrEwidColumn.ColumnName + "=" + 
                                                     kpkupic.nrEwid.ToString() + 
                                                     " and " + 
                                                   table.TypUmowyColumn.ColumnName + "='" + Literal( kpkupic.typUmowy.ToString() ) + "' and " +
                                                   table.NrUmowyColumn.ColumnName + "='" + Literal( kpkupic.nrUmowy ) + "'" ) )
            {
               row.Delete();
               row.AcceptChanges();
            }
            table.AcceptChanges();        
        }

        public static void UsunZapis( KPAbsenc kpabsenc_ref, KPEKPDataSet.KPAbsencDataTable table )
        {
            // Looks up by the same three-part key that PobierzRekord uses.
            KPEKPDataSet.KPAbsencRow row = table.FindTypUmowyNrEwidNrAbsencji( kpabsenc_ref.typUmowy.ToString(),
                                                                             kpabsenc_ref.nrEwid.Value,
                                                                             kpabsenc_ref.nrAbsencji.Value );
            // When no row matches, the table content is left as it is, apart from the commit
            // below.
            if ( row != null )
               row.RefDataRow.Delete();

            // Commits the deletion: a row that was Unchanged or Modified moves from Deleted to
            // removed.
            table.AcceptChanges();            
        }

        /// <summary>
        /// Pobiera rekord absencji z tabeli; rekord niezaładowany uzupełnia danymi obiektu absencji
        /// </summary>
        /// <param name="typumowy">czwirodłowka: UoP,UZ,UoD,PUW</param>
        /// <param name="nrewid">nr ewidencyjny osoby</param>
        /// <param name="nrabsencji">nr absencji</param>
        public static KPEKPDataSet.KPAbsencRow PobierzRekord(string typumowy, int nrewid, int nrabsencji, KPEKPDataSet.KPAbsencDataTable table, bool getinfrasql )
        {
          // Set only when the row was filled in this call; it decides whether the row is attached
          // to the table and committed at the end.
          bool bchanged = false;       
          System.Data.DataRow row = null;
          KPEKPDataSet.KPAbsencRow return_row = table.FindTypUmowyNrEwidNrAbsencji(typumowy, nrewid, nrabsencji);
          KPAbsenc kpabsenc = null;

          // A missing row is created with only its key fields and stays detached, not visible to
          // Find, until it is added below.
          if (return_row == null)
            {
            return_row = table.NewKPAbsencInfraRow(); // tworzy i ustawia pole table     
            return_row.TypUmowy = typumowy;
            return_row.NrEwid = nrewid;
            return_row.NrAbsencji= nrabsencji;
            }

          if (return_row == null)
                return null;
          
          // Rows already marked _Loaded are returned as they are, with no call to DajObiekt.
          if (!return_row._Loaded)
            {
              // The contract type is passed as the first character of TypUmowy; an empty TypUmowy
              // makes [0] throw IndexOutOfRangeException.
              kpabsenc = KPAbsenc.DajObiekt( return_row.TypUmowy.ToCharArray()[0], return_row.NrEwid, return_row.NrAbsencji );
              // Non-short-circuit &: both sides are evaluated. When getinfrasql is false and
              // nothing is stored, there is no absence to fill the row from: null is returned.
              if (kpabsenc == null & getinfrasql )
                  kpabsenc = new KPAbsenc(return_row.TypUmowy.ToCharArray()[0], return_row.NrEwid, return_row.NrAbsencji, return_row.KodAbsencji );
              if (kpabsenc == null)
                  return null;
              
              // AktualizujRekord skips its own AcceptChanges on a detached row, so committing is
              // left to the block below.
              AktualizujRekord( kpabsenc, return_row );
              return_row._Loaded = true;
              bchanged = true;
            }

          if (bchanged)
            {
                row = return_row.RefDataRow;
                // Only a newly created, detached row is added; a row found by Find is already in
                // the table. The two AcceptChanges calls after it are outside the if and run for
                // every changed row.
                if (return_row.RowState == System.Data.DataRowState.Detached) 
                    table.Rows.Add(row);
                    return_row.AcceptChanges();
                    table.AcceptChanges();

            }
          // Null is returned only when DajObiekt found nothing and getinfrasql was false.
          return return_row;
        } // PobierzRekord

          public static void AktualizujPobierzRekord( KPAbsenc kpabsenc_ref, KPEKPDataSet.KPAbsencDataTable table, bool getinfrasql )
        {
          // First makes sure a row exists, possibly filled from the stored absence, then
          // overwrites it with kpabsenc_ref. When PobierzRekord returns null, nothing changes.
          KPEKPDataSet.KPAbsencRow row = PobierzRekord( kpabsenc_ref.typUmowy.ToString(),
                                                        kpabsenc_ref.nrEwid.Value,
                                                        kpabsenc_ref.nrAbsencji.Value, 
                                                        table, 
                                                        getinfrasql );
          if ( row != null )
             AktualizujRekord( kpabsenc_ref, row );
        }


      /// <summary>
      /// Copies every column from the object. The nullable dates and D-counters are set to DBNull
      /// when empty, while the CzR fields and PodstawaPrawna keep their previous value when empty.
      /// </summary>
      public static void AktualizujRekord( KPAbsenc kpabsenc_ref, KPEKPDataSet.KPAbsencRow row )
      {
          row.TypUmowy = kpabsenc_ref.typUmowy.ToString();
          row.NrEwid = kpabsenc_ref.nrEwid.Value;
          row.NrAbsencji = kpabsenc_ref.nrAbsencji.Value;

          row.Anulowanie = kpabsenc_ref.anulowanie.Value;
          
          if ( kpabsenc_ref.dataAnul.HasValue )
              row.DataAnul = kpabsenc_ref.dataAnul.Value;
          else row.SetDataAnulNull();

          row.DataDo = kpabsenc_ref.dataDo.Value;
          row.DataOd = kpabsenc_ref.dataOd.Value;

          if ( kpabsenc_ref.dCiagAbsencji.HasValue )
              row.DCiagAbsencji = kpabsenc_ref.dCiagAbsencji.Value;
          else
              row.SetDCiagAbsencjiNull();

          if ( kpabsenc_ref.dCiagOkresZas.HasValue )
              row.DCiagOkresZas = kpabsenc_ref.dCiagOkresZas.Value;
          else
             row.SetDCiagOkresZasNull();

          if ( kpabsenc_ref.dCiagPodstawy.HasValue )
              row.DCiagPodstawy = kpabsenc_ref.dCiagPodstawy.Value;
          else
              row.SetDCiagPodstawyNull();

          // Convert.ToInt16 throws OverflowException outside -32768..32767; for example, 40000
          // days fails here.
          row.DniKalend = Convert.ToInt16( kpabsenc_ref.dniKalend );
          row.DniRobocze = Convert.ToInt16( kpabsenc_ref.dniRobocze );
          row.GodzRobocze = kpabsenc_ref.godzRobocze.Value;
          row.Godzinowa = kpabsenc_ref.godzinowa.Value;
          row.GodzRozpocz = kpabsenc_ref.godzRozpocz.Value;
          row.GodzZakoncz = kpabsenc_ref.godzZakoncz.Value;
          row.KodAbsencji = kpabsenc_ref.kodAbsencji;
          row.LLMMDD = kpabsenc_ref.lLMMDD;
          row.NrAbsAnul = kpabsenc_ref.nrAbsAnul.Value;
          row.NrDokumentu = kpabsenc_ref.nrDokumentu;

          row.NrUmowy = kpabsenc_ref.nrUmowy;       
          row.Opis10 = kpabsenc_ref.opis10;
          // These values are stored as their ToString text.
          row.PodstDodat = kpabsenc_ref.podstDodat.ToString();
          row.SyDokumentu = kpabsenc_ref.syDokumentu;      
          row.TrybUdzielenia = kpabsenc_ref.trybUdzielenia.ToString();
          row.WniosekAkceptacja = kpabsenc_ref.wniosekAkceptacja.Value;
          
          if (kpabsenc_ref.wniosekData.HasValue)
            row.WniosekData = kpabsenc_ref.wniosekData.Value;
          else
          row.SetWniosekDataNull();

          if ( kpabsenc_ref.wniosekDataAkcept.HasValue )
              row.WniosekDataAkcept = kpabsenc_ref.wniosekDataAkcept.Value;
          else
              row.SetWniosekDataAkceptNull();
              
              
          row.WniosekOperAkcept = kpabsenc_ref.wniosekOperAkcept;
          row.WyPrywatne = kpabsenc_ref.wyPrywatne.Value;
          row.Zawiesza = kpabsenc_ref.zawiesza.ToString();

          // Unlike the dates above, a missing value here does not clear the column, so a refresh
          // keeps whatever was stored before.
          if ( kpabsenc_ref.pokrewienstwoCzR.HasValue )
              row.PokrewienstwoCzR = kpabsenc_ref.pokrewienstwoCzR.Value;

          if ( kpabsenc_ref.dataUrodzCzR.HasValue )
              row.DataUrodzCzR = kpabsenc_ref.dataUrodzCzR.Value;
          
          if (kpabsenc_ref.nazwiskoImieCzR != null)
              row.NazwiskoImieCzR = kpabsenc_ref.nazwiskoImieCzR;
          
          if (kpabsenc_ref.podstawaPrawna != null)
              row.PodstawaPrawna = kpabsenc_ref.podstawaPrawna;

          row.DataCzas = kpabsenc_ref.dataCzas.Value;
          row.Oper = kpabsenc_ref.oper;
         
          // Only rows already in a table are committed here; a detached row is committed by
          // PobierzRekord after it is added.
          if (row.RowState != System.Data.DataRowState.Detached)
              row.AcceptChanges();
      } // AktualizujRekord


    public static DataRow[] WybierzAbsencjeOsoby( int nrewid, KPEKPDataSet.KPAbsencDataTable source )
    {
            // Returns every non-deleted row of the person, cancelled absences included, since
            // there is no Anulowanie condition.
            return source.Select( source.NrEwidColumn.ColumnName + "=" + nrewid.ToString() );
    }

    public static DataRow[] WybierzKodAbsencjiRok( int nrewid,
                                                   string typumowy,
                                                   string podstdodat,
                                                   string kodskl,
                                                   int rok,
                                                   KPEKPDataSet.KPAbsencDataTable source )
    {
        
        // The range bounds are formatted by ShortDate4Expression and wrapped in # as date literals
        // in the filter.
        string shortdataod = XKPCustomFormat.ShortDate4Expression( XKPDate.PoczatekRoku( rok ) );
        string shortdatado = XKPCustomFormat.ShortDate4Expression( XKPDate.KoniecRoku( rok ) );

        // This is a containment test: a row passes only when both DataOd and DataDo lie inside the
        // range, so an absence crossing either bound is left out. Cancelled rows are not excluded.
        return source.Select(      source.NrEwidColumn.ColumnName + "=" + nrewid.ToString() + " and " + 
                                   source.TypUmowyColumn.ColumnName + "='" + Literal( typumowy ) + "' and " +
                                   source.PodstDodatColumn.ColumnName + "='" + Literal( podstdodat ) + "' and " +
                                   source.KodAbsencjiColumn.ColumnName + "='" + Literal( kodskl ) + "' and " +
                                   source.DataOdColumn.ColumnName + ">=#" + shortdataod + "# and " +
                                   source.DataDoColumn.ColumnName + "<=#" + shortdatado + "#");

        } // WybierzKodAbsencjiRok

        public static DataRow[] WybierzAbsencjeWOkresie (int nrewid,
                                                   string typumowy,
                                                   string podstdodat,
                                                   DateTime dataod,
                                                   DateTime datado,
                                                   KPEKPDataSet.KPAbsencDataTable source )
        {

       string shortdataod = XKPCustomFormat.ShortDate4Expression( dataod );
       string shortdatado = XKPCustomFormat.ShortDate4Expression( datado );

         // This is an overlap test with inclusive bounds, limited to non-cancelled rows. For the
         // range 1–31 March, an absence from 25 Feb to 2 Mar passes (25 Feb <= 31 Mar and 2 Mar >=
         // 1 Mar), while one from 1 to 10 April fails.
         return source.Select( "not " + source.AnulowanieColumn.ColumnName + " and " + 
                               source.NrEwidColumn.ColumnName + "=" + nrewid.ToString() + " and " + 
                               source.TypUmowyColumn.ColumnName + "='" + Literal( typumowy ) + "' and " +
                               source.PodstDodatColumn.ColumnName + "='" + Literal( podstdodat ) + "' and " +
                               source.DataOdColumn.ColumnName + "<=#" + shortdatado + "# and " +
                               source.DataDoColumn.ColumnName + ">=#" + shortdataod + "#");

        } // WybierzAbsencjeWOkresie
     
    } // class
} // namespace
