// Przydziały umów do kont i stanowisk kosztów dla okna przydziału (CntrlKPZATR_StKosz,
// FrmKPZATR_StKosz): umowy z przydziałem obowiązującym w dniu, zmiana zapisanego przydziału.
// Brakowały w częściach; metody z wywołań.
using System;
using System.Data;
using Infra.KP.Kadry.KPZATR_Stkosz;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiCStKosz
    {
        /// <summary>
        /// Umowy osób (KPKUPiC) z komórką i stanowiskiem z historii pracy oraz przydziałem do konta
        /// i stanowiska kosztów obowiązującymi w dniu. Bez "wszystkie" - tylko umowy trwające w dniu;
        /// tylkoTypUmowy1 - tylko umowy o pracę; tylkoBrakujace - tylko umowy bez przydziału.
        /// </summary>
        public static void DajUmowySTKosz(DSKPZATR_StKosz ds, DateTime dataZmiany, bool tylkoTypUmowy1, bool tylkoBrakujace, bool wszystkie)
        {
            string sql = "select u.NrEwid, u.TypUmowy, u.NrUmowy, u.KodUmowy, u.PodstDodat, x.Nazwisko, x.Imie1, h.Komorka, h.StanowPr,"
                + " s.DataZmiany, s.KontoKosztow, s.SyZak, s.SyStan, s.SyZlec"
                + " from KPKUPiC u left join XKOP x on x.SySlow='XKP' AND x.NrEwid=u.NrEwid"
                + " left join KPKHP h on h.NrEwid=u.NrEwid AND h.TypUmowy=u.TypUmowy AND h.NrUmowy=u.NrUmowy AND h.DataZmiany="
                + "(select max(h2.DataZmiany) from KPKHP h2 where h2.NrEwid=u.NrEwid AND h2.TypUmowy=u.TypUmowy AND h2.NrUmowy=u.NrUmowy AND h2.DataZmiany<=@0)"
                + " left join KPKUPiCStKosz s on s.NrEwid=u.NrEwid AND s.TypUmowy=u.TypUmowy AND s.NrUmowy=u.NrUmowy AND s.DataZmiany="
                + "(select max(s2.DataZmiany) from KPKUPiCStKosz s2 where s2.NrEwid=u.NrEwid AND s2.TypUmowy=u.TypUmowy AND s2.NrUmowy=u.NrUmowy AND s2.DataZmiany<=@0)"
                + " where 1=1";
            if (!wszystkie) sql += " AND u.DataUmowyOd<=@0 AND coalesce(u.DataZakoncz, u.DataUmowyDo, '9999-12-31')>=@0";
            if (tylkoTypUmowy1) sql += " AND u.TypUmowy='1'";
            if (tylkoBrakujace) sql += " AND s.NrEwid is null";
            DataTable dt = baza.PolDajDT_DA(sql + " order by x.Nazwisko, x.Imie1, u.NrEwid, u.DataUmowyOd", Data(dataZmiany.Date));
            foreach (DataRow r in dt.Rows)
            {
                DSKPZATR_StKosz.KPKUPiCStKoszRow w = ds.KPKUPiCStKosz.NewKPKUPiCStKoszRow();
                w.NrEwid = Convert.ToInt32(r["NrEwid"]);
                w.TypUmowy = Napis(r, "TypUmowy");
                w.NrUmowy = Napis(r, "NrUmowy");
                w.KodUmowy = Napis(r, "KodUmowy");
                w.PodstDodat = Napis(r, "PodstDodat");
                w.ImieNazwisko = ((Napis(r, "Nazwisko") ?? "") + " " + (Napis(r, "Imie1") ?? "")).Trim();
                // Umowa bez komórki w historii (komórka nie jest wymagana): pusta, bo kontroler sprawdza uprawnienie do komórki każdej umowy.
                w.Komorka = Napis(r, "Komorka") ?? "";
                w.StanowPr = Napis(r, "StanowPr");
                if (!r.IsNull("DataZmiany")) w.DataZmiany = Convert.ToDateTime(r["DataZmiany"]);
                w.KontoKosztow = Napis(r, "KontoKosztow");
                w.SyZak = Napis(r, "SyZak");
                w.SyStan = Napis(r, "SyStan");
                w.SyZlec = Napis(r, "SyZlec");
                ds.KPKUPiCStKosz.AddKPKUPiCStKoszRow(w);
            }
            ds.KPKUPiCStKosz.AcceptChanges();
        }

        /// <summary>Czy umowa ma przydział z tą datą zmiany w okresie.</summary>
        public static bool CzyIstnieje(int nrEwid, char typUmowy, string nrUmowy, int okresO, DateTime dataZmiany)
        {
            return baza.PolDajInt("select count(*) from KPKUPiCStKosz where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND OkresO=@3 AND DataZmiany=@4",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Data(dataZmiany))) > 0;
        }

        /// <summary>Zapisuje zmienione konto, zakład, stanowisko i zlecenie przydziału (klucz bez zmian).</summary>
        public bool Modyfikuj()
        {
            string operator_ = upr != null ? upr.Login : oper;
            baza.PolBezW("update KPKUPiCStKosz set KontoKosztow=@5, SyZak=@6, SyStan=@7, SyZlec=@8, Oper=@9, DataCzas=GetDate() where NrEwid=@0 AND TypUmowy=@1 AND NrUmowy=@2 AND OkresO=@3 AND DataZmiany=@4",
                Razem(Liczba(nrEwid), Znak(typUmowy), Tekst(nrUmowy), Liczba(okresO), Data(dataZmiany), Tekst(kontoKosztow),
                    Tekst(syZak), Tekst(syStan), Tekst(syZlec), Tekst(operator_ ?? " ")));
            return true;
        }
    }
}
