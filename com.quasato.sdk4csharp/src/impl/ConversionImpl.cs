/*
 * Sends files or a URL to a remote conversion service and returns the result either as a stream or
 * as text. Each method builds one request carrying the stored Authorization token, sends it
 * synchronously, and on a non-OK status turns the server's error body, read through
 * BeanHelper.getRestException, into a client exception chosen by its simpleName. doc2pdf,
 * imageConvert and html2pdf write the response body to a temp file through RestSharp's
 * ResponseWriter and return a FileStream that deletes that file on close. img2txt and barcode2txt
 * return the RestSharp body as a string, while doc2txt builds its own multipart body with
 * HttpClient. authorizationToken starts as null and goes into every request's Authorization header
 * as it stands, so setAuthorizationToken is meant to be called first.
 */
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.util;
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using RestSharp;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;


namespace com.quasato.sdk4csharp.impl
{
	/// <summary>
	/// Keeps one host and one token for all calls and no per-call state; the token can be swapped
	/// between calls.
	/// </summary>
	public class ConversionImpl : ClientImpl {

		/// <summary>
		/// Passed to getClient by the RestSharp methods, and used through
		/// BeanHelper.validateUrlBase as the URL base in doc2txt.
		/// </summary>
		private string host;
		private string authorizationToken = null;
		/// <summary>
		/// Supplies the octet-stream and PDF media type strings used in the Accept headers.
		/// </summary>
		private MediaType mediaType;

		public ConversionImpl(String host) {
			this.host = host;
			mediaType = new MediaType();
		}

		/// <summary>
		/// Each method reads the field while it builds its request, so a new token applies from the
		/// next call on.
		/// </summary>
		public void setAuthorizationToken(String authorizationToken) {
			this.authorizationToken = authorizationToken;
		}
		/// <summary>
		/// Uploads a document and returns the PDF as a temp-file-backed stream, which the caller
		/// must dispose. Throws WebserviceException on any failure.
		/// </summary>
		public Stream doc2pdf(FileStream fileStream, String fileName) {
			try {
				// This creates an empty zero-byte file. The response body is written into it, and
				// it is reopened below only on success.
				string tempFileName = Path.GetTempFileName();
				IRestResponse response;
				using (var writer = File.OpenWrite(tempFileName))
				{
					RestClient client = getClient(host);
					RestRequest restRequest = new RestRequest(UriHelper.CONVERT_POST_DOC_TO_PDF, Method.POST);
					restRequest.RequestFormat = DataFormat.Json;

					restRequest.AddHeader("Authorization", authorizationToken);
					restRequest.AddHeader("Accept", this.mediaType.APPLICATION_OCTET_STREAM);
					// A second Accept header is added rather than replacing the first, so both
					// octet-stream and PDF are offered.
					restRequest.AddHeader("Accept", UriHelper.MEDIA_TYPE_PDF);
					// The whole input is read into memory before upload, so memory use grows with
					// the file size.
					byte[] byteArray= BeanHelper.ReadToEnd(fileStream);
					restRequest.AddFile("content", byteArray, fileName);

					restRequest.AddParameter("fileName", fileName);
					// With AddParameter's default parameter type, a POST sends these as form
					// fields, so Content-Length here is a form field and not the HTTP header; a
					// 2048-byte file sends "2048".
					restRequest.AddParameter("Content-Length", byteArray.Length.ToString());
					// This is in milliseconds: 360000000 ms is 100 hours.
					restRequest.Timeout = 360000000;


					// RestSharp calls this with the raw response body, so the converted PDF
					// streams straight to the temp file instead of being held in memory. On a
					// non-OK status the body is written too; it is read back as the error body
					// and the temp file is deleted.
					restRequest.ResponseWriter = (responseStream) => responseStream.CopyTo(writer);
					response = client.Execute(restRequest);
					

				}

				// Every path of the else branch throws, so a value returned from this method is
				// never null.
				Stream ioStream = null;
				if (response.StatusCode == HttpStatusCode.OK) {
					// Opened only after the using block has closed the writer; the temp file must
					// be complete and unlocked before it is reopened. DeleteOnClose hands removal
					// of the temp file to the caller: it is deleted when the returned stream is
					// disposed, so the caller owns that stream.
					ioStream = new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose | FileOptions.RandomAccess);
				} else {
					// The body went into the temp file rather than into Content, so it is copied
					// into Content before the response is handed to getRestException.
					response.Content = File.ReadAllText(tempFileName);
					File.Delete(tempFileName);
							 RestException restException = BeanHelper.getRestException(response);
					// Only 500 and 400 carry a server error body that is mapped to a typed
					// exception; every other non-OK status becomes UnknownException.
					if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest) {
                        // A non-empty simpleName means the server returned a recognised error
                        // body; its name picks the client exception type.
                        if (restException.simpleName != String.Empty) {
							// A server message "bad input" gives "ConversionImpl (doc2pdf):bad
							// input", a newline, then SERVER_STACKTRACE and the server's stack
							// trace.
							String message = "ConversionImpl (doc2pdf):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
							switch (restException.simpleName) {
								case "ConversionException":
									throw new ConversionException(message);
								case "NotImplementedException":
									// System.NotImplementedException is not a WebserviceException,
									// so the catch below wraps it, and the caller receives a
									// WebserviceException whose text holds this message.
									throw new System.NotImplementedException(message);
								default:
									throw new UnknownException(message);
							}
						} else {
							// restException is joined through its ToString, followed by the server
							// stack trace.
							throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
						}
					} else {
						throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
					}
				}

				

				return ioStream;
			} catch (WebserviceException) {
				// Rethrown unchanged so the typed exception and its stack trace reach the caller
				// without a second wrapping.
				throw;
			} catch (Exception e) {
				// The typed exceptions thrown above leave as they are; every other failure is wrapped
				// here in a WebserviceException, with the original type and message kept in the text.
				String message = "ConversionImpl (doc2pdf)\n" + e.Message + "\n\n" + e;
				throw new WebserviceException(message);
			}
		}

		/**
		 * imageConvert
		 */
		public Stream imageConvert(FileStream fileStream, String fileName, String parameters, String dstMimeType) {
			
			// Follows the same temp-file flow as doc2pdf, but sends the target type and the
			// conversion settings as form fields and offers only octet-stream in Accept.
			try {
				string tempFileName = Path.GetTempFileName();
				IRestResponse response;
				using (var writer = File.OpenWrite(tempFileName))
				{
					RestClient client = getClient(host);

					RestRequest restRequest = new RestRequest(UriHelper.CONVERT_POST_DOC_IMAGE_CONVERT, Method.POST);
					restRequest.RequestFormat = DataFormat.Json;

					restRequest.AddHeader("Authorization", authorizationToken);
					restRequest.AddHeader("Accept", this.mediaType.APPLICATION_OCTET_STREAM);
					byte[] byteArray = BeanHelper.ReadToEnd(fileStream);
					restRequest.AddFile("content", byteArray, fileName);

					restRequest.AddParameter("dstMimeType", dstMimeType);
					// The parameters string is passed as it stands under the field name "params".
					restRequest.AddParameter("params", parameters);
					// The same 100-hour timeout as doc2pdf.
					restRequest.Timeout = 360000000;


					// Streams the body into the temp file that the using block closes before the
					// status is checked.
					restRequest.ResponseWriter = (responseStream) => responseStream.CopyTo(writer);
					response = client.Execute(restRequest);

				}

				Stream ioStream = null;
				if (response.StatusCode == HttpStatusCode.OK) {
					// The caller owns this stream, and disposing it removes the temp file.
					ioStream = new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose | FileOptions.RandomAccess);
				} else {
					// On failure the temp file is read back as text, then deleted, so no file is
					// left behind.
					response.Content = File.ReadAllText(tempFileName);
					File.Delete(tempFileName);
					RestException restException = BeanHelper.getRestException(response);
					if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest) {
						if (restException.simpleName != String.Empty) {
							String message = "ConversionImpl (imageConvert):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
							switch (restException.simpleName) {
								case "IOException":
									// exception.IOException is the package's own type; the
									// qualifier is needed because System.IO is also imported.
									throw new exception.IOException(message);
								default:
									throw new UnknownException(message);
							}
						} else {
							throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
						}
					} else {
						throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
					}
				}

				return ioStream;
			} catch (WebserviceException) {
				throw;
			} catch (Exception e) {
				String message = "ConversionImpl (imageConvert)\n" + e.Message + "\n\n" + e;
				throw new WebserviceException(message);
			}
		}

		/**
		 * html2pdf
		 */
		public Stream html2pdf(String url) {
			// Sends the page URL as a query-string parameter of a GET, so nothing is uploaded;
			// RestSharp encodes the value, for example "a b" is sent as "a%20b".
			try {
				string tempFileName = Path.GetTempFileName();
				IRestResponse response;
				using (var writer = File.OpenWrite(tempFileName))
				{
					RestClient client = getClient(host);

					RestRequest restRequest = new RestRequest(UriHelper.CONVERT_GET_HTML_TO_PDF, Method.GET);
					restRequest.RequestFormat = DataFormat.Json;

					restRequest.AddHeader("Authorization", authorizationToken);
					// Only PDF is offered in Accept, unlike doc2pdf, which also offers
					// octet-stream.
					restRequest.AddHeader("Accept", UriHelper.MEDIA_TYPE_PDF);
					restRequest.AddParameter("url", url, ParameterType.QueryString);
					restRequest.Timeout = 360000000;


					restRequest.ResponseWriter = (responseStream) => responseStream.CopyTo(writer);
					response = client.Execute(restRequest);

				}

				Stream ioStream = null;
				if (response.StatusCode == HttpStatusCode.OK)
				{
					// Same ownership as in doc2pdf: the file is deleted when the returned stream
					// is disposed.
					ioStream = new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose | FileOptions.RandomAccess);
				}
				else {
					response.Content = File.ReadAllText(tempFileName);
					File.Delete(tempFileName);
					RestException restException = BeanHelper.getRestException(response);
					if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest) {
						if (restException.simpleName != String.Empty) {
							String message = "ConversionImpl (html2pdf):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
							// The mapping here covers both ConversionException and IOException.
							switch (restException.simpleName) {
								case "ConversionException":
									throw new ConversionException(message);
								case "IOException":
									throw new exception.IOException(message);
								default:
									throw new UnknownException(message);
							}
						} else {
							throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
						}
					} else {
						throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
					}
				}

				return ioStream;
			} catch (WebserviceException) {
				throw;
			} catch (Exception e) {
				String message = "ConversionImpl (html2pdf)\n" + e.Message + "\n\n" + e;
				throw new WebserviceException(message);
			}
		}

		/**
		 * doc2txt
		 */
		public string doc2txt(FileStream fileStream, String fileName) {
			// Uses HttpClient, and StreamContent reads the file while sending rather than first
			// loading it into a byte array as the RestSharp methods do.
			try
			{

				string responseMessage = string.Empty;

				// The full URI is built here, since no RestClient from getClient is used.
				UriBuilder uriBuilder = new UriBuilder(new Uri(BeanHelper.validateUrlBase(this.host) + UriHelper.CONVERT_POST_DOC_TO_TXT));

				// StreamContent reads from fileStream's current position when the request is sent.
				HttpContent streamContent = new StreamContent(fileStream);
				// The file name is also sent on its own as the form field "name".
				HttpContent stringContent = new StringContent(fileName);
				streamContent.Headers.Add("Content-Type", "application/octet-stream");
				string headerValue = "form-data; name=\"content\"; filename=\"" + fileName + "\"";
				byte[] headerBytes = Encoding.UTF8.GetBytes(headerValue);

				// Each UTF-8 byte becomes one char, so "é" (bytes 0xC3 0xA9) becomes two chars
				// with those codes and ASCII names pass through unchanged.
				headerValue = "";
				foreach (byte dato in headerBytes)
				{ 
					headerValue += (char)dato;
				}
				streamContent.Headers.Add("Content-Disposition", headerValue);

				// The length is taken from the whole stream, so the stream is expected to be at
				// position 0; otherwise the declared length is longer than the bytes that are
				// sent.
				streamContent.Headers.ContentLength = fileStream.Length;
				// A new client is created for each call and disposed at the end, together with the
				// multipart content.
				using (var client = new HttpClient())
				{
					using (var httpContent = new MultipartFormDataContent()) { 
						
						// Added without a name, because the Content-Disposition header with name
						// and filename was set by hand above.
						httpContent.Add(streamContent);
						httpContent.Add(stringContent, "name");
						try
						{
							// These go on the fresh client's defaults, so they apply only to this
							// request.
							client.DefaultRequestHeaders.Add("Authorization", this.authorizationToken);
							client.DefaultRequestHeaders.Add("Accept", this.mediaType.APPLICATION_PDF);
							client.DefaultRequestHeaders.Add("Accept", this.mediaType.APPLICATION_OCTET_STREAM);
							client.DefaultRequestHeaders.Add("Accept", "text/plain;charset=UTF-8");
							// The timeout is ten hours, which is longer than the HttpClient
							// default.
							client.Timeout = new TimeSpan(10, 0, 0);
							// .Result blocks the calling thread until the upload and response
							// finish.
							var response = client.PostAsync(uriBuilder.Uri, httpContent).Result;

							// Any 2xx status counts as success here, whereas the RestSharp methods
							// accept only 200.
							if (response.IsSuccessStatusCode)
							{
								using (HttpContent contenidoResponse = response.Content)
								{
									// .Result blocks until the whole body has been read as a
									// string.
									Task<string> result = contenidoResponse.ReadAsStringAsync();
									responseMessage = result.Result;
								}
							}
							else
							{

								// The same error mapping as the other methods, but fed with an
								// HttpResponseMessage.
								RestException restException = BeanHelper.getRestException(response);
								if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest)
								{
									if (restException.simpleName != String.Empty)
									{
										String message = "ConversionImpl (doc2txt):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
										switch (restException.simpleName)
										{
											// These server names are mapped here; any other
											// non-empty name becomes UnknownException.
											case "ItemExistsException":
												throw new ItemExistsException(message);
											case "PathNotFoundException":
												throw new PathNotFoundException(message);
											case "AccessDeniedException":
												throw new AccessDeniedException(message);
											case "RepositoryException":
												throw new RepositoryException(message);
											case "DatabaseException":
												throw new DatabaseException(message);
											case "ExtensionException":
												throw new ExtensionException(message);
											case "AutomationException":
												throw new AutomationException(message);
											case "PromotedAsRecordLockException":
												throw new PromotedAsRecordLockException(message);
											default:
												throw new UnknownException(message);
										}
									}
									else
									{
										throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
									}
								}
								else
								{
									//Lanza una excepción sino es un success satus code
									response.EnsureSuccessStatusCode();
								}
							}
						}
						catch (WebserviceException)
						{
							// Typed exceptions from the switch pass through unchanged to the outer
							// handler.
							throw;
						}
						catch (Exception ex)
						{
							// Any other failure reaches the outer handler as UnknownException,
							// which keeps only the message.
							throw new UnknownException(ex.Message);
						}
						finally
						{
							// Runs on both success and failure; the response body has already been
							// read before this point.
							client.CancelPendingRequests();
						}
					}
				}

				// Empty only when the server returned a successful status with an empty body.
				return responseMessage;

			} catch (WebserviceException) {
				throw;
			} catch (Exception ex) {
				String message = "ConversionImpl (doc2txt)\n" + ex.Message + "\n\n" + ex;
				throw new WebserviceException(message);
			}
		}

		/**
		 * img2txt
		 */
		public string img2txt(FileStream fileStream, String fileName)
		{
			// Unlike the stream methods, the whole response is held in memory as response.Content,
			// and no per-request Timeout is set.
			try {
				RestRequest restRequest = new RestRequest(UriHelper.CONVERT_POST_IMAGE_TO_TXT, Method.POST);
				restRequest.RequestFormat = DataFormat.Json;

				restRequest.AddHeader("Authorization", authorizationToken);
				restRequest.AddHeader("Accept", this.mediaType.APPLICATION_OCTET_STREAM);
				restRequest.AddHeader("Accept", "text/plain;charset=UTF-8");
				// The image is read fully into memory before upload.
				byte[] byteArray = BeanHelper.ReadToEnd(fileStream);
				restRequest.AddFile("content", byteArray, fileName);

				RestClient client = getClient(host);

				// Runs synchronously; the returned text is the decoded body of a 200 response.
				IRestResponse response = client.Execute(restRequest);
				
				string restResult = "";
				if (response.StatusCode == HttpStatusCode.OK)
				{
					restResult = response.Content;
				} else
				{
					// Only 500 and 400 are mapped through simpleName; other statuses become
					// UnknownException.
					RestException restException = BeanHelper.getRestException(response);
					if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest)
					{
						if (restException.simpleName != String.Empty)
						{
							String message = "ConversionImpl (img2txt):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
							switch (restException.simpleName)
							{
								case "IOException":
									throw new exception.IOException(message);
								default:
									throw new UnknownException(message);
							}
						}
						else
						{
							throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
						}
					}
					else
					{
						throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
					}
				}

				// Empty only when the server returned 200 with an empty body.
				return restResult;
			} catch (WebserviceException) {
				throw;
			} catch (Exception ex) {
				String message = "ConversionImpl (img2txt)\n" + ex.Message + "\n\n" + ex;
				throw new WebserviceException(message);
			}
		}

		/**
		 * barcode2txt
		 */
		public string barcode2txt(FileStream fileStream, String fileName)
		{
			// Same flow as img2txt, against the barcode endpoint, with the result returned as
			// text.
			try {
				RestRequest restRequest = new RestRequest(UriHelper.CONVERT_POST_BARCODE_TO_TXT, Method.POST);
				restRequest.RequestFormat = DataFormat.Json;

				restRequest.AddHeader("Authorization", authorizationToken);
				restRequest.AddHeader("Accept", this.mediaType.APPLICATION_OCTET_STREAM);
				restRequest.AddHeader("Accept", "text/plain;charset=UTF-8");
				byte[] byteArray = BeanHelper.ReadToEnd(fileStream);
				restRequest.AddFile("content", byteArray, fileName);

				RestClient client = getClient(host);

				// No ResponseWriter is set, so RestSharp keeps the body in memory for Content.
				IRestResponse response = client.Execute(restRequest);


				string restResult = "";
				if (response.StatusCode == HttpStatusCode.OK)
				{
					restResult = response.Content;
				}
				else
				{
					RestException restException = BeanHelper.getRestException(response);
					if (response.StatusCode == HttpStatusCode.InternalServerError || response.StatusCode == HttpStatusCode.BadRequest)
					{
						if (restException.simpleName != String.Empty)
						{
							String message = "ConversionImpl (barcode2txt):" + restException.message + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace;
							switch (restException.simpleName)
							{
								// Only IOException is mapped by name; any other non-empty
								// simpleName becomes UnknownException.
								case "IOException":
									throw new exception.IOException(message);
								default:
									throw new UnknownException(message);
							}
						}
						else
						{
							throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
						}
					}
					else
					{
						throw new UnknownException("HTTP error code " + response.StatusCode + ": " + restException + "\n" + ElmeVexException.SERVER_STACKTRACE + restException.stacktrace);
					}
				}

				// Holds the body text of a 200 response, or an empty string if that body was
				// empty.
				return restResult;
			} catch (WebserviceException) {
				throw;
			} catch (Exception ex) {
				String message = "ConversionImpl (barcode2txt)\n" + ex.Message + "\n\n" + ex;
				throw new WebserviceException(message);
			}
		}
	}
}
