// Dokument kadrowy z wiersza danych (akceptacja dokumentów seryjnego wydruku, CntrlPrzetwarzanieSeryjne.ZaakceptujDokumenty).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPDokPrac
    {
        /// <summary>Dokument z wiersza o kolumnach tabeli KPDokPrac.</summary>
        public static KPDokPrac DataRow2KPDokPrac(DataRow r)
        {
            // TypUmowy is read as text: an empty or DBNull value gives a null typUmowy, and
            // otherwise only the first character is kept, so "UP" would become 'U'.
            string tu = Tekst(r["TypUmowy"]);
            // Arguments follow the column order of Kolumny, the same mapping as in DajObiekt, so a
            // column added there must be added here too. NrEwid, Rok and LpDok go through
            // Convert.ToInt32, and BlokadaEdycji goes through Convert.ToBoolean, so a DBNull in
            // any of them makes the conversion throw.
            return new KPDokPrac(Tekst(r["TypDok"]), Tekst(r["SymbolDok"]), Tekst(r["NazwaDok"]), tu.Length > 0 ? tu[0] : (char?)null,
                Convert.ToInt32(r["NrEwid"]), Tekst(r["NrUmowy"]), Convert.ToInt32(r["Rok"]), Tekst(r["SymbolDziennika"]),
                Convert.ToInt32(r["LpDok"]), Data(r["DataDokumentu"]), Data(r["DataUtworzenia"]), Data(r["Data1Druk"]),
                Data(r["DataDruk"]), Data(r["DataAkcept"]), Data(r["DataBlokowania"]), Data(r["DataPrzekazania"]),
                Convert.ToBoolean(r["BlokadaEdycji"]), Tekst(r["OperAkcept"]), Tekst(r["Komentarz"]), Tekst(r["OpisDok"]),
                Tekst(r["Oper"]), Data(r["DataCzas"]));
        }
    }
}
