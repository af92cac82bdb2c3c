/*
 * Reads the current user's personal certificate store and identifies each certificate by the CN of
 * its subject, skipping any that has no private key, because it cannot sign. The list feeds the
 * selection form, and the name chosen there is mapped back to a certificate by the same CN rule.
 */
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace com.quasato.signature
{
    class LogicalCertificateStore
    {
		public static List<String> getCertificates {
			get{
			    List<string> certificateList=new List<string>();

				X509Store my_store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
				my_store.Open(OpenFlags.ReadOnly);
                if (my_store.Certificates != null)
                {
                    foreach (X509Certificate2 cert in my_store.Certificates)
                    {
                        if (!cert.HasPrivateKey)
                            continue;

                        X509CertificateParser cp = new X509CertificateParser();
                        Org.BouncyCastle.X509.X509Certificate[] chain = new Org.BouncyCastle.X509.X509Certificate[] { cp.ReadCertificate(cert.RawData) };
                        // Two certificates with the same CN both appear in the list, and both map
                        // back to the same certificate.
                        certificateList.Add(iTextSharp.text.pdf.PdfPkcs7.GetSubjectFields(chain[0]).GetField("CN"));
                    }
                }

				return certificateList;
			}
		}

		public static X509Certificate2 getCertificateByName(String certificateName) {
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			X509Certificate2 certificate = null;
            X509CertificateParser cp = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate[] chain;


			foreach (X509Certificate2 cert in store.Certificates) {
				if (!cert.HasPrivateKey)
					continue;

				chain = new Org.BouncyCastle.X509.X509Certificate[] { cp.ReadCertificate(cert.RawData) };

				if (certificateName.Equals(iTextSharp.text.pdf.PdfPkcs7.GetSubjectFields(chain[0]).GetField("CN")))
				{
					// The loop does not stop at a match, so with duplicate CNs the last one in
					// store order wins; no match returns null.
					certificate = cert;
				}
			}

			return certificate;
		}
    }
}
