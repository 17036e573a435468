/*
 * Fills the header sub-report of a pay-list printout and the addressee subreport inside it.
 * DajRaport picks a title by print kind and builds a first line from the list's identifiers, the
 * cumulated lists' numbers, or the month. It adds a title-and-currency line and, for one kind, the
 * payment method, and binds these strings as records shown through one centred column. The static
 * methods work on any report containing the "rptDodAdresat" subreport field: they show or hide it
 * and set its text directly or from an employee record. City and country lookups go through
 * MemoryCache.Default with a two-minute sliding expiry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using Infra.Formy;
using Infra.KP.Dziedzinowa;
using Infra.XInfra.XKP.Dziedzinowa;
using C1.Win.C1Report;
using System.Drawing.Printing;
using System.Runtime.Caching;
using Infra.XInfra;
using Infra.Konwersje;

namespace Infra.KP.ListaPlac.Wydruki {
    public class RptDodTytulListy : Form {
        private System.Windows.Forms.Label label1;
        private C1Report rptTytulListy;
        private System.ComponentModel.IContainer components = null;

        public RptDodTytulListy() {
            InitializeComponent();
        }

        /// <summary>
        /// This single column spans the band with 100-unit margins and no line. Its data object is
        /// cast to string, so the bound records must be strings.
        /// </summary>
        private class KolumnaTytulu : KolumnaRaportu {
            public KolumnaTytulu()
                : base("tytulListy") {
                Wyrownanie = FieldAlignEnum.CenterBottom;
                MarginesLewo = 100;
                MarginesPrawo = 100;
                PokazLinie = false;
            }

            public override void WypelnijWartosc(object zrodloDanych) {
                poleWartosci.Text = (string)zrodloDanych;
            }
        }

        /// <summary>
        /// listyPlacSkumulowane is read only for the three Skumulowana kinds, which therefore need
        /// it passed in.
        /// </summary>
        public C1Report DajRaport(WydrukListyPlacWarunki parametry, 
            DSWarunkiWydrukuListyPlac.KPWyplatyRejestrDataTable listyPlacSkumulowane = null) {
            // A kind not listed keeps an empty name, but it also falls into the default branch
            // below, which prints "Nieznany wydruk".
            string nazwaRaportu = string.Empty;
            switch (parametry.RodzajWydruku) {
                case RodzajWydrukuEnum.PojedynczaPaski:
                    nazwaRaportu = "Lista płac";
                    break;
                case RodzajWydrukuEnum.PojedynczaKasowa:
                    nazwaRaportu = "Lista płac - kasowa";
                    break;
                case RodzajWydrukuEnum.PojedynczaPokwitowaniowa:
                    nazwaRaportu = "Pokwitowanie do listy płac";
                    break;
                case RodzajWydrukuEnum.PojedynczaZbiorcza:
                    nazwaRaportu = "Zbiorcza lista płac";
                    break;
                case RodzajWydrukuEnum.SkumulowanaPaski:
                    nazwaRaportu = "Lista płac skumulowana";
                    break;
                case RodzajWydrukuEnum.SkumulowanaKasowa:
                    nazwaRaportu = "Lista płac skumulowana - kasowa";
                    break;
                case RodzajWydrukuEnum.SkumulowanaPokwitowaniowa:
                    nazwaRaportu = "Pokwitowanie do skumulowanej listy płac";
                    break;
                case RodzajWydrukuEnum.ZbiorczoMiesiacPaski:
                    nazwaRaportu = "Zbiorcze wypłaty za miesiąc";
                    break;

            }

            // The currency label shows whether the printout uses the balance currency or the
            // list's own, followed by the currency symbol.
            string waluta = parametry.WalutaWydrukuBilansowa ? "bilansowa - " + parametry.WalutaWydrukuSymbol : "listy płac - " + parametry.WalutaWydrukuSymbol;
            string dane1, dane2;
            switch (parametry.RodzajWydruku) {
                case RodzajWydrukuEnum.PojedynczaPaski:
                case RodzajWydrukuEnum.PojedynczaKasowa:
                case RodzajWydrukuEnum.PojedynczaPokwitowaniowa:
                case RodzajWydrukuEnum.PojedynczaZbiorcza:
                    KPWyplatyRejestr lp = parametry.ListaPlac;
                    // The register letter is uppercased, year and list number are padded to four
                    // digits, and month to two. For example, month 3 and number 12 print as "03"
                    // and "0012".
                    dane1 = string.Format("{0}: {1}/{2:0000}/{3:00}/{4:0000} z dnia {5}",
                        nazwaRaportu,
                        char.ToUpper(lp.rejestrLP.Value),
                        lp.rokObrach.Value,
                        lp.mcObrach.Value,
                        lp.nrListy.Value,
                        lp.dataWyplaty.Value.ToShortDateString());
                    dane2 = lp.tytulListy;
                    break;
                case RodzajWydrukuEnum.SkumulowanaPaski:
                case RodzajWydrukuEnum.SkumulowanaKasowa:
                case RodzajWydrukuEnum.SkumulowanaPokwitowaniowa:
                    // The cumulated lists' CustNrListy values are joined with ", " in table order.
                    string nrListPlac = string.Join(", ",
                        (from r in listyPlacSkumulowane select r.CustNrListy).ToArray());
                    dane1 = string.Format("{0} z dnia {1}: {2}",
                        nazwaRaportu,
                        parametry.DataWyplaty.Value.ToShortDateString(),
                        nrListPlac);
                    dane2 = "";
                    break;
                case RodzajWydrukuEnum.ZbiorczoMiesiacPaski:
                    // The sum period decides whether the month is labelled settlement
                    // ("obrachunkowy") or calendar ("kalendarzowy"). Year and month come from
                    // RokMiesiacObrachWyplaty in both cases.
                    if (parametry.OkresSumowaniaJako.Value == OkresSumowaniaJakoEnum.MiesiacObrachunkowy) {
                        dane1 = string.Format("{0} obrachunkowy {1:0000}/{2:00}",
                            nazwaRaportu,
                            parametry.RokMiesiacObrachWyplaty.Value.Rok,
                            parametry.RokMiesiacObrachWyplaty.Value.Miesiac);
                    }
                    else {
                        dane1 = string.Format("{0} kalendarzowy {1:0000}/{2:00}",
                            nazwaRaportu,
                            parametry.RokMiesiacObrachWyplaty.Value.Rok,
                            parametry.RokMiesiacObrachWyplaty.Value.Miesiac);
                    }
                    dane2 = "";
                    break;
                default:
                    dane1 = "Nieznany wydruk";
                    dane2 = "";
                    break;
            }
            // One column renders every record, so each string in dane becomes one printed line.
            MenedzerKolumnRaportu menTytul = new MenedzerKolumnRaportu(PoleMenederTytulListy);
            menTytul.DodajKolumne(new KolumnaTytulu());
            List<string> dane = new List<string>();
            if (!string.IsNullOrEmpty(dane1)) dane.Add(dane1);
            // A currency line is always added: together with the list title when there is one,
            // otherwise on its own.
            if (!string.IsNullOrEmpty(dane2)) {
                dane.Add("Tytuł listy płac: " + dane2 + "; waluta wyliczenia: " + waluta);
            }
            else {
                dane.Add("Waluta wyliczenia: " + waluta);
            }
            // The payment-method line appears only for PojedynczaPaski with a specific method
            // chosen. Other method values add nothing.
            if (parametry.RodzajWydruku == RodzajWydrukuEnum.PojedynczaPaski &&
                    parametry.SposobWyplaty != null && parametry.SposobWyplaty != SposobWyplatyEnum.Wszystkie) {
                if (parametry.SposobWyplaty.Value == SposobWyplatyEnum.Gotowka) {
                    dane.Add("Wybrany sposób wypłaty: gotówka");
                }
                else if (parametry.SposobWyplaty.Value == SposobWyplatyEnum.Przelew) {
                    dane.Add("Wybrany sposób wypłaty: przelew");
                }
            }
            
            rptTytulListy.DataSource.Recordset = new BindingSource(dane, null);
            rptTytulListy.Tag = menTytul;
            return rptTytulListy;
        }

        private Field PoleMenederTytulListy {
            get {
                return rptTytulListy.Fields["menTytul"];
            }
        }

        #region Adres pracownika
        /// <summary>
        /// Both field lookups go by name, so the report definition must contain the subreport field
        /// and, inside it, "txtAdresat".
        /// </summary>
        private static Field PolePodraportAdresat(C1Report raport) {
            return raport.Fields["rptDodAdresat"];
        }

        private static Field PolePodraportAdresatPoleAdresat(C1Report raport) {
            return PolePodraportAdresat(raport).Subreport.Fields["txtAdresat"];
        }

        public static void PokazUkryjDaneAdresata(bool czyWidoczne, C1Report raport) {
            PolePodraportAdresat(raport).Visible = czyWidoczne;
        }

        public static void UstawDaneAdresata(string adres, C1Report raport) {
            PolePodraportAdresatPoleAdresat(raport).Text = adres;
        }

        /// <summary>
        /// A city number of 0 returns null without touching the cache. The key includes the type
        /// name, so city and country entries cannot collide. Only found objects are cached, so a
        /// missing city is queried again on every call. The sliding expiry keeps an entry for two
        /// minutes after its last read.
        /// </summary>
        private static Infra.XInfra.XSlMiast DajMiastoZCache(int nrMiasta) {
            XSlMiast obiekt = null;
            if (nrMiasta != 0) {
                ObjectCache objCache = MemoryCache.Default;
                string klucz = "rptDodTytulListy|XSlMiast|" + nrMiasta.ToString();
                obiekt = objCache[klucz] as XSlMiast;
                if (obiekt == null) {
                    obiekt = XSlMiast.DajObiekt(nrMiasta);
                    if (obiekt != null) {
                        CacheItem itemCache = new CacheItem(klucz, obiekt);
                        CacheItemPolicy policies = new CacheItemPolicy();
                        policies.SlidingExpiration = TimeSpan.FromMinutes(2);
                        objCache.Set(itemCache, policies);
                    }
                }
            }
            return obiekt;
        }

        /// <summary>
        /// Same caching as for cities, keyed by country symbol; a null or empty symbol returns
        /// null.
        /// </summary>
        private static Infra.XInfra.XPanstwa DajPanstwoZCache(string syPanstwa) {
            XPanstwa obiekt = null;
            if (!string.IsNullOrEmpty(syPanstwa)) {
                ObjectCache objCache = MemoryCache.Default;
                string klucz = "rptDodTytulListy|XPanstwa|" + syPanstwa;
                obiekt = objCache[klucz] as XPanstwa;
                if (obiekt == null) {
                    obiekt = XPanstwa.DajObiekt(syPanstwa);
                    if (obiekt != null) {
                        CacheItem itemCache = new CacheItem(klucz, obiekt);
                        CacheItemPolicy policies = new CacheItemPolicy();
                        policies.SlidingExpiration = TimeSpan.FromMinutes(2);
                        objCache.Set(itemCache, policies);
                    }
                }
            }
            return obiekt;
        }

        /// <summary>
        /// Every part starts as null, so a null employee gives an empty name and an address built
        /// from nulls. The text is always the name, a newline, then the address.
        /// </summary>
        public static void UstawDaneAdresata(XInfra.XKP.XKOP danePracownika, C1Report raport) {
            string miasto = null;
            string kod = null;
            string numerDomu = null;
            string numerMieszkania = null;
            string ulica = null;
            string miastoPoczty = null;
            string kraj = null;
            string krajNazwa = null;

            if (danePracownika != null) {
                // A non-zero adNrKPoczta selects the adK* address fields, and otherwise the adSt*
                // fields are used. In both sets the street city and the post-office city are
                // looked up separately.
                if (danePracownika.adNrKPoczta != 0) {
                    XSlMiast obMiasto = DajMiastoZCache(danePracownika.adKNrMiasta);
                    if (obMiasto != null) miasto = obMiasto.nMiasta;
                    kod = danePracownika.adKKod;
                    numerDomu = danePracownika.adKNrDomu;
                    numerMieszkania = danePracownika.adKNrMiesz;
                    ulica = danePracownika.adKUlica;
                    XSlMiast obPMiasto = DajMiastoZCache(danePracownika.adNrKPoczta);
                    if (obPMiasto != null) miastoPoczty = obPMiasto.nMiasta;
                    kraj = danePracownika.adKKraj;
                    // The country name is looked up only for a non-empty symbol. The symbol itself
                    // is passed on as well, with the Polish name when one is found.
                    if (!string.IsNullOrEmpty(kraj)) {
                        XPanstwa obKraj = DajPanstwoZCache(kraj);
                        if (obKraj != null) krajNazwa = obKraj.naPL;
                    }
                }
                else {
                    XSlMiast obMiasto = DajMiastoZCache(danePracownika.adStNrMiasta);
                    if (obMiasto != null) miasto = obMiasto.nMiasta;
                    kod = danePracownika.adStKod;
                    numerDomu = danePracownika.adStNrDomu;
                    numerMieszkania = danePracownika.adStNrMiesz;
                    ulica = danePracownika.adStUlica;
                    XSlMiast obPMiasto = DajMiastoZCache(danePracownika.adStNrPoczta);
                    if (obPMiasto != null) miastoPoczty = obPMiasto.nMiasta;
                    kraj = danePracownika.adStKraj;
                    if (!string.IsNullOrEmpty(kraj)) {
                        XPanstwa obKraj = DajPanstwoZCache(kraj);
                        if (obKraj != null) krajNazwa = obKraj.naPL;
                    }
                }
            }

            string daneAdres = Strings.DajAdres(miasto, miastoPoczty, kod, ulica, numerDomu, numerMieszkania,
                kraj, krajNazwa);
            // The name line is the first given name and the surname joined by one space.
            string imieNazw = danePracownika != null ? danePracownika.imie1 + " " + danePracownika.nazwisko : string.Empty;
            UstawDaneAdresata(imieNazw + Environment.NewLine + daneAdres, raport);
        }
        #endregion

        /// <summary>
        /// Disposes the designer container only when disposing is true; the form base then releases
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RptDodTytulListy));
            this.label1 = new System.Windows.Forms.Label();
            this.rptTytulListy = new C1Report();
            ((System.ComponentModel.ISupportInitialize)(this.rptTytulListy)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(173, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptTytulListy
            // 
            this.rptTytulListy.ReportDefinition = resources.GetString("rptTytulListy.ReportDefinition");
            this.rptTytulListy.ReportName = "rptDodPodpisy";
            // 
            // RptDodTytulListy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 104);
            this.Controls.Add(this.label1);
            this.Name = "RptDodTytulListy";
            this.Text = "RptDodTytulListy";
            ((System.ComponentModel.ISupportInitialize)(this.rptTytulListy)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
