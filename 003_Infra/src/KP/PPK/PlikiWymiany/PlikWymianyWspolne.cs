/*
 * Holds the results of exchange file work. WynikiImportuPlikow records which NrEwid persons were
 * or were not loaded and the messages produced. WynikiKonstrukcjiPlikow records the created file
 * names, their kind, the export number, date and format, and the construction messages.
 */
using System;

namespace Infra.KP.PPK.PlikiWymiany
{
    public class WynikiImportuPlikow
    {
        public bool CzyZakonczonoBezBledu { get; set; }
        public int[] NrEwidWczytaneOsoby { get; set; }
        public int[] NrEwidNiewczytaneOsoby { get; set; }
        public string[] BledyIUwagi { get; set; }
    }


    public class WynikiKonstrukcjiPlikow
    {
        public RodzajPlikuEnum RodzajPlikow { get; set; }
        public string[] NazwaPlikow { get; set; }
        public bool CzyUtworzono { get; set; }
        public int NrEksportu { get; set; }
        public DateTime DataEksportu { get; set; }
        public string FormatPliku { get; set; }
        public string[] BledyIUwagiKonstrukcji { get; set; }
    }

}
