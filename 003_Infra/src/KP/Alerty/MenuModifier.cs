/*
 * Updates the XML menu files once per machine, moving two PPK menu entries from the NKP system to
 * a separate PPK system. Alert keys a version parameter by machine name. When that parameter is
 * missing or below mnver, Alert scans the XML files beside the executing assembly and rewrites
 * matching nodes through ProcessNode1. If any file changed, it registers the PPK module, copies
 * NKP periods to PPK and asks the user to restart. The version is recorded unless a file with
 * pending changes failed. Every exception is swallowed, so no failure reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using Infra.Narzedzia;
using Infra.Bazy;
using System.Collections;
using Infra.Bezpieczenstwo;
using Infra.Automaty;
using System.Windows.Forms;
using Infra.Formy;
using Infra.XInfra;
using Infra.Standardy;
using System.Security.Cryptography;

namespace Infra.KP.Alerty
{
    [InfraAlert]
    [InitDb]
    [InitUpr]
    public class MenuModifier
    {
        /// <summary>
        /// Menu-update version; raising it sends machines with a lower stored value through the
        /// scan again.
        /// </summary>
        private static readonly int mnver = 1;
        private static Bazy.DostepBd baza = null;
        private static Uprawnienia upr = null;

        public static void Alert()
        {
            try {
                bool cnt = false;
                bool show = false;
                bool upd = false;
                bool failed = false;
                string symb = Environment.MachineName;
                // Names longer than 10 characters are replaced by the first 10 Base64 characters
                // of their MD5 hash, so the key never exceeds 10 characters.
                if (symb.Length > 10) {
                    byte[] mch = Encoding.ASCII.GetBytes(symb);
                    byte[] mc2 = new MD5CryptoServiceProvider().ComputeHash(mch);
                    symb = Convert.ToBase64String(mc2).Left(10);
                }
                Automaty.UtilParams param = Automaty.UtilParams.DajObiekt(symb, "KPMNUPD");
                // A non-numeric stored value makes Convert.ToInt32 throw, and the outer catch then
                // skips the whole update.
                if (param == null || Convert.ToInt32(param.wartosc) < mnver) {
                    string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    DirectoryInfo di = new DirectoryInfo(dir);
                    FileInfo[] fis = di.GetFiles("*.xml");
                    foreach (FileInfo fi in fis) {

                        // Library documentation and other known XML files that are not menus are
                        // skipped by name.
                        if (fi.Name.StartsWith("Newtonsoft") || fi.Name.StartsWith("Microsoft")
                            || fi.Name.ToUpper() == "SQL2.XML"
                            || fi.Name.ToUpper().StartsWith("C1")
                            || fi.Name.ToUpper().StartsWith("ICSHARP")
                            || fi.Name.ToUpper().StartsWith("ITEXTSHARP")
                            || fi.Name.ToUpper().StartsWith("DOCUMENTFORMAT.OPENXML.XML")
                            || fi.Name.ToUpper() == "SYSTEM.IO.XML"
                            || fi.Name.ToUpper() == "SYSTEM.RUNTIME.XML"
                            || fi.Name.ToUpper() == "SYSTEM.THREADING.TASKS.XML"
                            || fi.Name.ToUpper().StartsWith("SYSTEM.NET")) {
                            continue;
                        }
                        try {
                            // Reset for every file, so the save decision and the failure check
                            // below concern only the current file.
                            upd = false;
                            XDocument xdoc = XDocument.Load(fi.FullName);
                            IEnumerable<XElement> mnList =
                                from el in xdoc.Elements("TreeNodes").Elements("Node")
                                select el;
                            foreach (XElement el in mnList) {
                                // Nodes are rewritten only when no parameter exists; with an older
                                // stored version, the files stay unchanged and only the version is
                                // updated.
                                if (param == null) {
                                    if (ProcessNode1(el)) {
                                        upd = true;
                                    }
                                }
                            }
                            if (upd) {
                                // Only changed files are saved, and a successful save triggers
                                // both the PPK setup and the restart message.
                                xdoc.Save(fi.FullName);
                                cnt = true;
                                show = true;
                            }
                        }
                        catch (Exception e) {
                            e.ToString();
                            // Counts as a failure only when changes were already found, for
                            // example if saving throws; a file that cannot be loaded or parsed is
                            // simply skipped.
                            failed |= upd;
                        }
                    }
                    if (cnt) {
                        // The module is added only if absent, so repeated runs create no
                        // duplicate.
                        if (!XModuly.CzyIstnieje("PPK")) {
                            XModuly xmodol = new XModuly("PPK", 31, 31, "INFRA - Pracownicze Plany Kapitałowe", 1, 0, '\0', DateTime.Now);
                            xmodol.Dopisz();
                        }
                        // Copies every NKP period row to PPK, unless PPK already has period rows.
                        upr.DajDostepBd().PolBezW(@"INSERT INTO XOkresyModuly (SymbolModulu, OkresO, Rok, Mies, Status, OperOtw, DataOtw, DataOstOper, OperZamkn, DataZamkn, OperArch, DataArch, Oper, DataCzas)
SELECT 'PPK', OkresO, Rok, Mies, Status, OperOtw, DataOtw, DataOstOper, OperZamkn, DataZamkn, OperArch, DataArch, Oper, DataCzas FROM XOkresyModuly WHERE SymbolModulu='NKP' AND NOT EXISTS (SELECT 1 FROM XOkresyModuly p WHERE p.SymbolModulu='PPK')");
                    }

                    if (show) {
                        OknaDialogowe.AsteriskSzablon("Zaktualizowano menu systemu INFRA ERP. Proszę zamknąć i uruchomić ponownie system INFRA ERP");
                    }
                    // Leaving the version unrecorded makes the next call retry the whole scan.
                    if (failed) {
                        return;
                    }
                    if (param == null) {
                        param = new UtilParams(symb, "KPMNUPD", mnver.ToString(), "INFRA", DateTime.Now);
                        param.Dopisz();
                    }
                    else {
                        param.wartosc = mnver.ToString();
                        param.dataCzas = DateTime.Now;
                        param.Modyfikuj();
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Depth-first: children are processed before the node itself, and the result is true when
        /// any node in the subtree changed. A node lacking an attribute this reads throws
        /// NullReferenceException, which the caller's per-file catch handles.
        /// </summary>
        private static bool ProcessNode1(XElement node)
        {
            bool upd = false;
            IEnumerable<XElement> cl =
                from nd in node.Elements("Node")
                select nd;
            foreach (XElement nd in cl) {
                bool b = ProcessNode1(nd);
                upd |= b;
            }
            if (node.Attribute("ClassName").Value == "Infra.KP.PPK.CntrlPPK") {
                if (node.Attribute("System").Value == "NKP" && node.Attribute("Assembly").Value.ToLower() == "kpnet.dll" && (node.Attribute("Method").Value == "PokazUczestnicyPPK" || node.Attribute("Method").Value == "PokazSlownik")) {
                    node.Attribute("System").Value = "PPK";
                    upd = true;
                }
            }
            return upd;
        }


        /// <summary>
        /// Recursively adds a PokazPrzegladDyspozycji sibling beside each DysponowaniePrzelewow
        /// node of CntrlPrzelewy, unless the parent already has one. The new node copies every
        /// attribute of the source, then overwrites Text, Method, ClassName and Description, so the
        /// source must carry Text and Description. Returns true when any node was added within the
        /// subtree.
        /// </summary>
        public static bool MenuUpdate1(XElement node)
        {
            bool upd = false;
            IEnumerable<XElement> cl =
                from nd in node.Elements("Node")
                select nd;
            foreach (XElement nd in cl) {
                bool b = MenuUpdate1(nd);
                upd |= b;
            }
            if (node.Attribute("Method").Value == "DysponowaniePrzelewow" && node.Attribute("ClassName").Value == "Infra.NFK.Przelewy.CntrlPrzelewy") {
                if (!node.Parent.Elements("Node").Any(n => n.Attribute("Method").Value == "PokazPrzegladDyspozycji" && n.Attribute("ClassName").Value == "Infra.NFK.Przelewy.CntrlPrzelewy")) {
                    XElement nd = new XElement("Node", node.Attributes());
                    nd.Attribute("Text").Value = "Przegląd płatności przekazanych do dyspozycji";
                    nd.Attribute("Method").Value = "PokazPrzegladDyspozycji";
                    nd.Attribute("ClassName").Value = "Infra.NFK.Przelewy.CntrlPrzelewy";
                    nd.Attribute("Description").Value = "";
                    node.Parent.Add(nd);
                    upd = true;
                }
            }
            return upd;
        }

        #region statyczne metody init

        public static void SetBaza(Bazy.DostepBd baza1)
        {
            baza = baza1;
        }
        /// <summary>
        /// Alert uses this static upr to reach the database for the period copy, so it must be set
        /// before Alert runs.
        /// </summary>
        public static void SetUprawnienia(Uprawnienia upr1)
        {
            upr = upr1;
        }

        #endregion
    }
}
