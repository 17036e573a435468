// Uzupełnienie typowanego zbioru KPZATRLIMITYABSDataSet (KPZATRLIMITYABSDataSet.xsd) o człony, których używają okno
// i kontroler limitów absencji (KPZATR_LIMITYABS, CtrlKPZATR_LIMITYABS): relacje osoby i umowy z limitami, usunięcie
// i skopiowanie zapisów osoby, zapis limitu z obiektu, limit poprzedni i następny względem dnia.
using System;
using System.Data;
using System.Globalization;
using Infra.KP.Dziedzinowa;
using LimitAbsencji = Infra.KP.Dziedzinowa.KPLimityAbsPrac;

namespace Infra.KP.Kadry.KPZATR
{
    public partial class KPZATRLIMITYABSDataSet
    {
        public DataRelation RelationXKOP_KPLimityAbsPrac { get { return Relations["XKOP_KPLimityAbsPrac"]; } }
        public DataRelation RelationKPKUPiC_KPLimityAbsPrac { get { return Relations["KPKUPiC_KPLimityAbsPrac"]; } }

        /// <summary>Filtr limitów absencji: rok, kod składnika (pusty - wszystkie) i umowa podstawowa/dodatkowa.</summary>
        public string GetFilter_Rok_KodSkl_PodstDodat(int rok, string kodSkl, Infra.XInfra.XKP.StrukturyDanychKP.TypUmowyOPrace podstDodat)
        {
            string filtr = "Rok=" + rok + " AND PodstDodat='" + podstDodat.Symbol + "'";
            return string.IsNullOrEmpty(kodSkl) ? filtr : filtr + " AND KodSkl='" + kodSkl.Replace("'", "''") + "'";
        }

        private static void UsunWiersze(DataTable t, string filtr)
        {
            foreach (DataRow r in t.Select(filtr)) t.Rows.Remove(r);
        }

        public partial class KPKUPiCDataTable : IKPKUPiCInfraTable
        {
            /// <summary>Usuwa ze zbioru umowy osoby.</summary>
            public void UsunZapisyOsoby(int nrEwid) { UsunWiersze(this, "NrEwid=" + nrEwid); }

            /// <summary>Kopiuje umowy osoby z tabeli umów zbioru zatrudnienia (kolumny o tych samych nazwach).</summary>
            public void KopiujZapisyOsoby(int nrEwid, KPZATRDataSet.KPKUPiCDataTable zrodlo)
            {
                foreach (DataRow z in zrodlo.Select("NrEwid=" + nrEwid))
                {
                    DataRow r = NewRow();
                    foreach (DataColumn k in Columns)
                        if (zrodlo.Columns.Contains(k.ColumnName)) r[k] = z[k.ColumnName];
                    Rows.Add(r);
                }
            }
        }

        public partial class KPLimityAbsPracRow : IKPLimityAbsPracRow { }

        public partial class KPLimityAbsPracDataTable
        {
            /// <summary>Usuwa ze zbioru limity osoby.</summary>
            public void UsunZapisyOsoby(int nrEwid) { UsunWiersze(this, "NrEwid=" + nrEwid); }

            /// <summary>Zapisuje w zbiorze limit (nowy wiersz albo zmiana istniejącego o tym kluczu).</summary>
            public void AktualizujRekord(LimitAbsencji limit)
            {
                KPLimityAbsPracRow r = FindByNrEwidRokTypUmowyPodstDodatKodSklDataUprawnLpZapisu(limit.nrEwid, limit.rok,
                    limit.typUmowy.ToString(), limit.podstDodat.ToString(), limit.kodSkl, limit.dataUprawn, limit.lpZapisu ?? 0);
                bool nowy = r == null;
                if (nowy) r = NewKPLimityAbsPracRow();
                KPZATRDataSet.ObiektDoWiersza(limit, r);
                if (nowy) AddKPLimityAbsPracRow(r);
            }

            private DataRow Sasiedni(int nrEwid, string typUmowy, string podstDodat, string kodSkl, DateTime dzien, string relacja, string porzadek)
            {
                DataRow[] w = Select("NrEwid=" + nrEwid + " AND TypUmowy='" + (typUmowy ?? "").Replace("'", "''") + "' AND PodstDodat='" + (podstDodat ?? "").Replace("'", "''")
                    + "' AND KodSkl='" + (kodSkl ?? "").Replace("'", "''") + "' AND DataUprawn" + relacja + "#" + dzien.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#", porzadek);
                return w.Length > 0 ? w[0] : null;
            }

            /// <summary>Ostatni limit składnika przyznany przed dniem; brak - null.</summary>
            public object FindPoprzedDataUprawn(int nrEwid, string typUmowy, string podstDodat, string kodSkl, DateTime dzien)
            {
                return Sasiedni(nrEwid, typUmowy, podstDodat, kodSkl, dzien, "<", "DataUprawn DESC, LpZapisu DESC");
            }

            /// <summary>Pierwszy limit składnika przyznany po dniu; brak - null.</summary>
            public object FindNastepnDataUprawn(int nrEwid, string typUmowy, string podstDodat, string kodSkl, DateTime dzien)
            {
                return Sasiedni(nrEwid, typUmowy, podstDodat, kodSkl, dzien, ">", "DataUprawn ASC, LpZapisu ASC");
            }
        }
    }
}
