/*
 * Produces a signed copy of a PDF in memory. iTextSharp reserves a signature field, the bytes
 * outside it are hashed with SHA-1, SignHelper signs the digest as an attached CMS message, and
 * the result is written into the reserved space. The certificate's CN becomes the signer name, and
 * the caller's reason and location go into the signature dictionary. The returned stream holds the
 * whole signed file.
 */
using iTextSharp.text.pdf;
using Org.BouncyCastle.X509;
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace com.quasato.signature
{
    class SignPDF
    {
        public static MemoryStream signDocument(X509Certificate2 Certificate, String Reason, String Location, String file)
        {
            /* memory stream that receives the signed pdf */
            MemoryStream ms = new MemoryStream();

            X509CertificateParser cp = new X509CertificateParser();
            Org.BouncyCastle.X509.X509Certificate[] chain = new Org.BouncyCastle.X509.X509Certificate[] { cp.ReadCertificate(Certificate.RawData) };
            PdfReader reader = new PdfReader(file);
            // The '\0' keeps the PDF version of the source file.
            PdfStamper stamp = PdfStamper.CreateSignature(reader, ms, '\0');
            PdfSignatureAppearance appearance = stamp.SignatureAppearance;
            appearance.SignDate = DateTime.Now;
            // Only the certificate chain is given; the private key stays outside iTextSharp
            // because the signature is computed below.
            appearance.SetCrypto(null, chain, null, null);
            appearance.Reason = Reason;
            appearance.Location = Location;
            appearance.Acro6Layers = true;
            appearance.Render = PdfSignatureAppearance.SignatureRender.Description;
            PdfSignature pdfSignature = new PdfSignature(PdfName.AdobePpkms, PdfName.AdbePkcs7Sha1);
            pdfSignature.Date = new PdfDate(appearance.SignDate);
            pdfSignature.Name = PdfPkcs7.GetSubjectFields(chain[0]).GetField("CN");
            if (appearance.Reason != null)
                pdfSignature.Reason = appearance.Reason;
            if (appearance.Location != null)
                pdfSignature.Location = appearance.Location;
            appearance.CryptoDictionary = pdfSignature;
            // 8k reserved for the signature ...
            // ... caution: if the signature grows over 8k, the pdf will be corrupted!
            // (you have to estimate the possibly appearing signature length and reserve the space with preClose())

            int contentEstimated = 4000;

            var exc = new System.util.NullValueDictionary<PdfName, int>();
            // Hex writing doubles the byte count and adds two delimiters: 4000 * 2 + 2 = 8002
            // characters are reserved for /Contents.
            exc[PdfName.Contents] = contentEstimated * 2 + 2;
            // After PreClose the document layout is fixed, so RangeStream below covers every byte
            // except the reserved gap.
            appearance.PreClose(exc);


            HashAlgorithm sha1 = new SHA1CryptoServiceProvider();

            Stream s = appearance.RangeStream;//extrae el arreglo del documento, menos la firma
            int read = 0;
            byte[] buff = new byte[8192];
            while ((read = s.Read(buff, 0, 8192)) > 0)//lee el arreglo de la posicion 0 a la longitud(8192)
            {
                sha1.TransformBlock(buff, 0, read, buff, 0);//sobreescribe el [buff], va guardando el hash
                                                            //de lo que ha leido hasta el momento
            }
            sha1.TransformFinalBlock(buff, 0, 0);//Compute the final hash
                                                 //la huella del archivo
            byte[] pk = SignHelper.signMessage(sha1.Hash, Certificate, false);
            byte[] outc = new byte[contentEstimated];//arreglo de contenido de la firma

            PdfDictionary dic2 = new PdfDictionary();

            // The rest of outc stays zero, padding the signature to the reserved size; a CMS
            // message longer than 4000 bytes makes this copy throw.
            Array.Copy(pk, 0, outc, 0, pk.Length);//se pasa del arreglo de bytes pk al arreglo de bytes outc

            dic2.Put(PdfName.Contents, new PdfString(outc).SetHexWriting(true));
            appearance.Close(dic2);
            return ms;
        }

    }
}
