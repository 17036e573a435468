// Start programu: otwiera bazę z ustawienia Polaczenie, wczytuje uprawnienia operatora (ustawienie
// Uzytkownik albo login systemu), przekazuje je klasom [InitDb]/[InitUpr] i pokazuje menu zadań.
using System;
using System.Configuration;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;

namespace Infra.Start
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // "SerwerTds port": tylko stand-in obcego SQL Server (pobranie Dormenex GenerSQL, uruchom.sh GenerSQL)
            // nad bazą z ustawienia SerwerTdsBaza, do zamknięcia procesu.
            if (args.Length == 2 && args[0] == "SerwerTds")
            {
                new Stubs.SerwerTds.SerwerTds(ConfigurationManager.AppSettings["SerwerTdsBaza"], int.Parse(args[1]));
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Błąd, którego nie obsłużyła metoda zdarzenia, pokazuje okno błędu, a program działa dalej, jak w .NET Framework
            // (w Mono bez tej obsługi kończy on Application.Run).
            Application.ThreadException += (s, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit(); };
            try
            {
                string polaczenie = ConfigurationManager.AppSettings["Polaczenie"];
                string login = ConfigurationManager.AppSettings["Uzytkownik"];
                if (String.IsNullOrEmpty(login))
                    login = Environment.UserName;
                if (String.IsNullOrEmpty(polaczenie))
                    throw new ConfigurationErrorsException("Brak ustawienia Polaczenie w InfraStart.exe.config.");

                DostepBd baza = FabrykaDostepu.DajDostepBd(polaczenie);
                Uprawnienia upr = Uprawnienia.Wczytaj(baza, login, "InfraStart");
                MenuProgramu menu = new MenuProgramu(baza, upr);
                menu.Inicjuj();
                if (args.Length > 0)
                {
                    // "opis pozycji" [arg1 [arg2 [arg3]]]: pozycja menu uruchomiona po zalogowaniu (interfejs zewnętrzny)
                    string wynik = menu.UruchomPoZalogowaniu(args);
                    if (wynik != null)
                        Console.WriteLine(wynik);
                    return;
                }
                menu.UruchomAlerty();
                Application.Run(new OknoGlowne(menu, upr));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Start programu", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.ExitCode = 1;
            }
        }
    }
}
