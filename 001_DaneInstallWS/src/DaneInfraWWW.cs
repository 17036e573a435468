/*
 * Forwards password requests and file uploads to the QualeMex web service, either through a fresh
 * service object per static call or through one ToWWW instance whose address is built from an
 * owner name.
 */
using System;
namespace DaneInstallWS
  { public class DaneInfraWWW
      { /// <summary>Akceptowane hasło klienta do www</summary>
public static String KPDajHaslo(Int32 pNrEwid, String pEMail)
  { QualeMex.WebService ws = new QualeMex.WebService();
    return ws.KPPodajHaslo(pNrEwid,pEMail);
  }

/// <summary>Akceptowane hasło klienta do www</summary>
public static String FKDajHaslo(String pSySlowRdAnal, String pSlAnal, String pImie, String pNazwisko, String pEmail)
  { QualeMex.WebService ws = new QualeMex.WebService();
    return ws.FKRPodajHaslo(pSySlowRdAnal,pSlAnal,pImie, pNazwisko, pEmail,true);
  }
      }

    /// <summary>
    /// Keeps one service object per instance, so every call made through this instance uses the
    /// address set in the constructor.
    /// </summary>
    public class ToWWW
      { QualeMex.WebService ws;
        public ToWWW(String pOwner)
          { ws = new QualeMex.WebService();
            // The owner name becomes part of the host name, so each owner is sent to its own
            // address.
            ws.Url = "http://www."+pOwner+".hosting.example/webservices/webservice.asmx";
          }
        public Boolean Sprawdz(String pUser)
          { return ws.Sprawdz(pUser);
          }
        public String PlikDoWS(String pPlik, Byte[] pBufor)
          { return ws.PlikDoWS(pPlik, pBufor);
          }
      }

  }
