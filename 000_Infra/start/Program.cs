using System;

namespace Infra.Start
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
        }
    }
}
