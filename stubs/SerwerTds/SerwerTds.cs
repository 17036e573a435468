// Stand-in for a foreign SQL Server read through System.Data.SqlClient (the Dormenex import of GenerSQL,
// FrmDormenexPobierz, which reads the tables of another HR system): a small TDS 7.4 listener on
// 127.0.0.1 that answers each SQL batch by running it (after the T-SQL rewrite of Stubs.SqlServer) on a
// MariaDB database and sending the rows back as TDS tokens (COLMETADATA, ROW, DONE; an error as ERROR).
// The login is accepted as given and encryption is declined (PRELOGIN answers ENCRYPT_NOT_SUP).
// Column types sent: nvarchar (text), decimal, datetime, time, int/bigint; other values go as text.
// Started by whoever needs it (a test) with the MariaDB connection; the client's Data Source is then
// "127.0.0.1,<Port>".
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

namespace Stubs.SerwerTds
{
	public sealed class SerwerTds : IDisposable
	{
		const int RozmiarPakietu = 4096;
		const byte TypOdpowiedz = 0x04, TypBatch = 0x01, TypLogin = 0x10, TypPrelogin = 0x12, TypAttention = 0x06;
		readonly TcpListener nasluch;
		readonly string polaczenieMariaDb;
		volatile bool zatrzymany;

		/// <summary>Port, na którym serwer słucha (127.0.0.1).</summary>
		public int Port { get { return ((IPEndPoint)nasluch.LocalEndpoint).Port; } }

		/// <param name="polaczenieMariaDb">Połączenie MySqlConnector z bazą, w której wykonywane są zapytania.</param>
		/// <param name="port">Port (0 - wolny, wybrany przez system).</param>
		public SerwerTds(string polaczenieMariaDb, int port = 0)
		{
			this.polaczenieMariaDb = polaczenieMariaDb;
			nasluch = new TcpListener(IPAddress.Loopback, port);
			nasluch.Start();
			new Thread(Przyjmuj) { IsBackground = true, Name = "SerwerTds" }.Start();
		}

		public void Dispose()
		{
			zatrzymany = true;
			nasluch.Stop();
		}

		void Przyjmuj()
		{
			while (!zatrzymany)
			{
				TcpClient klient;
				try { klient = nasluch.AcceptTcpClient(); }
				catch (Exception) { return; }
				new Thread(() => Obsluz(klient)) { IsBackground = true, Name = "SerwerTds klient" }.Start();
			}
		}

		void Obsluz(TcpClient klient)
		{
			using (klient)
			using (NetworkStream s = klient.GetStream())
			{
				try
				{
					byte typ;
					byte[] dane;
					while (CzytajKomunikat(s, out typ, out dane))
					{
						switch (typ)
						{
							case TypPrelogin: Wyslij(s, Prelogin()); break;
							case TypLogin: Wyslij(s, Logowanie()); break;
							case TypBatch: Wyslij(s, Wykonaj(TekstPolecenia(dane))); break;
							case TypAttention: Wyslij(s, Done(0x0020, 0, 0)); break;
							default: Wyslij(s, Blad(Blad0("Nieobsługiwany rodzaj komunikatu TDS: 0x" + typ.ToString("X2")))); break;
						}
					}
				}
				catch (Exception) { }   // połączenie zerwane lub komunikat nie do odczytania: koniec połączenia
			}
		}

		#region Pakiety

		/// <summary>Czyta jeden komunikat (pakiety do znacznika końca); false - klient zamknął połączenie.</summary>
		static bool CzytajKomunikat(Stream s, out byte typ, out byte[] dane)
		{
			MemoryStream m = new MemoryStream();
			typ = 0;
			dane = null;
			byte[] naglowek = new byte[8];
			while (true)
			{
				if (!Czytaj(s, naglowek, 8))
					return false;
				typ = naglowek[0];
				int dlugosc = (naglowek[2] << 8) | naglowek[3];
				byte[] tresc = new byte[dlugosc - 8];
				if (!Czytaj(s, tresc, tresc.Length))
					return false;
				m.Write(tresc, 0, tresc.Length);
				if ((naglowek[1] & 0x01) != 0)
					break;
			}
			dane = m.ToArray();
			return true;
		}

		static bool Czytaj(Stream s, byte[] bufor, int ile)
		{
			int jest = 0;
			while (jest < ile)
			{
				int n = s.Read(bufor, jest, ile - jest);
				if (n <= 0)
					return false;
				jest += n;
			}
			return true;
		}

		/// <summary>Wysyła odpowiedź w pakietach po RozmiarPakietu bajtów.</summary>
		static void Wyslij(Stream s, byte[] dane)
		{
			int poz = 0, nr = 1;
			do
			{
				int ile = Math.Min(RozmiarPakietu - 8, dane.Length - poz);
				bool ostatni = poz + ile >= dane.Length;
				byte[] pakiet = new byte[ile + 8];
				pakiet[0] = TypOdpowiedz;
				pakiet[1] = (byte)(ostatni ? 0x01 : 0x00);
				pakiet[2] = (byte)(pakiet.Length >> 8);
				pakiet[3] = (byte)pakiet.Length;
				pakiet[6] = (byte)nr++;
				Array.Copy(dane, poz, pakiet, 8, ile);
				s.Write(pakiet, 0, pakiet.Length);
				poz += ile;
			} while (poz < dane.Length);
			s.Flush();
		}

		#endregion

		#region Logowanie

		static byte[] Prelogin()
		{
			// Opcje: VERSION (6 bajtów), ENCRYPTION (1: NOT_SUP), INSTOPT (1), MARS (1); potem dane.
			byte[][] wartosci = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
			byte[] znaczniki = { 0, 1, 2, 4 };
			BinaryWriter w = Pisarz();
			int poz = znaczniki.Length * 5 + 1;
			for (int i = 0; i < znaczniki.Length; i++)
			{
				w.Write(znaczniki[i]);
				PiszBE(w, (ushort)poz);
				PiszBE(w, (ushort)wartosci[i].Length);
				poz += wartosci[i].Length;
			}
			w.Write((byte)0xFF);
			foreach (byte[] b in wartosci)
				w.Write(b);
			return Bajty(w);
		}

		static byte[] Logowanie()
		{
			BinaryWriter w = Pisarz();
			// ENVCHANGE: rozmiar pakietu.
			byte[] nowy = Ucs(RozmiarPakietu.ToString()), stary = Ucs(RozmiarPakietu.ToString());
			w.Write((byte)0xE3);
			w.Write((ushort)(1 + 1 + nowy.Length + 1 + stary.Length));
			w.Write((byte)4);
			w.Write((byte)(nowy.Length / 2)); w.Write(nowy);
			w.Write((byte)(stary.Length / 2)); w.Write(stary);
			// LOGINACK: interfejs SQL, TDS 7.4, nazwa i wersja serwera.
			byte[] nazwa = Ucs("SerwerTds");
			w.Write((byte)0xAD);
			w.Write((ushort)(1 + 4 + 1 + nazwa.Length + 4));
			w.Write((byte)1);
			w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			w.Write((byte)(nazwa.Length / 2)); w.Write(nazwa);
			w.Write(new byte[] { 15, 0, 0, 0 });
			w.Write(Done(0, 0, 0));
			return Bajty(w);
		}

		/// <summary>Tekst wsadu SQL: po nagłówkach ALL_HEADERS (ich długość w pierwszych 4 bajtach), UCS-2.</summary>
		static string TekstPolecenia(byte[] dane)
		{
			int naglowki = BitConverter.ToInt32(dane, 0);
			if (naglowki < 4 || naglowki > dane.Length)
				naglowki = 0;
			return Encoding.Unicode.GetString(dane, naglowki, dane.Length - naglowki);
		}

		#endregion

		#region Wykonanie

		/// <summary>Wykonuje wsad w bazie MariaDB; każdy wynik jako COLMETADATA i wiersze, na końcu DONE.</summary>
		byte[] Wykonaj(string sql)
		{
			BinaryWriter w = Pisarz();
			try
			{
				using (MySqlConnection p = new MySqlConnection(polaczenieMariaDb))
				{
					p.Open();
					using (MySqlCommand k = new MySqlCommand(Stubs.SqlServer.PrzepisanieTSql.Przepisz(sql), p))
					using (MySqlDataReader r = k.ExecuteReader())
					{
						do
						{
							if (r.FieldCount == 0)
								continue;
							Kolumna[] kolumny = Kolumny(r);
							w.Write((byte)0x81);
							w.Write((ushort)kolumny.Length);
							foreach (Kolumna kol in kolumny)
								kol.PiszOpis(w);
							long wierszy = 0;
							while (r.Read())
							{
								w.Write((byte)0xD1);
								for (int i = 0; i < kolumny.Length; i++)
									kolumny[i].PiszWartosc(w, r.GetValue(i));
								wierszy++;
							}
							w.Write(Done(0x0011, 0xC1, wierszy));
						} while (r.NextResult());
						w.Write(Done(0x0010, 0xC1, Math.Max(0, r.RecordsAffected)));
					}
				}
			}
			catch (Exception e)
			{
				return Blad(Blad0(e.Message));
			}
			return Bajty(w);
		}

		static Kolumna[] Kolumny(MySqlDataReader r)
		{
			DataTable schemat = r.GetSchemaTable();
			Kolumna[] kolumny = new Kolumna[r.FieldCount];
			for (int i = 0; i < kolumny.Length; i++)
			{
				object skala = schemat.Rows[i]["NumericScale"];
				kolumny[i] = new Kolumna(r.GetName(i), r.GetFieldType(i), skala is DBNull ? 0 : Convert.ToInt32(skala));
			}
			return kolumny;
		}

		/// <summary>Kolumna wyniku: typ TDS z typu .NET wartości MariaDB.</summary>
		sealed class Kolumna
		{
			readonly string nazwa;
			readonly Type typ;
			readonly int skala;
			static readonly DateTime Poczatek = new DateTime(1900, 1, 1);

			public Kolumna(string nazwa, Type typ, int skala)
			{
				this.nazwa = nazwa;
				this.typ = typ;
				this.skala = Math.Min(skala, 28);
			}

			bool Calkowita { get { return typ == typeof(int) || typ == typeof(long) || typ == typeof(short) || typ == typeof(sbyte) || typ == typeof(uint) || typ == typeof(ushort) || typ == typeof(byte); } }

			int Dlugosc { get { return typ == typeof(long) || typ == typeof(uint) ? 8 : 4; } }

			public void PiszOpis(BinaryWriter w)
			{
				w.Write((uint)0);          // UserType
				w.Write((ushort)0x0001);   // Flags: nullable
				if (typ == typeof(decimal)) { w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write((byte)skala); }
				else if (typ == typeof(DateTime)) { w.Write((byte)0x6F); w.Write((byte)8); }
				else if (typ == typeof(TimeSpan)) { w.Write((byte)0x29); w.Write((byte)7); }
				else if (Calkowita) { w.Write((byte)0x26); w.Write((byte)Dlugosc); }
				else { w.Write((byte)0xE7); w.Write((ushort)8000); w.Write(new byte[] { 0x15, 0x04, 0xD0, 0x00, 0x34 }); }
				byte[] n = Ucs(nazwa);
				w.Write((byte)(n.Length / 2));
				w.Write(n);
			}

			public void PiszWartosc(BinaryWriter w, object v)
			{
				bool pusta = v == null || v is DBNull;
				if (typ == typeof(decimal))
				{
					if (pusta) { w.Write((byte)0); return; }
					decimal d = Convert.ToDecimal(v);
					decimal calk = decimal.Truncate(Math.Round(Math.Abs(d), skala) * Potega(skala));
					int[] bity = decimal.GetBits(calk);
					w.Write((byte)17);
					w.Write((byte)(d < 0 ? 0 : 1));
					w.Write(bity[0]); w.Write(bity[1]); w.Write(bity[2]); w.Write(0);
				}
				else if (typ == typeof(DateTime))
				{
					if (pusta) { w.Write((byte)0); return; }
					DateTime t = (DateTime)v;
					w.Write((byte)8);
					w.Write((int)(t.Date - Poczatek).TotalDays);
					w.Write((uint)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
				}
				else if (typ == typeof(TimeSpan))
				{
					if (pusta) { w.Write((byte)0); return; }
					long jednostki = ((TimeSpan)v).Ticks;   // skala 7: setki nanosekund
					w.Write((byte)5);
					for (int i = 0; i < 5; i++)
						w.Write((byte)(jednostki >> (8 * i)));
				}
				else if (Calkowita)
				{
					if (pusta) { w.Write((byte)0); return; }
					w.Write((byte)Dlugosc);
					if (Dlugosc == 4) w.Write(Convert.ToInt32(v)); else w.Write(Convert.ToInt64(v));
				}
				else
				{
					if (pusta) { w.Write((ushort)0xFFFF); return; }
					byte[] b = Ucs(v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
					if (b.Length > 8000)
						Array.Resize(ref b, 8000);
					w.Write((ushort)b.Length);
					w.Write(b);
				}
			}

			static decimal Potega(int n)
			{
				decimal p = 1;
				for (int i = 0; i < n; i++)
					p *= 10;
				return p;
			}
		}

		#endregion

		#region Tokeny

		static byte[] Done(ushort status, ushort polecenie, long wierszy)
		{
			BinaryWriter w = Pisarz();
			w.Write((byte)0xFD);
			w.Write(status);
			w.Write(polecenie);
			w.Write(wierszy);
			return Bajty(w);
		}

		/// <summary>Token ERROR (numer 50000, klasa 16) z komunikatem.</summary>
		static byte[] Blad0(string komunikat)
		{
			byte[] tekst = Ucs(komunikat.Length > 2000 ? komunikat.Substring(0, 2000) : komunikat);
			byte[] serwer = Ucs("SerwerTds");
			BinaryWriter w = Pisarz();
			w.Write((byte)0xAA);
			w.Write((ushort)(4 + 1 + 1 + 2 + tekst.Length + 1 + serwer.Length + 1 + 4));
			w.Write(50000);
			w.Write((byte)1);
			w.Write((byte)16);
			w.Write((ushort)(tekst.Length / 2)); w.Write(tekst);
			w.Write((byte)(serwer.Length / 2)); w.Write(serwer);
			w.Write((byte)0);
			w.Write(1);
			return Bajty(w);
		}

		static byte[] Blad(byte[] tokenBledu)
		{
			BinaryWriter w = Pisarz();
			w.Write(tokenBledu);
			w.Write(Done(0x0002, 0, 0));
			return Bajty(w);
		}

		static byte[] Ucs(string s) { return Encoding.Unicode.GetBytes(s); }

		static BinaryWriter Pisarz() { return new BinaryWriter(new MemoryStream(), Encoding.Unicode); }

		static byte[] Bajty(BinaryWriter w) { w.Flush(); return ((MemoryStream)w.BaseStream).ToArray(); }

		static void PiszBE(BinaryWriter w, ushort v) { w.Write((byte)(v >> 8)); w.Write((byte)v); }

		#endregion
	}
}
