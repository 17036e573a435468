/*
 * Keeps the dictionary of allocation keys and their descriptions, meaning the links between a key
 * and payroll components, in step with the database. Instances are created only by
 * Init4CtrlXSlSkPl for a paired CtrlXSlSkPl, and every data access goes through that controller's
 * KPSklPlDataSet; the static database handle set by SetBaza is shared by all instances. The menu
 * and lookup entry points first set the working mode, then create the SlKlZal window and load data
 * on first use, then show it or search in it. Each save or delete opens a connection and a
 * transaction and stamps the time and operator, then commits, or on any exception rolls back and
 * returns false. The two bulk updates build an XML list from the selected rows and replace the
 * local rows of one key or component, restoring them if the database call fails.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using Infra.Formy;
using Infra.Standardy;
using Infra.XInfra.XKP.Ogolne;
using Wydruki;

namespace Infra.XInfra.XKPSlowniki
{
    /// <summary>
    /// Controller for the dictionary of allocation keys and their descriptions. Its data set
    /// belongs to the CtrlXSlSkPl it is paired with.
    /// </summary>
    [Infra.Formy.InitDb]
    public class CtrlKPKlZal : WywolaniePozycjiInfraMenu<IObslugaWywolaniaInfraMenu>
    {

        public CtrlXSlSkPl RefCtrlXSlSkPl { get { return refCtrlXSlSkPL; } }

        enum TrybWspolpracyEnum { Indywidualny = 0, PolaczenieXSlSkPl = 1 };

        /// <summary>
        /// Shared by every instance and set only through SetBaza; each save, copy and delete method
        /// dereferences it, so SetBaza must run before any of them.
        /// </summary>
        private static Infra.Bazy.DostepBd baza = null;
        private CtrlXSlSkPl refCtrlXSlSkPL = null;
        /// <summary>
        /// Overwritten by each entry point before the window is created or searched, and exposed
        /// through TrybPracySlownika.
        /// </summary>
        private XKP.StrukturyDanychKP.TrybPracySlownikaEnum trybPracySlownika = XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;

        public static void SetBaza(DostepBd baza1)
        {
            baza = baza1;
        }
        /// <summary>
        /// The data set belongs to the paired controller, so this getter needs refCtrlXSlSkPL to be
        /// set.
        /// </summary>
        public KPSKLPLDataSet KPSklPlDataSet { get { return refCtrlXSlSkPL.SKLPLDataSet; } }
        public XKP.StrukturyDanychKP.TrybPracySlownikaEnum TrybPracySlownika { get { return trybPracySlownika; } }

        /// <summary>
        /// Private, so only Init4CtrlXSlSkPl can create an instance.
        /// </summary>
        private CtrlKPKlZal(Uprawnienia par_uprawnienia) : base(par_uprawnienia) { }

        /// <summary>
        /// An instance is obtained only through the CtrlXSlSkPl, which creates it.
        /// Returns null when that controller cannot be obtained.
        /// </summary>
        public static CtrlKPKlZal DajUchwyt(Uprawnienia par_uprawnienia)
        {
            CtrlXSlSkPl result = CtrlXSlSkPl.DajUchwyt(par_uprawnienia);
            if (result == null) return null;
            return result.RefCtrlKPKlZal;
        }
        internal static CtrlKPKlZal Init4CtrlXSlSkPl(Uprawnienia par_uprawnienia, CtrlXSlSkPl ctrlxslskpl)
        {
            CtrlKPKlZal Local_Result = new CtrlKPKlZal(par_uprawnienia);
            // The reference is set before InicjowanieObiektow and before any data access, because
            // KPSklPlDataSet reads through it.
            Local_Result.refCtrlXSlSkPL = ctrlxslskpl;

            // A failed initialisation drops the new instance and gives the caller null.
            if (Local_Result.InicjowanieObiektow()) return Local_Result;
            else return null;
        }

        private bool InicjowanieObiektow()
        {
            bool blad = false;
            return !blad;
        }

        #region Obiekty SlKlZal

        [Infra.Formy.InfraExecutable("NKP", "Klucze zaliczenia")]
        [Infra.Formy.InfraPerm("KP", "SLOWNIKI", "KLZAL")]
        public void WywolanieSlKlZalPelnaObsluga()
        {
            // The mode is set before the window is created or reused, so the window always finds
            // the mode of the current call.
            trybPracySlownika = XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObsluga;
            // The window is created and the data is loaded (not forced) only on the first call;
            // later calls reuse the same window.
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = SlKlZal.InitSlKlZal(this);
                WczytanieDanychKPSKLPLDataSet(false);
            }
            // A window that is already visible is brought to the front instead of being called a
            // second time.
            if (ObslugaWywolaniaInfraMenu.Visible)
            {
                ObslugaWywolaniaInfraMenu.Activate();
                return;
            }
            ObslugaWywolaniaInfraMenu.WywolanieInfraMenu(null);
        }

        public KPSlKlZal WywolanieSlKlZalPomoc(KPSlKlZal wybranyObiekt, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            trybPracySlownika = XKP.StrukturyDanychKP.TrybPracySlownikaEnum.Pomoc;
            // The cast is taken first; when the field was still null, the variable gets the new
            // window inside the block below.
            SlKlZal obslugaWywolania = ObslugaWywolaniaInfraMenu as SlKlZal;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = obslugaWywolania = SlKlZal.InitSlKlZal(this);
                WczytanieDanychKPSKLPLDataSet(false);
            }
            // Lookup mode returns whatever object Szukaj returns from the window.
            return obslugaWywolania.Szukaj(wybranyObiekt, oknoRodzica);
        }
        public KPSlKlZal WywolanieSlKlZalPomocZPelnaObsluga(KPSlKlZal poczatkowyObiekt, System.Windows.Forms.IWin32Window oknoRodzica)
        {
            // Same flow as the lookup entry, but in the full-handling-without-selection mode and
            // starting at poczatkowyObiekt.
            trybPracySlownika = XKP.StrukturyDanychKP.TrybPracySlownikaEnum.PelnaObslugaBezWyboru;
            SlKlZal obslugaWywolania = ObslugaWywolaniaInfraMenu as SlKlZal;
            if (ObslugaWywolaniaInfraMenu == null)
            {
                ObslugaWywolaniaInfraMenu = obslugaWywolania = SlKlZal.InitSlKlZal(this);
                WczytanieDanychKPSKLPLDataSet(false);
            }
            return obslugaWywolania.Szukaj(poczatkowyObiekt, oknoRodzica);
        }

        public void WczytanieDanychKPSKLPLDataSet(bool wymuszone)
        {
            // Nothing is loaded when there is no data set to fill.
            if (KPSklPlDataSet == null) return;
            if (refCtrlXSlSkPL == null) return;
            // True asks the paired controller to refresh; false asks it for an ordinary load.
            if (wymuszone) refCtrlXSlSkPL.OdswiezenieDanychKPSKLPLDataSet();
            else refCtrlXSlSkPL.WczytanieDanychKPSKLPLDataSet();
        }
        public void ZapamietanieDanychDataSet(KPSlKlZal kpsl)
        {
            // Changes only the in-memory table; the database write is done separately by
            // ZapisanieDanychDoBazy.
            KPSklPlDataSet.KPSlKlZal.AktualizujRekord(kpsl);
        }
        public void ZapamietanieDanychDataSet(KPOpisKlZal kpsl)
        {
            KPSklPlDataSet.KPOpisKlZal.AktualizujRekord(kpsl);
        }

        /// <summary>
        /// Upsert in one transaction: Modyfikuj when the key code already exists, otherwise Dopisz.
        /// Any exception rolls back, closes the connection and returns false, and the exception
        /// itself is discarded.
        /// </summary>
        public bool ZapisanieDanychDoBazy(KPSlKlZal kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpsl.dataCzas = DateTime.Now;
                // Without a permissions object the operator field keeps its previous value.
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                if (KPSlKlZal.CzyIstnieje(kpsl.kodKlucza))
                    kpsl.Modyfikuj();
                else kpsl.Dopisz();
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool UsuniecieZapisu(KPSlKlZal kpsl, System.Windows.Forms.Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                // The local dictionary row is removed only when Usun returns true; a false result
                // still commits and the method returns true.
                if (kpsl.Usun())
                    KPSklPlDataSet.KPSlKlZal.UsunZapisSlownika(kpsl.kodKlucza);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        #endregion

        #region Obiekty KPOpisKlZal

        public bool ZapisanieDanychDoBazy(KPOpisKlZal kpsl)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                // Existence is checked on the pair of key code and component code, so a
                // description row is unique per key and component.
                if (KPOpisKlZal.CzyIstnieje(kpsl.kodKlucza, kpsl.kodSkl))
                    kpsl.Modyfikuj();
                else kpsl.Dopisz();
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }
        public bool KopiowanieKlucza(KPSlKlZal kpslnew, KPSlKlZal kpslbase)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpslnew.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpslnew.oper = UprawnieniaOperatora.Login;
                // The descriptions of the new key are reloaded into the shared data set only when
                // the copy reports success.
                if (KPOpisKlZal.KopiujOpisKlucza(kpslnew, kpslbase))
                    KPOpisKlZal.DajOpisKlucza(kpslnew.kodKlucza, KPSklPlDataSet);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool UsuniecieZapisu(KPOpisKlZal kpsl, System.Windows.Forms.Form oknowywolujace)
        {
            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                kpsl.dataCzas = DateTime.Now;
                if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;
                if (kpsl.Usun())
                    KPSklPlDataSet.KPOpisKlZal.UsunZapisSlownika(kpsl);
            }
            catch (Exception)
            {
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        public bool PowiazaniaObiektuKodKlucza(KPSlKlZal kpsl)
        {
            // A read-only check on the key code with no connection or transaction handling here.
            return KPSlKlZal.PowiazaniaKodKlucza(kpsl.kodKlucza);
        }

        #endregion

        #region Funkcje ogolne - opis klucza

        /// <summary>
        /// Replaces the whole set of components of one key with the symbols in the provider's
        /// table. Returns false with failuremessage set when the column is missing, a component is
        /// taken, a row cannot be read or the database call fails.
        /// </summary>
        public bool AktualizacjaKPOpisKlZal_Skladniki(string kodklucza, IManageListDataProvider dataprovider, ref string failuremessage)
        {
            string new_kodskl = "";
            int new_ordinalpos = 0;

            /*
             * obsługa tablicy pobranyclient - lista skladnikow
             */
            failuremessage = "";

            // Reading each row later relies on this ordinal; without the column nothing is
            // changed.
            if (dataprovider.ListContentTargetTable.Columns.Contains(dataprovider.TargetTableSymbolColumnName))
                new_ordinalpos = dataprovider.ListContentTargetTable.Columns[dataprovider.TargetTableSymbolColumnName].Ordinal;
            else
            {
                failuremessage = XKP.KomunikatyXINFRA.XKP.XKP024("LISTA WYBRANYCH SKŁADNIKÓW DO OPISU KLUCZA ZALICZENIA");
                return false;
            }

            /*
             * Selekcja składników na podstawie kodu klucza
             * dla klucza 0000001 - 0000005 składnik nie może występować w innym kluczu niż bieżący
             */
            if (String.Compare("0000001", kodklucza) <= 0 && String.Compare("0000005", kodklucza) >= 0)
            {
                // Both sides are trimmed and the array is sorted, because Array.BinarySearch only
                // finds items in a sorted array. The first conflict returns false before any
                // database work.
                string[] kluczeskladnikow2do5 = KPOpisKlZal.DajSkladnikiWKluczach1do5OproczKlucza(kodklucza);
                for (int i = 0; i < kluczeskladnikow2do5.Length; i++)
                {
                    kluczeskladnikow2do5[i] = kluczeskladnikow2do5[i].Trim();
                }
                Array.Sort(kluczeskladnikow2do5);
                foreach (DataRow r in dataprovider.ListContentTargetTable.Rows)
                {
                    string doskl = ((string)r[dataprovider.TargetTableSymbolColumnName]).Trim();
                    if (Array.BinarySearch(kluczeskladnikow2do5, doskl) >= 0)
                    {
                        failuremessage = "Składnik " + doskl + " nie może być dodany do klucza " + kodklucza + ", gdyż występuje w innym kluczu listy płac.";
                        return false;
                    }
                }
            }

            // This object only carries the timestamp and operator; its oper is what is passed to
            // PelnyOpisKlucza.
            KPOpisKlZal kpsl = new KPOpisKlZal(kodklucza);
            object[][] stareOpisy = null;

            /*
                * Ustawianie daty
                */
            kpsl.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;

            string xmlopisklucza = "";

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // For the rows "A1" and "B&2" this yields
                // <root><KPOpisKlZal><KodSkl>A1</KodSkl></KPOpisKlZal><KPOpisKlZal><KodSkl>B&amp;2</KodSkl></KPOpisKlZal></root>;
                // an empty table yields <root></root>.
                xmlopisklucza += "<root>";
                foreach (DataRow r in dataprovider.ListContentTargetTable.Rows)
                {
                    try
                    {
                        new_kodskl = r[new_ordinalpos].ToString();
                    }
                    catch
                    {
                        // Sets the specific message and throws, so the catch below rolls back and
                        // keeps this message instead of the generic one.
                        failuremessage = XKP.KomunikatyXINFRA.XKP.XKP008("SYMBOL SKŁADNIKA PŁAC");
                        throw new Exception();
                    }
                    xmlopisklucza += "<KPOpisKlZal>";
                    xmlopisklucza += "<KodSkl>" + System.Security.SecurityElement.Escape(new_kodskl) + "</KodSkl>";
                    xmlopisklucza += "</KPOpisKlZal>";
                }
                xmlopisklucza += "</root>";
                // Local rows of this key are dropped and accepted before the database call, so the
                // data set then holds only what PelnyOpisKlucza adds. Apostrophes are doubled for
                // the DataTable filter syntax. If the call fails, the transaction rolls back and
                // these local rows are put back.
                stareOpisy = KPSklPlDataSet.KPOpisKlZal.Select("KodKlucza='" + (kodklucza ?? "").Replace("'", "''") + "'").Select(w => w.ItemArray).ToArray();
                foreach (DataRow r in KPSklPlDataSet.KPOpisKlZal.Select("KodKlucza='" + (kodklucza ?? "").Replace("'", "''") + "'"))
                    r.Delete();
                KPSklPlDataSet.AcceptChanges();
                KPOpisKlZal.PelnyOpisKlucza(KPSklPlDataSet, kodklucza, xmlopisklucza, kpsl.oper);
                // Marks the rows now in the data set as unchanged.
                KPSklPlDataSet.AcceptChanges();
            }
            catch (Exception)
            {
                if (failuremessage.Length < 1) failuremessage = XInfra.XKP.KomunikatyXINFRA.XKP.XKP020("OPIS KLUCZA ZALICZENIA");
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                // stareOpisy is still null when the failure came before the snapshot, and then the
                // local rows were never touched.
                if (stareOpisy != null) PrzywrocOpisyKlZal("KodKlucza", kodklucza, stareOpisy);
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// The reverse of the update above: replaces the set of keys that one component describes
        /// with the keys in the provider's table.
        /// </summary>
        public bool AktualizacjaKPOpisKlZal_Klucze(string kodskl, IManageListDataProvider dataprovider, ref string failuremessage)
        {
            string new_kodklucza = "";
            int new_ordinalpos = 0;

            /*
             * obsługa tablicy pobranyclient - lista skladnikow
             */
            failuremessage = "";

            if (dataprovider.ListContentTargetTable.Columns.Contains(dataprovider.TargetTableSymbolColumnName))
                new_ordinalpos = dataprovider.ListContentTargetTable.Columns[dataprovider.TargetTableSymbolColumnName].Ordinal;
            else
            {
                failuremessage = XKP.KomunikatyXINFRA.XKP.XKP024("LISTA WYBRANYCH KLUCZY ZALICZENIA");
                return false;
            }

            /*
             * Selekcja kluczy na podstawie wybranych kluczy
             * jeżeli wybrano kluczy o kodach 0000001 - 0000005 to nie można ustawic skladnika w drugim z nich
             */
            var count = dataprovider.ListContentTargetTable.Rows.Cast<DataRow>().Select(r => new { r, kodklucza = (string)r[dataprovider.TargetTableSymbolColumnName] }).Where(a => String.Compare("0000001", a.kodklucza) <= 0 && String.Compare("0000005", a.kodklucza) >= 0).Select(a => a.r).Count();
            if (count > 1)
            {
                failuremessage = "Składnik nie może być przypisany do więcej niż jednego klucza listy płac";
                return false;
            }

            // This object carries the component code, time and operator; its oper goes to
            // SkladnikOpisujacyKlucze.
            KPOpisKlZal kpsl = new KPOpisKlZal();
            kpsl.kodSkl = kodskl;
            object[][] stareOpisy = null;

            /*
                * Ustawianie daty
                */
            kpsl.dataCzas = DateTime.Now;
            if (UprawnieniaOperatora != null) kpsl.oper = UprawnieniaOperatora.Login;

            string xmlopisklucza = "";

            baza.OtworzPolaczenie();
            baza.OtworzTransakcje();
            try
            {
                // Same layout as for a key, but each element holds a KodKlucza.
                xmlopisklucza += "<root>";
                foreach (DataRow r in dataprovider.ListContentTargetTable.Rows)
                {
                    try
                    {
                        new_kodklucza = r[new_ordinalpos].ToString();
                    }
                    catch
                    {
                        failuremessage = XKP.KomunikatyXINFRA.XKP.XKP008("SYMBOL KLUCZA ZALICZENIA");
                        throw new Exception();
                    }
                    xmlopisklucza += "<KPOpisKlZal>";
                    xmlopisklucza += "<KodKlucza>" + System.Security.SecurityElement.Escape(new_kodklucza) + "</KodKlucza>";
                    xmlopisklucza += "</KPOpisKlZal>";
                }
                xmlopisklucza += "</root>";
                // Same order as for a key: local rows of this component are dropped before
                // SkladnikOpisujacyKlucze writes the new set, and are put back if it fails.
                stareOpisy = KPSklPlDataSet.KPOpisKlZal.Select("KodSkl='" + (kodskl ?? "").Replace("'", "''") + "'").Select(w => w.ItemArray).ToArray();
                foreach (DataRow r in KPSklPlDataSet.KPOpisKlZal.Select("KodSkl='" + (kodskl ?? "").Replace("'", "''") + "'"))
                    r.Delete();
                KPSklPlDataSet.AcceptChanges();
                KPOpisKlZal.SkladnikOpisujacyKlucze(KPSklPlDataSet, kodskl, xmlopisklucza, kpsl.oper);
                KPSklPlDataSet.AcceptChanges();
            }
            catch (Exception)
            {
                if (failuremessage.Length < 1) failuremessage = XInfra.XKP.KomunikatyXINFRA.XKP.XKP020("OPISY KLUCZY ZALICZENIA ZA POMOCĄ WYBRANEGO SKŁADNIKA");
                baza.ZamknijTransakcje(false);
                baza.ZamknijPolaczenie();
                if (stareOpisy != null) PrzywrocOpisyKlZal("KodSkl", kodskl, stareOpisy);
                return false;
            }
            baza.ZamknijTransakcje(true);
            baza.ZamknijPolaczenie();
            return true;
        }

        /// <summary>
        /// First removes whatever rows a failed call left under this key or component and accepts
        /// the change so that they drop out instead of staying as Deleted. It then adds the
        /// snapshot back by column order, which matches because the values came from ItemArray of
        /// the same table, and accepts again so that the restored rows are unchanged.
        /// </summary>
        private void PrzywrocOpisyKlZal(string kolumna, string kod, object[][] stareOpisy)
        {
            foreach (DataRow r in KPSklPlDataSet.KPOpisKlZal.Select(kolumna + "='" + (kod ?? "").Replace("'", "''") + "'"))
                r.Delete();
            KPSklPlDataSet.KPOpisKlZal.AcceptChanges();
            foreach (object[] w in stareOpisy)
                KPSklPlDataSet.KPOpisKlZal.Rows.Add(w);
            KPSklPlDataSet.KPOpisKlZal.AcceptChanges();
        }

        #endregion
    }
}
