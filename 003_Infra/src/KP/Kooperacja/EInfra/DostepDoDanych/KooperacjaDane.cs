using Infra.Bazy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP;
using Infra.KP.Kooperacja.EInfra.Model;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.XInfra;

namespace Infra.KP.Kooperacja.EInfra.DostepDoDanych {
    /// <summary>
    /// Klasa zawiera logikę bazodanową operacji związanych z kooperacją z EInfra.
    /// </summary>
    public class KooperacjaDane : IKooperacjaDane {
        /// <summary>
        /// Dostęp do bazy danych.
        /// </summary>
        DostepBd baza = null;
        /// <summary>
        /// Tworzy wystąpienie obiektu.
        /// </summary>
        public KooperacjaDane(DostepBd baza) {
            this.baza = baza;
        }
        /// <summary>
        /// Pobranie danych pracowników.
        /// </summary>
        /// <param name="dt">Tabela wynikowa.</param>
        public void DajDanePracownikow(DSKooperacja.XKOPDataTable dt) {
            #region Pobierz dane
            // Only records whose dictionary symbol is the employee register symbol are read, which
            // limits the result to employees.
            string SQLCmd =
                "SELECT\tNrEwid, Nazwisko, Imie1, Imie2\r\n" +
                "FROM\tXKOP\r\n" +
                "WHERE\tSySlow = @0";
            // The symbol is bound as a fixed-length ANSI parameter, sized to the symbol's own
            // length.
            baza.PolDajDS_DA(
                SQLCmd, dt.TableName, dt.DataSet,
                XKPConst.SymbolXNagObEw,
                System.Data.DbType.AnsiString, XKPConst.SymbolXNagObEw.Length);
            #endregion
        }
        /// <summary>
        /// Pobiera kolejny numer raportu.
        /// </summary>
        public int DajNrKolejnyRaportu() {
            // Numbering is delegated to the report type, so this class holds no counter state of
            // its own.
            return KPEUslugiRaport.DajNrKolejnyRaportu();
        }
        /// <summary>
        /// Dopisuje raport.
        /// </summary>
        /// <param name="raport">Raport do dopisania.</param>
        public void DopiszRaport(KPEUslugiRaport raport) {
            raport.Dopisz();
        }
        /// <summary>
        /// Pobranie dowolnego adrsu email pracownika.
        /// </summary>
        /// <param name="nrEwid">Numer ewidencyjny pracownika.</param>
        /// <returns>Adres email pracownika zapisywany w systemie.</returns>
        public string DajDowolnyEMailPracownika(int nrEwid) {
            // Any stored address is acceptable: the password service gets one address, or whatever
            // this returns when the employee has none.
            return XMedia.DajDowolnyEMailPracownika(XKPConst.SymbolXNagObEw, nrEwid);
        }
    }
}
