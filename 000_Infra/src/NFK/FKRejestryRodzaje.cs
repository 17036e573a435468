// Klasa dziedzinowa tabeli FKRejestryRodzaje (rodzaj rejestru księgowego); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Rodzaj rejestru księgowego (tabela FKRejestryRodzaje); klucz: okresO, rdRejestru.</summary>
    public class FKRejestryRodzaje : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "rdRejestru" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string rdRejestru = null;
    }
}
