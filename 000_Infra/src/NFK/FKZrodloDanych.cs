// Klasa dziedzinowa tabeli FKZrodloDanych (źródło danych księgowych w okresie); brakowała w częściach. Pola z przypisań
// wywołujących (GenerSQL ImportMagic), zapis i odczyt z FKTabela.
using System;
using System.Collections.Generic;
using System.Data;

namespace Infra.NFK
{
    /// <summary>Źródło danych księgowych w okresie (tabela FKZrodloDanych); klucz: okresO, syDanych.</summary>
    public class FKZrodloDanych : FKTabela
    {
        private static readonly string[] klucz = { "okresO", "syDanych" };
        protected override string[] Klucz { get { return klucz; } }

        public int? okresO = null;
        public string syDanych = null;
        public string syZrodla = null;
        public string nzZrodla = null;
        public bool? aktywne = null;
        public string operZaloz = null;
        public DateTime? dataCzasZaloz = null;
        public string oper = null;
        public DateTime? dataCzas = null;

        public FKZrodloDanych() { }

        public FKZrodloDanych(int? okresO, string syDanych, string syZrodla, string nzZrodla, bool? aktywne, string operZaloz, DateTime? dataCzasZaloz, string oper, DateTime? dataCzas)
        {
            this.okresO = okresO;
            this.syDanych = syDanych;
            this.syZrodla = syZrodla;
            this.nzZrodla = nzZrodla;
            this.aktywne = aktywne;
            this.operZaloz = operZaloz;
            this.dataCzasZaloz = dataCzasZaloz;
            this.oper = oper;
            this.dataCzas = dataCzas;
        }

        /// <summary>Czy istnieje wiersz o kluczu.</summary>
        public static bool CzyIstnieje(int? okresO, string syDanych)
        {
            return Istnieje("FKZrodloDanych", klucz, okresO, syDanych);
        }

        /// <summary>Otwarcie okresu (XInfraOkresyModulyKopiowanieTabel, przez NFK.dll): źródła danych okresu poprzOkr
        /// dopisane w okresie okres; zwraca liczbę dopisanych.</summary>
        public static int KopiujDoNowegoOkresu(DataSet ds, int poprzOkr, int okres)
        {
            int ile = 0;
            foreach (FKZrodloDanych z in DajListe<FKZrodloDanych>(new[] { "okresO" }, poprzOkr))
            {
                z.okresO = okres;
                if (upr != null) z.oper = upr.Login;
                z.dataCzas = DateTime.Now;
                if (z.Dopisz()) ile++;
            }
            return ile;
        }

        /// <summary>Wiersz o kluczu; brak - null.</summary>
        public static FKZrodloDanych DajObiekt(int? okresO, string syDanych)
        {
            return DajJeden<FKZrodloDanych>(klucz, okresO, syDanych);
        }
    }
}
