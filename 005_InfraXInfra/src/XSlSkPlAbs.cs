// Brakujące klasy dziedzinowe słownika składników płac, których używa CtrlXSlSkPl przy
// powiązaniach składnika (DajPowiazania / ZapiszPowiazania): XSlSkPlAbs - składniki absencji
// (tabela XSlSkPlAbs, klucz KodSkl) i XSlSkPlPowiazaniaOpisy - opisy typów powiązań składników
// (tabela XSlSkPlPowiazaniaOpisy, z której XSlSkPlPowiazania czyta Opis). Tylko wywoływane składowe.
using System;
using System.Data;
using Infra.Bazy;
using Infra.Formy;

namespace Infra.XInfra
{
    /// <summary>Składnik absencji (tabela XSlSkPlAbs); klucz: KodSkl.</summary>
    [InitDb]
    public class XSlSkPlAbs
    {
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        public string kodSkl = "";
        public string oper = "";
        public DateTime dataCzas = DateTime.Now;

        private static object[] Kod(string kodSkl) { return new object[] { kodSkl ?? "", DbType.AnsiString, Math.Max(1, (kodSkl ?? "").Length) }; }

        /// <summary>Wiersz składnika do tabeli "XSlSkPlAbs" zbioru danych.</summary>
        public static DataSet DajWszystkoDlaSkladnika(string kodSkl, DataSet ds)
        {
            return baza.PolDajDS_DA("select KodSkl, Oper, DataCzas from XSlSkPlAbs where KodSkl=@0", "XSlSkPlAbs", ds, Kod(kodSkl));
        }

        public static bool CzyIstnieje(string kodSkl)
        {
            return baza.PolDajInt("select count(*) from XSlSkPlAbs where KodSkl=@0", Kod(kodSkl)) > 0;
        }

        public bool Dopisz()
        {
            baza.PolBezW("insert into XSlSkPlAbs (KodSkl, Oper, DataCzas) values (@0, @1, GetDate())",
                kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length), oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length));
            return true;
        }

        public bool Modyfikuj()
        {
            baza.PolBezW("update XSlSkPlAbs set Oper=@0, DataCzas=GetDate() where KodSkl=@1",
                oper ?? "", DbType.AnsiString, Math.Max(1, (oper ?? "").Length), kodSkl, DbType.AnsiString, Math.Max(1, kodSkl.Length));
            return true;
        }
    }

    /// <summary>Opisy typów powiązań składników płac (tabela XSlSkPlPowiazaniaOpisy).</summary>
    [InitDb]
    public class XSlSkPlPowiazaniaOpisy
    {
        private static DostepBd baza;
        public static void SetBaza(DostepBd baza1) { baza = baza1; }

        /// <summary>Wszystkie opisy do tabeli "XSlSkPlPowiazaniaOpisy" zbioru danych.</summary>
        public static DataSet DajWszystko(DataSet ds)
        {
            return baza.PolDajDS_DA("select TypPowiazania, Opis from XSlSkPlPowiazaniaOpisy order by TypPowiazania", "XSlSkPlPowiazaniaOpisy", ds);
        }
    }
}
