// Kontroler słownika sposobów zakończenia umów (KPSlZUmowy) wywoływany z okna zakończenia umowy o pracę
// (KPZATR_UP_ZWOLN): sposoby obowiązujące w dniu rozwiązania (najmłodsza zmiana ustawy do tego dnia) i wybór jednego z nich.
using System;
using System.Data;
using System.Windows.Forms;
using Infra.Bazy;
using Infra.Bezpieczenstwo;
using Infra.Formy;
using Infra.KP.Slowniki;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.KP.Kadry.KPZATR
{
    [InitDb]
    public class CtrlKPSlZUmowy
    {
        private static DostepBd baza = null;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        private readonly Uprawnienia upr;
        private readonly DataSet kpslzumowyDataSet = new DataSet();
        private DateTime dataBazowa = DateTime.Now.Date;

        private CtrlKPSlZUmowy(Uprawnienia upr) { this.upr = upr; }

        public static CtrlKPSlZUmowy DajUchwyt(Uprawnienia upr)
        {
            return new CtrlKPSlZUmowy(upr);
        }

        /// <summary>Typ umów, których sposoby zakończenia obsługuje kontroler (umowa o pracę).</summary>
        public TypUmowy TypUmowy { get { return TypUmowy.UmowaOPrace; } }

        /// <summary>Dzień, wg którego wybrano stan ustawy (ostatnie wczytanie słownika).</summary>
        public DateTime DataBazowa { get { return dataBazowa; } }

        public DataTable KPSlZUmowy { get { return kpslzumowyDataSet.Tables["KPSlZUmowy"]; } }

        /// <summary>Sposoby zakończenia umów obowiązujące w dniu data: dla każdego kodu wersja z najmłodszą zmianą ustawy do tego dnia.</summary>
        public void WczytanieDanychKPSLZUMOWYDataSet(DateTime data)
        {
            dataBazowa = data.Date;
            if (kpslzumowyDataSet.Tables.Contains("KPSlZUmowy")) kpslzumowyDataSet.Tables["KPSlZUmowy"].Clear();
            baza.PolDajDS_DA("select z.TypUmowy, z.Kod, z.DataZmUstawy, z.Nazwa, z.PodstPrawna, z.TrybZakoncz from KPSlZUmowy z"
                + " where z.TypUmowy=@0 AND z.DataZmUstawy=(select max(m.DataZmUstawy) from KPSlZUmowy m where m.TypUmowy=z.TypUmowy AND m.Kod=z.Kod AND m.DataZmUstawy<=@1)"
                + " order by z.Kod", "KPSlZUmowy", kpslzumowyDataSet,
                TypUmowy.Symbol.ToString(), DbType.StringFixedLength, 1, dataBazowa, DbType.DateTime, 8);
            KPSlZUmowy.Columns["PodstPrawna"].Caption = "Podstawa prawna";
        }

        /// <summary>Okno wyboru sposobu zakończenia umowy obowiązującego w dniu data; zwraca wybrany albo null.</summary>
        public KPSlZUmowy WywolaniePomocZPelnaObslugaDATAZMUSTAWY(DateTime data, IWin32Window oknoRodzica)
        {
            WczytanieDanychKPSLZUMOWYDataSet(data);
            DataRow r = OknoWyboruZSlownikaKP.Wybierz(oknoRodzica, "Sposoby zakończenia umowy (stan na " + dataBazowa.ToShortDateString() + ")", KPSlZUmowy, "Kod", "Nazwa", "PodstPrawna");
            if (r == null) return null;
            return new KPSlZUmowy
            {
                typUmowy = (Convert.ToString(r["TypUmowy"]) + " ")[0],
                kod = Convert.ToString(r["Kod"]).Trim(),
                dataZmUstawy = Convert.ToDateTime(r["DataZmUstawy"]),
                nazwa = Convert.ToString(r["Nazwa"]),
                podstPrawna = Convert.ToString(r["PodstPrawna"]),
                trybZakoncz = (Convert.ToString(r["TrybZakoncz"]) + " ")[0]
            };
        }
    }
}
