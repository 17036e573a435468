// Część klasy KPKUPiC dająca krótkie dane umowy (KrotkieDaneUmowy); osobno, bo wchodzi do budowy
// razem z modelem KrotkieDaneUmowy.
using System;
using System.Data;
using Infra.Typy;
using Infra.XInfra.XKP;
using Infra.XInfra.XKP.StrukturyDanychKP;
using Infra.KP.Wspolne.Model;
using static Infra.Bazy.ParametryZapytania;

namespace Infra.KP.Dziedzinowa
{
    public partial class KPKUPiC
    {
        /// <summary>Krótkie dane umowy z nazwą rodzaju umowy i sposobu jej zakończenia; brak umowy - null.</summary>
        public static KrotkieDaneUmowy DajKrotkieDaneUmowy(UmowaIdentyfikator umowaId)
        {
            if (umowaId == null) return null;
            KPKUPiC u = DajObiekt(umowaId.TypUmowyKod, umowaId.NrEwid, umowaId.NrUmowy);
            return u == null ? null : DajKrotkieDaneUmowy(u);
        }

        /// <summary>Krótkie dane umowy (nazwy ze słowników KPSlUmowy i KPSlZUmowy).</summary>
        internal static KrotkieDaneUmowy DajKrotkieDaneUmowy(KPKUPiC u)
        {
            KrotkieDaneUmowy k = new KrotkieDaneUmowy();
            k.TypUmowy = u.typUmowy;
            k.NrEwid = u.nrEwid;
            k.NrUmowy = u.nrUmowy;
            k.PodstDodat = u.podstDodat;
            k.KodUmowy = u.kodUmowy;
            k.DataUmowyOd = u.dataUmowyOd;
            k.DataUmowyDo = u.dataUmowyDo > XKPConst.DataMinimalna ? (DateTime?)u.dataUmowyDo : null;
            k.DataZakoncz = u.dataZakoncz > XKPConst.DataMinimalna ? (DateTime?)u.dataZakoncz : null;
            k.KodZakoncz = string.IsNullOrEmpty(u.kodZakoncz) ? null : u.kodZakoncz;
            k.NazwaUmowy = baza.PolDajStr("select Nazwa from KPSlUmowy where TypUmowy=@0 AND Kod=@1", Razem(Znak(u.typUmowy), Tekst(u.kodUmowy)));
            if (k.KodZakoncz != null)
                k.NazwaZakonczeniaUmowy = baza.PolDajStr("select Nazwa from KPSlZUmowy where TypUmowy=@0 AND Kod=@1 AND DataZmUstawy<=@2 order by DataZmUstawy desc",
                    Razem(Znak(u.typUmowy), Tekst(u.kodZakoncz), Data(u.dataZakoncz)));
            return k;
        }

        /// <summary>
        /// Domyślna umowa osoby w danym typie (i grupie podstawowa/dodatkowa, gdy podana) w okresie
        /// (gdy podany): spośród umów obowiązujących w okresie najpierw podstawowa, potem najpóźniej
        /// rozpoczęta. Brak - null.
        /// </summary>
        public static KrotkieDaneUmowy DajDomyslnaUmowe(int nrEwid, TypUmowyEnum typUmowy, TypUmowyOPraceEnum? typUmowyOPrace, PrzedzialCzasu okres)
        {
            string sql = "select " + Kolumny + " from KPKUPiC where NrEwid=@0";
            if (typUmowy != TypUmowyEnum.Oba) sql += " AND TypUmowy=@1";
            if (typUmowyOPrace.HasValue && typUmowyOPrace.Value != TypUmowyOPraceEnum.Wszystkie) sql += " AND PodstDodat=@2";
            if (okres != null) sql += " AND " + WarunekOkresu("@3", "@4");
            DateTime od = okres != null && okres.DataOd.HasValue ? okres.DataOd.Value.Date : XKPConst.DataMinimalna;
            DateTime @do = okres != null && okres.DataDo.HasValue ? okres.DataDo.Value.Date : XKPConst.DataMaksymalna;
            KPKUPiC u = Pierwszy(baza.PolDajDT_DA(sql + " order by PodstDodat desc, DataUmowyOd desc",
                Razem(Liczba(nrEwid), Znak(typUmowy == TypUmowyEnum.Oba ? '1' : typUmowy.DajKod()[0]),
                    Znak(typUmowyOPrace.HasValue && typUmowyOPrace.Value != TypUmowyOPraceEnum.Wszystkie ? typUmowyOPrace.Value.DajKod()[0] : 'P'),
                    Data(od), Data(@do))));
            return u == null ? null : DajKrotkieDaneUmowy(u);
        }

        /// <summary>Domyślna umowa osoby (dowolnego typu, obowiązująca dziś, a bez takiej - ostatnia).</summary>
        public static KrotkieDaneUmowy DajDomyslnaUmowe(int nrEwid)
        {
            KrotkieDaneUmowy k = DajDomyslnaUmowe(nrEwid, TypUmowyEnum.Oba, null, new PrzedzialCzasu(DateTime.Today, DateTime.Today));
            return k ?? DajDomyslnaUmowe(nrEwid, TypUmowyEnum.Oba, null, null);
        }

    }
}
