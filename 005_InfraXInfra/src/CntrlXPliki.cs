/*
 * Wraps the XPliki record type for callers that work with files on disk. DodajPlik reads a file's
 * bytes and name, takes a content type from its extension, and inserts a new record. UsunPlik
 * deletes a record by id if one is found. DodajLubWymienPlik runs the delete and the insert inside
 * one transaction object obtained from Testy.IoC. DajObraz loads a record and rebuilds its bytes
 * as a Bitmap.
 */
using System;
using System.IO;
using Infra.Bezpieczenstwo;
using System.Drawing;
namespace Infra.XInfra
{
    public class CntrlXPliki
    {
        Uprawnienia upr = null;
        public CntrlXPliki(Uprawnienia upr)
        {
            this.upr = upr;
        }

        public static CntrlXPliki DajUchwyt(Uprawnienia upr)
        {
            return new CntrlXPliki(upr);
        }

        /// <summary>
        /// Only the name part of the path is stored: "C:\x\logo.PNG" gives nazwaPliku "logo.PNG"
        /// and typPliku "image/png". The whole file is read into memory. Dopisz writes the new
        /// database id back into the returned object. An extension not listed in DajContentType
        /// stores a null type.
        /// </summary>
        public XPliki DodajPlik(string nazwaPliku, string opisPliku)
        {
            FileInfo fi = new FileInfo(nazwaPliku);
            string typPliku = DajContentType(nazwaPliku);
            XPliki plik = new XPliki();
            plik.nazwaPliku = fi.Name;
            plik.opis = opisPliku;
            plik.plik = File.ReadAllBytes(nazwaPliku);
            plik.typPliku = typPliku;                       
            plik.Dopisz();
            return plik;
        }

        public void UsunPlik(int idPliku)
        {
            XPliki plik = XPliki.DajObiekt(idPliku);
            if (plik != null)
                plik.Usun();
        }

        /// <summary>
        /// The old record is deleted before the new one is inserted. ZatwierdzPrzyDispose is
        /// reached only if both steps finish without throwing. The returned record carries a newly
        /// assigned id, not idPliku. If no record has idPliku, only the insert takes effect.
        /// </summary>
        public XPliki DodajLubWymienPlik(int idPliku, string nazwaPliku, string opisPliku)
        {
            XPliki plik;
            using (var transakcja = Testy.IoC.DajObiekt<XInfra.Wspolne.ITransakcjaBD>())
            {
                UsunPlik(idPliku);
                plik = DodajPlik(nazwaPliku, opisPliku);                
                transakcja.ZatwierdzPrzyDispose();
            }
            return plik;
        }

        public XPliki DajObiekt(int idPliku)
        {
            return XPliki.DajObiekt(idPliku);
        }

        /// <summary>
        /// Returns null when there is no record, when the bytes are null or empty, or when any
        /// exception is thrown, for example when the bytes are not a readable image.
        /// </summary>
        public Image DajObraz(int idPliku)
        {
            Image obraz = null;
            try
            {
                XPliki plik = DajObiekt(idPliku);
                if (plik != null && plik.plik != null && plik.plik.Length != 0)
                {                    
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ms.Write(plik.plik, 0, plik.plik.Length);
                        // Image.FromStream needs its stream for as long as the image is used. Here
                        // the stream is disposed when the using block ends, so a copy that does
                        // not depend on the stream is returned.
                        using (Image tymczasowy = Image.FromStream(ms))
                        {
                            obraz = new Bitmap(tymczasowy);
                        }
                    }
                }
            }
            catch 
            {
            }
            return obraz;
        }

        /// <summary>
        /// The extension is lower-cased before matching, so "Scan.JPG" gives "image/jpeg". Both
        /// ".doc" and ".docx" map to the same type. A file with no extension, or with an unlisted
        /// one, gives null.
        /// </summary>
        public static string DajContentType(string nazwaPliku)
        {
            string contentType;
            FileInfo fi = new FileInfo(nazwaPliku);
            string exts = fi.Extension.ToLower();
            switch (exts)
            {
                case ".jpg": contentType ="image/jpeg";break;
                case ".png": contentType = "image/png"; break;
                case ".bmp": contentType = "image/bmp"; break;
                case ".gif": contentType = "image/gif"; break;
                case ".txt": contentType = "text/plain"; break;
                case ".xml": contentType = "text/xml"; break;
                case ".html": contentType = "text/html"; break;
                case ".htm": contentType = "text/html"; break;
                case ".pdf": contentType = "application/pdf"; break;
                case ".doc": contentType = "application/msword"; break;
                case ".docx": contentType = "application/msword"; break;
                default: contentType = null; break;

            }
            return contentType;
        }

    }
}
