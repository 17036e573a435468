// Kolumny raportu: menedżer dzieli pole-tabelę raportu (C1Report) na kolumny o szerokościach
// jak w TableLayoutPanel (ColumnStyle), tworzy w raporcie pole każdej kolumny i przy każdym
// wierszu sekcji wypełnia je danymi bieżącego rekordu; kolumny stałe, wyliczane z pola danych
// i własne (WypelnijWartosc).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Report;

namespace Infra.Formy
{
	/// <summary>
	/// Kolumna raportu: pole raportu (poleWartosci) w komórce pola-tabeli menedżera. Ustawienia
	/// zrobione przed dodaniem do menedżera przechodzą na pole w raporcie.
	/// </summary>
	public abstract class KolumnaRaportu
	{
		/// <summary>Pole raportu z wartością kolumny.</summary>
		protected Field poleWartosci;

		private readonly string nazwaKolumny;
		private string trescKolumny;
		/// <summary>Styl (szerokość) kolumny; klasy pochodne ustawiają go wprost.</summary>
		protected ColumnStyle stylKolumny = new ColumnStyle(SizeType.AutoSize);
		private bool pokazLinie = true;
		private BorderStyleEnum ramkaStyl = BorderStyleEnum.Solid;
		private MenedzerKolumnRaportu menedzer;

		/// <summary>Kolumna o podanej nazwie (nazwa pola w raporcie).</summary>
		protected KolumnaRaportu(string nazwaKolumny) : this(nazwaKolumny, "")
		{
		}

		/// <summary>Kolumna o podanej nazwie i treści.</summary>
		protected KolumnaRaportu(string nazwaKolumny, string trescKolumny)
		{
			this.nazwaKolumny = nazwaKolumny;
			this.trescKolumny = trescKolumny ?? "";
			// pole tymczasowe: ustawienia z konstruktorów klas pochodnych przechodzą na pole w
			// raporcie przy dodaniu kolumny do menedżera
			poleWartosci = new C1Report().Fields.Add(nazwaKolumny, "", 0, 0, 0, 0);
			poleWartosci.Calculated = false;
			poleWartosci.Align = FieldAlignEnum.LeftMiddle;
			poleWartosci.BorderStyle = BorderStyleEnum.Solid;
			poleWartosci.WordWrap = true;
			poleWartosci.Visible = true;
		}

		/// <summary>Nazwa kolumny (nazwa jej pola w raporcie).</summary>
		public string NazwaKolumny
		{
			get { return nazwaKolumny; }
		}

		/// <summary>Treść kolumny: tekst kolumny stałej albo nazwa pola danych kolumny wyliczanej.</summary>
		public string TrescKolumny
		{
			get { return trescKolumny; }
			protected set { trescKolumny = value ?? ""; }
		}

		/// <summary>Menedżer, do którego dodano kolumnę.</summary>
		public MenedzerKolumnRaportu Menedzer
		{
			get { return menedzer; }
		}

		/// <summary>Pole raportu kolumny.</summary>
		public Field PoleWartosci
		{
			get { return poleWartosci; }
		}

		/// <summary>Szerokość kolumny (Percent: część szerokości tabeli, Absolute: twipy, AutoSize: równy podział reszty).</summary>
		public ColumnStyle StylKolumny
		{
			get { return stylKolumny; }
			set { stylKolumny = value ?? new ColumnStyle(SizeType.AutoSize); }
		}

		/// <summary>Wyrównanie tekstu w polu.</summary>
		public FieldAlignEnum Wyrownanie
		{
			get { return poleWartosci.Align; }
			set { poleWartosci.Align = value; }
		}

		/// <summary>Czy komórka ma ramkę (linię).</summary>
		public bool PokazLinie
		{
			get { return pokazLinie; }
			set
			{
				pokazLinie = value;
				poleWartosci.BorderStyle = value ? ramkaStyl : BorderStyleEnum.Transparent;
			}
		}

		/// <summary>Styl ramki komórki (gdy PokazLinie).</summary>
		public BorderStyleEnum RamkaStyl
		{
			get { return ramkaStyl; }
			set
			{
				ramkaStyl = value;
				if (pokazLinie) poleWartosci.BorderStyle = value;
			}
		}

		/// <summary>Lewy margines tekstu w twipach.</summary>
		public double MarginesLewo
		{
			get { return poleWartosci.MarginLeft; }
			set { poleWartosci.MarginLeft = value; }
		}

		/// <summary>Prawy margines tekstu w twipach.</summary>
		public double MarginesPrawo
		{
			get { return poleWartosci.MarginRight; }
			set { poleWartosci.MarginRight = value; }
		}

		/// <summary>Górny margines tekstu w twipach.</summary>
		public double MarginesGora
		{
			get { return poleWartosci.MarginTop; }
			set { poleWartosci.MarginTop = value; }
		}

		/// <summary>Dolny margines tekstu w twipach.</summary>
		public double MarginesDol
		{
			get { return poleWartosci.MarginBottom; }
			set { poleWartosci.MarginBottom = value; }
		}

		/// <summary>Format wartości (np. "0.00").</summary>
		public string Format
		{
			get { return poleWartosci.Format; }
			set { poleWartosci.Format = value ?? ""; }
		}

		/// <summary>Czy długi tekst zawija się do następnych wierszy komórki.</summary>
		public bool WordWrap
		{
			get { return poleWartosci.WordWrap; }
			set { poleWartosci.WordWrap = value; }
		}

		/// <summary>Czy wartość kolumny jest drukowana.</summary>
		public bool Widoczna
		{
			get { return poleWartosci.Visible; }
			set { poleWartosci.Visible = value; }
		}

		/// <summary>Wymuszenie nowej strony przed/po polu kolumny.</summary>
		public ForcePageBreakEnum WymusZlamanieStrony
		{
			get { return poleWartosci.ForcePageBreak; }
			set { poleWartosci.ForcePageBreak = value; }
		}

		/// <summary>Czcionka pola (rozmiar i styl zmieniane w miejscu).</summary>
		public CzcionkaRaportu Czcionka
		{
			get { return poleWartosci.Font; }
			set { poleWartosci.Font = value; }
		}

		/// <summary>
		/// Wpisuje do pola wartość kolumny dla rekordu (wołane przy każdym wierszu sekcji tabeli).
		/// </summary>
		public virtual void WypelnijWartosc(object zrodloDanych)
		{
		}

		/// <summary>
		/// Tekst wartości w formacie kolumny.
		/// </summary>
		protected string Formatuj(object wartosc)
		{
			if (wartosc == null || wartosc == DBNull.Value) return "";
			if (wartosc is bool) return (bool)wartosc ? "Tak" : "Nie";
			IFormattable f = wartosc as IFormattable;
			if (f != null && !string.IsNullOrEmpty(Format) && !(wartosc is string))
				return f.ToString(Format, CultureInfo.CurrentCulture);
			if (wartosc is DateTime && ((DateTime)wartosc).TimeOfDay == TimeSpan.Zero)
				return ((DateTime)wartosc).ToShortDateString();
			return Convert.ToString(wartosc, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Przenosi pole kolumny do raportu menedżera (z ustawieniami pola tymczasowego).
		/// </summary>
		internal void Podlacz(MenedzerKolumnRaportu menedzer, C1Report raport, SectionTypeEnum sekcja)
		{
			this.menedzer = menedzer;
			Field stare = poleWartosci;
			// pole ma nazwę kolumny (kolumny pochodne rozpoznają je po nazwie), także gdy inna
			// tabela raportu ma kolumnę o tej samej nazwie
			Field nowe = raport.Fields.Add(nazwaKolumny, stare.Text, 0, 0, 0, 0);
			nowe.Section = sekcja;
			nowe.Calculated = stare.Calculated;
			nowe.Format = stare.Format;
			nowe.Align = stare.Align;
			nowe.BorderStyle = stare.BorderStyle;
			nowe.BorderColor = stare.BorderColor;
			nowe.ForeColor = stare.ForeColor;
			nowe.BackColor = stare.BackColor;
			nowe.MarginLeft = stare.MarginLeft;
			nowe.MarginRight = stare.MarginRight;
			nowe.MarginTop = stare.MarginTop;
			nowe.MarginBottom = stare.MarginBottom;
			nowe.WordWrap = stare.WordWrap;
			nowe.CheckBox = stare.CheckBox;
			nowe.ForcePageBreak = stare.ForcePageBreak;
			nowe.CanGrow = true;
			nowe.Visible = stare.Visible;
			CzcionkaRaportu f = raport.Font;
			CzcionkaRaportu s = stare.Font;
			nowe.Font = new CzcionkaRaportu(f.Name, f.Size) { Bold = s.Bold || f.Bold, Italic = s.Italic || f.Italic, Underline = s.Underline || f.Underline };
			poleWartosci = nowe;
		}
	}

	/// <summary>
	/// Kolumna ze stałym tekstem (np. nagłówek); klasy pochodne mogą wypełniać ją same.
	/// </summary>
	public class KolumnaStala : KolumnaRaportu
	{
		public KolumnaStala(string nazwaKolumny, string tresc)
			: base(nazwaKolumny, tresc)
		{
			poleWartosci.Text = tresc ?? "";
		}

		/// <summary>Tekst kolumny.</summary>
		public string Tresc
		{
			get { return TrescKolumny; }
			set
			{
				TrescKolumny = value;
				poleWartosci.Text = TrescKolumny;
			}
		}

		public override void WypelnijWartosc(object zrodloDanych)
		{
			poleWartosci.Text = TrescKolumny;
		}
	}

	/// <summary>
	/// Kolumna z wartością pola danych bieżącego rekordu (w formacie kolumny).
	/// </summary>
	public class KolumnaWyliczana : KolumnaRaportu
	{
		public KolumnaWyliczana(string nazwaKolumny, string poleDanych)
			: base(nazwaKolumny, poleDanych)
		{
		}

		/// <summary>Nazwa pola danych.</summary>
		public string PoleDanych
		{
			get { return TrescKolumny; }
		}

		/// <summary>Pole logiczne drukowane jako pole wyboru (None: jako tekst).</summary>
		public CheckBoxEnum CheckBox
		{
			get { return poleWartosci.CheckBox; }
			set { poleWartosci.CheckBox = value; }
		}

		public override void WypelnijWartosc(object zrodloDanych)
		{
			object wartosc = MenedzerKolumnRaportu.WartoscPola(zrodloDanych, TrescKolumny);
			// pole wyboru drukuje zaznaczenie z wartości logicznej, nie z tekstu "Tak"/"Nie"
			if (CheckBox != CheckBoxEnum.None && wartosc is bool)
				poleWartosci.Text = (bool)wartosc ? "true" : "false";
			else
				poleWartosci.Text = Formatuj(wartosc);
		}
	}

	/// <summary>
	/// Kolumna z numerem kolejnym wiersza (od 1) w menedżerze z danymi.
	/// </summary>
	public class KolumnaLP : KolumnaRaportu
	{
		private readonly MenedzerKolumnRaportu menedzerDanych;

		public KolumnaLP(string nazwaKolumny, MenedzerKolumnRaportu menedzerDanych)
			: base(nazwaKolumny, "")
		{
			this.menedzerDanych = menedzerDanych;
			Wyrownanie = FieldAlignEnum.RightMiddle;
		}

		public override void WypelnijWartosc(object zrodloDanych)
		{
			MenedzerKolumnRaportu m = menedzerDanych ?? Menedzer;
			poleWartosci.Text = m != null && m.BiezacyIndexWiersza >= 0 ? (m.BiezacyIndexWiersza + 1).ToString() : "";
		}
	}

	/// <summary>
	/// Menedżer kolumn pola-tabeli raportu: układa kolumny w polu, a przy każdym wierszu sekcji
	/// (gdy wypełnia automatycznie) wpisuje do nich dane bieżącego rekordu raportu.
	/// </summary>
	public class MenedzerKolumnRaportu
	{
		private readonly C1Report raport;
		private readonly SectionTypeEnum sekcja;
		private readonly Field poleTabeli;
		private readonly bool wypelniajAutomatycznie;
		private readonly List<KolumnaRaportu> kolumny = new List<KolumnaRaportu>();
		private bool odlaczony = false;

		/// <summary>Menedżer każdego pola-tabeli: nowy menedżer tej samej tabeli zastępuje poprzedni.</summary>
		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Field, MenedzerKolumnRaportu> menedzeryTabel =
			new System.Runtime.CompilerServices.ConditionalWeakTable<Field, MenedzerKolumnRaportu>();

		/// <summary>Menedżer kolumn pola-tabeli, wypełniający je przy każdym wierszu.</summary>
		public MenedzerKolumnRaportu(Field poleTabeli) : this(poleTabeli, true)
		{
		}

		/// <summary>
		/// Menedżer kolumn pola-tabeli; bez wypełniania automatycznego kolumny wypełnia
		/// WypelnijWartosci.
		/// </summary>
		public MenedzerKolumnRaportu(Field poleTabeli, bool wypelniajAutomatycznie)
			: this(poleTabeli != null ? poleTabeli.ParentReport : null,
				poleTabeli != null ? poleTabeli.Section : SectionTypeEnum.Detail, poleTabeli, wypelniajAutomatycznie)
		{
		}

		/// <summary>
		/// Menedżer sekcji raportu: daje bieżący rekord i numer wiersza sekcji; kolumny (gdy jest
		/// pole-tabela) wypełnia przy każdym wierszu.
		/// </summary>
		public MenedzerKolumnRaportu(C1Report raport, SectionTypeEnum sekcja, Field poleTabeli)
			: this(raport, sekcja, poleTabeli, true)
		{
		}

		/// <summary>
		/// Menedżer sekcji raportu (z polem-tabelą albo bez); bez wypełniania automatycznego
		/// kolumny wypełnia WypelnijWartosci.
		/// </summary>
		public MenedzerKolumnRaportu(C1Report raport, SectionTypeEnum sekcja, Field poleTabeli, bool wypelniajAutomatycznie)
		{
			if (raport == null) throw new ArgumentNullException("raport");
			this.raport = raport;
			this.sekcja = sekcja;
			this.poleTabeli = poleTabeli;
			this.wypelniajAutomatycznie = wypelniajAutomatycznie;
			if (poleTabeli != null)
			{
				MenedzerKolumnRaportu poprzedni;
				if (menedzeryTabel.TryGetValue(poleTabeli, out poprzedni))
				{
					poprzedni.Odlacz();
					menedzeryTabel.Remove(poleTabeli);
				}
				menedzeryTabel.Add(poleTabeli, this);
			}
			raport.StartReport += Raport_StartReport;
			raport.StartSection += Raport_StartSection;
		}

		/// <summary>
		/// Usuwa z raportu pola kolumn i przestaje wypełniać tabelę (tabelę przejmuje nowy menedżer).
		/// </summary>
		private void Odlacz()
		{
			odlaczony = true;
			raport.StartReport -= Raport_StartReport;
			raport.StartSection -= Raport_StartSection;
			foreach (KolumnaRaportu k in kolumny)
			{
				int i = IndeksPola(k.PoleWartosci);
				if (i >= 0) raport.Fields.RemoveAt(i);
			}
		}

		private int IndeksPola(Field pole)
		{
			for (int i = 0; i < raport.Fields.Count; i++)
				if (ReferenceEquals(raport.Fields[i], pole)) return i;
			return -1;
		}

		/// <summary>Raport menedżera.</summary>
		public C1Report Raport
		{
			get { return raport; }
		}

		/// <summary>Pole-tabela podzielone na kolumny (null dla menedżera samej sekcji).</summary>
		public Field PoleTabeli
		{
			get { return poleTabeli; }
		}

		/// <summary>Kolumny w kolejności dodania.</summary>
		public IEnumerable<KolumnaRaportu> Kolumny
		{
			get { return kolumny.AsReadOnly(); }
		}

		/// <summary>Kolumna o podanym numerze (od 0, w kolejności dodania).</summary>
		public KolumnaRaportu this[int index]
		{
			get { return kolumny[index]; }
		}

		/// <summary>Liczba kolumn.</summary>
		public int LiczbaKolumn
		{
			get { return kolumny.Count; }
		}

		/// <summary>Wysokość wiersza tabeli w twipach.</summary>
		public double WysokoscWiersza
		{
			get
			{
				if (poleTabeli != null) return poleTabeli.Height;
				return raport.Sections[sekcja].Height;
			}
		}

		/// <summary>Dodaje kolumnę na końcu tabeli.</summary>
		public void DodajKolumne(KolumnaRaportu kolumna)
		{
			if (kolumna == null) throw new ArgumentNullException("kolumna");
			if (kolumny.Contains(kolumna)) return;
			kolumna.Podlacz(this, raport, poleTabeli != null ? poleTabeli.Section : sekcja);
			kolumny.Add(kolumna);
			PrzygotujKolumny();
		}

		/// <summary>
		/// Ustawia szerokości kolumn takie jak w menedżerze wzorcowym (kolumna po kolumnie), żeby
		/// kolumny obu tabel były pod sobą.
		/// </summary>
		public void SynchronizujKolumnyWgManagera(MenedzerKolumnRaportu wzor)
		{
			if (wzor == null) return;
			List<KolumnaRaportu> wzorcowe = wzor.kolumny;
			for (int i = 0; i < kolumny.Count && i < wzorcowe.Count; i++)
			{
				ColumnStyle s = wzorcowe[i].StylKolumny;
				kolumny[i].StylKolumny = new ColumnStyle(s.SizeType, s.Width);
			}
			PrzygotujKolumny();
		}

		/// <summary>
		/// Rozmieszcza pola kolumn w polu-tabeli według ich stylów (Absolute: twipy, Percent:
		/// procent szerokości tabeli, AutoSize: podział tego, co zostało, wg podanych szerokości lub po równo). Pole-tabela
		/// przestaje być drukowane, gdy ma kolumny.
		/// </summary>
		public void PrzygotujKolumny()
		{
			if (poleTabeli == null || kolumny.Count == 0) return;
			double szerokosc = poleTabeli.Width;
			double stale = kolumny.Where(k => k.StylKolumny.SizeType == SizeType.Absolute).Sum(k => (double)k.StylKolumny.Width);
			double procenty = kolumny.Where(k => k.StylKolumny.SizeType == SizeType.Percent).Sum(k => (double)k.StylKolumny.Width);
			List<KolumnaRaportu> autoKolumny = kolumny.Where(k => k.StylKolumny.SizeType == SizeType.AutoSize).ToList();
			int auto = autoKolumny.Count;
			// szerokości podane kolumnom AutoSize (wszystkim) dzielą resztę jak wagi
			double wagi = autoKolumny.All(k => k.StylKolumny.Width > 0) ? autoKolumny.Sum(k => (double)k.StylKolumny.Width) : 0;
			double doProcentow = Math.Max(0, szerokosc - stale);
			double naProcenty = Math.Min(doProcentow, doProcentow * procenty / 100.0);
			double naAuto = auto > 0 ? Math.Max(0, doProcentow - naProcenty) / auto : 0;
			double x = poleTabeli.Left;
			foreach (KolumnaRaportu k in kolumny)
			{
				double w;
				switch (k.StylKolumny.SizeType)
				{
					case SizeType.Absolute:
						w = k.StylKolumny.Width;
						break;
					case SizeType.Percent:
						w = doProcentow * k.StylKolumny.Width / 100.0;
						break;
					default:
						w = wagi > 0 ? naAuto * auto * k.StylKolumny.Width / wagi : naAuto;
						break;
				}
				Field p = k.PoleWartosci;
				p.Left = x;
				p.Top = poleTabeli.Top;
				p.Width = Math.Max(0, w);
				p.Height = poleTabeli.Height;
				p.Section = poleTabeli.Section;
				x += w;
			}
			poleTabeli.Visible = false;
		}

		#region dane

		/// <summary>Rekordy raportu (lista źródła danych).</summary>
		private IList Rekordy()
		{
			object zrodlo = raport.DataSource.Recordset;
			if (zrodlo == null) return new object[0];
			IList l = ListBindingHelper.GetList(zrodlo, raport.DataSource.DataMember ?? "") as IList;
			return l ?? new object[0];
		}

		/// <summary>Dane bieżącego wiersza raportu (rekord, który raport właśnie drukuje).</summary>
		public object BiezaceDaneWiersza
		{
			get
			{
				object r = raport.DataSource.BiezacyRekord;
				if (r != null) return r;
				BindingSource bs = raport.DataSource.Recordset as BindingSource;
				return bs != null && bs.Position >= 0 && bs.Position < bs.Count ? bs.Current : null;
			}
		}

		/// <summary>Numer (od 0) bieżącego wiersza wśród rekordów raportu; -1 poza wydrukiem.</summary>
		public int BiezacyIndexWiersza
		{
			get
			{
				object r = BiezaceDaneWiersza;
				if (r == null) return -1;
				IList l = Rekordy();
				for (int i = 0; i < l.Count; i++)
					if (ReferenceEquals(l[i], r) || Equals(l[i], r)) return i;
				return -1;
			}
		}

		/// <summary>Liczba rekordów raportu.</summary>
		public int LiczbaWszystkichWierszy
		{
			get { return Rekordy().Count; }
		}

		/// <summary>Rekord o podanym numerze (null poza zakresem).</summary>
		public object DajDaneDlaWiersza(int index)
		{
			IList l = Rekordy();
			return index >= 0 && index < l.Count ? l[index] : null;
		}

		/// <summary>Wypełnia kolumny danymi podanego rekordu.</summary>
		public void WypelnijWartosci(object zrodloDanych)
		{
			foreach (KolumnaRaportu k in kolumny) k.WypelnijWartosc(zrodloDanych);
		}

		/// <summary>Wartość pola rekordu (DataRowView, DataRow albo właściwość obiektu).</summary>
		internal static object WartoscPola(object rekord, string nazwa)
		{
			if (rekord == null || string.IsNullOrEmpty(nazwa)) return null;
			System.Data.DataRow dr = rekord as System.Data.DataRow;
			if (dr != null) return dr.Table.Columns.Contains(nazwa) ? dr[nazwa] : null;
			PropertyDescriptor pd = TypeDescriptor.GetProperties(rekord).Find(nazwa, true);
			return pd != null ? pd.GetValue(rekord) : null;
		}

		private void Raport_StartReport(object sender, EventArgs e)
		{
			PrzygotujKolumny();
		}

		private void Raport_StartSection(object sender, ReportEventArgs e)
		{
			if (odlaczony || !wypelniajAutomatycznie || kolumny.Count == 0) return;
			SectionTypeEnum s = poleTabeli != null ? poleTabeli.Section : sekcja;
			if (e.Section != s) return;
			WypelnijWartosci(BiezaceDaneWiersza);
		}

		#endregion
	}
}
