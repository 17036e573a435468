// Wiersz okna wyboru dokumentów do seryjnego wydruku (FrmWyborDokumentowDrukUmowy): osoba, data zmiany, czy drukować.
using System;
using System.Data;

namespace Infra.KP.PrzetwarzanieSeryjne.Model
{
    public class WyborDokumentuDruk
    {
        /// <summary>Wiersz zbioru danych do wydruku, który ten wybór przedstawia.</summary>
        public DataRow DataRow { get; set; }
        public bool Drukowac { get; set; }
        public int NrEwid { get; set; }
        public string Nazwisko { get; set; }
        public string Imie { get; set; }
        public string Imie2 { get; set; }
        public DateTime DataZmiany { get; set; }
    }
}
