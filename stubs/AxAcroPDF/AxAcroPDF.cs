// Stand-in for AxAcroPDFLib.AxAcroPDF, the Adobe Reader control: it shows the file name and the
// page count of the PDF set in src, read with iTextSharp.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;

namespace AxAcroPDFLib
{
    public class AxAcroPDF : Control, ISupportInitialize
    {
        private readonly Label label = new Label();
        private string file;

        public AxAcroPDF()
        {
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(label);
        }

        /// <summary>
        /// The saved state of the ActiveX control, as the designer sets it. Nothing reads it here.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// The PDF shown. Setting it reads the file and shows e.g. "NORMETORPdf-001.pdf" and
        /// "3 pages".
        /// </summary>
        public string src
        {
            get
            {
                return file;
            }
            set
            {
                file = value;
                PdfReader reader = new PdfReader(value);
                try
                {
                    label.Text = Path.GetFileName(value) + "\n" + reader.NumberOfPages + (reader.NumberOfPages == 1 ? " page" : " pages");
                }
                finally
                {
                    reader.Close();
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
