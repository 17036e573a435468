// Framework type (missing from the given parts): changes of data that follow the database's
// foreign keys - deletion of rows together with the rows of other tables that refer to them.
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.Bazy;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Modyfikacje danych z uwzględnieniem powiązań między tabelami.
    /// </summary>
    public class ModyfikacjaDanych
    {
        private const int MaksGlebokosc = 16;
        private readonly DostepBd baza;
        private readonly AnalizaBazySql analiza;

        /// <summary>Modyfikacje w bazie.</summary>
        public ModyfikacjaDanych(DostepBd baza)
        {
            if (baza == null)
                throw new ArgumentNullException("baza");
            this.baza = baza;
            analiza = new AnalizaBazySql(baza);
        }

        /// <summary>
        /// Usuwa wiersze tabeli spełniające warunek. Przy <paramref name="zReferencjami"/> najpierw
        /// usuwa (rekurencyjnie) wiersze innych tabel, które kluczami obcymi wskazują usuwane wiersze.
        /// Zwraca liczbę usuniętych wierszy tabeli.
        /// </summary>
        /// <param name="tabela">Tabela.</param>
        /// <param name="warunek">Warunek SQL (część WHERE) wybierający wiersze.</param>
        /// <param name="zReferencjami">Czy usuwać wiersze odwołujące się do usuwanych.</param>
        public int UsunWierszeZReferencjami(string tabela, string warunek, bool zReferencjami)
        {
            return Usun(tabela, string.IsNullOrWhiteSpace(warunek) ? "1=1" : warunek, zReferencjami, 0);
        }

        private int Usun(string tabela, string warunek, bool zReferencjami, int glebokosc)
        {
            if (zReferencjami && glebokosc < MaksGlebokosc)
            {
                List<KluczeObce> odwolania = analiza.DajFKDoTabeli(tabela, true).Cast<KluczeObce>().ToList();
                foreach (IGrouping<string, KluczeObce> klucz in odwolania.GroupBy(k => k.tabelaKlucza + "\u0001" + k.nazwaKlucza))
                {
                    List<KluczeObce> kolumny = klucz.ToList();
                    string podrzedna = kolumny[0].tabelaKlucza;
                    // Odwołania tabeli do samej siebie usuwa jedno polecenie DELETE tabeli.
                    if (string.Equals(podrzedna, tabela, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string warunekPodrzednej = "(" + string.Join(", ", kolumny.Select(k => AnalizaBazySql.Id(k.pole))) + ") in (select "
                        + string.Join(", ", kolumny.Select(k => AnalizaBazySql.Id(k.poleWskazywane))) + " from " + AnalizaBazySql.Id(tabela)
                        + " where " + warunek + ")";
                    Usun(podrzedna, warunekPodrzednej, true, glebokosc + 1);
                }
            }
            return baza.PolBezW("delete from " + AnalizaBazySql.Id(tabela) + " where " + warunek);
        }
    }
}
