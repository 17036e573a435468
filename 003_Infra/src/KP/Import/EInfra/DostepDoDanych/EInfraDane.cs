// Dostęp do danych e-usług KP na połączeniu podanym przy rejestracji w IoC (RejestracjaInstancjiIoC):
// tabela KPEUslugiWnioski z absencjami (KPAbsenc) i osobami (XKOP) wniosków.
using System;
using System.Data;
using Infra.Bazy;
using Infra.KP.Dziedzinowa;

namespace Infra.KP.Import.EInfra.DostepDoDanych
{
    /// <summary>
    /// Dane e-usług KP.
    /// </summary>
    public class EInfraDane : IEInfraDane
    {
        private DostepBd baza = null;

        public EInfraDane(DostepBd baza)
        {
            this.baza = baza;
        }

        private static object[] Tekst(string s) { return new object[] { s ?? "", DbType.AnsiString, Math.Max(1, (s ?? "").Length) }; }

        public bool CzyPobranoWniosek(string idWniosku)
        {
            return baza.PolDajInt("select count(*) from KPEUslugiWnioski where IdWniosku=@0", Tekst(idWniosku)) > 0;
        }

        public void DopiszWniosek(string idWniosku, KPAbsenc absencja, string oper)
        {
            baza.PolBezW("insert into KPEUslugiWnioski (IdWniosku, TypUmowy, NrEwid, NrAbsencji, Status, DataPobrania, Oper, DataCzas) values (@0, @1, @2, @3, 'P', GetDate(), @4, GetDate())",
                idWniosku, DbType.AnsiString, idWniosku.Length, absencja.typUmowy.Value.ToString(), DbType.AnsiString, 1,
                absencja.nrEwid.Value, DbType.Int32, 4, absencja.nrAbsencji.Value, DbType.Int32, 4, oper ?? " ", DbType.AnsiString, Math.Max(1, (oper ?? " ").Length));
        }

        public DataTable DajWnioskiDoAkceptacji()
        {
            return baza.PolDajDT_DA("select w.IdWniosku, w.TypUmowy, w.NrEwid, w.NrAbsencji, o.Nazwisko, o.Imie1, a.KodAbsencji, a.DataOd, a.DataDo, a.DniRobocze, a.WniosekData"
                + " from KPEUslugiWnioski w join KPAbsenc a on a.TypUmowy=w.TypUmowy and a.NrEwid=w.NrEwid and a.NrAbsencji=w.NrAbsencji"
                + " left join XKOP o on o.SySlow='XKP' and o.NrEwid=w.NrEwid where w.Status='P' order by a.DataOd, w.NrEwid");
        }

        public void UstawStatus(string idWniosku, char status, string oper)
        {
            baza.PolBezW("update KPEUslugiWnioski set Status=@0, Oper=@1, DataCzas=GetDate() where IdWniosku=@2",
                status.ToString(), DbType.AnsiString, 1, oper ?? " ", DbType.AnsiString, Math.Max(1, (oper ?? " ").Length), idWniosku, DbType.AnsiString, idWniosku.Length);
        }
    }
}
