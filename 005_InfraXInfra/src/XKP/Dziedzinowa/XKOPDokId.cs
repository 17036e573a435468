// Klasa dziedzinowa tabeli XKOPDokId (dokument tożsamości osoby z kartoteki osobowej). Brakowała w częściach; pola z przypisań
// wywołującego (GenerSQL ImportMagic), metody z jego wywołań.
using System;
using System.Collections.Generic;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.XInfra.XKP.Dziedzinowa
{
    /// <summary>Dokument tożsamości osoby z kartoteki osobowej (tabela XKOPDokId); klucz: SySlow, NrEwid, TypDokum, NrDokum.</summary>
    [InitDb]
    [InitUpr]
    public partial class XKOPDokId
    {
        /// <summary>Baza danych klasy (ustawiana przez SetBaza).</summary>
        private static DostepBd baza = null;
        /// <summary>Uprawnienia operatora (ustawiane przez SetUprawnienia).</summary>
        private static Uprawnienia upr = null;

        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public static void SetUprawnienia(Uprawnienia upr1) { upr = upr1; }

        /// <summary>Kolumny tabeli XKOPDokId w kolejności zapytań.</summary>
        internal const string Kolumny = "SySlow, NrEwid, TypDokum, NrDokum, DataWyd, OrganWyd, MiejsceWyd, DoUrzSkarbowego, Oper, DataCzas";

        public string sySlow = "";
        public int nrEwid = 0;
        public string typDokum = "";
        public string nrDokum = "";
        public DateTime? dataWyd = null;
        public string organWyd = "";
        public string miejsceWyd = "";
        public bool doUrzSkarbowego = false;
        public string oper = "";
        public DateTime dataCzas = new DateTime(1900, 1, 1);

        public XKOPDokId() { }

        #region Zapytania

        /// <summary>Trójka parametru (wartość, DbType, rozmiar); znak jako tekst.</summary>
        private static object[] P(object w, DbType t) { if (w is char) w = w.ToString(); return new object[] { w, t, w is string ? Math.Max(1, ((string)w).Length) : 8 }; }

        /// <summary>Czy istnieje wiersz o podanych wartościach klucza.</summary>
        public static bool CzyIstnieje(int nrEwid, string sySlow, string typDokum, string nrDokum)
        {
            return baza.PolDajInt("select count(*) from XKOPDokId where NrEwid=@0 AND SySlow=@1 AND TypDokum=@2 AND NrDokum=@3", Razem(P(nrEwid, DbType.Int32), P(sySlow, DbType.AnsiString), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString))) > 0;
        }

        #endregion

        /// <summary>Dopisuje wiersz.</summary>
        public bool Dopisz()
        {
            baza.PolBezW("insert into XKOPDokId (" + Kolumny + ") values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)",
                Razem(P(sySlow, DbType.AnsiString), P(nrEwid, DbType.Int32), P(typDokum, DbType.AnsiString), P(nrDokum, DbType.AnsiString), P(dataWyd, DbType.DateTime), P(organWyd, DbType.AnsiString), P(miejsceWyd, DbType.AnsiString), P(doUrzSkarbowego, DbType.Boolean), P(oper, DbType.AnsiString), P(dataCzas, DbType.DateTime)));
            return true;
        }
    }
}
