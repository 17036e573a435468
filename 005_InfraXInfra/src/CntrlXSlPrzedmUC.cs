// Kontroler słownika przedmiotów umów cywilnoprawnych (tabela XSlPrzedmUC). Brakował w częściach; napisany
// z wywołania CntrlUC.Dopisz_przedm_um: opis przedmiotu nowej umowy trafia do słownika, jeśli go tam nie ma.
using System;
using System.Data;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    public class CntrlXSlPrzedmUC
    {
        private readonly Uprawnienia upr;

        public CntrlXSlPrzedmUC(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Dopisuje opis przedmiotu umowy do słownika (pusty lub już zapisany opis pomija).</summary>
        public void DodajOpis(string opis)
        {
            opis = (opis ?? "").Trim();
            if (opis.Length == 0) return;
            Infra.Bazy.DostepBd baza = upr.DajDostepBd();
            if (baza.PolDajInt("select count(*) from XSlPrzedmUC where Opis=@0", opis, DbType.AnsiString, opis.Length) > 0) return;
            baza.PolBezW("insert into XSlPrzedmUC (Opis, Oper, DataCzas) values (@0, @1, @2)",
                opis, DbType.AnsiString, opis.Length, upr.Login, DbType.AnsiString, Math.Max(1, upr.Login.Length), DateTime.Now, DbType.DateTime, 8);
        }
    }
}
