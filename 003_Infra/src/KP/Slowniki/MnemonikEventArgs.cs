/*
 * Event data carrying one string, Mnemonik, assigned only in the constructor.
 */
using System;

namespace Infra.KP.Slowniki
{
    public class MnemonikEventArgs : EventArgs
    {
        public MnemonikEventArgs(string mnemonik)
        {
            Mnemonik = mnemonik;
        }

        public string Mnemonik { get; private set; }
    }
}
