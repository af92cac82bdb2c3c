/*
 * Signs a batch of PDF files on a background worker and uploads each result to a document service
 * under the destination path. sign() shows a progress alert and starts the worker. The worker
 * takes the main form's files one at a time, signs each with the certificate named through
 * setCertificate, and streams it from a temp file to checkin or createDocumentSimple. A failure on
 * one file marks its row as an error and the batch goes on; progress updates the alert, and
 * completion or the alert's cancel closes it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using com.quasato.signature;
using com.quasato.gui.form;
using com.quasato.util;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using com.quasato.sdk4csharp.exception;

namespace com.quasato.logic
{
    class SignManager
    {
        /// <summary>
        /// Static, so every SignManager shares one worker; each constructor call replaces it.
        /// </summary>
        private static BackgroundWorker backgroundWorker;
        private AlertForm alert;

        public SignManager()
        {
            backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
        }

        public bool isBusy()
        {
            return backgroundWorker.IsBusy;
        }

        private string certificateName = "";
		public void setCertificate(String certificateName) {
			this.certificateName = certificateName;
		}

		public bool isCertificate() {
			return ! certificateName.Equals("");
		}
		
		public String getCertificateName() {
			return certificateName;
		}

		/// <summary>
		/// Empty means no destination yet; when uploading, file names are appended to it with a
		/// forward slash.
		/// </summary>
		private String dstPath = "";
		public void setDstPath(String dstPath) {
			this.dstPath = dstPath;
		}

		public bool isDstPath() {
			return ! dstPath.Equals("");
		}
		
		public String getDstPath() {
			return dstPath;
		}

		public void sign()
        {
            // A call made while a batch is running is ignored, so no second alert or worker run is
            // started.
            if (!backgroundWorker.IsBusy)
            {
                alert = new AlertForm();
                alert.Canceled += new EventHandler<EventArgs>(buttonCancelWorker_Click);
                alert.Show();
                // Removing before adding keeps exactly one subscription per handler, however often
                // sign() is called; removing a handler that is not attached does nothing.
                backgroundWorker.DoWork -= backgroundWorker_DoWork;
                backgroundWorker.ProgressChanged -= backgroundWorker_ProgressChanged;
                backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                backgroundWorker.RunWorkerAsync();
            }
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {            
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
			    List<string> fileToSignList = Program.mainForm.getFilePaths();
                // Leemos la configuración
                ConfigXML configXML = new ConfigXML();
                string host = configXML.getHost();
                string user = configXML.getUser();
                string password = configXML.getPassword();
                string workDir = "QuasaTo";

                // Directorio temporal donde almacenaremos los ficheros a tratar
                string directory = (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders\").GetValue("Personal") + @"\" + workDir;
                // Temp files go under the user's Personal shell folder plus QuasaTo;
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(directory);

                // Taken before the loop empties the list, so progress stays relative to the
                // original batch size.
                int listSize = fileToSignList.Count;
                int i = 1;

	            while (fileToSignList.Count > 0)
	            {
		            // Cancellation is checked only between files, so a file already being signed
		            // or uploaded is finished first.
		            if (worker.CancellationPending)
		            {
                        e.Cancel = true;
                        break;
                    }

		            bool errorSigningDocument = false;
		            // Takes the first remaining file, marks it as being added and removes it, so
		            // the loop ends once every file has been taken.
		            String item = fileToSignList.ElementAt(0);
		            Program.mainForm.addFileToTable(item, MainForm.STATUS_ADDING);
		            fileToSignList.RemoveAt(0);
		            // For example, dstPath "/docs" and item "C:\in\a.pdf" give "/docs/a.pdf".
		            String destPath = dstPath + "/" + Path.GetFileName(item);
		            try {
					// The reason text is fixed and the location is the current culture's display
					// name. A certificate name with no match yields a null certificate, which
					// fails inside signDocument and lands in the catch below.
					MemoryStream ms = SignPDF.signDocument(LogicalCertificateStore.getCertificateByName(certificateName), "QuasaTo Digital Signature Client", System.Globalization.CultureInfo.CurrentCulture.DisplayName, item);

			            // When the main form's PDF flag is set, the destination is overwritten
			            // through checkout and checkin without asking. Otherwise an existing
			            // document needs the user's consent, and a missing one is created.
			            if (Program.mainForm.PDF) {
				            Program.normetorWebservice.checkout(destPath);
				            
                            // The signed bytes are written to a fixed-name temp file, which is
                            // closed and then reopened for reading so the upload gets a file
                            // stream. The same name is reused for every file and deleted
                            // afterwards.
                            FileStream stream = System.IO.File.Create(directory + "\\NORMETORTempFile");

					        ms.WriteTo(stream);
                            stream.Close();

				            using (FileStream fileInputStream = new FileStream(directory + "\\NORMETORTempFile", FileMode.Open)) {
                            
				            Program.normetorWebservice.checkin(destPath, "", fileInputStream);
				            Program.mainForm.addFileToTable(destPath, MainForm.STATUS_UPDATED);
				            Logger.Instance.debug("Document " + item + " signed and updated to " + destPath);
                            }
				            if (System.IO.File.Exists(directory + "\\NORMETORTempFile"))
                            {
                                System.IO.File.Delete(directory + "\\NORMETORTempFile");
                            }
			            } else {
				            if (Program.normetorWebservice.hasNode(destPath)) {
					            // Answering No leaves the existing document untouched and marks
					            // the row as skipped.
					            if (MessageBox.Show(string.Format(Program.dictionary.getTranslation("message.change.existing.document"), destPath), Program.dictionary.getTranslation("message.warning.title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						            Program.normetorWebservice.checkout(destPath);
                                    FileStream stream = System.IO.File.Create(directory + "\\NORMETORTempFile");

                                    ms.WriteTo(stream);
                                    stream.Close();

                                    using (FileStream fileInputStream = new FileStream(directory + "\\NORMETORTempFile", FileMode.Open)) {
                                    
						            Program.normetorWebservice.checkin(destPath, "", fileInputStream);
						            Program.mainForm.addFileToTable(destPath, MainForm.STATUS_UPDATED);
						            Logger.Instance.debug("Document " + item + " signed and updated to " + destPath);
                                    }
                                } else {
						            Program.mainForm.addFileToTable(destPath, MainForm.STATUS_SKIP);
					            }
				            } else {
                                FileStream stream = System.IO.File.Create(directory + "\\NORMETORTempFile");

                                ms.WriteTo(stream);
                                stream.Close();

                                using (FileStream fileInputStream = new FileStream(directory + "\\NORMETORTempFile", FileMode.Open)) {
					            Program.normetorWebservice.createDocumentSimple(destPath, fileInputStream);
						            Program.mainForm.addFileToTable(destPath, MainForm.STATUS_ADDED);
						            Logger.Instance.debug("Document " + item + " signed and added to " + destPath);
                                }
				            }                            
                            if (System.IO.File.Exists(directory + "\\NORMETORTempFile"))
                            {
                                System.IO.File.Delete(directory + "\\NORMETORTempFile");
                            }
                        }
		            } catch (Exception e1) {
			            // A file that cannot be signed (a damaged PDF, no certificate) or uploaded is
			            // marked as error and the batch goes on; the temp file is closed by now.
			            errorSigningDocument = true;
			            Logger.Instance.error("Error signing document from " + item + " to " + destPath, e1);
                        if (System.IO.File.Exists(directory + "\\NORMETORTempFile"))
                        {
                            System.IO.File.Delete(directory + "\\NORMETORTempFile");
                        }
                    }
		            if (errorSigningDocument) {
			            Program.mainForm.addFileToTable(destPath, MainForm.STATUS_ERROR);
		            }
                    // Integer percent of files handled, counting skipped and failed ones: with 3
                    // files it reports 33, 66, then 100.
                    worker.ReportProgress((i * 100) / listSize);
                    i++;
	            }
            }
            catch (Exception ex)
            {
                // Failures outside the per-file handling, such as reading the configuration or the
                // registry, end the batch here. The worker still completes normally, so
                // RunWorkerCompleted closes the alert.
                Logger.Instance.error("Error signing document:", ex);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Shows the translated message followed by the percentage, for example the message
            // then " 66%", and moves the bar to match.
            alert.Message = Program.dictionary.getTranslation("message.alert.message") + " " + e.ProgressPercentage.ToString() + "%";
            alert.ProgressValue = e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            alert.Close();
        }

        private void buttonCancelWorker_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending, so the worker stops before its next file;
            // the alert is closed at once rather than after the worker ends.
            if (backgroundWorker.WorkerSupportsCancellation)
            {
                backgroundWorker.CancelAsync();
                alert.Close();
            }
        }
    }
}
