/*
 * Holds the result of copying one table as four settable values: the table, a status text, a
 * description and an exception.
 */
using System;

namespace Infra.KP.OkresyObrachunkowe.KlasyUlotne
{
    internal class StatusKopiowaniaTabeli
    {
        private NKPTabelaDoKopiowania tabela;
        private string status;
        private string opis;
        private System.Exception wyjatek;

        /// <summary>
        /// Leaves every field null, so callers must set the properties before reading them.
        /// </summary>
        public StatusKopiowaniaTabeli()
        {
        }

        /// <summary>
        /// Only the table and status are filled here; Opis and Wyjatek stay null until assigned.
        /// </summary>
        public StatusKopiowaniaTabeli(NKPTabelaDoKopiowania tabela, string status)
        {
            this.tabela = tabela;
            this.status = status;
        }

        public NKPTabelaDoKopiowania Tabela
        {
            get { return tabela; }
            set { tabela = value; }
        }

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public String Opis
        {
            get { return opis; }
            set { opis = value; }
        }

        public Exception Wyjatek
        {
            get { return wyjatek; }
            set { wyjatek = value; }
        }
    }
}
