// Kontroler obiektów dekretacji list płac do FK (brakował w części; z wywołań okien FrmKP_FK_Obiekty_DekretacjiKPDM
// i FrmKP_FK_Obiekty_Dekretacji_Wydruk): okres i rejestr list płac, których obiekty dekretacji się edytuje, oraz
// KPFK_Schematy_Dopisz, wołane po każdym dopisaniu i zmianie obiektu: przepisuje schematy dekretacji KP-FK okresu i
// rejestru (tabela KPFK_Schematy) z jego obiektów dekretacji. Reguły schematów modułu FK nie są w pierwszym
// commicie: schemat to obiekt dekretacji z kontami Wn/Ma (albo wzorcem rozdzielnika) i rejestrem FK.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.KP.Kadry.KP_FK_Obiekty_Dekretacji
{
    public class CntrlKP_FK_Obiekty_Dekretacji
    {
        private readonly Uprawnienia upr;

        public CntrlKP_FK_Obiekty_Dekretacji(Uprawnienia upr, int okresO, char rejestrLP)
        {
            this.upr = upr;
            OkresO = okresO;
            RejestrLP = rejestrLP;
        }

        /// <summary>Okres (firmy), którego obiekty dekretacji się edytuje.</summary>
        public int OkresO { get; private set; }

        /// <summary>Rejestr list płac (P - umowy o pracę, C - cywilnoprawne, ...).</summary>
        public char RejestrLP { get; private set; }

        /// <summary>Przepisuje schematy dekretacji KP-FK okresu i rejestru z jego obiektów dekretacji (w jednej transakcji).</summary>
        public void KPFK_Schematy_Dopisz()
        {
            DostepBd baza = upr.DajDostepBd();
            object[] klucz = { OkresO, DbType.Int16, 2, RejestrLP.ToString(), DbType.AnsiStringFixedLength, 1 };
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            bool ok = false;
            try
            {
                baza.PolBezW("delete from KPFK_Schematy where OkresO=@0 AND RejestrLP=@1", klucz);
                baza.PolBezW("insert into KPFK_Schematy (OkresO, RejestrLP, NrKolejny, KodKlucza, SumujSkladniki, SumujOsoby, KontoFKWn, KontoFKMa, " +
                    "RozdzielnikKosztow, KontoKosztowWNWzor, SyRejestru, Oper, DataCzas) " +
                    "select OkresO, RejestrLP, NrKolejny, KodKlucza, SumujSkladniki, SumujOsoby, KontoFKWn, KontoFKMa, RozdzielnikKosztow, KontoKosztowWNWzor, " +
                    "SyRejestru, @2, @3 from XSlObiektyDekretacjiKP where OkresO=@0 AND RejestrLP=@1",
                    OkresO, DbType.Int16, 2, RejestrLP.ToString(), DbType.AnsiStringFixedLength, 1,
                    upr.Login ?? "", DbType.AnsiString, 30, DateTime.Now, DbType.DateTime, 8);
                ok = true;
            }
            finally
            {
                baza.ZamknijTransakcje(ok);
                baza.ZamknijPolaczenie();
            }
        }
    }
}
