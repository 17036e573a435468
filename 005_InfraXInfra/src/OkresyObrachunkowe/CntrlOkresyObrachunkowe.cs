using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Tabele;
using Infra.XInfra.OkresyObrachunkowe.KlasyUlotne;

namespace Infra.XInfra.OkresyObrachunkowe
{
    /// <summary>
    /// Kontroler s³u¿¹cy do obs³ugi okresów rozliczeniowych.
    /// </summary>
    public class CntrlOkresyObrachunkowe
    {
        // pole: uprawnienia zalogowanego u¿ytkownika
        private Uprawnienia upr;

        /// <summary>
        /// Konstruktor kontrolera.
        /// </summary>
        /// <param name="upr">Uprawnienia u¿ytkownika</param>
        public CntrlOkresyObrachunkowe( Uprawnienia upr )
        {
            this.upr = upr;
        }

        /// <summary>
        /// Metoda tworz¹ca uchwyt do kontrolera okresów obrachunkowych.
        /// </summary>
        /// <param name="upr">uprawnienia u¿ytkownika</param>
        /// <returns>Zwraca uchwyt do kontrolera</returns>
        public static CntrlOkresyObrachunkowe DajUchwyt( Uprawnienia upr )
        {
            return new CntrlOkresyObrachunkowe( upr );
        }

        /// <summary>
        /// Metoda s³u¿¹ca do otwierania okresu obrachunkowego.
        /// </summary>
        /// <param name="okres">Okres rozliczeniowy</param>
        /// <param name="oknoRodzica">Okno formy, której metoda wywo³ywana</param>
        public void OtworzOkres( int okres, IWin32Window oknoRodzica )
        {
            // inicjalizacja klasy przechowuj¹cej dane do kopiowania
            DSOtwarciexsd obrachunek = new DSOtwarciexsd();

            // poprzedni okres
            int okresO = -1;
            try
            {
                // Any failure, including a missing previous period, is swallowed and leaves okresO
                // at -1, which skips the parameter carry-over below.
                okresO = XOkresy.DajPoprzedniOkresO( okres ).Value;
            }
            catch { }

            XOkresy okresD = XOkresy.DajXOkres( okres );

            // sprawdzenie czy okres ju¿ by³ wczeœniej przyporz¹dkowany danemu modu³owi (ODO-68)
            if( XOkresyModuly.CzyIstnieje( "XAD", okres ) )
            {
                XOkresyModuly xOkresy = XOkresyModuly.DajOkres( okres, "XAD" );
                xOkresy.operOtw = upr.Login;
                xOkresy.dataOtw = DateTime.Now;
                xOkresy.oper = upr.Login;
                xOkresy.dataCzas = DateTime.Now;
                xOkresy.status = "O";
                xOkresy.Modyfikuj( upr );
            }
            else
            {
                // przyporz¹dkowanie okresu
                XOkresyModuly omo = new XOkresyModuly( "XAD", okres, okresD.dataOd.Year, okresD.dataOd.Month, "O", upr.Login, DateTime.Now, XOkresyModuly.NullData, "", XOkresyModuly.NullData, "", XOkresyModuly.NullData, upr.Login, DateTime.Now );
                omo.DopiszOtworz( upr );
            }

            // wylicz datê od
            DateTime dataOd = okresD.dataOd;

            // sprawdzenie czy poprzedni okres istnieje
            if( okresO >= 0 )
            {
                // wczytanie parametrów ze starego okresu
                XParGlob.DajWszystkoOkresO( okresO, obrachunek );

                // wczytanie parametrów z nowego okresu
                foreach( DSOtwarciexsd.XParGlobRow parGlobR in obrachunek.XParGlob.Rows )
                {
                    XParGlob parGlob = XParGlob.DataRow2XParGlob( parGlobR );

                    // sprawdzenie czy parametr istnieje w bie¿¹cym okresie
                    if( !XParGlob.CzyIstnieje( okres, parGlob.syParam ) )
                    {
                        // The row read from the old period is retargeted to the new period before
                        // Dopisz, so the old period's row is left unchanged.
                        parGlob.okresO = okres;
                        parGlob.dataCzas = DateTime.Now;
                        parGlob.oper = upr.Login;
                        parGlob.Dopisz();
                    }
                }
            }

            // je¿eli tworzony pierwszy okres, to kopiujemy dane opisuj¹ce strukturê firmy
            if( okres == 0 && okresO == -1 ) okresO = 1;

            // kopiowanie tabel
            if( okresO >= 0 )
            {
                using( FrmXInfraOkresyModulyKopiowanieTabel frm = new FrmXInfraOkresyModulyKopiowanieTabel( this ) )
                {
                    XInfraTabelaDoKopiowania[] dokopiowania = new[]{ 
                        new XInfraTabelaDoKopiowania("XFirmaCechy", upr),
                        new XInfraTabelaDoKopiowania("XFirmaCechyKoresp", upr),
                        new XInfraTabelaDoKopiowania("XFirmaCechyLogo", upr),
                        new XInfraTabelaDoKopiowania("XMPK", upr),
                        new XInfraTabelaDoKopiowania("XParDok", upr),
                        new XInfraTabelaDoKopiowania("XZaklady", upr),
                        new XInfraTabelaDoKopiowania("XStanKosz", upr),
                        new XInfraTabelaDoKopiowania("XTabVat", upr),
                        new XInfraTabelaDoKopiowania("FKZrodloDanych", upr),
                        new XInfraTabelaDoKopiowania("Dane instalacyjne", upr)
                    };
                    XInfraTabelaDoKopiowania[] domapowania = new XInfraTabelaDoKopiowania[0];
                    XInfraTabelaDoKopiowania[] dousuniecia = new XInfraTabelaDoKopiowania[0];
                    // Nothing is mapped or deleted, only copied; the result is not used, so a
                    // refused or failed copy still leaves the period open.
                    bool bkopiuj = frm.KopiujTabele( dokopiowania, dousuniecia, domapowania, okres, okresO, oknoRodzica );
                }
            }
        }
    }
}
