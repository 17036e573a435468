/*
 * Collects the settings for presenting employment statistics for one of three kinds of period: a
 * single day, a month, or a sorted series of point dates. The form then hands those settings to a
 * CntrlKPStatystyki controller, which prints, exports to an Excel file or draws a chart. A caller
 * opens the dialog through one of the three Pokaz methods. Each one records the period kind in
 * okresSumowania, fills the key/value lists from the controller and shows the form modally; every
 * later branch reads that recorded kind. Picking a basic criterion rebuilds the
 * additional-criterion list without it and switches the organisational-model combo and the
 * age-range editor on or off. Each presentation run validates the form, snapshots the selections
 * for later restoring, and passes codes, age ranges and the model number to the controller
 * together with a print, Excel or chart presenter.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using C1.Win.C1Report;
using C1.Win.C1List;

using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Statystyki.KlasyUlotne;
using Infra.KP.Statystyki.DataSety;
using Infra.KP.Statystyki.Prezentacja;
using Infra.Standardy;
using Infra.XInfra;

namespace Infra.KP.Statystyki
{
    /// <summary>
    /// Formularz sluzacy zdefiniowaniu warunkow prezentacji statystyk
    /// </summary>
    public partial class FrmWarunkiPrezentacji : Form
    {
        /// <summary>
        /// Etykieta dla kryteryjum dziennego
        /// </summary>
        private const string EtykietaStanNaDzienOpis = "Stan na dzień:";

        /// <summary>
        /// Etykieta dla kryteryjum miesiecznego
        /// </summary>
        private const string EtykietaStanNaMiesiacOpis = "Miesiąc naliczenia:";

        /// <summary>
        /// Etykieta dla kryteryjum punktowego
        /// </summary>
        private const string EtykietaStanNaPunktyOpis = "Okres naliczenia:";

        /// <summary>
        /// Maksymalna liczba przedzialow statystyk
        /// </summary>
        private const int MaxLiczbaPrzedzialow = 10;

        /// <summary>
        /// Nazwa kolumny uwagi do safeowania punktowych
        /// </summary>
        private const string KolumnaUwagiSOPunktowe = "Uwagi";

        /// <summary>
        /// Uprawnienia
        /// </summary>
        private Uprawnienia upr = null;

        private string sySlow;

        /// <summary>
        /// Control obslugujacy statystyki oraz prezentacje danych
        /// </summary>
        private CntrlKPStatystyki cntrl = null;

        /// <summary>
        /// Zapamietane parametry zestawu warunkow
        /// </summary>
        private WarunkiPrezentacji poprzednieParametry = null;

        /// <summary>
        /// Wybrana data naliczenia dla statystki dziennej
        /// </summary>
        private DateTime naliczenieDzienneData = DateTime.MinValue;

        /// <summary>
        /// Wybrany indeks naliczenia dla statystki miesiecznej
        /// </summary>
        private int lpNaliczeniaMiesieczne = int.MinValue;

        /// <summary>
        /// Wybrany rok dla statystki miesiecznej
        /// </summary>
        private int rokNaliczeniaMiesieczne = int.MinValue;

        /// <summary>
        /// Wybrany miesiac dla statystki miesiecznej
        /// </summary>
        private int miesiacNaliczeniaMiesieczne = int.MinValue;

        /// <summary>
        /// Wybrane daty dla statystki punktowej
        /// </summary>
        private DateTime[] datyNaliczenia = null;

        /// <summary>
        /// Wybrany okres zestawienia
        /// </summary>
        private OkresSumowaniaEnum okresSumowania;

        /// <summary>
        /// Only stores its arguments. The lists stay empty until one of the Pokaz methods fills
        /// them, so the form must be opened through one of those methods and not shown directly.
        /// upr is later handed to the print presenter, and cntrl serves every list fill, check and
        /// statistics call in the form.
        /// </summary>
        public FrmWarunkiPrezentacji(Uprawnienia upr, CntrlKPStatystyki cntrl, string sySlow)
        {
            InitializeComponent();
            // Runs after InitializeComponent because the extender works on controls that already
            // exist. InfraFormExtender.Validate in the button handlers relies on this setup to run
            // the combos' required and custom checks.
            ifeExtend.ExtendForm();

            this.upr = upr;
            this.cntrl = cntrl;
            this.sySlow = sySlow;
        }

        /// <summary>
        /// Odswierza kryteria dodaktowe dla wybranego kryterium podstawowego
        /// </summary>
        /// <param name="kryteriumPodstawoweKod">Kod wybranego kryterium podstawowego</param>
        private void OdswierzKryteriaDodatkowe(string kryteriumPodstawoweKod)
        {
            // Reads the current text before the list is rebuilt. The reload replaces the rows, so
            // this is the only way to try to keep the user's previous choice. The combo's
            // DisplayMember is Klucz, so the text equals the Klucz of the selected row.
            string dodatkoweKryteriumWybraneKod = cmdKryteriumDodatkowe.Text;

            // The list source depends on the period kind recorded by the Pokaz method. For any
            // other value the table keeps its current rows, and the exclusion and reselection
            // below still run on them.
            switch (okresSumowania)
            {
                case OkresSumowaniaEnum.Dzienne:
                    cntrl.DajKryteriaDodatkoweDzienne(dsKluczWartoscKryteriumDodatkowe);
                    break;
                case OkresSumowaniaEnum.Miesieczne:
                    cntrl.DajKryteriaDodatkoweMiesieczne(dsKluczWartoscKryteriumDodatkowe);
                    break;
                case OkresSumowaniaEnum.Punktowe:
                    cntrl.DajKryteriaDodatkowePunktowe(dsKluczWartoscKryteriumDodatkowe);
                    break;
            }


            //wykluczenie kryterium podstawowego z listy kryteriow dodatkowych
            DSKluczWartosc.KluczWartoscRow kluczWartoscKryteriumPodstaowe = dsKluczWartoscKryteriumDodatkowe.KluczWartosc.FindByKlucz(kryteriumPodstawoweKod);
            // FindByKlucz matches on Klucz, the displayed description, not on the Wartosc code.
            // For that reason the CurrentChanged handler passes the basic criterion's Klucz here.
            // The result is that the same criterion can never be chosen as both basic and
            // additional.
            if (kluczWartoscKryteriumPodstaowe != null)
            {
                dsKluczWartoscKryteriumDodatkowe.KluczWartosc.RemoveKluczWartoscRow(kluczWartoscKryteriumPodstaowe);
            }

            DSKluczWartosc.KluczWartoscRow dodatkoweKryteriumWybrOld = dsKluczWartoscKryteriumDodatkowe.KluczWartosc.FindByKlucz(dodatkoweKryteriumWybraneKod);

            // The previously chosen additional criterion survived the rebuild, so the binding
            // source is moved back onto it. BindingSource.Find gives its new index, which can
            // differ from the old one once the basic criterion's row is removed.
            if (dodatkoweKryteriumWybrOld != null)
            {
                int dodatkoweKryteriumWybNewIndex = bdsKryteriumDodatkowe.Find("Klucz", dodatkoweKryteriumWybraneKod);
                bdsKryteriumDodatkowe.Position = dodatkoweKryteriumWybNewIndex;
            }
            else
            {
                // The old choice is gone, either because it was nothing or because it became the
                // new basic criterion. The selection then falls back to the row whose code is the
                // empty string. Throughout the form that row means "no additional criterion".
                int dodatkoweKryteriumWybNewIndex = bdsKryteriumDodatkowe.Find("Wartosc", "");
                bdsKryteriumDodatkowe.Position = dodatkoweKryteriumWybNewIndex;
            }
        }

        /// <summary>
        /// Wlaczenie/wylaczenie pobierania informacji o przedzialach lat
        /// </summary>
        private void WlaczWylaczPobieraniePrzedzialow()
        {
            // Age ranges are needed when either selected criterion asks for them. The controller
            // decides this from the criterion's code (Wartosc). An empty binding source counts as
            // "not needed".
            bool wymagaPrzedzialow = false;

            if (bdsKryteriumPodstawowe.Current != null)
            {
                DSKluczWartosc.KluczWartoscRow rowKluczWartoscKryteriumPodstawowe = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumPodstawowe.Current).Row;
                wymagaPrzedzialow = cntrl.CzyWczytacPrzedzialyLat(rowKluczWartoscKryteriumPodstawowe.Wartosc);
            }

            // The additional criterion is checked only when the basic one has not already turned
            // the ranges on, so one positive answer is enough.
            if (!wymagaPrzedzialow && bdsKryteriumDodatkowe.Current != null)
            {
                DSKluczWartosc.KluczWartoscRow rowKryteriumDodatkowe = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumDodatkowe.Current).Row;
                wymagaPrzedzialow = cntrl.CzyWczytacPrzedzialyLat(rowKryteriumDodatkowe.Wartosc);
            }
                        

            // Disabling the group box also disables the grid, the text boxes and the add and
            // remove buttons inside it. Rows already entered stay in dsPrzedzialWieku and are
            // still passed to the controller.
            if (wymagaPrzedzialow)
            {
                grpPrzedzialyWieku.Enabled = true;
            }
            else
            {
                grpPrzedzialyWieku.Enabled = false;
            }
        }

        /// <summary>
        /// Wlaczanie i wyszarzanie combo model struktury org SO
        /// </summary>
        private void WlaczWylaczPobieranieModeluSO(string kryteriumKod)
        {

            // kryteriumKod is the basic criterion's code (Wartosc). It decides whether the model
            // combo takes part and whether it is required during validation.
            if (cntrl.CzyKryteriumObslugujeModelSO(kryteriumKod))
            {

                // The model list is loaded only while its table is empty, so it is fetched at most
                // once per form. Later switches between criteria keep the loaded rows and the
                // user's position in them.
                if (dsXSOUserMod.XSOUser.Count == 0)
                {
                    if (okresSumowania == OkresSumowaniaEnum.Punktowe)
                    {
                        // For point statistics the controller gets the dates, and the rows are
                        // then marked with the Uwagi note column. For other periods the plain
                        // overload is used and no note column is added.
                        cntrl.DajModeleSO(dsXSOUserMod, datyNaliczenia);
                        DodajKolumneUwagiXSOUser();
                    }
                    else
                    {
                        cntrl.DajModeleSO(dsXSOUserMod);
                    }

                    // Preselects the first row whose TypModulUser is "0". When no row matches,
                    // Find returns -1 and the position and first value are left as they are.
                    int newModelSOIndex = bdsXSOUser.Find("TypModulUser", "0");

                    //zabezpieczenie
                    if (newModelSOIndex >= 0)
                    {
                        bdsXSOUser.Position = newModelSOIndex;
                        // _PierwszaWartosc is set to the same index that was just made current.
                        // This keeps the combo's first value in step with the preselected row.
                        cmbModelStrukturyOrg._PierwszaWartosc = newModelSOIndex;
                    }
                }

                // An enabled combo is required and is revalidated at once, so a missing or
                // unsuitable model shows its error as soon as the criterion is chosen.
                cmbModelStrukturyOrg.Enabled = true;
                cmbModelStrukturyOrg._Wymagane = true;
                cmbModelStrukturyOrg._IsOk();
            }
            else
            {
                // A disabled combo is neither required nor flagged. Its old errors are cleared so
                // they cannot block InfraFormExtender.Validate for criteria that do not use a
                // model.
                cmbModelStrukturyOrg.Enabled = false;
                cmbModelStrukturyOrg._Wymagane = false;
                cmbModelStrukturyOrg._ClearErrors();
            }
        }

        /// <summary>
        /// Dodanie do slwonika true/false okreslajace co nalezy dodac do C1Combo modelu SO (tylko punkty pośrednie)
        /// </summary>
        private void DodajKolumneUwagiXSOUser()
        {
            // The column is added only once, so calling this again after a reload does not fail
            // with a duplicate column name. Its name must match the DataField of the C1 column
            // that PokazKryteriaPunktowe adds to the combo.
            if (!dsXSOUserMod.XSOUser.Columns.Contains(KolumnaUwagiSOPunktowe))
            {
                DataColumn colUwagi = dsXSOUserMod.XSOUser.Columns.Add(KolumnaUwagiSOPunktowe);
                colUwagi.DataType = typeof(string);
                

                // Passing true tells bound controls that the schema changed, so the combo can see
                // the new column, not just new values.
                bdsXSOUser.ResetBindings(true);
            }
            // The current company period is read once. Every row is compared against it below.
            int okresFirmy = CntrlXOkresy.okresFirmy.okresO;
            foreach (DSXSOUserMod.XSOUserRow rowXSOUser in dsXSOUserMod.XSOUser)
            {
                // A model row from a different period gets the note only when no model with the
                // same NrDef and module symbol exists in the current period. Rows from the current
                // period keep an empty note.
                if (rowXSOUser.OkresO != okresFirmy && !XSOUser.CzyIstnieje(okresFirmy, (int)rowXSOUser.NrDef, rowXSOUser.SymbolModulu))
                {
                    rowXSOUser[KolumnaUwagiSOPunktowe] = "Nieaktualny w bieżącym okresie obrachunkowym";
                }
            }
        }

        /// <summary>
        /// Zapisuje aktualne parametry zestawu warunkow
        /// </summary>
        private void ZapiszParametry()
        {
            // A fresh snapshot is built each time a presentation starts, so "restore previous"
            // always returns to the settings of the last run, not of an earlier one.
            poprzednieParametry = new WarunkiPrezentacji();

            // Only list positions are saved, not keys. They restore the same entries only while
            // each list keeps the same rows in the same order.
            poprzednieParametry.StatusZatrudnionychIndex = bdsStatusZatrudnionych.Position;
            poprzednieParametry.JednostkaSumowaniaIndex = bdsJednostkaSumowania.Position;
            poprzednieParametry.KryteriumPodstawoweIndex = bdsKryteriumPodstawowe.Position;
            poprzednieParametry.ModelSOIndex = bdsXSOUser.Position;
            poprzednieParametry.KryteriumDodatkoweIndex = bdsKryteriumDodatkowe.Position;
            // A copy is stored so that later edits to the age ranges cannot change the snapshot.
            poprzednieParametry.PrzedzialyWieku = (DSPrzedzialWieku)dsPrzedzialWieku.Copy();
            poprzednieParametry.TylkoKody = chkTylkoKody.Checked;
        }

        /// <summary>
        /// Przywraca parametry zestawu warunkow
        /// </summary>
        private void PrzyworcParametry()
        {
            // Before the first print, export or chart there is no snapshot, so the button does
            // nothing.
            if (poprzednieParametry != null)
            {
                bdsStatusZatrudnionych.Position = poprzednieParametry.StatusZatrudnionychIndex;
                bdsJednostkaSumowania.Position = poprzednieParametry.JednostkaSumowaniaIndex;
                // The basic criterion is restored before the additional one. Moving it can raise
                // CurrentChanged, which rebuilds the additional list. Setting the additional
                // position afterwards lands it on the rebuilt list, not on rows about to be
                // replaced.
                bdsKryteriumPodstawowe.Position = poprzednieParametry.KryteriumPodstawoweIndex;
                bdsXSOUser.Position = poprzednieParametry.ModelSOIndex;
                bdsKryteriumDodatkowe.Position = poprzednieParametry.KryteriumDodatkoweIndex;
                // The snapshot is copied again, so editing the restored ranges leaves the snapshot
                // intact and it can be restored any number of times.
                dsPrzedzialWieku = (DSPrzedzialWieku)poprzednieParametry.PrzedzialyWieku.Copy();
                // The field now points to a new DataSet. The binding source must be pointed at it
                // and reset, or the grid and the controller calls would use different data.
                bdsPrzedzialWieku.DataSource = dsPrzedzialWieku;
                bdsPrzedzialWieku.ResetBindings(false);
                chkTylkoKody.Checked = poprzednieParametry.TylkoKody;
            }
        }
        

        /// <summary>
        /// Dajemy nagłowek wydruku
        /// </summary>
        /// <returns></returns>
        private string DajNaglowekWydruku()
        {
            // Builds the header as a template with one placeholder for the counting unit. Daily
            // wording uses a plain count, while monthly and point wording use an average.
            string naglowek = null;

            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                naglowek = "Stan zatrudnienia pracowników w {0}";
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                naglowek = "Średni stan zatrudnienia pracowników w {0}.";
            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                naglowek = "Średni stan zatrudnienia pracowników w {0}";
            }

            // Fills the placeholder from the counting-unit code: "E" gives the
            // full-time-equivalent wording ("etatach") and "O" gives the persons wording
            // ("osobach").
            if (JednostkaSumowaniaKod == "E")
            {
                naglowek = string.Format(naglowek, "etatach");
            }
            else if (JednostkaSumowaniaKod == "O")
            {
                naglowek = string.Format(naglowek, "osobach");
            }

            return naglowek;
        }

        /// <summary>
        /// Dajemy opis etykiety
        /// </summary>
        /// <returns></returns>
        private string DajOpisStanNaWydruku()
        {
            // Chooses the label text shown before the date value on the printout. It is picked
            // from the period kind in the same way as the header.
            string opis = "";
            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                opis = EtykietaStanNaDzienOpis;
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                opis = "Stan na M-c/Rok:";
            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                opis = "Stan za okres:";
            }
            return opis;
        }

        /// <summary>
        /// Dajemy opis daty naliczenia
        /// </summary>
        /// <returns></returns>
        private string DajWartoscStanNaWydruku()
        {
            string opis = "";
            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                // Daily: the selected calculation date in the current culture's short date format.
                opis = naliczenieDzienneData.ToShortDateString();
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                // Monthly: month and year without padding. For example, month 3 gives "3/"
                // followed by the year.
                opis = string.Format("{0}/{1}",miesiacNaliczeniaMiesieczne,rokNaliczeniaMiesieczne);
            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                // Point: the first and last of the sorted dates joined by " do ". This relies on
                // PokazKryteriaPunktowe having sorted the array.
                opis = string.Format("{0} do {1}",datyNaliczenia[0].ToShortDateString(),datyNaliczenia[datyNaliczenia.Length-1].ToShortDateString() );
            }
            return opis;
        }



        /// <summary>
        /// Dajemy metode sumowania wydruk
        /// </summary>
        /// <returns></returns>
        private string DajMetodeSumowaniaWydruku()
        {
            // Daily statistics have no averaging method. Monthly ones are labelled as an
            // arithmetic mean and point ones as a chronological mean.
            string metodaSumowania = "";
            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                metodaSumowania = "";
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                metodaSumowania = "metoda średniej arytmetycznej";
            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                metodaSumowania = "metoda średniej chronologicznej";
            }
            return metodaSumowania;
        }
        
        /// <summary>
        /// Pobieranie kodu wybranego kryterium podstawowego
        /// </summary>
        private string KryteriumPodstawoweKod
        {
            // Returns Wartosc, the code. In these key/value tables Klucz holds the displayed name
            // and Wartosc the code, which is the reverse of what the column names suggest. Returns
            // null when the list has no current row.
            get
            {
                if (bdsKryteriumPodstawowe.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow kluczWartoscKryterium = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumPodstawowe.Current).Row;
                    return kluczWartoscKryterium.Wartosc;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Pobieranie opisu wybranego kryterium podstawowego
        /// </summary>
        private string KryteriumPodstawoweNazwa
        {
            // Returns Klucz, the displayed name of the same row that KryteriumPodstawoweKod reads.
            get
            {
                if (bdsKryteriumPodstawowe.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow kluczWartoscKryterium = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumPodstawowe.Current).Row;
                    return kluczWartoscKryterium.Klucz;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Pobieranie kodu kryterium dodatkowego
        /// </summary>
        private string KryteriumDodatkoweKod
        {
            get
            {
                // Returns the code of the current additional criterion. The "none" entry gives the
                // empty string, and an empty list gives null.
                if (bdsKryteriumDodatkowe.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow kluczWartoscKryterum = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumDodatkowe.Current).Row;

                    return kluczWartoscKryterum.Wartosc;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Pobieranie nazwy kryterium dodatkowego
        /// </summary>
        private string KryteriumDodatkoweNazwa
        {
            get
            {
                if (bdsKryteriumDodatkowe.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow kluczWartoscKryterum = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumDodatkowe.Current).Row;

                    return kluczWartoscKryterum.Klucz;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Kod wybranego statusu zatrudnionych
        /// </summary>
        private string StatusZatrudnionych
        {
            get
            {
                // Returns the status code passed to the controller. StatusZatrudnionychOpis
                // returns the name of the same row for the printed description.
                if (bdsStatusZatrudnionych.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow rowWartoscKlucz = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsStatusZatrudnionych.Current).Row;
                    return rowWartoscKlucz.Wartosc;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Opis wybranego statusu zatrudnionych
        /// </summary>
        private string StatusZatrudnionychOpis
        {
            get
            {
                if (bdsStatusZatrudnionych.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow rowWartoscKlucz = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsStatusZatrudnionych.Current).Row;
                    return rowWartoscKlucz.Klucz;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Pobieranie NrDef wybranego modelu struktury org
        /// </summary>
        private int NrDefModelu
        {
            get
            {
                // Returns the selected model's NrDef, or -1 when the model list has no current
                // row. The statistics calls receive this value even when the criterion does not
                // use a model.
                if (bdsXSOUser.Current != null)
                {
                    DSXSOUserMod.XSOUserRow rowXSOUser = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
                    return rowXSOUser.NrDef;
                }
                else
                {
                    return -1;
                }
            }
        }        

        /// <summary>
        /// Pobieranie kodu wyjtego jednostki sumowania
        /// </summary>
        private string JednostkaSumowaniaKod
        {
            get
            {
                // Returns the counting-unit code. DajNaglowekWydruku tests it for "E" and "O", and
                // it goes into DanePrezentacji unchanged.
                if (bdsJednostkaSumowania.Current != null)
                {
                    DSKluczWartosc.KluczWartoscRow rowJednostkaSumowania = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsJednostkaSumowania.Current).Row;
                    return rowJednostkaSumowania.Wartosc;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sprawdzanie czy przedzial od....do....  nie przecina istniejacych przedzialow
        /// </summary>
        /// <param name="przedzialOd">Wartosc od przedzialu</param>
        /// <param name="przedzialDo">Wartosc do przedzialu</param>
        /// <returns>
        /// True - przedzial jest ok
        /// False - przedzial jest bledny
        /// </returns>
        private bool CzyPrzedialWiekuPoprawny(int przedzialOd, int przedzialDo)
        {
            bool przedzialJestOK = true;

            // Bounds are inclusive, so a single-year range such as 30-30 is accepted. A range with
            // Od greater than Do is rejected with a message.
            if (przedzialOd <= przedzialDo)
            {
            foreach (DSPrzedzialWieku.PrzedzialyWiekuRow rowPrzedzial in dsPrzedzialWieku.PrzedzialyWieku)
            {
                // Two inclusive ranges overlap when each starts no later than the other ends. For
                // example, an existing 18-25 and a new 25-30 clash because 30 >= 18 and 25 <= 25.
                // A new 26-30 passes. Only the first clash is reported.
                if (przedzialDo >= rowPrzedzial.Od && przedzialOd <= rowPrzedzial.Do)
                {
                    przedzialJestOK = false;
                    OknaDialogowe.AsteriskSzablon(
                        string.Format("Przedziały wiekowe muszą być rozłączne. Podany przedział przecina się z przedziałem: {0}-{1}.", 
                        rowPrzedzial.Od, rowPrzedzial.Do),
                        "Uwaga",
                        this);
                    break;
                }
            }
            }
            else
            {
                przedzialJestOK = false;
                OknaDialogowe.AsteriskSzablon(
                    "Dolna granica przedziału wieku musi być mniejsza lub równa górnej granicy",
                    "Uwaga",
                    this);
            }
            return przedzialJestOK;
        }




        /// <summary>
        /// Pokazuje kryteria dla naliczen dziennych
        /// </summary>
        /// <param name="dataNaliczneia">Data dziennego naliczenia, dla ktorej nalezy przedstawic statystyki</param>
        /// <param name="oknoRodzica">Okno rodzica dla dialogu</param>
        public void PokazKryteriaDzienne(DateTime dataNaliczneia, IWin32Window oknoRodzica)
        {
            // The period kind is recorded first because the CurrentChanged handler called below
            // already branches on it.
            okresSumowania = OkresSumowaniaEnum.Dzienne;

            // The unit, status and basic-criterion lists are filled from the daily sources. The
            // basic list must not be empty, because the handler called next casts its current row
            // without a null check.
            cntrl.DajJednostkiSumowaniaDzienne(dsKluczWartoscJednostkaSumowania);
            cntrl.DajStatusOsobDzienne(dSKluczWartoscStatusZatrudn);
            cntrl.DajKryteriaPodstawoweDzienne(dsKluczWartoscKryteriumPodstawowe);
            bdsKryteriumPodstawowe_CurrentChanged(this, EventArgs.Empty); // jak CurrentChanged na .NET przy pierwszym wierszu (BindingSource Mono go nie zgłasza)
            cntrl.DajKryteriaDodatkoweDzienne(dsKluczWartoscKryteriumDodatkowe);
            // An empty SelectedValue selects the additional entry with the empty code, so the
            // dialog opens with no additional criterion chosen.
            cmdKryteriumDodatkowe.SelectedValue = "";
            lblStanNaDzienMiesiac.Text = EtykietaStanNaDzienOpis;
            txtDzienMiesiac.Text = dataNaliczneia.ToShortDateString();

            // Appends the period wording to the title set in the designer.
            Text += "stany dzienne";

            // The date is stored for the header text, the file name and the daily statistics call.
            // The field holds DateTime.MinValue until this line runs.
            naliczenieDzienneData = dataNaliczneia;

            // Errors raised while the lists were being filled are cleared, so the dialog does not
            // open with the model combo already flagged.
            cmbModelStrukturyOrg._ClearErrors();

            // Blocks until the dialog is closed. All presentation work happens in the button
            // handlers while it is open.
            this.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Pokazuje kryteria dla naliczen miesiecznych
        /// </summary>
        /// <param name="lpNaliczenia">Liczba porzadkowa naliczenia miesiecznego, dlaktorego na legzy przedstawic statystyki</param>
        /// <param name="oknoRodzica">Okno rodzica dla dialogu</param>
        public void PokazKryteriaMiesieczne(int lpNaliczenia, IWin32Window oknoRodzica)
        {
            okresSumowania = OkresSumowaniaEnum.Miesieczne;

            // lpNaliczenia identifies the monthly calculation. The controller's static helper
            // turns it into the year and month stored in the two fields below.
            lpNaliczeniaMiesieczne = lpNaliczenia;

            //wyznaczanie roku i miesiacu naliczenia dla podanego indesku
            CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczenia,
                                                      out rokNaliczeniaMiesieczne,
                                                      out miesiacNaliczeniaMiesieczne);

            cntrl.DajJednostkiSumowaniaMiesieczne(dsKluczWartoscJednostkaSumowania);
            cntrl.DajStatusOsobMiesieczne(dSKluczWartoscStatusZatrudn);
            cntrl.DajKryteriaPodstawoweMiesieczne(dsKluczWartoscKryteriumPodstawowe);
            bdsKryteriumPodstawowe_CurrentChanged(this, EventArgs.Empty); // jak CurrentChanged na .NET przy pierwszym wierszu (BindingSource Mono go nie zgłasza)
            cntrl.DajKryteriaDodatkoweMiesieczne(dsKluczWartoscKryteriumDodatkowe);
            cmdKryteriumDodatkowe.SelectedValue = "";
            // Monthly statistics always use the first counting unit. The combo is made read-only,
            // which also removes it from the tab order through infraCombo_ReadOnlyChanged.
            bdsJednostkaSumowania.Position = 0;
            cmbJednostkaSumowania.ReadOnly = true;
            lblStanNaDzienMiesiac.Text = EtykietaStanNaMiesiacOpis;


            DateTimeFormatInfo dateFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
            // The month is shown by its full name in the current culture, followed by the year,
            // e.g. month 3 shows that month's name and the year.
            txtDzienMiesiac.Text = string.Format("{0} {1}", dateFormatInfo.GetMonthName(miesiacNaliczeniaMiesieczne), rokNaliczeniaMiesieczne);
            Text += "stany miesięczne";

            cmbModelStrukturyOrg._ClearErrors();

            this.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Pokazuje kryteria dla naliczen punktowych
        /// </summary>
        /// <param name="datyNaliczenia">Daty naliczen, dla ktorych nalezy przedstawic statystyki</param>
        /// <param name="oknoRodzica">Okno rodzica dla dialogu</param>
        public void PokazKryteriaPunktowe(DateTime[] datyNaliczenia, IWin32Window oknoRodzica)
        {
            okresSumowania = OkresSumowaniaEnum.Punktowe;

            this.datyNaliczenia = datyNaliczenia;
            // Array.Sort orders the caller's array in place because the field holds the same
            // array. All later uses take index 0 as the earliest date and the last index as the
            // latest.
            Array.Sort(this.datyNaliczenia);

            cntrl.DajJednostkiSumowaniaPunktowe(dsKluczWartoscJednostkaSumowania);
            cntrl.DajStatusOsobPunktowe(dSKluczWartoscStatusZatrudn);
            cntrl.DajKryteriaPodstawowePunktowe(dsKluczWartoscKryteriumPodstawowe);
            bdsKryteriumPodstawowe_CurrentChanged(this, EventArgs.Empty); // jak CurrentChanged na .NET przy pierwszym wierszu (BindingSource Mono go nie zgłasza)
            cntrl.DajKryteriaDodatkowePunktowe(dsKluczWartoscKryteriumDodatkowe);
            // Point statistics fix the additional criterion to the first row of the list and lock
            // the combo. It also leaves the tab order.
            bdsKryteriumDodatkowe.Position = 0;
            cmdKryteriumDodatkowe.ReadOnly = true;
            lblStanNaDzienMiesiac.Text = EtykietaStanNaPunktyOpis;

            // Every date except the first and last counts as an intermediate point. For example,
            // five dates give "(punkty pośrednie: 3)".
            txtDzienMiesiac.Text = string.Format("{0} do {1} (punkty pośrednie: {2})",
                datyNaliczenia[0].ToShortDateString(),
                datyNaliczenia[datyNaliczenia.Length - 1].ToShortDateString(),
                datyNaliczenia.Length - 2);

            Text += "stany punktowe";

            //dodanie kolumny uwagi do kontrolki comboModel  SO
            C1DataColumn c1DataColumn = new C1DataColumn();
            // Adds a C1 column bound to the Uwagi data column, so the dropdown shows the note for
            // models not current in this period. Its DataField must stay equal to the column name
            // used in DodajKolumneUwagiXSOUser.
            c1DataColumn.Caption = KolumnaUwagiSOPunktowe;
            c1DataColumn.DataField = KolumnaUwagiSOPunktowe;
            cmbModelStrukturyOrg.Columns.Add(c1DataColumn);

            cmbModelStrukturyOrg._ClearErrors();

            this.ShowDialog(oknoRodzica);
        }

        /// <summary>
        /// Tworzymy danych prezentacji
        /// </summary>
        /// <returns></returns>
        private DanePrezentacji DajDanePrezentacji()
        {

            //Dajemu nagghluwek statystki
            string naglowek = DajNaglowekWydruku();
            //Daej opis etykiety wartości
            string stanNaDzienOpis = DajOpisStanNaWydruku();
            //Daej wartosc etykiety wartości
            string stanNaDzienWartosc = DajWartoscStanNaWydruku();
            //Dajemy metode sumowania
            string metodaSumowania = DajMetodeSumowaniaWydruku();
            bool tylkoKody = chkTylkoKody.Checked;
            // The empty code is the "none" entry, so the additional name is added only when a real
            // criterion is chosen.
            bool dodatkoweKryteria = KryteriumDodatkoweKod != "";
            // Whether a model is used is asked again from the basic criterion's code. This keeps
            // the presentation data consistent with the enabled state of the model combo.
            bool uzywanyModelSO = cntrl.CzyKryteriumObslugujeModelSO(KryteriumPodstawoweKod);


            DanePrezentacji danePrezentacji = new DanePrezentacji();
            danePrezentacji.Naglowek = naglowek;
            danePrezentacji.StanNaOpis = stanNaDzienOpis;
            danePrezentacji.StanNaWartosc = stanNaDzienWartosc;
            danePrezentacji.KryteriumPodstawoweNazwa = KryteriumPodstawoweNazwa;
            danePrezentacji.JednostkaSumowania = JednostkaSumowaniaKod;
            danePrezentacji.StatusZatrudnionych = StatusZatrudnionychOpis;
            danePrezentacji.MetodaSumowania = metodaSumowania;
            danePrezentacji.TylkoKody = tylkoKody;
            danePrezentacji.UzywanyModelStruktury = uzywanyModelSO;
            danePrezentacji.OkresSumowania = okresSumowania;

            if (dodatkoweKryteria)
            {
                danePrezentacji.KryteriumDodatkoweNazwa = KryteriumDodatkoweNazwa;
            }

            if (uzywanyModelSO)
            {
                // When a model applies, its displayed name is appended to the basic criterion
                // name, e.g. "Name: model text", so the printout shows which structure was used.
                danePrezentacji.KryteriumPodstawoweNazwa = danePrezentacji.KryteriumPodstawoweNazwa +": "+ cmbModelStrukturyOrg.Text;
            }

            return danePrezentacji;
        }

        /// <summary>
        /// Tworzy domyslna nazwe pliku excel
        /// </summary>
        /// <returns></returns>
        private string DajProponowanaNazwePlikuExcel()
        {
            string dataNaliczenia = null;
            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                // Daily file names use the day first with dashes, so they contain no path
                // separators.
                dataNaliczenia = naliczenieDzienneData.ToString("dd-MM-yyyy");
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                int rok;
                int miesiac;
                //wyznaczanie roku i miesiacu naliczenia dla podanego indesku
                CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);

                // The year is padded to four digits and the month to two. They are then written
                // month first, so month 3 gives "03-" followed by the four-digit year, e.g.
                // "KPST_03-YYYY.xls".
                string miesiacStr = rok.ToString().PadLeft(4, '0');
                string rokStr = miesiac.ToString().PadLeft(2, '0');

                dataNaliczenia = string.Format("{0}-{1}", rokStr, miesiacStr);

            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                string dataFormat = "dd-MM-yyyy";
                // Point file names join the earliest and latest dates with an underscore, using
                // the same day-first format as daily names.
                dataNaliczenia = string.Format("{0}_{1}",
                    this.datyNaliczenia[0].ToString(dataFormat),
                    this.datyNaliczenia[datyNaliczenia.Length - 1].ToString(dataFormat));
            }


            string nazwaPliku = "KPST_" + dataNaliczenia + ".xls";

            // Keeps only the folder of the dialog's current file name. The first proposal resolves
            // the designer default "Statystyki.xls" against the current directory. After a save,
            // the next proposal goes to the folder the user last chose.
            FileInfo fil = new FileInfo(dlgPlikWynikowyExcel.FileName);
            string sciezkaDomyslnaExcel = fil.DirectoryName;
            string proponowanyPlikExcel = Path.Combine(sciezkaDomyslnaExcel, nazwaPliku);

            return proponowanyPlikExcel;
        }

        /// <summary>
        /// Otwiera wygenerowanych plik statystyk w zewnetrznej aplikacji (excel)
        /// </summary>
        /// <param name="plikStatystyk"></param>
        private void OtworzPlikStatystykExcel(string plikStatystyk)
        {
            try
            {
                // Starting the file path opens it in the application associated with the file
                // type. Any failure is reported to the user and not rethrown.
                System.Diagnostics.Process.Start(plikStatystyk);
            }
            catch (Exception ex)
            {
                OknaDialogowe.ErrorSzablon("Nie można uruchomić aplikacji Excel aby wyświetlić statystki. Upewnij się że aplikacja jest zainstalowana, oraz że plik statystyk nie został już otwarty.", "Błąd", ex);
            }
        }

        #region Zdarzenia

        private void bdsKryteriumPodstawowe_CurrentChanged(object sender, EventArgs e)
        {
            // Casts the current row without a null check, so the basic list must hold at least one
            // row whenever this runs. The Pokaz methods call it directly right after filling that
            // list.
            DSKluczWartosc.KluczWartoscRow rowKryteriumPodstawowe = (DSKluczWartosc.KluczWartoscRow)((DataRowView)bdsKryteriumPodstawowe.Current).Row;
            string rowModelSOWartosc = rowKryteriumPodstawowe.Wartosc;
            string wybraneKryteriumKluczPodstawowe = rowKryteriumPodstawowe.Klucz;

            // The order matters. The additional list is rebuilt first, and the age-range check
            // reads the additional list's current row, so it must come after the rebuild. The
            // additional list is found by Klucz, while the model check takes the code.
            OdswierzKryteriaDodatkowe(wybraneKryteriumKluczPodstawowe);
            WlaczWylaczPobieranieModeluSO(rowModelSOWartosc);
            WlaczWylaczPobieraniePrzedzialow();
        }

        private void bdsKryteriumDodatkowe_CurrentChanged(object sender, EventArgs e)
        {
            WlaczWylaczPobieraniePrzedzialow();
        }

        private void cmbModelStrukturyOrg_BtnSzukajClick(object sender, EventArgs e)
        {
            //showing search dialog and returning user-selected SO
            XSOUser computedSO = cntrl.WyszukajModelSO(this);
            
            //if user didn't press seach button on dialog.
            if (computedSO != null)
            {
                // The controller's search dialog returns a model, and the combo moves to the list
                // row with the same NrDef. If the list has no such row, the selection stays as it
                // was.
                int modelSOIndex = bdsXSOUser.Find("NrDef", computedSO.nrDef);

                if (modelSOIndex >= 0)
                {
                    bdsXSOUser.Position = modelSOIndex;
                }
            }
        }

        private void cmbModelStrukturyOrg__CustomValidation(object sender, Formy.CustomValidationEventArgs e)
        {
            // Runs only when a model is selected. An empty combo is left to the required-field
            // rule that WlaczWylaczPobieranieModeluSO switches on and off.
            if (cmbModelStrukturyOrg.SelectedIndex >= 0)
            {
                DSXSOUserMod.XSOUserRow rowModelSO = (DSXSOUserMod.XSOUserRow)((DataRowView)bdsXSOUser.Current).Row;
                int nrDefModelSO = rowModelSO.NrDef;

                bool modelObslugujeUmowy = false;

                if (okresSumowania == OkresSumowaniaEnum.Punktowe)
                {
                    // For point statistics the model's suitability is checked against all chosen
                    // dates. For other periods only the model number is checked.
                    modelObslugujeUmowy = cntrl.CzyModelWlasciwyDoStatystyk(nrDefModelSO, datyNaliczenia);
                }
                else
                {
                    modelObslugujeUmowy = cntrl.CzyModelWlasciwyDoStatystyk(nrDefModelSO);
                }

                
                if (!modelObslugujeUmowy)
                {
                    // A critical error makes InfraFormExtender.Validate fail, so print, export and
                    // chart all stop until another model is chosen.
                    e.CriticalError = true;
                    e.ErrorMessage = string.Format("Model nie korzysta z danych umowy o pracę");
                }
            }
        }

        private void bdsPrzedzialWieku_CurrentChanged(object sender, EventArgs e)
        {
            // Remove is enabled only while the grid has a current row, because
            // btnUsunPrzedzial_Click reads that row without a null check.
            if(bdsPrzedzialWieku.Current != null)
            {
                btnUsunPrzedzial.Enabled = true;
            }
            else
            {
                btnUsunPrzedzial.Enabled = false;
            }
        }

        private void przedzialTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox curTextBox = (TextBox)sender;
            char BACK_SPACE = (char)8;
            char CHECKED_KEY_CHAR = e.KeyChar;

            // Lets through only digits and backspace (character code 8). Minus signs and decimal
            // points can therefore not be typed, and every typed range is a non-negative whole
            // number.
            if(!char.IsDigit(CHECKED_KEY_CHAR) && CHECKED_KEY_CHAR != BACK_SPACE)
            {
                e.Handled = true;
            }
        }

        private void btnDodajPrzedzial_Click(object sender, EventArgs e)
        {
            
            int przedzialOd = 0;
            int przedzialDo = 0;
            // Both boxes must parse. An empty box, or a run of digits too large for an int, fails
            // TryParse and brings up the "fill in both bounds" message.
            if (int.TryParse(txtPrzedzialOd.Text, out przedzialOd) && int.TryParse(txtPrzedzialDo.Text, out przedzialDo))
            {
                if (CzyPrzedialWiekuPoprawny(przedzialOd, przedzialDo))
                {
                    // Counts the rows, kept sorted by Od, that start at or before the new range,
                    // and stops at the first that starts after it; this gives the new row's
                    // 1-based place. For example, rows 0-17, 18-25 and 40-60 with a new 26-39 give
                    // 3, so the new row goes to index 2.
                    int liczbaPrzedzialow = 1;
                    foreach (DSPrzedzialWieku.PrzedzialyWiekuRow rowPrzedzialWieku in dsPrzedzialWieku.PrzedzialyWieku)
                    {
                        if (przedzialOd >= rowPrzedzialWieku.Od)
                        {
                            liczbaPrzedzialow++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    DSPrzedzialWieku.PrzedzialyWiekuRow newRowPrzedzialWieku = dsPrzedzialWieku.PrzedzialyWieku.NewPrzedzialyWiekuRow();
                    newRowPrzedzialWieku.Lp = liczbaPrzedzialow;
                    newRowPrzedzialWieku.Od = przedzialOd;
                    newRowPrzedzialWieku.Do = przedzialDo;
                    // The row is inserted at its sorted place instead of being appended, which
                    // keeps the table ordered by Od for the next count and for the grid.
                    dsPrzedzialWieku.PrzedzialyWieku.Rows.InsertAt(newRowPrzedzialWieku, liczbaPrzedzialow - 1);


                    // Walks back from the last row to the new one and adds one to each Lp on the
                    // way. In the example above, 40-60 goes from Lp 3 to Lp 4 and the numbering
                    // stays 1..n.
                    int tempLiczbaPrzedzialow = dsPrzedzialWieku.PrzedzialyWieku.Rows.Count - 1;
                    while (dsPrzedzialWieku.PrzedzialyWieku[tempLiczbaPrzedzialow] != newRowPrzedzialWieku)
                    {
                        dsPrzedzialWieku.PrzedzialyWieku[tempLiczbaPrzedzialow].Lp += 1;
                        tempLiczbaPrzedzialow--;
                    }

                    //czyszczenie textboxów
                    txtPrzedzialOd.Text = "";
                    txtPrzedzialDo.Text = "";

                    // At ten ranges the add button is disabled. Removing a range enables it again.
                    if (dsPrzedzialWieku.PrzedzialyWieku.Count >= MaxLiczbaPrzedzialow)
                    {
                        btnDodajPrzedzial.Enabled = false;
                    }

                    // Focus goes back to the lower-bound box so the next range can be typed at
                    // once.
                    txtPrzedzialOd.Select();
                }
            }
            else
            {
                OknaDialogowe.AsteriskSzablon("Proszę wypełnić dolną i górną granicę przedziału wieku", "Dodawanie przedziału wieku", this);
            }
            
        }

        private void btnUsunPrzedzial_Click(object sender, EventArgs e)
        {
            // The grid's current row is the one removed. The button is enabled only while a
            // current row exists.
            DSPrzedzialWieku.PrzedzialyWiekuRow rowPrzedzialWieku = (DSPrzedzialWieku.PrzedzialyWiekuRow)((DataRowView)bdsPrzedzialWieku.Current).Row;

            //odswiezanie numerow lp
            int usuwanyPrzedzialWiekuLp = dsPrzedzialWieku.PrzedzialyWieku.Rows.Count - 1;
            // Before removing, every row after the removed one has its Lp reduced by one. For
            // example, removing Lp 2 of 4 renumbers rows 3 and 4 to 2 and 3.
            while (dsPrzedzialWieku.PrzedzialyWieku[usuwanyPrzedzialWiekuLp] != rowPrzedzialWieku)
            {
                dsPrzedzialWieku.PrzedzialyWieku[usuwanyPrzedzialWiekuLp].Lp -= 1;
                usuwanyPrzedzialWiekuLp--;
            }

            dsPrzedzialWieku.PrzedzialyWieku.RemovePrzedzialyWiekuRow(rowPrzedzialWieku);
            // One row fewer means the maximum is no longer reached, so adding is allowed again.
            btnDodajPrzedzial.Enabled = true;
        }

        private void btnWydruk_Click(object sender, EventArgs e)
        {
            // Nothing runs while a required combo is empty or the model check fails, and no
            // snapshot is taken then.
            if (!InfraFormExtender.Validate(this))
            {
                return;
            }

            // The snapshot is taken before the run, so "restore previous" brings back exactly
            // these settings later.
            ZapiszParametry();
            DanePrezentacji danePrzezentacji = DajDanePrezentacji();           

            // The print presenter gets the four report definitions loaded in the designer. The
            // controller then fills it through the period-specific call below.
            PrezentacjaWydruk prezentacja = new PrezentacjaWydruk(cntrl, upr, danePrzezentacji, rptWydruk, rptNaglowek, rptTabelaNumerow, rptRaportWyboru);

            if (okresSumowania == OkresSumowaniaEnum.Dzienne)
            {
                danePrzezentacji.DzienNaliczenia = naliczenieDzienneData;

                cntrl.PokazStatystykiDzienne(naliczenieDzienneData,
                                            KryteriumPodstawoweKod,
                                            KryteriumDodatkoweKod,
                                            StatusZatrudnionych,
                                            dsPrzedzialWieku,
                                            NrDefModelu,
                                            prezentacja,
                                            this);
            }
            else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
            {
                //wyliczanie roku i miesiaca naliczenia miesiecznego dla podanego kodu naliczenia
                int rok;
                int miesiac;
                // The year and month are derived again from the calculation number. They end up in
                // the presentation data, while the controller gets the values stored when the
                // dialog opened.
                CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);

                danePrzezentacji.RokNaliczenia = rok;
                danePrzezentacji.MiesiacNaliczenia = miesiac;

                cntrl.PokazStatystykiMiesieczne(lpNaliczeniaMiesieczne,
                                                rokNaliczeniaMiesieczne,
                                                miesiacNaliczeniaMiesieczne,
                                                KryteriumPodstawoweKod,
                                                KryteriumDodatkoweKod,
                                                StatusZatrudnionych,
                                                dsPrzedzialWieku,
                                                NrDefModelu,
                                                prezentacja,
                                                this);
            }
            else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
            {
                         

                // The presentation data gets its own copy of the sorted dates, so later changes to
                // the form's array do not reach it.
                DateTime[] daty = new DateTime[datyNaliczenia.Length];
                Array.Copy(datyNaliczenia, daty, datyNaliczenia.Length);
                danePrzezentacji.DatyNaliczenia = daty;

                cntrl.PokazStatystykiPunktowe(datyNaliczenia,
                                              KryteriumPodstawoweKod,
                                              KryteriumDodatkoweKod,
                                              StatusZatrudnionych,
                                              dsPrzedzialWieku,
                                              NrDefModelu,
                                              prezentacja,
                                              this);
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!InfraFormExtender.Validate(this))
            {
                return;
            }

            // The proposal replaces the dialog's file name. Its folder comes from the previous
            // file name, which keeps the folder chosen last time.
            string proponowanyPlikExcel = DajProponowanaNazwePlikuExcel();
            dlgPlikWynikowyExcel.FileName = proponowanyPlikExcel;


            DialogResult wynikZapisu = dlgPlikWynikowyExcel.ShowDialog(this);

            // Any result other than Cancel continues. The snapshot and export happen only after
            // the user has confirmed a file.
            if (wynikZapisu != DialogResult.Cancel)
            {
                ZapiszParametry();
                DanePrezentacji danePrzezentacji = DajDanePrezentacji();
                                
                PrezentacjaExcel prezentacja = new PrezentacjaExcel(danePrzezentacji, dlgPlikWynikowyExcel.FileName);
                
                if (okresSumowania == OkresSumowaniaEnum.Dzienne)
                {
                    danePrzezentacji.DzienNaliczenia = naliczenieDzienneData;

                    // The wait dialog is shown before the export and closed on both the success
                    // path and the failure path.
                    SplashDialog splashDialog = new SplashDialog("Eskport danych","Proszę czekać - eksport danych w toku...");
                    splashDialog.Show();

                    try
                    {
                        cntrl.PokazStatystykiDzienne(naliczenieDzienneData, 
                                                    KryteriumPodstawoweKod,
                                                    KryteriumDodatkoweKod,
                                                    StatusZatrudnionych, 
                                                    dsPrzedzialWieku,
                                                    NrDefModelu,
                                                    prezentacja, 
                                                    this);
                        splashDialog.Close();
                        // After the wait dialog closes, the form is brought forward before the
                        // result message is shown over it.
                        this.Activate();
                        DialogResult dlgWynik = MessageBox.Show(this,
                                                                "Statyski pomyślnie zapisane w pliku: "+ dlgPlikWynikowyExcel.FileName + Environment.NewLine + "Otworzyć plik statystyk?", 
                                                                "Esport danych - Excel", 
                                                                MessageBoxButtons.YesNo, 
                                                                MessageBoxIcon.Asterisk, 
                                                                MessageBoxDefaultButton.Button1);
                        if (dlgWynik == DialogResult.Yes)
                        {
                            OtworzPlikStatystykExcel(dlgPlikWynikowyExcel.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are reported with the exception instead of being rethrown. The
                        // user can keep the dialog open and try another file.
                        splashDialog.Close();
                        OknaDialogowe.ErrorSzablon("Wystąplił błąd podczas eksportu danych do pliku Excel'a. Upewnij się że plik wynikowy nie został otwarty oraz że posiadasz uprawnienia zapisu dla pliku wynikowego.", "Błąd eksportu", this, ex );
                    }
                }
                else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
                {
                    //wyliczanie roku i miesiaca naliczenia miesiecznego dla podanego kodu naliczenia
                    int rok;
                    int miesiac;
                    CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);

                    danePrzezentacji.RokNaliczenia = rok;
                    danePrzezentacji.MiesiacNaliczenia = miesiac;

                    SplashDialog splashDialog = new SplashDialog("Eskport danych", "Proszę czekać - eksport danych w toku...");
                    splashDialog.Show();

                    try
                    {
                        cntrl.PokazStatystykiMiesieczne(lpNaliczeniaMiesieczne,
                                                    rokNaliczeniaMiesieczne,
                                                    miesiacNaliczeniaMiesieczne,
                                                    KryteriumPodstawoweKod,
                                                    KryteriumDodatkoweKod,
                                                    StatusZatrudnionych,
                                                    dsPrzedzialWieku,
                                                    NrDefModelu,
                                                    prezentacja,
                                                    this);
                        splashDialog.Close();

                        DialogResult dlgWynik = MessageBox.Show(this,
                                                        "Statyski pomyślnie zapisane w pliku: "+ dlgPlikWynikowyExcel.FileName+Environment.NewLine+"Otworzyć plik statystyk?",
                                            "Esport danych - Excel", 
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Asterisk,
                                            MessageBoxDefaultButton.Button1);
                        if (dlgWynik == DialogResult.Yes)
                        {
                            OtworzPlikStatystykExcel(dlgPlikWynikowyExcel.FileName);
                        }
                    }
                    catch (Exception ex)
                    {
                        splashDialog.Close();
                        OknaDialogowe.ErrorSzablon("Wystąplił błąd podczas eksportu danych do pliku Excel'a. Upewnij się że plik wynikowy nie został otwarty oraz że posiadasz uprawnienia zapisu dla pliku wynikowego.", "Błąd eksportu", this, ex);
                    }
                }
                else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
                {
                    DateTime[] daty = new DateTime[datyNaliczenia.Length];
                    Array.Copy(datyNaliczenia, daty, datyNaliczenia.Length);
                    danePrzezentacji.DatyNaliczenia = daty;

                    SplashDialog splashDialog = new SplashDialog("Eskport danych", "Proszę czekać - eksport danych w toku...");
                    splashDialog.Show();
                    try
                    {
                        cntrl.PokazStatystykiPunktowe(datyNaliczenia,
                                                     KryteriumPodstawoweKod,
                                                     KryteriumDodatkoweKod,
                                                     StatusZatrudnionych,
                                                     dsPrzedzialWieku,
                                                     NrDefModelu,
                                                     prezentacja,
                                                     this);
                        splashDialog.Close();

                        DialogResult dlgWynik = MessageBox.Show(this,
                                                                "Statyski pomyślnie zapisane w pliku: "+ dlgPlikWynikowyExcel.FileName + Environment.NewLine+"Otworzyć plik statystyk?",
                                                                "Esport danych - Excel", MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Asterisk,
                                                                MessageBoxDefaultButton.Button1);

                        if (dlgWynik == DialogResult.Yes)
	                    {
		                    OtworzPlikStatystykExcel(dlgPlikWynikowyExcel.FileName);
	                    }
                    }
                    catch (Exception ex)
                    {
                        splashDialog.Close();
                        OknaDialogowe.ErrorSzablon("Wystąplił błąd podczas eksportu danych do pliku Excel'a. Upewnij się że plik wynikowy nie został otwarty oraz że posiadasz uprawnienia zapisu dla pliku wynikowego.", "Błąd eksportu", this, ex);
                    }
                }
            }
        }

        private void btnWykres_Click(object sender, EventArgs e)
        {
            if (!InfraFormExtender.Validate(this))
            {
                return;
            }

            ZapiszParametry();
                       
            DanePrezentacji danePrzezentacji = DajDanePrezentacji();

                // The chart presenter takes only the presentation data. Unlike the export, there
                // is no wait dialog and no exception handling around the controller call.
                PrezentacjaWykres prezentacja = new PrezentacjaWykres(danePrzezentacji);
                
                if (okresSumowania == OkresSumowaniaEnum.Dzienne)
                {

                    danePrzezentacji.DzienNaliczenia = naliczenieDzienneData;

                    cntrl.PokazStatystykiDzienne(naliczenieDzienneData, KryteriumPodstawoweKod, KryteriumDodatkoweKod, StatusZatrudnionych, dsPrzedzialWieku, NrDefModelu, prezentacja, this);
                }
                else if (okresSumowania == OkresSumowaniaEnum.Miesieczne)
                {
                    //wyliczanie roku i miesiaca naliczenia miesiecznego dla podanego kodu naliczenia
                    int rok;
                    int miesiac;
                    CntrlKPStatystyki.DajRokMiesiacNaliczenia(lpNaliczeniaMiesieczne, out rok, out miesiac);

                    danePrzezentacji.RokNaliczenia = rok;
                    danePrzezentacji.MiesiacNaliczenia = miesiac;

                    cntrl.PokazStatystykiMiesieczne(lpNaliczeniaMiesieczne, rokNaliczeniaMiesieczne, miesiacNaliczeniaMiesieczne, KryteriumPodstawoweKod, KryteriumDodatkoweKod, StatusZatrudnionych, dsPrzedzialWieku, NrDefModelu, prezentacja, this);
                }
                else if (okresSumowania == OkresSumowaniaEnum.Punktowe)
                {
                    DateTime[] daty = new DateTime[datyNaliczenia.Length];
                    Array.Copy(datyNaliczenia, daty, datyNaliczenia.Length);
                    danePrzezentacji.DatyNaliczenia = daty;

                    cntrl.PokazStatystykiPunktowe(datyNaliczenia, KryteriumPodstawoweKod, KryteriumDodatkoweKod, StatusZatrudnionych, dsPrzedzialWieku, NrDefModelu, prezentacja, this);
                }
        }

        private void btnPrzywrocPoprzednie_Click(object sender, EventArgs e)
        {
            // Restores the selections saved by the last print, export or chart run. Before any run
            // it does nothing.
            PrzyworcParametry();
        }

        private void infraCombo_ReadOnlyChanged(object sender, EventArgs e)
        {
            InfraCombo temp = sender as InfraCombo;
            if (temp != null)
            {
                // A read-only combo is taken out of the tab order, and it returns when the combo
                // becomes editable again.
                temp.TabStop = !temp.ReadOnly;
            }
        }

        #endregion        
    }
}
