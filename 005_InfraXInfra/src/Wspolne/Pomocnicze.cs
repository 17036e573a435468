using System;


using Infra.Standardy;
using Infra.Typy;


namespace Infra.XInfra.Wspolne
{
    /// <summary>
    /// Klasa za³atwiaj¹ca ró¿ne prace typu: wygodny postêp, wykonuj¹ca ró¿ne metody pomocnicze.
    /// </summary>
    public class Pomocnicze
    {
        /// <summary>
        /// Raportuje postêp pracy z jeden krok.
        /// </summary>
        /// <param name="reporter">Obiekt reprezentuj¹cy postêp, mo¿e mieæ wartoœæ null.</param>
        public static void RaportujPostepu(IRaportPostepu reporter)
        {
            RaportujPostepu(reporter, 1);
        }

        /// <summary>
        /// Raportuje postêp w pracy o zadan¹ liczbê kroków naprzód.
        /// </summary>
        /// <remarks>
        /// Jeœli obiekt typu IRaportPostepu jest równy null to ta funkcja nic nie robi, w przeciwnym
        /// przypadku przesuwa pasek postêpu.
        /// </remarks>
        /// <param name="reporter">Obiekt reprezentuj¹cy postêp, mo¿e mieæ wartoœæ null.</param>
        /// <param name="kroki">Liczba kroków, o które ma wzrosn¹æ pasek postêpu. Dopuszczalne wartoœci: 0 lub 1.</param>
        public static void RaportujPostepu(IRaportPostepu reporter, int kroki)
        {
            // A null reporter turns every call in this class into a no-op, so tasks can run
            // without a progress display.
            if (reporter != null)
            {
                // Cancellation is checked before each step, so a cancelled task stops at the next
                // progress report with AnulujException.
                SprawdzAnuluj(reporter);
                // The bar advances by the number of steps given in kroki.
                reporter.RaportPostep(kroki);
            }
        }


        /// <summary>
        /// Wyœwietlanie komunikatu w interfejsie raportuj¹cym.
        /// </summary>
        /// <remarks>
        /// Jeœli obiekt typu IRaportPostepu jest równy null to ta funkcja nic nie robi, w przeciwnym
        /// przypadku kasuje dotychczasow¹ wiadomoœæ i wstawia now¹.
        /// </remarks>
        /// <param name="reporter">Obiekt reprezentuj¹cy postêp, mo¿e mieæ wartoœæ null.</param>
        /// <param name="wiadomosc">Wiadomoœæ wyœwietlana w interfejsie raportP</param>
        public static void RaportujWiadomosc(IRaportPostepu reporter, String wiadomosc)
        {
            if (reporter != null)
            {
                SprawdzAnuluj(reporter);
                reporter.RaportWiadomosc(wiadomosc);
            }
        }


        /// <summary>
        /// Raportuje pocz¹tek pracy z podan¹ liczb¹ kroków, jakie zostan¹ do wykonania.
        /// </summary>
        /// <param name="reporter">Obiekt reprezentuj¹cy sposób wyœwietlania postêpu.</param>
        /// <param name="liczbaKrokow">Liczba kroków do wykonania</param>
        public static void RaportPoczatekPracy(IRaportPostepu reporter, int liczbaKrokow)
        {
            if (reporter != null)
            {
                // No cancellation check here, so a task cancelled before it starts still begins
                // and stops only at the first progress report.
                reporter.RaportPoczatekPracy(liczbaKrokow);
            }
        }

        /// <summary>
        /// Raportuje koniec wykonywania zadania.
        /// </summary>
        /// <param name="reporter">Obiekt reporter, w którym nastêpuje raportowanie postêpu. Mo¿e mieæ wartoœc null.</param>
        public static void RaportKoniecPracy(IRaportPostepu reporter)
        {
            if (reporter != null)
            {
                reporter.RaportKoniecPracy();
            }
        }

        /// <summary>
        /// Sprawdza czy u¿ytkownik anulowa³ zadanie. Je¿eli tak to zg³asza wyj¹tek: AnulujException.
        /// </summary>
        /// <remarks>
        /// Zgromadzone dane nie s¹ autoamtycznie wycofwyane, robi to programista udostêpniaj¹cy
        /// wykonanie zadania - powinien z³apaæ AnulujException i wycofaæ zasiê do bazy.
        /// </remarks>
        /// <param name="reporter">Obiekt raportuj¹cy postêp.</param>
        public static void SprawdzAnuluj(IRaportPostepu reporter)
        {
            if (reporter != null)
            {
                if (reporter.CzyAnulowano())
                {
                    // Nothing is rolled back here; the caller that catches AnulujException must
                    // undo any database changes itself.
                    throw new AnulujException();
                }
            }
        }
    }
}
