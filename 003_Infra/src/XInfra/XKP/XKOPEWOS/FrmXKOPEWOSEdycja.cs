// Okna dopisania i zmiany wiersza zakładki kartoteki osobowej (FrmXKOPEWOS_*_Dopisz): brakowały w częściach; każde
// pokazuje pola swojego obiektu dziedzinowego (tekst, data, znak, pole wyboru wg typu pola; data niewymagana
// z polem wyboru) i po OK przepisuje je do obiektu, który kontroler zakładki zapisuje.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;
using Infra.KP.Dziedzinowa;

namespace Infra.XInfra.XKP.XKOPEWOS
{
    /// <summary>Okno edycji pól obiektu: etykieta i kontrolka dla każdego pola, przyciski OK i Anuluj.</summary>
    public class FrmXKOPEWOSEdycja : Form
    {
        protected readonly Uprawnienia upr;
        /// <summary>
        /// The panel has two columns, so each field takes one row: its label is added first and
        /// lands in the left cell, and its control lands in the right cell.
        /// </summary>
        private readonly TableLayoutPanel pnlPola = new TableLayoutPanel { Name = "pnlPola", Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        /// <summary>
        /// Maps each edited field to the control that shows it, and Przepisz walks this map to
        /// write values back. If a field name appears twice in the list, it gets two controls, but
        /// only the later one stays in the map and is written back.
        /// </summary>
        private readonly Dictionary<FieldInfo, Control> kontrolki = new Dictionary<FieldInfo, Control>();
        /// <summary>
        /// The object being edited. Edytuj sets it and Przepisz writes into it, so the two share it
        /// for the one dialog the window shows.
        /// </summary>
        private object encja;

        /// <summary>
        /// Passes a null upr. The subclasses read upr.Login in their Modyfikuj methods, so they are
        /// built through the constructor that takes rights.
        /// </summary>
        public FrmXKOPEWOSEdycja() : this(null) { }

        public FrmXKOPEWOSEdycja(Uprawnienia upr)
        {
            this.upr = upr;
            Width = 480; Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            // With RightToLeft flow, the first button added (Anuluj) sits at the right edge and OK
            // sits to its left.
            FlowLayoutPanel pnlPrzyciski = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button btnAnuluj = new Button { Name = "btnAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            pnlPrzyciski.Controls.Add(btnAnuluj);
            pnlPrzyciski.Controls.Add(btnOK);
            // Enter presses OK and Escape presses Anuluj, and each closes the dialog with its
            // DialogResult.
            AcceptButton = btnOK; CancelButton = btnAnuluj;
            // The fill panel is added before the bottom panel. WinForms docks the later-added
            // control first, so the buttons take the bottom strip and the fields fill what is
            // left.
            Controls.Add(pnlPola);
            Controls.Add(pnlPrzyciski);
            // Przepisz runs on each OK close, before the dialog returns. This handler is
            // registered in the base constructor, so it runs before any FormClosing handler a
            // subclass adds, and those handlers already see the written values.
            FormClosing += delegate { if (DialogResult == DialogResult.OK) Przepisz(); };
        }

        /// <summary>Pokazuje pola obiektu (nazwa pola i etykieta na przemian) i zwraca wynik okna; po OK obiekt ma wartości z okna.</summary>
        protected DialogResult Edytuj(object obiekt, string tytul, IWin32Window oknoRodzica, params string[] polaIEtykiety)
        {
            encja = obiekt;
            Text = tytul;
            // Reads the list as pairs of field name and label. An odd trailing element is skipped
            // by the i + 1 bound.
            for (int i = 0; i + 1 < polaIEtykiety.Length; i += 2)
            {
                // GetField without binding flags finds only public fields. The name must match the
                // field exactly, including case.
                FieldInfo f = obiekt.GetType().GetField(polaIEtykiety[i]);
                // The control type and its starting value come from the field's declared type and
                // its current value in the object.
                Control k = Kontrolka(f.FieldType, f.GetValue(obiekt));
                k.Name = polaIEtykiety[i];
                kontrolki[f] = k;
                pnlPola.Controls.Add(new Label { Text = polaIEtykiety[i + 1], AutoSize = true });
                pnlPola.Controls.Add(k);
            }
            // When ShowDialog returns OK, the FormClosing handler has already copied the controls
            // into the object.
            DialogResult wynik = ShowDialog(oknoRodzica);
            Infra.Formy.OknaModalne.Przywroc(); // okno rodzica (nie okno modalne pod nim) aktywne po dialogu pod Mono
            return wynik;
        }

        private static Control Kontrolka(Type t, object w)
        {
            // Nullable fields such as DateTime? or int? are handled by their underlying type. The
            // difference between t and b then marks them as nullable.
            Type b = Nullable.GetUnderlyingType(t) ?? t;
            if (b == typeof(DateTime))
            {
                // A field without a date holds the "none" value (1753-01-01): its box is shown unchecked.
                bool brak = w != null && (DateTime)w <= new DateTime(1900, 1, 1);
                // A checkbox is shown for nullable dates and for non-nullable dates holding the
                // none value. For example, a DateTime field holding a real date gets no checkbox
                // and is always taken as checked.
                DateTimePicker d = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = t != b || brak, Width = 120 };
                // Only real dates are loaded. For a missing date the picker keeps its own default
                // value, which is what a user sees after ticking the box.
                if (w != null && (DateTime)w > new DateTime(1900, 1, 1)) d.Value = (DateTime)w;
                // A null nullable date and a non-nullable none value both start unchecked.
                d.Checked = w != null && !brak;
                return d;
            }
            if (b == typeof(bool)) return new CheckBox { Checked = w != null && (bool)w };
            // Any other type is edited as trimmed text. For char fields the text is limited to one
            // character.
            return new TextBox { Text = w == null ? "" : w.ToString().Trim(), Width = 260, MaxLength = b == typeof(char) ? 1 : 32767 };
        }

        /// <summary>Okno edycji pól obiektu (jak Edytuj) dla okien zakładek bez własnego okna dopisania.</summary>
        public static DialogResult EdytujObiekt(Uprawnienia upr, object obiekt, string tytul, IWin32Window oknoRodzica, params string[] polaIEtykiety)
        {
            // The window is disposed after the dialog. The edited object keeps the values that
            // Przepisz wrote into it.
            using (FrmXKOPEWOSEdycja okno = new FrmXKOPEWOSEdycja(upr))
                return okno.Edytuj(obiekt, tytul, oknoRodzica, polaIEtykiety);
        }

        /// <summary>Kopia obiektu (jego pól publicznych).</summary>
        protected static T Kopia<T>(T z) where T : new()
        {
            // A shallow copy: only public instance fields that are writable are copied, and
            // reference-type fields are shared with the source. Properties are not copied.
            T k = new T();
            foreach (FieldInfo f in typeof(T).GetFields())
                if (!f.IsStatic && !f.IsLiteral && !f.IsInitOnly) f.SetValue(k, f.GetValue(z));
            return k;
        }

        /// <summary>Przepisuje wartości kontrolek do pól obiektu.</summary>
        private void Przepisz()
        {
            foreach (KeyValuePair<FieldInfo, Control> p in kontrolki)
            {
                // b is the underlying type used to choose the conversion. t != b tells whether
                // null may be stored.
                Type t = p.Key.FieldType, b = Nullable.GetUnderlyingType(t) ?? t;
                object w;
                DateTimePicker d = p.Value as DateTimePicker;
                CheckBox c = p.Value as CheckBox;
                string s = p.Value.Text.Trim();
                // An unchecked picker gives null for a nullable field and keeps the current value
                // (the none value) for a non-nullable one. A checked picker gives the date with
                // its time part dropped.
                if (d != null) w = d.ShowCheckBox && !d.Checked ? (t != b ? null : p.Key.GetValue(encja)) : (object)d.Value.Date;
                else if (c != null) w = c.Checked;
                else if (b == typeof(char)) w = s.Length > 0 ? s[0] : ' ';
                else if (b == typeof(int)) w = s.Length > 0 ? (object)int.Parse(s) : (t != b ? null : (object)0);
                else if (b == typeof(decimal)) w = s.Length > 0 ? (object)decimal.Parse(s) : (t != b ? null : (object)0m);
                else w = s;
                // The value goes into encja, which is the copy held in the subclass's public
                // field, not the caller's original.
                p.Key.SetValue(encja, w);
            }
        }
    }

    public class FrmXKOPEWOS_JEZYKI_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "syJezyka", "Język", "stopZnajom", "Stopień znajomości" };
        /// <summary>
        /// After OK, the caller reads the edited copy from here.
        /// </summary>
        public KPKOPJezyki KPKOPJezyki;
        public FrmXKOPEWOS_JEZYKI_Dopisz(Uprawnienia upr) : base(upr) { }
        /// <summary>
        /// Adding a row goes through Modyfikuj with a new object that carries only nrEwid.
        /// </summary>
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPKOPJezyki { nrEwid = nrEwid }, oknoRodzica); }
        public DialogResult Modyfikuj(KPKOPJezyki ent, IWin32Window oknoRodzica)
        {
            // The dialog works on a copy, so the caller's object is left unchanged when the user
            // cancels.
            KPKOPJezyki = Kopia(ent);
            // The operator and time are stamped before the dialog, so they are stored even if no
            // field changes.
            KPKOPJezyki.oper = upr.Login; KPKOPJezyki.dataCzas = DateTime.Now;
            return Edytuj(KPKOPJezyki, "Język obcy", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_INWAL_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "dataPrzyznania", "Data przyznania", "stopNiepelnospr", "Stopień niepełnosprawności",
                "dataWaznosci", "Data ważności", "nrOrzeczenia", "Nr orzeczenia", "kodSchorzenia", "Kod schorzenia", "czyPsychiczne", "Schorzenie psychiczne" };
        public KPKOPInwal KPKOPInwal;
        /// <summary>
        /// The rights come from the tab controller, and upr.Login is read from them in Modyfikuj.
        /// </summary>
        public FrmXKOPEWOS_INWAL_Dopisz(CtrlXKOPEWOS_INWAL ctrl) : base(ctrl.CntrlXKOPEWOS.UprawnieniaOperatora) { }
        /// <summary>
        /// A new disability period starts with today as the date it was granted.
        /// </summary>
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPKOPInwal { nrEwid = nrEwid, dataPrzyznania = DateTime.Today }, oknoRodzica); }
        public DialogResult Modyfikuj(KPKOPInwal ent, IWin32Window oknoRodzica)
        {
            // Builds the edited object through the constructor from ent's values, passing the
            // login and current time, instead of using Kopia.
            KPKOPInwal = new KPKOPInwal(ent.nrEwid, ent.dataPrzyznania, ent.stopNiepelnospr, ent.dataWaznosci, ent.nrOrzeczenia, ent.kodSchorzenia, ent.czyPsychiczne, upr.Login, DateTime.Now);
            return Edytuj(KPKOPInwal, "Okres niepełnosprawności", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_KURSY_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "dataRozpoczecia", "Data rozpoczęcia", "kodKursu", "Kurs", "dataUkonczenia", "Data ukończenia",
                "nrDokumentu", "Nr dokumentu", "kodSpecjalizacji", "Specjalizacja", "dataWaznosci", "Data ważności", "kodNastKursu", "Następny kurs",
                "nazwaPodmiotu", "Podmiot prowadzący", "komentarz", "Komentarz" };
        public KPKOPKursy KPKOPKursy;
        public FrmXKOPEWOS_KURSY_Dopisz(Uprawnienia upr) : base(upr) { }
        /// <summary>
        /// A new course starts today by default.
        /// </summary>
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPKOPKursy { nrEwid = nrEwid, dataRozpoczecia = DateTime.Today }, oknoRodzica); }
        public DialogResult Modyfikuj(KPKOPKursy ent, IWin32Window oknoRodzica)
        {
            KPKOPKursy = Kopia(ent);
            KPKOPKursy.oper = upr.Login; KPKOPKursy.dataCzas = DateTime.Now;
            return Edytuj(KPKOPKursy, "Kurs, szkolenie", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_UPRZAWOD_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "kodUprZawod", "Uprawnienie", "dataNabycia", "Data nabycia", "dataDokum", "Data dokumentu",
                "nrDokumentu", "Nr dokumentu", "nazwaPodmiotu", "Podmiot wydający", "komentarz", "Komentarz" };
        public KPKOPUprZawod KPKOPUprZawod;
        public FrmXKOPEWOS_UPRZAWOD_Dopisz(Uprawnienia upr) : base(upr) { }
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPKOPUprZawod { nrEwid = nrEwid, dataNabycia = DateTime.Today }, oknoRodzica); }
        public DialogResult Modyfikuj(KPKOPUprZawod ent, IWin32Window oknoRodzica)
        {
            // Copies only; oper and dataCzas keep the values they had in ent.
            KPKOPUprZawod = Kopia(ent);
            return Edytuj(KPKOPUprZawod, "Uprawnienie zawodowe", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_WYKSZT_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "glowneRownol", "Główne (G) / równoległe (R)", "dataRozpoczecia", "Data rozpoczęcia",
                "dataUkonczenia", "Data ukończenia", "nazwaSzkoly", "Szkoła", "kodWykszt", "Wykształcenie", "tytulNaukowy", "Tytuł naukowy",
                "ntSwiadectwa", "Nr świadectwa", "kodZawoduWyucz", "Zawód wyuczony", "kodSpecjalizacji", "Specjalizacja",
                "ukonczoneWTerminie", "Ukończone w terminie", "czyZawodWykonywany", "Zawód wykonywany" };
        public KPKOPWykszt KPKOPWykszt;
        public FrmXKOPEWOS_WYKSZT_Dopisz(Uprawnienia upr) : base(upr) { }
        /// <summary>
        /// A new education row defaults to main ('G') with today's completion date.
        /// </summary>
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPKOPWykszt { nrEwid = nrEwid, glowneRownol = 'G', dataUkonczenia = DateTime.Today }, oknoRodzica); }
        public DialogResult Modyfikuj(KPKOPWykszt ent, IWin32Window oknoRodzica)
        {
            KPKOPWykszt = Kopia(ent);
            KPKOPWykszt.oper = upr.Login; KPKOPWykszt.dataCzas = DateTime.Now;
            return Edytuj(KPKOPWykszt, "Wykształcenie", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_OBCYPRAC_Dopisz : FrmXKOPEWOSEdycja
    {
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "dzZatrOd", "Zatrudniony od", "dzZatrDo", "Zatrudniony do",
                "nZaklad", "Pracodawca", "stPracy", "Stanowisko", "etat", "Etat", "kodZwoln", "Tryb zwolnienia", "kodZawodu", "Zawód", "syKraj", "Kraj" };
        public KPObcyPrac KPObcyPrac;
        /// <summary>
        /// Kept so that Dopisz can ask the controller for the next entry number.
        /// </summary>
        private readonly CtrlXKOPEWOS_OBCYPRAC ctrl;
        public FrmXKOPEWOS_OBCYPRAC_Dopisz(CtrlXKOPEWOS_OBCYPRAC ctrl) : base(ctrl.CntrlXKOPEWOS.UprawnieniaOperatora)
        {
            this.ctrl = ctrl;
            // Okres zatrudnienia ma obie daty: kontroler wylicza z niego staż (KPObcyPracStaz_Generuj).
            FormClosing += (s, e) =>
            {
                // This handler runs after the base handler's Przepisz, so the object already holds
                // the picker values. An unchecked picker leaves a date null, and setting e.Cancel
                // keeps the window open for correction.
                if (DialogResult != DialogResult.OK || (KPObcyPrac.dzZatrOd != null && KPObcyPrac.dzZatrDo != null)) return;
                MessageBox.Show(this, "Proszę podać daty zatrudnienia od i do.", Text);
                e.Cancel = true;
            };
        }
        /// <summary>
        /// lpZapisu is taken from the controller when the window opens, before the user confirms.
        /// </summary>
        public DialogResult Dopisz(int nrEwid, IWin32Window oknoRodzica) { return Modyfikuj(new KPObcyPrac { nrEwid = nrEwid, lpZapisu = ctrl.DajNowyLpZapisu(nrEwid) }, oknoRodzica); }
        public DialogResult Modyfikuj(KPObcyPrac ent, IWin32Window oknoRodzica)
        {
            KPObcyPrac = Kopia(ent);
            KPObcyPrac.oper = upr.Login; KPObcyPrac.dataCzas = DateTime.Now;
            return Edytuj(KPObcyPrac, "Zatrudnienie u innego pracodawcy", oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_RODZINA_Dopisz : FrmXKOPEWOSEdycja
    {
        public XKOPRodzina XKOPRodzina;
        /// <summary>Pola okna i ich etykiety (też podpisy kolumn okna zakładki).</summary>
        internal static readonly string[] Pola = { "kodPokrew", "Stopień pokrewieństwa", "nazwisko", "Nazwisko",
            "imie1", "Imię", "imie2", "Drugie imię", "pesel", "PESEL", "dataUrodz", "Data urodzenia", "czyUbezpZUS", "Zgłoszony do ubezpieczenia" };
        public FrmXKOPEWOS_RODZINA_Dopisz(Uprawnienia upr) : base(upr) { }
        public DialogResult Dopisz(string sySlow, int nrEwid, int lpCzR, string nazwiskoImiona, IWin32Window oknoRodzica)
        {
            // The caller supplies lpCzR. This window does not choose the family member number.
            return Modyfikuj(new XKOPRodzina { sySlow = sySlow, nrEwid = nrEwid, lpCzR = lpCzR }, nazwiskoImiona, oknoRodzica);
        }
        public DialogResult Modyfikuj(XKOPRodzina ent, string nazwiskoImiona, IWin32Window oknoRodzica)
        {
            XKOPRodzina = Kopia(ent);
            XKOPRodzina.oper = upr.Login; XKOPRodzina.dataCzas = DateTime.Now;
            // Underscores in the name passed by the caller are shown as spaces in the title.
            return Edytuj(XKOPRodzina, "Członek rodziny: " + nazwiskoImiona.Replace("_", " "), oknoRodzica, Pola);
        }
    }

    public class FrmXKOPEWOS_DOKID_Dopisz : FrmXKOPEWOSEdycja
    {
        public Infra.XInfra.XKP.Dziedzinowa.XKOPDokId XKOPDokId;
        public FrmXKOPEWOS_DOKID_Dopisz(Uprawnienia upr) : base(upr) { }
        /// <summary>
        /// Takes the person so the new document row inherits its key (sySlow, nrEwid) and its name
        /// for the title.
        /// </summary>
        public DialogResult Dopisz(XKOP xkop, IWin32Window oknoRodzica)
        {
            return Modyfikuj(xkop, new Infra.XInfra.XKP.Dziedzinowa.XKOPDokId { sySlow = xkop.sySlow, nrEwid = xkop.nrEwid }, oknoRodzica);
        }
        public DialogResult Modyfikuj(XKOP xkop, Infra.XInfra.XKP.Dziedzinowa.XKOPDokId ent, IWin32Window oknoRodzica)
        {
            XKOPDokId = Kopia(ent);
            XKOPDokId.oper = upr.Login; XKOPDokId.dataCzas = DateTime.Now;
            // The field list is passed inline, so this window has no Pola array for tab column
            // captions.
            return Edytuj(XKOPDokId, "Dokument tożsamości: " + xkop.DajNazweSkr(), oknoRodzica, "typDokum", "Typ dokumentu", "nrDokum", "Numer",
                "dataWyd", "Data wydania", "organWyd", "Organ wydający", "miejsceWyd", "Miejsce wydania", "doUrzSkarbowego", "Dla urzędu skarbowego");
        }
    }
}
