using System;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.Dziedzinowa;
using Infra.XInfra;
using Infra.Standardy;

namespace Infra.GenerSQL.Indywidualne_pobrania
{
    public partial class FrmAgaPobranie : Form
    {
        DS_AGA ds = new DS_AGA();

        private DostepBd baza;
        private Uprawnienia upr;

        public FrmAgaPobranie(DostepBd pbaza, Uprawnienia pupr)
        {
            baza = pbaza;
            upr = pupr;

            // These static settings must be in place before Shown calls PRAC.DajWszystko.
            PRAC.SetBaza(baza);
            PRAC.SetUprawnienia(upr);

            InitializeComponent();
        }

        private void FrmAgaPobranie_Shown(object sender, EventArgs e)
        {
            try
            {
                ds = (DS_AGA)PRAC.DajWszystko(ds);
                System.Data.Odbc.OdbcConnection c = new System.Data.Odbc.OdbcConnection();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }
            // If loading failed, the grid is bound to the dataset as it was before the load.
            c1FlexGrid1.DataSource = ds;
            c1FlexGrid1.DataMember = ds.PRAC.TableName;
        }

        private void btnZapisz_Click(object sender, EventArgs e)
        {
            // Never re-enabled here, so a second click cannot import the same rows again.
            btnZapisz.Enabled = false;

            KlasaDziedzinowa.SetBaza(baza);
            KPKOP.SetBaza(baza);
            XSlMiast.SetBaza(baza);
            XSlMiast.SetUprawnienia(upr);
            XKOPDokId.SetBaza(baza);
            XKOPDokId.SetUprawnienia(upr);
            KPKOP.SetBaza(baza);

            foreach (DS_AGA.PRACRow r in ds.PRAC)
            {
                PRAC p = PRAC.DataRow2PRAC(r);

                XKOP kop = new XKOP();
                XKOPDokId xkopdok = new XKOPDokId();

                kop.sySlow = "XKP"; // do tego systemu wstawiamy
                kop.nrEwid = p.iD.Value;
                kop.status = "O";
                kop.nazwisko = p.nAZWISKO;
                kop.imie1 = p.iMIE;
                kop.imie2 = p.iMIE2;
                kop.nazwaSkr =  p.nAZWISKO + " " + p.iMIE;
                kop.plec = p.pLEC;
                // An empty sex is guessed from the first given name: "Anna" ends in A and gives
                // "K", "Jan" gives "M".
                if (kop.plec == "") kop.plec = kop.imie1.Trim().ToUpper().EndsWith("A") ? "K" : "M";
                // Birth dates in or before 1900 are treated as empty and left unset.
                if (p.dATA_UR.HasValue && p.dATA_UR.Value.Year > 1900)
                    kop.dataUrodz = p.dATA_UR.Value;
                kop.pESEL = p.pESEL;
                kop.nIP = p.nIP;
                kop.adStNrMiasta = XSlMiast.SzukajNMiastaWKraj(p.mIEJSCOWOSC, "PL");
                // A result below 1 means the city was not found by country, so the key lookup is
                // tried next.
                if (kop.adStNrMiasta < 1) kop.adStNrMiasta = XSlMiast.SzukajNMiastaPLpoKluczu(p.mIEJSCOWOSC);
                kop.adStNrPoczta = XSlMiast.SzukajNMiastaWKraj(p.pOCZTA, "PL");
                if (kop.adStNrPoczta < 1) kop.adStNrPoczta = XSlMiast.SzukajNMiastaPLpoKluczu(p.pOCZTA);
                kop.adStKod = p.kOD_POCZT;
                kop.adStKraj = "PL";
                kop.adStUlica = p.uLICA;
                kop.adStNrDomu = p.nR_DOMU;
                kop.adStNrMiesz = p.nR_LOKALU;
                kop.operZaloz = "POBRANIE";
                kop.dataZaloz = DateTime.Now.Date;
                kop.oper = "POBRANIE";
                kop.dataCzas = DateTime.Now.Date;

                try
                {
                    // Existing people are skipped. A failure is shown, and the details and
                    // document steps still run for this person.
                    if (!XKOP.CzyIstnieje(kop.sySlow, kop.nrEwid))
                        kop.Dopisz();
                }
                catch (Exception error) { MessageBox.Show(error.Message); }

                KPKOP kpkop = new KPKOP(kop.sySlow, kop.nrEwid);

                kpkop.miejsceUrodz = p.mIEJSCE_UR;
                kpkop.nazRodowe = p.nAZWISKO_RODOWE;
                kpkop.imieOjca = p.iMIE_OJCA;
                kpkop.imieMatki = p.iMIE_MATKI;
                kpkop.nazRodMatki = p.nAZWISKO_RODOWE_MATKI;
                kpkop.oper = "POBRANIE";
                kpkop.dataCzas = DateTime.Now.Date;

                // String concatenation treats null as empty, so the details are saved only if at
                // least one field has text.
                if ((kpkop.miejsceUrodz + kpkop.nazRodowe + kpkop.imieOjca + kpkop.imieMatki + kpkop.nazRodMatki).Length > 0)
                {
                    try
                    {
                        if (!KPKOP.CzyIstnieje(kpkop.sySlow, kpkop.nrEwid))
                            kpkop.Dopisz();
                    }
                    catch (Exception error) { MessageBox.Show(error.Message); }
                }

                xkopdok.nrEwid = kop.nrEwid;
                xkopdok.sySlow =  kop.sySlow;
                xkopdok.typDokum = "DO";
                xkopdok.nrDokum = p.dOW_OSOB_NR;
                // The number is part of the existence key below, so null becomes an empty string.
                if (xkopdok.nrDokum == null) xkopdok.nrDokum = "";
                if (p.dOW_OSOB_DATA.HasValue && p.dOW_OSOB_DATA.Value.Year > 1900)
                    xkopdok.dataWyd = p.dOW_OSOB_DATA.Value;
                xkopdok.organWyd = p.dOW_OSOB_PRZEZ;
                if (xkopdok.organWyd == null) xkopdok.organWyd = "";
                xkopdok.miejsceWyd = "";
                xkopdok.oper = "POBRANIE";
                xkopdok.dataCzas = DateTime.Now.Date;

                // The document is saved if it has a number, an issuer or an issue date.
                if (( xkopdok.nrDokum + xkopdok.organWyd).Length > 0 || xkopdok.dataWyd.HasValue)
                {
                    try
                    {
                        if (!XKOPDokId.CzyIstnieje(xkopdok.nrEwid, xkopdok.sySlow, xkopdok.typDokum, xkopdok.nrDokum))
                            xkopdok.Dopisz();
                    }
                    catch (Exception error) { MessageBox.Show(error.Message); }
                }

                
            }
          
        }

    }
}
