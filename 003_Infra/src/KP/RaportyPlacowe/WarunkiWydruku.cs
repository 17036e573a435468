/*
 * Holds the filters and layout options chosen for a payroll report print, and turns them into
 * readable label-and-value pairs. Most options are single-character codes. DajOpisWarunkow maps
 * each known code to a Polish description and falls back to the raw character for any other code.
 * Organisational filters are described only when Wariant is 2, and layout and summation levels
 * only when the caller asks for them. Text filters that are null or empty are shown as "Wszystkie"
 * through DajOpisWartosci.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra.KP.ListaPlac.Rejestr;
using Infra.Typy;

namespace Infra.KP.RaportyPlacowe
{
    public class WarunkiWydruku
    {
        public int NrRaportu { get; set; }
        /// <summary>
        /// Wariant 2 turns on the organisational filter lines in DajOpisWarunkow; any other value
        /// leaves them out.
        /// </summary>
        public int Wariant { get; set; } 

        public char RejestrLp { get; set; }

        public char GrupaUmow { get; set; }

        public char SumowanieWg { get; set; }

        public DateTime OkresZestawieniaOd { get; set; }

        public DateTime OkresZestawieniaDo { get; set; }

        /// <summary>
        /// Null means no restriction on lists and is described as "Wszystkie"; an empty array gives
        /// an empty description.
        /// </summary>
        public ListaPlacId[] ListyPlac { get; set; } 

        public bool CzyWalutaBialansowa { get; set; }

        /// <summary>
        /// Shown as the currency only when CzyWalutaBialansowa is false.
        /// </summary>
        public string SymbolWaluty { get; set; } 

        public string Zaklad { get; set; } 

        public string MiejsceWyplaty { get; set; } 

        public short? NrDefModeluSO { get; set; } 

        /// <summary>
        /// Described only when NrDefModeluSO also has a value.
        /// </summary>
        public short? LpPozGaleziModeluSO { get; set; } 

        public short? LpPrezGaleziModeluSO { get; set; } 

        public string SystemWynagradzania { get; set; } 

        public string RodzajUmowy { get; set; } 

        public char? RodzajStanowisk { get; set; } 

        public char? RodzajEtatu { get; set; } 

        public char TerminUmowy { get; set; }

        public char Niepelnosprawnosc { get; set; }

        public char KryteriumUporzadkowaniaOsob { get; set; } 

        public char PoziomSumowaniaOsoby { get; set; } 

        public char PoziomSumowaniaSkladniki { get; set; }

        public char PoziomSumowaniaOkres { get; set; }

        public char UkladWydruku { get; set; } 

        public int? NrEwid { get; set; } //akceptuj null - żeby wydruk działał z instalacji starszej wersji

        /// <summary>
        /// Builds the description of the print conditions in a fixed order, and the returned array
        /// keeps that order, so moving a block changes where its line appears. The opis variable is
        /// reused and is assigned on every branch before each Add.
        /// </summary>
        public KodOpis[] DajOpisWarunkow(bool dodajOpisUkladuWydruku)
        {
            List<KodOpis> lista = new List<KodOpis>();
            // The report number always opens the list, whatever the variant.
            lista.Add(new KodOpis("Numer raportu", NrRaportu.ToString()));
            string opis;
            switch(RejestrLp)
            {
                case 'P': opis = "Umowy o pracę"; break;
                case 'C': opis = "Umowy cywilnoprawne"; break;
                case 'W': opis = "Wszystkie"; break;
                // Any code other than P, C and W is shown as the raw character, the same fallback
                // every switch below uses.
                default: opis = RejestrLp.ToString(); break;
            }
            lista.Add(new KodOpis("Rejestr listy płac", opis));
            switch (GrupaUmow)
            {
                case 'P': opis = "Podstawowe"; break;
                case 'D': opis = "Dodatkowe"; break;
                case 'W': opis = "Wszystkie"; break;
                default: opis = GrupaUmow.ToString(); break;
            }
            lista.Add(new KodOpis("Grupa umów", opis));
            switch (SumowanieWg)
            {
                case 'O': opis = "Obrachunkowo"; break;
                case 'D': opis = "Daty wypłaty"; break;
                case 'N': opis = "Należnego miesiąca"; break;
                default: opis = SumowanieWg.ToString(); break;
            }
            lista.Add(new KodOpis("Sumowanie według", opis));
            
            // ToShortDateString follows the current culture, so the range text differs between
            // locales.
            lista.Add(new KodOpis("Okres zestawienia", OkresZestawieniaOd.ToShortDateString() + " - " + OkresZestawieniaDo.ToShortDateString()));
            if (ListyPlac == null) opis = "Wszystkie";
            else opis = String.Join(", ", ListyPlac.Select(l => String.Format("{0:0000}/{1:00}/{2}", l.RokObrach, l.McObrach, l.NrListy)));
            lista.Add(new KodOpis("Listy płac", opis));

            if (CzyWalutaBialansowa)
                opis = "Bilansowa";
            else
                opis = SymbolWaluty;
            lista.Add(new KodOpis("Waluta", opis));
            // Zakład, payment place, pay system and contract type always appear in variant 2,
            // shown as "Wszystkie" when unset. The other filters in this block depend on their own
            // values.
            if (Wariant == 2)
            {
                lista.Add(new KodOpis("Zakład", DajOpisWartosci(Zaklad)));
                lista.Add(new KodOpis("Miejsce wypłaty", DajOpisWartosci(MiejsceWyplaty)));
                if (NrDefModeluSO != null)
                {
                    lista.Add(new KodOpis("Model struktury org.", NrDefModeluSO.Value.ToString()));

                    if (LpPozGaleziModeluSO != null)
                        lista.Add(new KodOpis("Gałąź modelu struktury org.", LpPozGaleziModeluSO.Value.ToString()));

                }
                lista.Add(new KodOpis("System wynagradzania", DajOpisWartosci(SystemWynagradzania)));
                lista.Add(new KodOpis("Rodzaj umowy", DajOpisWartosci(RodzajUmowy)));
                if (RodzajStanowisk != null)
                {
                    switch (RodzajStanowisk.Value)
                    {
                        case 'W': opis = "Wszystkie"; break;
                        case 'R': opis = "Robotnicze"; break;
                        case 'N': opis = "Nierobotnicze"; break;
                        // The nullable's ToString yields the character itself here because the
                        // value is known to be non-null.
                        default: opis = RodzajStanowisk.ToString(); break;
                    }
                    lista.Add(new KodOpis("Rodzaj stanowisk", opis));
                }
                if (RodzajEtatu != null)
                {
                    switch (RodzajEtatu)
                    {
                        case 'P': opis = "Pełne"; break;
                        case 'N': opis = "Niepełne"; break;
                        case 'W': opis = "Wszystkie"; break;
                        default: opis = RodzajEtatu.ToString(); break;
                    }
                    lista.Add(new KodOpis("Rodzaj etatu", opis));
                }
                switch (TerminUmowy)
                {
                    case 'W': opis = "Wszystkie"; break;
                    case 'B': opis = "Bezterminowe"; break;
                    case 'T': opis = "Terminowe"; break;
                    default: opis = TerminUmowy.ToString(); break;
                }
                lista.Add(new KodOpis("Termin umowy", opis));
                // 'W' means no filter, so this line is left out entirely rather than shown.
                if (Niepelnosprawnosc != 'W')
                {
                    switch (Niepelnosprawnosc)
                    {
                        case 'N': opis = "Osoby z ważnym stopniem niepełnosprawności w okresie raportu"; break;
                        default: opis = Niepelnosprawnosc.ToString(); break;
                    }
                    lista.Add(new KodOpis("Niepełnosprawność", opis));
                }
                
              
            }

            // The ordering criterion is added in every variant.
            switch (KryteriumUporzadkowaniaOsob)
            {
                case '1': opis = "Miejsce wypłaty"; break;
                case '2': opis = "Struktura organizacyjna"; break;
                case '3': opis = "Rodzaj umowy"; break;
                default: opis = KryteriumUporzadkowaniaOsob.ToString(); break;
            }
            lista.Add(new KodOpis("Kryterium uporządkowania osób", opis));


            // The layout and the three summation levels are appended last, after the person
            // ordering criterion.
            if (dodajOpisUkladuWydruku)
            {
                switch (UkladWydruku)
                {
                    case 'A': opis = "Składniki / Miesiące"; break;
                    case 'B': opis = "Miesiące / Składniki"; break;
                    default: opis = UkladWydruku.ToString(); break;
                }
                lista.Add(new KodOpis("Układ wydruku", opis));
                switch (PoziomSumowaniaOsoby)
                {
                    case 'I': opis = "Imienne"; break;
                    case 'Z': opis = "Sumy zbiorcze na kryterium"; break;
                    default: opis = PoziomSumowaniaOsoby.ToString(); break;
                }
                lista.Add(new KodOpis("Poziom sumowania - osoby", opis));
                switch (PoziomSumowaniaSkladniki)
                {
                    case 'S': opis = "Suma dla składnika"; break;
                    case 'K': opis = "Suma dla kolumny"; break;
                    default: opis = PoziomSumowaniaSkladniki.ToString(); break;
                }
                lista.Add(new KodOpis("Poziom sumowania - składniki", opis));
                switch (PoziomSumowaniaOkres)
                {
                    case 'M': opis = "Suma dla miesiąca"; break;
                    case 'N': opis = "Narastająco"; break;
                    default: opis = PoziomSumowaniaOkres.ToString(); break;
                }
                lista.Add(new KodOpis("Poziom sumowania - okres", opis));
            }
            
            return lista.ToArray();
        }

        string DajOpisWartosci(string wartosc)
        {
            // Only null and the empty string count as unset; whitespace is shown as is.
            return wartosc == null || wartosc == "" ? "Wszystkie" : wartosc;
        }
    }
}
