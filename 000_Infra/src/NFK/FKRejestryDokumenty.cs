// Klasa dziedzinowa tabeli FKRejestryDokumenty (rodzaj dokumentu dozwolony w rejestrze księgowym); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Rodzaj dokumentu dozwolony w rejestrze księgowym (tabela FKRejestryDokumenty); klucz: okresO, syRejestru, syDokumentu.</summary>
    public class FKRejestryDokumenty : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syRejestru", "syDokumentu" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syRejestru = null;
        public string syDokumentu = null;
    }
}
