/*
 * Fills a window-invocation collection with menu entries, each pairing an id and a menu caption
 * with a delegate that opens an editing window. The constructor resolves two controllers from one
 * context object. The initialising method then reads the operator's permissions from the first
 * controller and adds entries gated one by one on those permissions. Only when the second
 * controller's SymbolXNagObEw equals XKPConst.SymbolXNagObEw does it add a further block of gated
 * and ungated entries. The delegates keep both controllers reachable after the builder itself is
 * dropped.
 */
using System.Windows.Forms;
using Infra.XInfra;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.XKOPEWOS;
using Infra.Bezpieczenstwo;
using Infra.Narzedzia;
using Infra.KP.Kadry;
using Infra.KP.Kadry.KPEWOS;
using Infra.KP.Kadry.KPZATR;

namespace Infra.KP.Kontekst
{
    public class WywolaniaOkienKPBuilder
    {
        /// <summary>
        /// Set only in the constructor and never reassigned; ctrlkpewos supplies the permissions
        /// and the handlers of the gated entries, ctrlkpzatr the symbol test and the handlers of
        /// the seven ungated ones.
        /// </summary>
        private CtrlKPEWOS ctrlkpewos = null;
        private CtrlKPZATR ctrlkpzatr = null;

        /// <summary>
        /// Both controllers come from the same context, so every entry built later acts on that
        /// context. Neither result is checked for null here; a null would surface only when
        /// InicjowanieKolekcjiWywolaniaOkien first dereferences it.
        /// </summary>
        public WywolaniaOkienKPBuilder(ICtrlKontekstowaXKOP ctrlkontekst)
        {
            ctrlkpewos = CtrlKPEWOS.WywolanieInterfejsem(ctrlkontekst);
            ctrlkpzatr = CtrlKPZATR.WywolanieInterfejsem(ctrlkontekst);
        }
        /// <summary>
        /// Appends to the caller's collection without clearing or inspecting it first, so calling
        /// it twice on one collection passes every entry to Add again. Example: an operator granted
        /// only PERSONAL and RODZINA gets 2 entries when the symbols differ, and 2 + 7 ungated = 9
        /// when they match. With no grants and differing symbols Add is never reached, so even a
        /// null collection passes without error.
        /// </summary>
        public void InicjowanieKolekcjiWywolaniaOkien(IWywolaniaOkienKolekcja wywolaniaokienkolekcja)
        {
            // Permissions come from ctrlkpewos alone, even for entries whose handlers belong to
            // ctrlkpzatr, and this one Uprawnienia object answers every check below.
            Uprawnienia uprawnieniaoperatora = ctrlkpewos.UprawnieniaOperatora;

            // These three locals are reused for every entry; each block overwrites all three
            // before calling Add, so no value carries over from one block to the next.
            string idelementKolekcji;
            string opisMenuElementKolekcji;
            WywolaniaOkienElementKolekcji wywolanieelementemkolekcji;
            // Each check passes the same first two keys and a third key per entry; a false result
            // simply skips that entry, leaving no placeholder in the collection.
            if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "PERSONAL"))
            {
                idelementKolekcji = CtrlXKOPEWOS_PERSONAL.idElementKolekcji;
                opisMenuElementKolekcji = CtrlXKOPEWOS_PERSONAL.opismenuElementKolekcji;
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                // The delegate is bound to the ctrlkpewos instance made in the constructor, so
                // opening the window later runs on that controller.
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_PERSONAL);
                // Entries are passed to Add in the order their blocks appear in this method.
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
            }
            if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "KONTAB"))
            {
                idelementKolekcji = CtrlXKOPEWOS_KONTAB.idElementKolekcji;
                opisMenuElementKolekcji = CtrlXKOPEWOS_KONTAB.opismenuElementKolekcji;
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_KONTAB);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
            }
            if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "KONTAKTY"))
            {
                idelementKolekcji = CtrlXKOPEWOS_KONTAKT.idElementKolekcji;
                opisMenuElementKolekcji = CtrlXKOPEWOS_KONTAKT.opismenuElementKolekcji;
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_KONTAKT);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
            }
            if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "RODZINA"))
            {
                // Unlike the blocks around it, this id and caption are string literals rather than
                // constants taken from a handler class, so they must be edited here directly.
                idelementKolekcji = "XKOPEWOS_RODZINA";
                opisMenuElementKolekcji = "Członkowie rodziny";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_RODZINA);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
            }

            // Everything below depends on this string equality: when ctrlkpzatr's symbol differs
            // from XKPConst.SymbolXNagObEw, none of the following entries are added, whatever the
            // operator's permissions.
            if (ctrlkpzatr.SymbolXNagObEw == XKPConst.SymbolXNagObEw)
            {
                // The first seven entries in this branch still each need their own permission, and
                // their handlers stay on ctrlkpewos.
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "JEZYKI"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_JEZYKI.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_JEZYKI.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_JEZYKI);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "NIEPELNOSP"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_INWAL.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_INWAL.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_INWAL);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "KURSY"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_KURSY.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_KURSY.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_KURSY);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "UPRZAW"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_UPRZAWOD.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_UPRZAWOD.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_UPRZAWOD);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "WYKSZT"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_WYKSZT.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_WYKSZT.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_WYKSZT);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "OSOBISTE"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_OSOBISTE.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_OSOBISTE.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_OSOBISTE);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                if (uprawnieniaoperatora.CzyUprawniony("KP", "EWOSOB", "OBCYPRAC"))
                {
                    idelementKolekcji = CtrlXKOPEWOS_OBCYPRAC.idElementKolekcji;
                    opisMenuElementKolekcji = CtrlXKOPEWOS_OBCYPRAC.opismenuElementKolekcji;
                    wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                    wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                        new OtwarcieOknaDoEdycjiDelegate(ctrlkpewos.WywolanieOknaElementemKolekcjiXKOPEWOS_OBCYPRAC);
                    wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                }
                // From here on no permission is checked and every handler is on ctrlkpzatr, so any
                // operator who reaches this branch receives all seven of these entries.
                idelementKolekcji = CtrlKPZATR_UP.idElementKolekcji;
                opisMenuElementKolekcji = CtrlKPZATR_UP.opismenuElementKolekcji;
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_UP);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                idelementKolekcji = CtrlKPZATR_LIMITYABS.idElementKolekcji;
                opisMenuElementKolekcji = CtrlKPZATR_LIMITYABS.opismenuElementKolekcji;
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_LIMITYABS);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                // From this entry on, ids and captions are literals written in place rather than
                // class constants.
                idelementKolekcji = "KPZATR_KURSYBHP";
                opisMenuElementKolekcji = "Kursy BHP";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_KURSYBHP);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                idelementKolekcji = "KPZATR_BADANIA";
                opisMenuElementKolekcji = "Badania lekarskie";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_BADANIA);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                idelementKolekcji = "KPZATR_NAGRODY";
                opisMenuElementKolekcji = "Nagrody, wyróżnienia";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_NAGRODY);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                idelementKolekcji = "KPZATR_KARY";
                opisMenuElementKolekcji = "Kary";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZATR_KARY);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
                // This id has a different prefix from the entries above yet still opens through
                // ctrlkpzatr; it is the last entry this method adds.
                idelementKolekcji = "KPZUS_OKUB";
                opisMenuElementKolekcji = "Okresy ubezpieczenia";
                wywolanieelementemkolekcji = new WywolaniaOkienElementKolekcji(idelementKolekcji, opisMenuElementKolekcji);
                wywolanieelementemkolekcji.OtwarcieOknaDoEdycji =
                    new OtwarcieOknaDoEdycjiDelegate(ctrlkpzatr.WywolanieOknaElementemKolekcjiKPZUS_OKUB);
                wywolaniaokienkolekcja.Add(wywolanieelementemkolekcji);
            }
        }
    }
}
