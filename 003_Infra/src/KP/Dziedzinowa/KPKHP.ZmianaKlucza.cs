// Część klasy KPKHP: zapis zmiany historii umowy, której data zmiany (część klucza) też się zmieniła
// (umowy cywilnoprawne, CntrlUC: zmiana daty rozpoczęcia lub zakończenia umowy).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKHP
    {
        /// <summary>Zapisuje zmianę wpisu historii zapisanego dotąd z datą zmiany dataZmianyPoprzednia (przenosi go na bieżącą datę zmiany).</summary>
        public bool Modyfikuj(DateTime dataZmianyPoprzednia)
        {
            if (dataZmianyPoprzednia != dataZmiany)
                baza.PolBezW("update KPKHP set DataZmiany=@0 where NrEwid=@1 AND TypUmowy=@2 AND NrUmowy=@3 AND DataZmiany=@4",
                    dataZmiany, DbType.DateTime, 8, nrEwid, DbType.Int32, 4, typUmowy.ToString(), DbType.StringFixedLength, 1,
                    nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length), dataZmianyPoprzednia, DbType.DateTime, 8);
            return Modyfikuj();
        }
    }
}
