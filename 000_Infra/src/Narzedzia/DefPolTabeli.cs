// Framework types (missing from the given parts): the definition of one table column and of one
// column of a foreign key, as the database analysis (AnalizaBazySql) reads and changes them.
using System;

namespace Infra.Narzedzia
{
    /// <summary>
    /// Definicja pola (kolumny) tabeli.
    /// </summary>
    [Serializable]
    public class DefPolTabeli
    {
        /// <summary>Pozycja kolumny w tabeli (od 1; 0 - nieokreślona, na końcu).</summary>
        public int pozycja;
        /// <summary>Nazwa kolumny.</summary>
        public string nazwa = "";
        /// <summary>Typ SQL małymi literami (int, varchar, decimal, datetime, bit, image ...).</summary>
        public string typ = "";
        /// <summary>Rozmiar: liczba znaków dla typów znakowych, liczba bajtów dla pozostałych.</summary>
        public int rozmiar;
        /// <summary>Precyzja typów liczbowych.</summary>
        public int precyzja;
        /// <summary>Skala typów liczbowych.</summary>
        public int skala;
        /// <summary>Wartość domyślna (wyrażenie SQL; pusty - brak).</summary>
        public string wartoscDomyslna = "";
        /// <summary>Czy kolumna dopuszcza NULL.</summary>
        public bool nullable;
        /// <summary>
        /// Wyrażenie SQL: dla kolumny wyliczanej - jej wyrażenie; przy dodawaniu kolumny - wartość,
        /// którą kolumna jest wypełniana (np. nazwa innej kolumny).
        /// </summary>
        public string wyrazenie = "";
        /// <summary>Czy kolumna jest numerowana automatycznie (identity): 1 - tak, 0 - nie.</summary>
        public int isIdentity;

        /// <summary>Pusta definicja.</summary>
        public DefPolTabeli()
        {
        }

        /// <summary>Definicja pola.</summary>
        public DefPolTabeli(int pozycja, string nazwa, string typ, int rozmiar, int precyzja, int skala,
            string wartoscDomyslna, bool nullable, string wyrazenie = "", int isIdentity = 0)
        {
            this.pozycja = pozycja;
            this.nazwa = nazwa ?? "";
            this.typ = typ ?? "";
            this.rozmiar = rozmiar;
            this.precyzja = precyzja;
            this.skala = skala;
            this.wartoscDomyslna = wartoscDomyslna ?? "";
            this.nullable = nullable;
            this.wyrazenie = wyrazenie ?? "";
            this.isIdentity = isIdentity;
        }

        public override string ToString()
        {
            return nazwa + " " + typ;
        }
    }

    /// <summary>
    /// Jedna kolumna klucza obcego. Klucz wielokolumnowy to kilka kolejnych obiektów o tej samej
    /// nazwie klucza.
    /// </summary>
    [Serializable]
    public class KluczeObce
    {
        /// <summary>Nazwa ograniczenia klucza obcego.</summary>
        public string nazwaKlucza = "";
        /// <summary>
        /// Tabela po drugiej stronie klucza: dla kluczy tabeli - tabela wskazywana, dla odwołań do
        /// tabeli - tabela odwołująca się.
        /// </summary>
        public string tabela = "";
        /// <summary>Kolumna klucza w tabeli odwołującej się.</summary>
        public string pole = "";
        /// <summary>Tabela odwołująca się (zawierająca klucz).</summary>
        public string tabelaKlucza = "";
        /// <summary>Tabela wskazywana przez klucz.</summary>
        public string tabelaWskazywana = "";
        /// <summary>Kolumna wskazywana w tabeli wskazywanej.</summary>
        public string poleWskazywane = "";
        /// <summary>Reguła przy zmianie (CASCADE, NO ACTION, SET NULL ...).</summary>
        public string updateRule = "";
        /// <summary>Reguła przy usunięciu (CASCADE, NO ACTION, SET NULL ...).</summary>
        public string deleteRule = "";

        public override string ToString()
        {
            return nazwaKlucza + ": " + tabelaKlucza + "." + pole + " -> " + tabelaWskazywana + "." + poleWskazywane;
        }
    }
}
