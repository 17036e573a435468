// Kontroler słownika miejscowości (XSlMiast): automatyczne wyszukanie albo dopisanie miejscowości
// podczas importu danych (GenerSQL ImportMagic.DajMiasto, ImportGrupowyTXT) oraz dane i zapis okna zmiany
// miejscowości (FrmXSlMiastDM), okno słownika miejscowości (FrmXSlMiast) kontrolki wyboru miejscowości
// (MiastaComboBox). Brakował w częściach; członkowie z wywołań.
using System;
using System.Windows.Forms;
using Infra.Bezpieczenstwo;

namespace Infra.XInfra
{
    /// <summary>Obsługa słownika miejscowości.</summary>
    public class CntrlXSlMiast
    {
        private Uprawnienia upr;

        public CntrlXSlMiast(Uprawnienia upr)
        {
            this.upr = upr;
        }

        /// <summary>Kontroler słownika miejscowości operatora.</summary>
        public static CntrlXSlMiast DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXSlMiast(upr);
        }

        /// <summary>Okno słownika miejscowości kraju syKraj (pusty - wszystkich): wybrana miejscowość albo null.</summary>
        public XSlMiast Szukaj(string syKraj, IWin32Window oknoRodzica)
        {
            return Szukaj(syKraj, -1, "", oknoRodzica);
        }

        /// <summary>Okno słownika miejscowości ustawione na miejscowości nrMiasta.</summary>
        public XSlMiast Szukaj(string syKraj, int nrMiasta, IWin32Window oknoRodzica)
        {
            return Szukaj(syKraj, nrMiasta, "", oknoRodzica);
        }

        /// <summary>Okno słownika miejscowości z nazwą do wyszukania (albo dopisania).</summary>
        public XSlMiast Szukaj(string syKraj, string nazwa, IWin32Window oknoRodzica)
        {
            return Szukaj(syKraj, -1, nazwa, oknoRodzica);
        }

        private XSlMiast Szukaj(string syKraj, int nrMiasta, string nazwa, IWin32Window oknoRodzica)
        {
            using (FrmXSlMiast okno = new FrmXSlMiast(upr, this))
                return okno.Szukaj(syKraj, nrMiasta, nazwa, oknoRodzica);
        }

        /// <summary>
        /// Miejscowość o nazwie w kraju (w Polsce także po kluczu nazwy); brak - dopisana pod
        /// następnym numerem z kodem pocztowym w komentarzu. Ujemna gmina: tylko wyszukanie. Gdy
        /// miejscowości nie ma i nie została dopisana, wynik ma numer 0.
        /// </summary>
        public XSlMiast DopiszMiastoAutomat(string nazwa, string kodPocztowy, string syKraj, string oper, int lpGmina)
        {
            nazwa = (nazwa ?? "").Trim();
            syKraj = string.IsNullOrEmpty(syKraj) ? "PL" : syKraj.Trim();
            if (nazwa == "")
                return new XSlMiast();
            int nr = XSlMiast.SzukajNMiastaWKraj(nazwa, syKraj);
            if (nr == 0 && syKraj == "PL")
                nr = XSlMiast.SzukajNMiastaPLpoKluczu(nazwa);
            if (nr > 0)
                return XSlMiast.DajObiekt(nr);
            if (lpGmina < 0)
                return new XSlMiast();
            XSlMiast miasto = new XSlMiast();
            miasto.nrMiasta = miasto.DajNumerKolejny();
            miasto.nMiasta = nazwa;
            miasto.lpGmina = lpGmina;
            miasto.nazwaKlucz = XSlMiast.ObliczNazwaKlucz(nazwa);
            miasto.syKraj = syKraj;
            miasto.komentarzKodPoczt = kodPocztowy ?? "";
            miasto.oper = upr != null ? upr.Login : oper;
            miasto.dataCzas = DateTime.Now;
            miasto.Dopisz();
            return miasto;
        }

        /// <summary>Listy okna zmiany miejscowości: państwa, województwa, powiaty, gminy i siatka gmin.</summary>
        internal void GetDataModyfikacja(DSXSlMiastModyfikacja ds)
        {
            ds.GminyGrid.Clear();
            ds.XSlGmin.Clear();
            ds.XSlPow.Clear();
            ds.XSlWoj.Clear();
            ds.XPanstwa.Clear();
            XPanstwa.DajWszystko(ds);
            XSlWoj.DajWszystko(ds);
            XSlPow.DajWszystko(ds);
            XSlGmin.DajWszystkoZPowiatemIWojewodztwem(ds);
        }

        /// <summary>
        /// Czy miejscowość można zmienić poza podziałem administracyjnym: nie odwołują się do niej adresy
        /// kontrahentów, firmy, banków ani urzędów skarbowych.
        /// </summary>
        internal bool SprawdzMozliwoscModyfikacji(XSlMiast ent)
        {
            return XSlMiast.IleOdwolan(ent.nrMiasta) == 0;
        }

        /// <summary>Dopisuje miejscowość pod następnym numerem.</summary>
        internal void IntDodaj(XSlMiast ent)
        {
            ent.nrMiasta = ent.DajNumerKolejny();
            ent.Dopisz();
        }

        internal void IntModyfikuj(XSlMiast ent)
        {
            ent.Modyfikuj();
        }
    }
}
