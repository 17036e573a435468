// Zapytanie i zapis XKOPDokId dla danych personalnych kartoteki osobowej (CtrlXKOPEWOS_PERSONAL.dsDokId,
// CtrlXKOPDokId): dokumenty tożsamości osoby do tabeli XKOPDokId zbioru DSDokId, zmiana i usunięcie dokumentu.
using System.Data;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    public partial class XKOPDokId
    {
        /// <summary>Dokumenty tożsamości osoby rejestru (tabela XKOPDokId zbioru, wg typu i numeru dokumentu).</summary>
        public static DataSet DajWszystkoNrEwidDS(DataSet ds, string sySlow, int nrEwid)
        {
            baza.PolDajDS_DA("select " + Kolumny + " from XKOPDokId where SySlow=@0 AND NrEwid=@1 order by TypDokum, NrDokum", "XKOPDokId", ds,
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32)));
            return ds;
        }

        /// <summary>Zapisuje zmiany dokumentu o kluczu obiektu.</summary>
        public bool Modyfikuj()
        {
            baza.PolBezW("update XKOPDokId set DataWyd=@0, OrganWyd=@1, MiejsceWyd=@2, DoUrzSkarbowego=@3, Oper=@4, DataCzas=@5 where SySlow=@6 AND NrEwid=@7 AND TypDokum=@8 AND NrDokum=@9",
                Razem(P(dataWyd, DbType.DateTime), P(organWyd, DbType.AnsiString), P(miejsceWyd, DbType.AnsiString), P(doUrzSkarbowego, DbType.Boolean), P(oper, DbType.AnsiString),
                    P(dataCzas, DbType.DateTime), P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString)));
            return true;
        }

        /// <summary>Usuwa dokument o kluczu obiektu.</summary>
        public bool Usun()
        {
            baza.PolBezW("delete from XKOPDokId where SySlow=@0 AND NrEwid=@1 AND TypDokum=@2 AND NrDokum=@3",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString)));
            return true;
        }
    }
}
