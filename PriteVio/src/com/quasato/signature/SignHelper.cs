/*
 * Wraps a byte array in a CMS signed message made with the given certificate and returns its
 * encoded bytes.
 */
using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace com.quasato.signature
{
    class SignHelper
    {
		// Sign a message with the given signer certificate
		public static byte[] signMessage(byte[] Message, X509Certificate2 SignerCertificate, Boolean Detached)
		{
		    SignedCms signedCms = new SignedCms(new ContentInfo(Message), Detached);
		    CmsSigner cmsSigner = new CmsSigner(SignerCertificate);
		    // Only the signer's own certificate goes into the message, not its issuing chain.
		    cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;
			

		    signedCms.ComputeSignature(cmsSigner,false);
		    return signedCms.Encode();
		}
    }
}
