/*
 * Holds the state of a SOAP web API client that uses BasicHttpBinding with transport security,
 * together with four login values read from the FAParGlob parameter table. UstawMDFLogin builds
 * the client and fills those fields. It reports false when the parameter row is missing or badly
 * formed, or when any step throws an exception.
 */
using System;
using Infra.Bezpieczenstwo;
using Infra.Bazy;
using System.Data;
using Infra.XInfra.MDF;
using System.ServiceModel;


namespace Infra.XInfra.SyriRix
{
    public class CtrlKsiegowanie
    {
        Uprawnienia upr = null;
        WebAPISoapClient mdf = null;
        String MDFUser = "";
        String MDFUserPassword = "";
        String MDFAPIUser = "";
        String MDFAPIUserPassword = "";
        MDFRejestr[] mdfRejestry = null;
        DostepBd baza = null;

        public CtrlKsiegowanie(Uprawnienia pUpr)
        {
            upr = pUpr;
            baza = upr.DajDostepBd();
        }

        public static CtrlKsiegowanie DajUchwyt(Uprawnienia pUpr)
        {
            return new CtrlKsiegowanie(pUpr);
        }

        public bool UstawMDFLogin()
        {
            try
            {
                BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                EndpointAddress adres = new EndpointAddress("https://www.syririx.pl/WebAPI.asmx");
                mdf = new WebAPISoapClient(binding, adres);

                // The key is bound as parameter @0 with type String and a length equal to the
                // key's length.
                DataTable tabela = baza.PolDajDT_DA("select syParam, lpPrezentacji, naParam, wartoscParam, oper, dataCzas from FAParGlob where SyParam=@0",
                    new Object[] { "MDFLOGIN", DbType.String, "MDFLOGIN".Length });

                String parametr = "";
                // DataTable column lookup ignores letter case, so WartoscParam finds wartoscParam.
                // With no matching row, parametr stays empty, and splitting "" gives one element,
                // so the method returns false. A value like a|b|c|d gives four parts.
                if (tabela.Rows.Count > 0) parametr = tabela.Rows[0]["WartoscParam"].ToString();
                // User, UserPassword, APIUser, APIPassword
                String[] pU = parametr.Split(new String[] { "|" }, StringSplitOptions.None);
                if (pU.Length != 4) return false;

                MDFUser = pU[0];
                MDFUserPassword = pU[1];
                MDFAPIUser = pU[2];
                MDFAPIUserPassword = pU[3];

            }
            catch 
            {
                // Any exception, whether from building the client or from the query, returns
                // false. By then mdf may already hold the new client.
                return false;
            }


            return true;
        }


        public bool KsięgujListy()
        {

            return true;
        }



     }
}
