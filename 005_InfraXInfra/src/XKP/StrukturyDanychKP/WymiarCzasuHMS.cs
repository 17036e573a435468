// A length of time in hours, minutes and seconds. The database keeps it in the "hours.minutes" form
// (InfraSqlHM: 8.30 = 8 h 30 min); sums are made in decimal hours (DecimalHM: 8.5 = 8 h 30 min).
using System;

namespace Infra.XInfra.XKP.StrukturyDanychKP {
	/// <summary>
	/// Wymiar czasu: godziny, minuty, sekundy.
	/// </summary>
	[Serializable]
	public struct WymiarCzasuHMS : IComparable<WymiarCzasuHMS>, IComparable {
		// Składowe trzymane osobno: dodawanie samych składowych (Godziny += ..., Minuty += ...)
		// nie przenosi nadmiaru minut do godzin; robi to NormalizujCzas.
		private int godz;
		private int min;
		private int sek;

		public static readonly WymiarCzasuHMS Zero = new WymiarCzasuHMS(0, 0, 0);

		public WymiarCzasuHMS(int godziny, int minuty, int sekundy) {
			this.godz = godziny;
			this.min = minuty;
			this.sek = sekundy;
		}
		/// <summary>Pora dnia podanej daty (czas od północy).</summary>
		public WymiarCzasuHMS(DateTime data) : this(data.Hour, data.Minute, data.Second) { }
		public WymiarCzasuHMS(TimeSpan czas) : this(0, 0, 0) {
			UstawSekundy((long)Math.Round(czas.TotalSeconds));
		}

		public int Godziny { get { return this.godz; } set { this.godz = value; } }
		public int Minuty { get { return this.min; } set { this.min = value; } }
		public int Sekundy { get { return this.sek; } set { this.sek = value; } }
		public int godziny { get { return this.godz; } set { this.godz = value; } }
		public int minuty { get { return this.min; } set { this.min = value; } }
		public int sekundy { get { return this.sek; } set { this.sek = value; } }
		/// <summary>Długość w sekundach (może być ujemna).</summary>
		public long SekundyOgolem { get { return (long)this.godz * 3600 + (long)this.min * 60 + this.sek; } }

		private void UstawSekundy(long s) {
			this.godz = (int)(s / 3600);
			this.min = (int)(s % 3600 / 60);
			this.sek = (int)(s % 60);
		}
		/// <summary>Przenosi nadmiar sekund do minut i minut do godzin (np. 7 h 75 min = 8 h 15 min).</summary>
		public void NormalizujCzas() {
			UstawSekundy(this.SekundyOgolem);
		}

		/// <summary>
		/// Postać zapisu w bazie: godziny w części całkowitej, minuty jako dwie cyfry po przecinku
		/// (8 h 30 min = 8.30). Sekundy pomija.
		/// </summary>
		public decimal InfraSqlHM {
			get {
				WymiarCzasuHMS w = this;
				w.NormalizujCzas();
				return w.godz + w.min / 100m;
			}
			set { this = FromInfraSqlHM(value); }
		}
		/// <summary>Godziny dziesiętnie (8 h 30 min = 8.5).</summary>
		public decimal DecimalHM {
			get { return this.SekundyOgolem / 3600m; }
			set { this = FromDecimalHM(value); }
		}
		public TimeSpan TimeSpan { get { return TimeSpan.FromSeconds(this.SekundyOgolem); } }

		/// <summary>Z postaci bazy "godziny.minuty" (8.30 = 8 h 30 min).</summary>
		public static WymiarCzasuHMS FromInfraSqlHM(decimal hm) {
			decimal godz = decimal.Truncate(hm);
			int min = (int)Math.Round((hm - godz) * 100m);
			return new WymiarCzasuHMS((int)godz, min, 0);
		}
		public static WymiarCzasuHMS FromInfraSqlHM(decimal? hm) {
			return FromInfraSqlHM(hm ?? decimal.Zero);
		}
		/// <summary>Z godzin dziesiętnie (8.5 = 8 h 30 min), do pełnych minut.</summary>
		public static WymiarCzasuHMS FromDecimalHM(decimal godziny) {
			long min = (long)Math.Round(godziny * 60m, MidpointRounding.AwayFromZero);
			WymiarCzasuHMS w = new WymiarCzasuHMS();
			w.UstawSekundy(min * 60);
			return w;
		}
		public static WymiarCzasuHMS FromDecimalHM(decimal? godziny) {
			return FromDecimalHM(godziny ?? decimal.Zero);
		}

		/// <summary>Suma z przeniesieniem minut do godzin.</summary>
		public WymiarCzasuHMS Dodaj(WymiarCzasuHMS w) {
			return this + w;
		}
		/// <summary>Pora dnia po upływie czasu w: suma modulo 24 godziny (np. 22:00 + 4:00 = 2:00).</summary>
		public WymiarCzasuHMS DodajModulo24(WymiarCzasuHMS w) {
			long doba = 24 * 3600;
			long s = (this.SekundyOgolem + w.SekundyOgolem) % doba;
			if (s < 0) s += doba;
			WymiarCzasuHMS r = new WymiarCzasuHMS();
			r.UstawSekundy(s);
			return r;
		}

		public static WymiarCzasuHMS operator +(WymiarCzasuHMS w1, WymiarCzasuHMS w2) {
			WymiarCzasuHMS w = new WymiarCzasuHMS();
			w.UstawSekundy(w1.SekundyOgolem + w2.SekundyOgolem);
			return w;
		}
		public static WymiarCzasuHMS operator -(WymiarCzasuHMS w1, WymiarCzasuHMS w2) {
			WymiarCzasuHMS w = new WymiarCzasuHMS();
			w.UstawSekundy(w1.SekundyOgolem - w2.SekundyOgolem);
			return w;
		}
		public static WymiarCzasuHMS operator *(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return FromDecimalHM(w1.DecimalHM * w2.DecimalHM); }
		public static WymiarCzasuHMS operator *(WymiarCzasuHMS w, decimal d) { return FromDecimalHM(w.DecimalHM * d); }
		public static WymiarCzasuHMS operator /(WymiarCzasuHMS w, decimal d) { return FromDecimalHM(w.DecimalHM / d); }
		public static bool operator ==(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem == w2.SekundyOgolem; }
		public static bool operator !=(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem != w2.SekundyOgolem; }
		public static bool operator <(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem < w2.SekundyOgolem; }
		public static bool operator >(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem > w2.SekundyOgolem; }
		public static bool operator <=(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem <= w2.SekundyOgolem; }
		public static bool operator >=(WymiarCzasuHMS w1, WymiarCzasuHMS w2) { return w1.SekundyOgolem >= w2.SekundyOgolem; }
		/// <summary>Pozwala dodać wymiar do daty (DateTime.Add).</summary>
		public static implicit operator TimeSpan(WymiarCzasuHMS w) { return w.TimeSpan; }

		public int CompareTo(WymiarCzasuHMS other) { return this.SekundyOgolem.CompareTo(other.SekundyOgolem); }
		public int CompareTo(object obj) { return obj is WymiarCzasuHMS ? CompareTo((WymiarCzasuHMS)obj) : 1; }
		public override bool Equals(object obj) { return obj is WymiarCzasuHMS && ((WymiarCzasuHMS)obj).SekundyOgolem == this.SekundyOgolem; }
		public override int GetHashCode() { return this.SekundyOgolem.GetHashCode(); }
		/// <summary>Postać "g:mm", z minusem dla wymiaru ujemnego.</summary>
		public override string ToString() {
			long s = Math.Abs(this.SekundyOgolem);
			return (this.SekundyOgolem < 0 ? "-" : "") + (s / 3600).ToString() + ":" + (s % 3600 / 60).ToString("00");
		}
	}
}
