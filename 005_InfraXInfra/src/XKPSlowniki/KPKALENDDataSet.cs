// Część KPKALENDDataSet (KPKALENDDataSet.xsd) z metodami, które wołają słownik świąt (CtrlXSwieta)
// i jego okna: odświeżanie wiersza po zapisie, usuwanie, tabela robocza świąt ruchomych (XSwietaROB).
using System;
using System.Data;
using Infra.XInfra.XKP.StrukturyDanychKP;

namespace Infra.XInfra.XKPSlowniki
{
    public partial class KPKALENDDataSet
    {
        /// <summary>Czyści tabele przed ponownym wczytaniem z bazy.</summary>
        public void CzyszczeniePrzedWczytaniemDanych()
        {
            XSwietaROB.Clear();
            XSwieta.Clear();
        }

        /// <summary>Przepisuje święta ruchome roku rok z tabeli swieta do tabeli roboczej XSwietaROB (dataTEMPLATE - data,
        /// pod którą święto jest teraz zapisane), by użytkownik uzupełnił ich daty.</summary>
        public void PobierzTabXSwietaROB_UzupDatySwiat(DataTable swieta, int rok)
        {
            XSwietaROB.Clear();
            foreach (DataRow dr in swieta.Rows)
            {
                if (dr.RowState == DataRowState.Deleted || dr.IsNull("DataDD") || Convert.ToDateTime(dr["DataDD"]).Year != rok
                    || Convert.ToString(dr["RodzajSwieta"]) != RodzajSwieta.Ruchome.Symbol)
                    continue;
                XSwietaROBRow r = XSwietaROB.NewXSwietaROBRow();
                foreach (DataColumn c in swieta.Columns)
                    if (XSwietaROB.Columns.Contains(c.ColumnName))
                        r[c.ColumnName] = dr[c];
                r.dataTEMPLATE = Convert.ToDateTime(dr["DataDD"]);
                XSwietaROB.AddXSwietaROBRow(r);
            }
        }

        /// <summary>Po zapisie do bazy (CtrlXSwieta.AktualizacjaWgXSwietaROB) zastępuje w XSwieta święta zapisane pod datami
        /// dataTEMPLATE świętami z tabeli roboczej i ją czyści.</summary>
        public void ZapiszTabXSwietaROB()
        {
            foreach (XSwietaROBRow r in XSwietaROB)
            {
                XSwietaRow s = XSwieta.FindByDataDD(r.dataTEMPLATE);
                if (s != null)
                    XSwieta.RemoveXSwietaRow(s);
            }
            foreach (XSwietaROBRow r in XSwietaROB)
                XSwieta.AktualizujRekord(global::Infra.XInfra.XSwieta.DataRow2XSwieta(r));
            XSwietaROB.Clear();
            XSwieta.AcceptChanges();
        }

        public partial class XSwietaDataTable
        {
            /// <summary>Wiersz święta o dacie kpsl.dataDD dopisany albo zmieniony wg kpsl.</summary>
            public void AktualizujRekord(global::Infra.XInfra.XSwieta kpsl)
            {
                XSwietaRow r = FindByDataDD(kpsl.dataDD);
                bool nowy = r == null;
                if (nowy)
                    r = NewXSwietaRow();
                r.DataDD = kpsl.dataDD;
                r.NazwaSwieta = kpsl.nazwaSwieta;
                r.RodzajSwieta = kpsl.rodzajSwieta;
                r.ObnizaWymCZP = kpsl.obnizaWymCZP;
                r.DataOK = kpsl.dataOK;
                r.Aktywny = kpsl.aktywny;
                r.Oper = kpsl.oper;
                r.DataCzas = kpsl.dataCzas;
                if (nowy)
                    AddXSwietaRow(r);
                r.AcceptChanges();
            }

            /// <summary>Usuwa z tabeli święto o dacie dataDD.</summary>
            public void UsunZapisSlownika(DateTime dataDD)
            {
                XSwietaRow r = FindByDataDD(dataDD);
                if (r != null)
                {
                    RemoveXSwietaRow(r);
                    AcceptChanges();
                }
            }

            /// <summary>Czy rok ma już tyle świąt ruchomych, ile rok poprzedni (i choć jedno).</summary>
            public bool CzyKompletSwietaRuchome(int rok)
            {
                int biezace = 0, poprzednie = 0;
                foreach (XSwietaRow r in this)
                {
                    if (r.IsRodzajSwietaNull() || r.RodzajSwieta != RodzajSwieta.Ruchome.Symbol)
                        continue;
                    if (r.DataDD.Year == rok) biezace++;
                    if (r.DataDD.Year == rok - 1) poprzednie++;
                }
                return biezace > 0 && biezace >= poprzednie;
            }
        }

        public partial class XSwietaROBDataTable
        {
            /// <summary>Święto ma datę potwierdzoną (DataOK), gdy użytkownik podał mu datę w tabeli roboczej.</summary>
            public void WeryfikacjaDataOK()
            {
                foreach (XSwietaROBRow r in this)
                    r.DataOK = !r.IsDataDDNull();
            }
        }
    }
}
