// Część klasy KPKUPiC: zapis zmiany umowy, której klucz (typ, osoba, numer) też się zmienił (umowy cywilnoprawne,
// CntrlUC.Modyfikuj: zmiana umowy zapisanej pod starym kluczem).
using System;
using System.Data;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>Zapisuje umowę zapisaną dotąd pod kluczem (typUmowyPoprz, nrEwidPoprz, nrUmowyPoprz), przenosząc ją na bieżący klucz.</summary>
        public bool Modyfikuj(char typUmowyPoprz, int nrEwidPoprz, string nrUmowyPoprz)
        {
            if (typUmowyPoprz != typUmowy || nrEwidPoprz != nrEwid || nrUmowyPoprz != nrUmowy)
                baza.PolBezW("update KPKUPiC set TypUmowy=@0, NrEwid=@1, NrUmowy=@2 where TypUmowy=@3 AND NrEwid=@4 AND NrUmowy=@5",
                    typUmowy.ToString(), DbType.StringFixedLength, 1, nrEwid, DbType.Int32, 4, nrUmowy ?? "", DbType.AnsiString, Math.Max(1, (nrUmowy ?? "").Length),
                    typUmowyPoprz.ToString(), DbType.StringFixedLength, 1, nrEwidPoprz, DbType.Int32, 4, nrUmowyPoprz ?? "", DbType.AnsiString, Math.Max(1, (nrUmowyPoprz ?? "").Length));
            return Modyfikuj();
        }
    }
}
