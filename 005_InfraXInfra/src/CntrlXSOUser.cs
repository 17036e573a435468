using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.XInfra.Wspolne;
using System.Linq;
using Infra.XInfra.DaneFirmy;
using Infra.Standardy;
using Infra.Testy;

namespace Infra.XInfra
{
    /// <summary>
    /// Klasa kontrolera struktury organizacyjnej modułu
    /// </summary>
    [InfraExecutable("Infra", "Modele struktury organizacyjnych użytkownika")]
    [DbVersion(1, 25)]
    public class CntrlXSOUser
    {
        private Uprawnienia upr = null;
        public CntrlXSOUser(Uprawnienia upr)
        {
            this.upr = upr;
        }

        // ==================================================== 
        // Uchwyt
        // ===================================================== 
        public static CntrlXSOUser DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSOUser(upr);
        }

        // ==================================================== 
        // Struktura NKP
        // ===================================================== 
        [InfraExecutable("NKP", "List struktur organizacyjnych - kadry")]
        [InfraPerm("HR", "PULPITM", "STRUKO")]
        public void PokazModeleNKP()
        {
            if (upr.CzyUprawniony("HR", "PULPITM", "STRUKO"))
            {
                PokazModeleDlaModulu("NKP", null);
            }
            else
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }

        }

        // ==================================================== 
        // Struktura NEM
        // ===================================================== 
        [InfraExecutable("Infra", "List struktur organizacyjnych - emat")]
        public void PokazModeleNEM()
        {
            PokazModeleDlaModulu("NEM", null);
        }
        // ==================================================== 
        // Struktura NFK
        // ===================================================== 
        [InfraExecutable("Infra", "List struktur organizacyjnych - finansówka")]
        public void PokazModeleNFK()
        {
            PokazModeleDlaModulu("NFK", null);
        }

        /// <summary>
        /// Wyświetla okno z wykazem modeli dla wskazanego modułu.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="oknoRodzica">Okno nadrzędne</param>
        public void PokazModeleDlaModulu(string symbolModulu, IWin32Window oknoRodzica)
        {
            // The HR permission is checked only for the module whose symbol matches
            // XKPConst.SymbolModulu; other modules open without any permission check.
            if (symbolModulu == Infra.XInfra.XKP.XKPConst.SymbolModulu && !upr.CzyUprawniony("HR", "PULPITM", "STRUKO"))
            {
                OknaDialogowe.BrakUprawnieniaDoFunkcji();
            }
            else
            {
                FrmXSOUserWykaz frm = new FrmXSOUserWykaz(upr, this, CntrlXOkresy.okresFirmy, symbolModulu);
                frm.ShowDialog(oknoRodzica);
            }
        }
        /// <summary>
        /// Otwiera okno szukania modelu struktury organizacyjnej dla modułu w okresie obrachunkowym firmy.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="oknoRodzica">Okno nadrzędne</param>
        /// <returns></returns>
        public XSOUser Szukaj(String symbolModulu, IWin32Window oknoRodzica)
        {
            FrmXSOUserWykaz frm = new FrmXSOUserWykaz(upr, this, CntrlXOkresy.okresFirmy, symbolModulu);
            return frm.Szukaj(oknoRodzica);
        }
        /// <summary>
        /// Otwiera okno szukania modelu struktury organizacyjnej dla modułu oraz dla załączonego
        /// okresu obrachunkowego firmy. Przyciski edycji są widoczne tylko dla okresu firmy.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="okresO">Okresu obrachunkowy firmy</param>
        /// <param name="oknoRodzica">Okno nadrzędne</param>
        /// <returns></returns>
        public XSOUser SzukajTakzeRobocze(String symbolModulu, int okresO, IWin32Window oknoRodzica)
        {
            XOkresy itOkresO = XOkresy.DajXOkres(okresO);
            // Edit buttons are shown only when the requested period is the company's current
            // period; other periods open for viewing only.
            Boolean takzeModyfikacja = (itOkresO.okresO == CntrlXOkresy.okresFirmy.okresO);

            FrmXSOUserWykaz frm = new FrmXSOUserWykaz(upr, this, itOkresO, symbolModulu);
            frm.PrzyciskiEdycjiWidoczne = takzeModyfikacja;
            return frm.SzukajTakzeRobocze(oknoRodzica);
        }

        /// <summary>
        /// Otwiera okno szukania modelu struktury organizacyjnej dla modułu w okresie obrachunkowym firmy.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="oknoRodzica">Okno nadrzędne</param>
        /// <returns></returns>
        public XSOUser SzukajTakzeRobocze(String symbolModulu, IWin32Window oknoRodzica)
        {
            FrmXSOUserWykaz frm = new FrmXSOUserWykaz(upr, this, CntrlXOkresy.okresFirmy, symbolModulu);
            return frm.SzukajTakzeRobocze(oknoRodzica);
        }

        /// <summary>
        /// Pobiera modele użytkowane przez moduł
        /// </summary>
        /// <param name="ds">Wypełniany zbior danych</param>
        /// <param name="okresO">Okres obrachunkowy</param>
        /// <param name="symbolModulu">Symbol modułu</param>
        public void DajModeleModulu(DataSet ds, int okresO, string symbolModulu)
        {
            this.GetData(ds, okresO, symbolModulu);
        }

        /// <summary>
        /// Zwraca numer definicji modelu podstawowego dla modułu we wskazanym okresie.
        /// </summary>
        /// <param name="okresO">Okres obrachunkowy</param>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <returns></returns>
        public Int32 DajPodstawowyModelModulu(Int32 okresO, String symbolModulu)
        {
            Int32 retValue = -1;

            // Only the first character of the symbol for the basic model type is passed as the
            // type code. The value -1 set earlier is replaced by whatever DajNrDef returns.
            retValue = XSOUser.DajNrDef(okresO, symbolModulu, Infra.XInfra.XKP.StrukturyDanychKP.TypModeluXSO.Podstawowy.Symbol[0]);

            return retValue;
        }


        #region Metody wewnetrzne

        /// <summary>
        /// Pokazuje listę modułów z podanym okresie obrachunkowym używającym modelu
        /// o wskazany numerze.
        /// </summary>
        /// <param name="nrDef"></param>
        /// <param name="okresO"></param>
        internal void PokazModulyUzytkujace(Int32 nrDef, Int32 okresO, IWin32Window oknoNadrzedne)
        {
            List<string> li = new List<string>();
            // Dane o modułach...
            DataSet modul = new DataSet();
            XSOUser.DajModulyUzywajaceModel(nrDef, okresO, modul);
            foreach (DataRow row in modul.Tables[0].Rows)
            {
                // Each row from DajModulyUzywajaceModel is read as an XSOUser, and its module
                // symbol is used to look up the display name, e.g. "NKP - name".
                XSOUser usr = XSOUser.DataRow2XSOUser(row);
                XModuly md = XModuly.DajObiekt(usr.symbolModulu);
                li.Add(usr.symbolModulu + " - " + md.nazwa);
            }
            FrmUzytkujaceModuly frm = new FrmUzytkujaceModuly();
            frm.PokazForme(li, oknoNadrzedne);
        }


        /// <summary>
        /// Pobiera nazwę firmy lub komunikat o braku nazwy firmy.
        /// </summary>
        /// <returns></returns>
        internal String DajNazweFirmy()
        {
            // This text is returned when there are no default company settings.
            String retValue = "Nie zdefiniowano nazwy firmy";
            // Pobierz podstawowe ustawienia firmy
            XFirmaCechy itFirmaCechy = CntrlDaneFirmy.DajDomyslneXFirmaCechy();
            // Jeżeli na pozycji domyślnej jest wpis to wpisz nazwę firmy do naglowka
            if (itFirmaCechy != null)
            {
                retValue = itFirmaCechy.naSkrFirmy;
            }
            return retValue;
        }

        /// <summary>
        /// Pobiera wykaz ewidencji użytkowanych przez moduł.
        /// </summary>
        /// <param name="ds">Wypełniany DataSet</param>
        /// <param name="okresO">Okres obrachunkowy</param>
        internal void GetData(DataSet ds, Int32 okresO, String symbolModulu)
        {
            // The DataSet is cleared first so that repeated calls replace the rows instead of
            // adding to them.
            ds.Clear();
            XSOUser.DajUzytkowaneModele(okresO, symbolModulu, ds);
        }


        /// <summary>
        /// Otwiera okno edycji definicji modelu struktury.
        /// </summary>
        /// <param name="ent">Obiekt Model XSOWykaz</param>
        /// <param name="oknoRodzica"></param>
        internal void Modyfikuj(XSOWykaz ent, IWin32Window oknoRodzica)
        {
            CntrlXSODef cntr = CntrlXSODef.DajUchwyt(upr);
            cntr.ModyfikujDefinicje(ent, false, oknoRodzica);
        }

        /// <summary>
        /// Usuwa bieżący wpis XSOUser.
        /// </summary>
        /// <param name="ent"></param>
        internal void Usun(XSOUser ent)
        {
            ent.Usun();
        }

        /// <summary>
        /// Usuwa bieżący wpis XSOUser oraz wpis XSOWykaz właściwy dla okresu i numeru,
        /// a także wpisy XSODef i XSOModel tego modelu.
        /// </summary>
        /// <param name="user"></param>
        internal void UsunTakzeZWykazuWszysktich(XSOUser user)
        {

            using (ITransakcjaBD t = IoC.DajObiekt<ITransakcjaBD>())
            {
                // The XSOWykaz entry is read before user.Usun() so that its period and number are
                // known for the following deletes.
                XSOWykaz ent = XSOWykaz.DajObiekt(user.nrDef, user.okresO);

                // All four deletes run in one transaction and are committed only by
                // ZatwierdzPrzyDispose; if any step throws, nothing is committed.
                user.Usun();
                XSODef.UsunDefinicjeDrzewa(ent.nrDef.Value, ent.okresO.Value);
                // Passing -1 as the threshold is meant to select all XSOModel segments of this
                // model.
                XSOModel.UsunSegmentyPowyzejNumeru(ent.nrDef.Value, ent.okresO.Value, -1);
                ent.Usun();
                t.ZatwierdzPrzyDispose();
            }

        }


        /// <summary>
        /// Dodaje do wykazu modelu obecny, jeżeli nie był dodany wcześniej, do listy modeli modułu.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="oknoRodzica"></param>
        /// <returns></returns>
        internal XSOUser DodajModelZWykazu(String symbolModulu, IWin32Window oknoRodzica)
        {
            XSOUser usr = null;
            CntrlXSOWykaz itCntrlWyk = CntrlXSOWykaz.DajUchwyt(upr);
            XSOWykaz ent = itCntrlWyk.Szukaj(oknoRodzica);
            // New entries are always added with the value '1' for this field.
            char defWit = '1';

            if (ent != null)
            {
                // If the model is already on the module's list, the existing entry is returned
                // without adding a duplicate; a cancelled search returns null.
                if (!XSOUser.CzyIstnieje(ent.okresO, ent.nrDef, symbolModulu))
                {
                    usr = new XSOUser(ent.okresO, ent.nrDef, defWit, symbolModulu, upr.Login, DateTime.Now);
                    usr.Dopisz();
                }
                else
                {
                    usr = XSOUser.DajObiekt(ent.okresO, ent.nrDef, symbolModulu);
                }
            }
            return usr;

        }

        /// <summary>
        /// Tworzy nowy model struktury organizacyjnej dla modułu i zwraca jego wpis XSOUser.
        /// </summary>
        /// <param name="symbolModulu">Symbol modułu</param>
        /// <param name="oknoRodzica"></param>
        internal XSOUser DodajNowyModel(String symbolModulu, IWin32Window oknoRodzica)
        {
            XSOUser insUsr = null;
            CntrlXSOWykaz itCntrlWyk = CntrlXSOWykaz.DajUchwyt(upr);
            XSOWykaz ent = itCntrlWyk.DodajModel(symbolModulu, false, oknoRodzica);
            if (ent != null)
            {
                // The new XSOUser entry is not created here; it is read back after
                // CntrlXSOWykaz.DodajModel, which is expected to have written it. It is null if
                // the dialog was cancelled.
                insUsr = XSOUser.DajObiekt(ent.okresO, ent.nrDef, symbolModulu);
            }
            return insUsr;
        }

        /// <summary>
        /// Metoda kopiująca XSOuser, XSODef, XSOModel, XSOWykaz z poprzedniego okresu o do okresuDocelowyO.
        /// </summary>
        /// <param name="poprzedniModel">Model obecnego okresu obrachunkowego</param>
        /// <param name="okresODocelowy">Docelowy okres obrachunkowy do którego zostaną skopiowane dane z obecnego okresu obrachunkowego</param>
        /// <returns>Skopiowany obiekt XSOUser</returns>
        internal XSOUser KopiujModelZPoprzedniegoOkresu(string symbolModulu, XSOUser poprzedniModel, int okresODocelowy, bool nadpisac)
        {
            int docelowyNrDef;
            using (ITransakcjaBD transakcja = IoC.DajObiekt<ITransakcjaBD>())
            {
                if (XSOWykaz.CzyIstnieje(poprzedniModel.nrDef, okresODocelowy))
                {
                    if (nadpisac)
                    {
                        docelowyNrDef = poprzedniModel.nrDef.Value;
                        var docelowyModel = XSOUser.DajObiekt(okresODocelowy, docelowyNrDef, symbolModulu);
                        // Deleting the existing target model runs inside the outer transaction, so
                        // if a later step fails the deletion is rolled back together with the
                        // copy.
                        if (docelowyModel != null)
                        {
                            UsunTakzeZWykazuWszysktich(docelowyModel);
                        }
                        else
                        {
                            XSOWykaz docelowyWykaz = XSOWykaz.DajObiekt(docelowyNrDef, okresODocelowy);
                            XSODef.UsunDefinicjeDrzewa(docelowyWykaz.nrDef.Value, docelowyWykaz.okresO.Value);
                            XSOModel.UsunSegmentyPowyzejNumeru(docelowyWykaz.nrDef.Value, docelowyWykaz.okresO.Value, -1);
                            docelowyWykaz.Usun();
                        }
                    }
                    else
                        docelowyNrDef = XSOWykaz.DajNumerKolejny();
                }
                else
                {
                    docelowyNrDef = poprzedniModel.nrDef.Value;
                }

                // XSlowSO values are copied by period only, not by model number, so this runs for
                // every model copied into the same pair of periods.
                XSlowSO.KopiujWartosciZOkresuO(poprzedniModel.okresO.Value, okresODocelowy);

                XSOWykaz xsoWykaz = XSOWykaz.DajObiekt(poprzedniModel.nrDef, poprzedniModel.okresO);
                xsoWykaz.okresO = okresODocelowy;
                xsoWykaz.nrDef = docelowyNrDef;
                xsoWykaz.Dopisz();

                // All XSOModel rows are loaded and then filtered in memory by the source period
                // and number; each matching object is changed and saved as a new row under the
                // target period and number.
                var xsoModels = XSOModel.LoadAll(new System.Data.DataSet()).Tables[0].Rows.Cast<System.Data.DataRow>().Select((System.Data.DataRow row) => XSOModel.DataRow2XSOModel(row)).Where((XSOModel xsoModel) => xsoModel.okresO == poprzedniModel.okresO && xsoModel.DefinitionNumber == poprzedniModel.nrDef).ToArray();
                foreach (XSOModel xsoModel in xsoModels)
                {
                    xsoModel.DefinitionNumber = docelowyNrDef;
                    xsoModel.okresO = okresODocelowy;
                    xsoModel.Dopisz();
                }

                // XSODef rows are copied the same way as XSOModel: full load, filter on the source
                // period and number, then save under the target values.
                var xsoDefs = XSODef.DajWszystko(new System.Data.DataSet()).Tables[0].Rows.Cast<System.Data.DataRow>().Select((System.Data.DataRow row) => XSODef.DataRow2XSODef(row)).Where((XSODef xsoDef) => xsoDef.okresO == poprzedniModel.okresO && xsoDef.nrDef == poprzedniModel.nrDef).ToArray();
                foreach (XSODef xsoDef in xsoDefs)
                {
                    xsoDef.nrDef = docelowyNrDef;
                    xsoDef.okresO = okresODocelowy;
                    xsoDef.Dopisz();
                }

                // The passed-in object is changed in place and saved under the target period and
                // number, so after this call the caller's poprzedniModel no longer describes the
                // source period.
                poprzedniModel.okresO = okresODocelowy;
                poprzedniModel.nrDef = docelowyNrDef;
                poprzedniModel.Dopisz();
                transakcja.ZatwierdzPrzyDispose();
            }

            // The result is read back from the database using the already changed okresO and
            // nrDef, i.e. the copy in the target period, not the source entry.
            return XSOUser.DajObiekt(poprzedniModel.okresO, poprzedniModel.nrDef, poprzedniModel.symbolModulu);
        }

        #endregion
    }
}
