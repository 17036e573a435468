/*
 * Builds the header strip printed above each employee's pay slip: an optional logo-and-address
 * subreport plus two lines of columns with the payroll title, employee data and company
 * identifiers. DajRaport receives the manager that iterates employees (menOsoby) and sizes and
 * places the logo and address. It also builds a manager for each line and stores all three
 * managers in the report's Tag in a fixed order. During printing, the StartSection handler passes
 * menOsoby's current row to both line managers, whose KolumnaNaglowekPaska columns read fields of
 * the pay slip data row. OszacujWysokosc reads the same Tag to estimate the strip's height.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Report;
using Infra.Formy;
using Infra.Konwersje;
using Infra.KP.Dziedzinowa;
using Infra.XInfra;



namespace Infra.KP.ListaPlac.Wydruki
{
    /// <summary>
    /// Hosts rptNaglowekPaska; DajRaport changes the fields of its subreports in place.
    /// </summary>
    public class RptDodNaglowekPaskaPracownika : Form
    {
        private Label label1;
        private C1Report rptNaglowekPaska;
        private IContainer components = null;

        public RptDodNaglowekPaskaPracownika()
        {
            InitializeComponent();
        }

        // do konstruktora dodajemy menedzera danych, natomiast samo wypelnienie danymi nastepuje
        // w wypelnijwartosc()
        public C1Report DajRaport(WydrukListyPlacWarunki warunki, MenedzerKolumnRaportu menOsoby, CntrlListaPlac cntrl)
        {
            // ---------
            // lista plac
            // ---------
            string mnLP;
            // Title text: a single list shows register, year, month and number, zero-padded to 4,
            // 2 and 4 digits, with the register letter upper-cased. A cumulative slip print shows
            // the payout date. Other kinds show a summary by settlement or calendar month.
            if (warunki.RodzajWydruku == RodzajWydrukuEnum.Pojedyncza || warunki.RodzajWydruku == RodzajWydrukuEnum.PojedynczaZbiorcza) 
            {
                mnLP = string.Format("Lista płac {0}/{1:0000}/{2:00}/{3:0000}", char.ToUpper(warunki.ListaPlac.rejestrLP.Value), warunki.ListaPlac.rokObrach.Value, warunki.ListaPlac.mcObrach.Value, warunki.ListaPlac.nrListy.Value);
            }
            else if (warunki.RodzajWydruku == RodzajWydrukuEnum.SkumulowanaPaski)
            {
                mnLP = "Listy płac z dnia " + warunki.DataWyplaty.Value.ToShortDateString();
            }
            else
            {
                if (warunki.OkresSumowaniaJako.Value == OkresSumowaniaJakoEnum.MiesiacObrachunkowy)
                {
                    mnLP = string.Format("Zbiorcza lista za m-c obr {0:0000}/{1:00}", warunki.RokMiesiacObrachWyplaty.Value.Rok, warunki.RokMiesiacObrachWyplaty.Value.Miesiac);
                }
                else
                {
                    mnLP = string.Format("Zbiorcza lista z m-ca kal {0:0000}/{1:00}", warunki.RokMiesiacObrachWyplaty.Value.Rok, warunki.RokMiesiacObrachWyplaty.Value.Miesiac);
                }
            }

            // pokazuje logo drukowany oraz dodaje adres do firmy, albo nie pokazuje go i pokazuje same logo
            // lub nie pokazuje zadnego
            bool czyPokazacAdres = cntrl.CzyDrukowacAdresPrzyPasku(warunki);
            bool czyPokazacLogo = cntrl.CzyDrukowacLogoPrzyPasku(warunki);

            // Logo and address are laid out only when at least one is wanted; otherwise the
            // subreport's visibility stays as loaded from the layout.
            if (czyPokazacAdres || czyPokazacLogo)
            {
                 double priorPokazaneLogo = 0;
                 //ustalenie czy jest w ogole dostepne logo do wyswietlenia
                 if (czyPokazacLogo)
                 {
                     Image obrazEksportr;
                     obrazEksportr = cntrl.DajDrukowaneLogoPrzyPaskuListyPlac();
                     // A requested logo counts only if an image is available; without one
                     // priorPokazaneLogo stays 0, so the logo field gets width 0.
                     czyPokazacLogo = obrazEksportr != null;
                     if (czyPokazacLogo)
                     {
                         //wyznaczanie rozmiaru logo w raporcie
                         double r = (double)obrazEksportr.Width / obrazEksportr.Height;
                         Field poleLogo = PoleLogo;
                         // Width keeps the image's aspect ratio at the field's height, capped at
                         // half the report width: a 300×100 image in a field 500 high gives 1500,
                         // unless half the layout width is smaller.
                         priorPokazaneLogo = Math.Min(poleLogo.Height * r, menOsoby.Raport.Layout.Width / 2);
                         poleLogo.Picture = obrazEksportr;
                     }
                 }
                 // The address moves its left edge by the change in logo width and narrows by the
                 // same amount, keeping its right edge. For example, a logo growing from 1000 to
                 // 1500 shifts the address right by 500 and narrows it by 500, while a logo shrunk
                 // to 0 hands its width to the address.
                 double roznicaLogo = priorPokazaneLogo - PoleLogo.Width;
                 PoleLogo.Width = priorPokazaneLogo;
                 if (roznicaLogo > 0)
                 {
                     PoleAdres.Width -= roznicaLogo;
                     PoleAdres.Left += roznicaLogo;
                 }
                 else
                 {
                     PoleAdres.Left += roznicaLogo;
                     PoleAdres.Width -= roznicaLogo;
                 }

                if (czyPokazacAdres)
                {
                    PoleAdres.Text = DajAdresFirmy();
                }
                // Checked again because czyPokazacLogo may have been cleared when no image exists.
                if (czyPokazacAdres || czyPokazacLogo)
                {
                    PolePodraportLogo.Visible = true;
                }

                //ustawienie logo i adresu przy prawej skrajnej krawedzi
                if (cntrl.DajStroneWydrukuLogo(warunki) == LeftRightAlignment.Right)
                {
                    // Right alignment mirrors the logo's current left margin onto the right edge.
                    // The address goes to the logo's left with the same gap, clamped at 0, and is
                    // aligned bottom right.
                    double margines = PoleLogo.Left;
                    PoleLogo.Left = PoleLogo.ParentReport.Layout.Width - PoleLogo.Width - margines;
                    PoleAdres.Left = Math.Max(0, PoleLogo.Left - margines - PoleAdres.Width);
                    PoleAdres.Align = FieldAlignEnum.RightBottom;
                }
            }

            // --------------------------------
            // podnaglowek - komórka lista plac
            // --------------------------------
            MenedzerKolumnRaportu menLinia1 = new MenedzerKolumnRaportu(PoleMenedzerLinia1, false);

            // LP - etykieta "LP:"
            KolumnaRaportu lpOpis = new KolumnaStala("lpOpis", "LP:");
            // Widths in the first line add up to 100 (5+5+25+30+7+6+22), and so do those in the
            // second line (18+17+30+12+14+9).
            lpOpis.StylKolumny.Width = 5;
            lpOpis.PokazLinie = false;
            menLinia1.DodajKolumne(lpOpis);

            // LP
            KolumnaRaportu lp = new KolumnaNaglowekPaska("LP", menOsoby);
            // Only the LP column gets menOsoby, since its value is the current employee's position
            // in that manager; every other KolumnaNaglowekPaska is built without a manager.
            lp.StylKolumny.Width = 5;
            lp.PokazLinie = false;
            lp.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.LeftTop;
            menLinia1.DodajKolumne(lp);

            // Lista plac
            KolumnaRaportu listaPlac = new KolumnaStala("ListaPlac", mnLP);
            listaPlac.StylKolumny.Width = 25;
            menLinia1.DodajKolumne(listaPlac);

            // komorka i umowa
            KolumnaNaglowekPaska kolKomorkaUmowa = new KolumnaNaglowekPaska("KomorkaUmowa");
            kolKomorkaUmowa.StylKolumny.Width = 30;
            menLinia1.DodajKolumne(kolKomorkaUmowa);

            // Nr ewid
            KolumnaRaportu nrEwidOpis = new KolumnaStala("nrEwidOpis", "Nr ew.:");
            nrEwidOpis.PokazLinie = false;
            nrEwidOpis.StylKolumny.Width = 7;
            menLinia1.DodajKolumne(nrEwidOpis);

            KolumnaNaglowekPaska nrEwid = new KolumnaNaglowekPaska("NrEwid");
            nrEwid.StylKolumny.Width = 6;
            nrEwid.PokazLinie = false;
            nrEwid.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.LeftTop;
            menLinia1.DodajKolumne(nrEwid);

            // nazwisko i imie
            KolumnaNaglowekPaska nazwiskoImie = new KolumnaNaglowekPaska("NazwiskoImie");
            nazwiskoImie.StylKolumny.Width = 22;
            menLinia1.DodajKolumne(nazwiskoImie);
            nazwiskoImie.Czcionka.Bold = true;


            // --------------------------------
            // podnaglowek - komorka 2
            // --------------------------------

            XFirmaCechy firma = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO,"XFC");
            // Company data comes from the active company period; when there is none, concatenating
            // null leaves only the "REGON: " and "NIP: " labels.
            MenedzerKolumnRaportu menLinia2 = new MenedzerKolumnRaportu(PoleMenedzerLinia2, false);

            // firma - regon
            KolumnaRaportu regonFirmy = new KolumnaStala("RegonFirmy", "REGON: " + (firma != null ? firma.regon : null));
            regonFirmy.StylKolumny.Width = 18;
            regonFirmy.Wyrownanie = C1.Win.C1Report.FieldAlignEnum.LeftTop;
            regonFirmy.PokazLinie = false;
            menLinia2.DodajKolumne(regonFirmy);
            // These identifier columns use 80% of their font size, e.g. 10 points become 8.
            regonFirmy.Czcionka.Size *= 0.8f;

            // firma - nip
            KolumnaRaportu nipFirmy = new KolumnaStala("NipFirmy", "NIP: " + (firma != null ? firma.nIP : null));
            nipFirmy.StylKolumny.Width = 17;
            menLinia2.DodajKolumne(nipFirmy);
            nipFirmy.Czcionka.Size *= 0.8f;

            //waluta lp
            KolumnaRaportu kolWaluta = new KolumnaStala("Waluta", "Waluta wyliczenia: " + warunki.WalutaWydrukuSymbol);
            kolWaluta.StylKolumny.Width = 30;
            menLinia2.DodajKolumne(kolWaluta);


            // pesel - nip

            KolumnaNaglowekPaska kolPESEL = new KolumnaNaglowekPaska("PESEL");
            kolPESEL.StylKolumny.Width = 12;
            menLinia2.DodajKolumne(kolPESEL);
            kolPESEL.Czcionka.Size *= 0.8f;

            KolumnaNaglowekPaska kolNIP = new KolumnaNaglowekPaska("NIP");
            kolNIP.StylKolumny.Width = 14;
            menLinia2.DodajKolumne(kolNIP);
            kolNIP.Czcionka.Size *= 0.8f;

            //NFZ
            KolumnaNaglowekPaska kolNFZ = new KolumnaNaglowekPaska("KodNFZ");
            kolNFZ.StylKolumny.Width = 9;
            menLinia2.DodajKolumne(kolNFZ);
            kolNFZ.Czcionka.Size *= 0.8f;

            // Called once both lines have all their columns.
            menLinia1.PrzygotujKolumny();
            menLinia2.PrzygotujKolumny();

            // Tag order is fixed: index 0 iterates employees, and 1 and 2 are the two lines.
            // rptNaglowekPaska_StartSection and OszacujWysokosc both index the array this way.
            rptNaglowekPaska.Tag = new MenedzerKolumnRaportu[] { menOsoby, menLinia1, menLinia2 };

            return rptNaglowekPaska;
        }

        /// <summary>
        /// Returns the company's short name on the first line, followed by the postal address that
        /// Strings.DajAdres assembles from town, postal town, postcode, street, numbers and
        /// country. With no active company every part is null, and Trim removes the leading line
        /// break left by the empty name.
        /// </summary>
        private string DajAdresFirmy()
        {
            string adresFirmy = string.Empty;

            string miasto = null;
            string kodPocztowy = null;
            string nrDomu = null;
            string nrLokalu = null;
            string ulica = null;
            string miejscowoscPocztowa = null;
            string idKraj = null;
            string krajNazwa = null;

            XFirmaCechy firma = XFirmaCechy.DajObiektAktywny(CntrlXOkresy.okresFirmy.okresO, "XFC");

            if (firma != null)
            {
                adresFirmy = firma.naSkrFirmy;

                XSlMiast XmlMiasto = XSlMiast.DajObiekt(firma.idMiejscowosc);

                if (XmlMiasto != null)
                {
                    miasto = XmlMiasto.nMiasta;
                }
                kodPocztowy = firma.kodPoczt;
                nrDomu = firma.nrDomu;
                nrLokalu = firma.nrLokalu;
                ulica = firma.ulica;
                XSlMiast XmlMiasto2 = XSlMiast.DajObiekt(firma.idPocztaMiejsc);

                if (XmlMiasto2 != null)
                {
                    miejscowoscPocztowa = XmlMiasto2.nMiasta;
                }
                idKraj = firma.syKraj;
                // The country name is looked up only for a non-empty country code.
                if (!string.IsNullOrEmpty(idKraj))
                {
                    XPanstwa country = XPanstwa.DajObiekt(idKraj);
                    if (country != null)
                    {
                        krajNazwa = country.naPL;
                    }
                }
            }

            string adresPocztowy = Strings.DajAdres(miasto, miejscowoscPocztowa, kodPocztowy,
                ulica, nrDomu, nrLokalu, idKraj, krajNazwa);
            string adresCalosciowy = (adresFirmy + Environment.NewLine + adresPocztowy).Trim();
            return adresCalosciowy;
        }

        /// <summary>
        /// Expects a report returned by DajRaport, since Tag is cast to the three-manager array.
        /// The estimate adds the logo section's height when the logo subreport is visible to the
        /// row height of each of the two lines; menOsoby adds nothing.
        /// </summary>
        public static double OszacujWysokosc(C1Report raport)
        {
            MenedzerKolumnRaportu[] men = (MenedzerKolumnRaportu[])(raport.Tag);

            double logoWysokosc = 0;

            Field polePodraportLogo = DajPolePodraportLogo(raport);
            if (polePodraportLogo.Visible)
            {
                logoWysokosc = DajPoleLogo(raport).ParentSection.Height;
            }

            return logoWysokosc + men[1].WysokoscWiersza + men[2].WysokoscWiersza;
        }

        private void rptNaglowekPaska_StartSection(object sender, ReportEventArgs e)
        {
            // On each detail row, menOsoby's current employee row is pushed into both line
            // managers, so the lines show the same employee as the surrounding slip.
            if (e.Section == SectionTypeEnum.Detail)
            {
                C1Report raport = (C1Report)sender;
                MenedzerKolumnRaportu[] men = (MenedzerKolumnRaportu[])raport.Tag;
                object daneWiersza = men[0].BiezaceDaneWiersza;
                men[1].WypelnijWartosci(daneWiersza);
                men[2].WypelnijWartosci(daneWiersza);
            }
        }

        #region class KolumnaNaglowekPaska

        private class KolumnaNaglowekPaska : KolumnaStala
        {
            private MenedzerKolumnRaportu menedzer;

            public KolumnaNaglowekPaska(string wlasciwosc) : this(wlasciwosc,null)
            {
            }

            public KolumnaNaglowekPaska(string wlasciwosc, MenedzerKolumnRaportu menedzer)
                : base(wlasciwosc, wlasciwosc)
            {
                this.menedzer = menedzer;
            }

            public override void WypelnijWartosc(object zrodloDanych)
            {
                // The data source must be a DataRowView over an OsobyDoPaskaRow; any other object
                // fails the cast.
                DataRowView wierszGraw = (DataRowView)zrodloDanych;
                DSWydrukListyPlac.OsobyDoPaskaRow wiersz =
                    (DSWydrukListyPlac.OsobyDoPaskaRow)wierszGraw.Row;

                switch (poleWartosci.Name)
                {
                    case "LP":
                        // Uses the manager given to the LP column; the zero-based index becomes
                        // 1-based, so the first employee shows 1.
                        poleWartosci.Text = (menedzer.BiezacyIndexWiersza + 1).ToString();
                        break;

                    case "KomorkaUmowa":
                        poleWartosci.Text = "Komórka: " + wiersz.Komorka + " " + wiersz.NazwaKomorki;
                        // Contract type "1" shows only the cell; any other type adds a second line
                        // with the contract name and number.
                        if (wiersz.TypUmowy != "1")
                        {
                            poleWartosci.Text += Environment.NewLine;
                            poleWartosci.Text += "Umowa: " + wiersz.NazwaUmowy + "(nr " + wiersz.NrUmowyWyplaty + ")";        
                        }
                        break;

                    case "NazwiskoImie":
                        poleWartosci.Text = (wiersz.Nazwisko+" "+wiersz.Imie1).Trim();
                        break;

                    case "NrEwid":
                        poleWartosci.Text = wiersz.NrEwid.ToString();
                        break;

                    case "PESEL":
                        poleWartosci.Text = "P: " + wiersz.PESEL;
                        break;

                     case "NIP":
                        poleWartosci.Text = "N: " + wiersz.NIP;
                        break;

                     case "KodNFZ":
                        // KodNFZ is checked for null first, so a missing code prints just the
                        // label.
                        poleWartosci.Text = "NFZ: " +(wiersz.IsKodNFZNull()? string.Empty : wiersz.KodNFZ);
                        break;

                    // Any other name falls back to the base KolumnaStala behaviour.
                    default:
                        base.WypelnijWartosc(zrodloDanych);
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// pole z tabela raportu glownego, na ktorej bedzie pracowac menedzer kolumn raportu do nag 
        /// </summary>
        public Field PoleMenedzerLinia1
        {
            // Both line subreports hold a field named menLinia; the containing subreport field
            // tells them apart.
            get { return (rptNaglowekPaska.Fields["rptLinia1"].Subreport.Fields["menLinia"]); }
        }

        /// <summary>
        /// pole z tabela raportu glownego, na ktorej bedzie pracowac menedzer kolumn raportu do nag 
        /// </summary>
        public Field PoleMenedzerLinia2
        {
            get { return (rptNaglowekPaska.Fields["rptLinia2"].Subreport.Fields["menLinia"]); }
        }

        /// <summary>
        /// Static so OszacujWysokosc can reach the logo subreport of a report from DajRaport
        /// without a form instance.
        /// </summary>
        public static Field DajPolePodraportLogo(C1Report raport)
        {
            return raport.Fields["rptLogoAdres"];
        }

        public static Field DajPoleLogo(C1Report raport)
        {
            return DajPolePodraportLogo(raport).Subreport.Fields["picLogo"];
        }

        public Field PolePodraportLogo
        {
            get { return (DajPolePodraportLogo(rptNaglowekPaska)); }
        }

        public Field PoleLogo
        {
            get { return (DajPoleLogo(rptNaglowekPaska)); }
        }

        public Field PoleAdres
        {
            // Address text box inside the logo subreport; DajRaport resizes and moves it together
            // with the logo.
            get { return (PolePodraportLogo.Subreport.Fields["txtAdres"]); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the header layout from the form's resources and wires the StartSection handler
        /// that fills both lines for each employee.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RptDodNaglowekPaskaPracownika));
            this.label1 = new Label();
            this.rptNaglowekPaska = new C1Report();
            ((ISupportInitialize)(this.rptNaglowekPaska)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(171, 62);
            this.label1.Name = "label1";
            this.label1.Size = new Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Kontener raportów";
            // 
            // rptNaglowekPaska
            // 
            this.rptNaglowekPaska.ReportDefinition = resources.GetString("rptNaglowekPaska.ReportDefinition");
            this.rptNaglowekPaska.ReportName = "rptNaglowekPracownika";
            this.rptNaglowekPaska.StartSection += new ReportEventHandler(this.rptNaglowekPaska_StartSection);
            // 
            // RptDodNaglowekPaskaPracownika
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(467, 158);
            this.Controls.Add(this.label1);
            this.Name = "RptDodNaglowekPaskaPracownika";
            this.Text = "RptDodNaglowekPaskaPracownika";
            ((ISupportInitialize)(this.rptNaglowekPaska)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
