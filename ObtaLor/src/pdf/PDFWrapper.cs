using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using com.quasato.util;
using ImageMagick;

namespace com.quasato.pdf
{
    /// <summary>
    /// Builds PDFs from image files into a dated folder under the user's Pictures folder and edits
    /// existing PDFs: it removes pages, appends image pages, merges files and counts pages. Output
    /// names in the dated folder carry a running number found by scanning that folder.
    /// </summary>
    public class PDFWrapper
    {
        /// <summary>
        /// Base name used both for new PDFs and to pick which existing files count when the next
        /// running number is found.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Has the form "\yyyy-MM-dd" with month and day padded to two digits. It is fixed when the
        /// instance is built, so an instance that lives past midnight keeps writing into the
        /// earlier day's folder.
        /// </summary>
        private string folderName;
        private string destPath;
        private string folderRoot;
        /// <summary>
        /// Empty until createPDF finishes a write. It then holds the full path of that PDF.
        /// </summary>
        private string savePath;
        /// <summary>
        /// Used as the numeric format string for the running number. If it were "0000", number 12
        /// would be written as "0012".
        /// </summary>
        private string prefix;

        public PDFWrapper()
        {
            destPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            folderName = "\\" + DateTime.Now.Year + "-" + string.Format("{0:00}", DateTime.Now.Month) + "-" + string.Format("{0:00}", DateTime.Now.Day);
            fileName = "NORMETORPdf";
            folderRoot = "\\NORMETORScan\\Pdfs";
            savePath = "";
            // Read once here, so a later change to the setting does not reach an existing
            // instance.
            prefix = ObtaLor.Properties.Settings.Default.prefix;
        }

        ~PDFWrapper()
        {

        }

        /// <summary>
        /// Returns the path of the last PDF that createPDF wrote, or "" if none has been written
        /// yet.
        /// </summary>
        public string getSavePath()
        {
            return savePath;
        }

        /// <summary>
        /// With forceA4, iTextSharp places each image on its own A4 page, scaled. Otherwise
        /// Magick.NET writes each image as a page at its own size. A null list is only logged. An
        /// empty list is not rejected here.
        /// </summary>
        public void createPDF(List<string> pathList, bool forceA4)
        {
            int fileNumber = 0;
            if (pathList != null)
            {
                FileStream pdfStream = null;
                try
                {
                    // In the Magick.NET branch this document is never opened; it is only closed at
                    // the end.
                    Document document = new Document(PageSize.A4);
                    // The folder must exist before findLastFile runs, because listing the files of
                    // a missing directory throws.
                    if (!existFolder(destPath + folderRoot, folderName))
                    {
                        createFolder(destPath + folderRoot, folderName);
                    }
                    // The next number is one above the highest number found among files whose name
                    // contains fileName. For example, if 3 is the highest, fileNumber is 4. The
                    // prefix setting is used as the numeric format for fileNumber.
                    fileNumber = findLastFile(destPath + folderRoot + folderName) + 1;
                    if (forceA4)
                    {
                        // The stream is assigned inside the call so the finally block can close it
                        // even if a later step fails.
                        PdfWriter.GetInstance(document, pdfStream = new FileStream(destPath + folderRoot + folderName + "\\" + fileName + "-" + fileNumber.ToString(prefix) + ".pdf", FileMode.Create));
                        document.Open();
                        foreach (string path in pathList)
                        {
                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(path);
                            // Portrait images get a height of 700 points and others a width of 540
                            // points, and small images are enlarged too. For example, 1000 wide by
                            // 1400 high gives scale 0.5, so ScalePercent(50) yields 500 by 700.
                            if (image.Height > image.Width)
                            {
                                float scale = 700f / image.Height;
                                image.ScalePercent(scale * 100f);
                            }
                            else
                            {
                                float scale = 540f / image.Width;
                                image.ScalePercent(scale * 100f);
                            }
                            // In iText's border bitmask, 15 selects all four sides.
                            image.Border = 15;
                            image.BorderColor = BaseColor.Black;
                            image.BorderWidth = 0;
                            document.Add(image);
                            // Starts a fresh page after every image, so each image gets a page of
                            // its own.
                            document.NewPage();
                        }
                    }
                    else
                    {
                        // No scaling happens in this branch, so page sizes follow the images.
                        using (MagickImageCollection images = new MagickImageCollection())
                        {
                            foreach (string filepath in pathList)
                            {
                                MagickImage image = new MagickImage(filepath);
                                images.Add(image);
                            }
                            images.Write(destPath + folderRoot + folderName + "\\" + fileName + "-" + fileNumber.ToString(prefix) + ".pdf");
                        }
                    }
                    // savePath is set only after a successful write. On a caught DocumentException
                    // or IOException it keeps its earlier value, or "". Other exceptions,
                    // including those from Magick.NET, propagate. Closing the document leaves
                    // the writer's file open, so it is closed below, after a failure too.
                    document.Close();
                    savePath = destPath + folderRoot + folderName + "\\" + fileName + "-" + fileNumber.ToString(prefix) + ".pdf";
                }
                catch (DocumentException ex)
                {
                    Logger.Instance.error(ex.Message, ex);
                }
                catch (IOException ex)
                {
                    Logger.Instance.error(ex.Message, ex);
                }
                finally
                {
                    if (pdfStream != null) pdfStream.Close();
                }
            }
            else
            {
                Logger.Instance.error("Select any image to convert to pdf.");
            }
        }

        private bool existFolder(string path, string name)
        {
            return Directory.Exists(path + "\\" + name);
        }

        private void createFolder(string path, string name)
        {
            Directory.CreateDirectory(path + "\\" + name);
        }

        /// <summary>
        /// Returns 0 when no file name contains fileName, so the first PDF of a day gets number 1.
        /// Any extension counts. For example, files numbered 3, 7 and 5 give 7.
        /// </summary>
        private int findLastFile(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            int value = 0;
            int actualPageNumber = 0;
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                if (fileInfo.Name.Contains(fileName))
                {
                    // All digits in the name are joined into one number, so "NORMETORPdf-0012.pdf"
                    // gives 12, and a name like "a1b2" gives 12 as well. A name with no digits
                    // leaves the previous value, which cannot raise the maximum.
                    string numberFromString = getNumberFromString(fileInfo.Name);
                    if (numberFromString != "")
                    {
                        // A name with more digits than an int can hold, such as one with ten or
                        // more digits in a row, makes int.Parse throw OverflowException. createPDF
                        // does not catch that exception.
                        value = int.Parse(numberFromString);
                    }
                    if (value >= actualPageNumber)
                    {
                        actualPageNumber = value;
                    }
                }
            }
            return actualPageNumber;
        }

        /// <summary>
        /// Returns "" when the text has no digits. char.IsDigit also accepts decimal digits from
        /// non-Latin scripts.
        /// </summary>
        private string getNumberFromString(string texto)
        {
            char[] chars = texto.ToCharArray();
            string number = "";
            foreach (char c in chars)
            {
                if (char.IsDigit(c))
                {
                    number += c;
                }
            }
            return number;
        }

        /// <summary>
        /// pageRange is a comma-separated list of single pages or inclusive ranges "a-b"; for
        /// example, "1,3-5" removes pages 1, 3, 4 and 5. Every page not listed is copied to
        /// OutputPdfPath.
        /// </summary>
        public void deletePages(string pageRange, string SourcePdfPath, string OutputPdfPath, string Password = "")
        {
            List<int> pages = new List<int>();
            if (pageRange.IndexOf(",") != -1)
            {
                foreach (string range in pageRange.Split(','))
                {
                    if (range.IndexOf("-") != -1)
                    {
                        string[] bounds = range.Split('-');
                        // A descending range such as "5-3" adds no pages. An empty item, as in
                        // "1,,2", or a non-number makes Convert.ToInt32 throw FormatException
                        // before any output is written.
                        for (int j = Convert.ToInt32(bounds[0]); j <= Convert.ToInt32(bounds[1]); j++)
                        {
                            pages.Add(j);
                        }
                    }
                    else
                    {
                        pages.Add(Convert.ToInt32(range));
                    }
                }
            }
            else if (pageRange.IndexOf("-") != -1)
            {
                string[] bounds = pageRange.Split('-');
                for (int k = Convert.ToInt32(bounds[0]); k <= Convert.ToInt32(bounds[1]); k++)
                {
                    pages.Add(k);
                }
            }
            else
            {
                pages.Add(Convert.ToInt32(pageRange));
            }
            Document document = new Document();
            // The password is passed as its ASCII bytes, so any non-ASCII character becomes '?'.
            PdfReader reader = new PdfReader(SourcePdfPath, new ASCIIEncoding().GetBytes(Password));
            // The new PDF is built in memory and written to disk only at the end. A failure while
            // copying therefore leaves no output file.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                PdfWriter writer = PdfWriter.GetInstance(document, memoryStream);
                document.Open();
                document.AddDocListener(writer);
                int i = 1;
                while (i <= reader.NumberOfPages)
                {
                    // Page numbers that match no page in the source, or that appear twice in the
                    // list, have no further effect.
                    if (pages.FindIndex((int page) => page == i) == -1)
                    {
                        // Page sizes in the list that are larger than the document are simply
                        // ignored; only the page size taken from the reader applies to the next
                        // page.
                        document.SetPageSize(reader.GetPageSize(i));
                        document.NewPage();
                        PdfContentByte directContent = writer.DirectContent;
                        PdfImportedPage importedPage = writer.GetImportedPage(reader, i);
                        int pageRotation = reader.GetPageRotation(i);
                        if (pageRotation == 90 || pageRotation == 270)
                        {
                            // With AddTemplate(a, b, c, d, e, f) a point (x, y) maps to (a·x + c·y
                            // + e, b·x + d·y + f). Here that is (y, H − x), a quarter-turn lifted
                            // by H, the height of the rotated page size. Any other rotation value
                            // is copied with the identity matrix.
                            directContent.AddTemplate(importedPage, 0f, -1f, 1f, 0f, 0f, reader.GetPageSizeWithRotation(i).Height);
                        }
                        else
                        {
                            directContent.AddTemplate(importedPage, 1f, 0f, 0f, 1f, 0f, 0f);
                        }
                    }
                    i++;
                }
                reader.Close();
                document.Close();
                // Closing the document finishes the writer's output into the stream. ToArray still
                // returns the bytes even if the writer has closed the stream.
                File.WriteAllBytes(OutputPdfPath, memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Appends one A4 page per image after the existing pages of inputPdf, with the image
        /// centred, and writes the result to outputPdf.
        /// </summary>
        public void addAnImage(string inputPdf, string outputPdf, List<string> images)
        {
            // inputPdf and outputPdf must be different paths. The input is held open with
            // read-write access and only read sharing, so opening the same path again with Create
            // fails.
            using (FileStream fileStream = new FileStream(inputPdf, FileMode.Open))
            {
                using (FileStream outputStream = new FileStream(outputPdf, FileMode.Create))
                {
                    PdfReader reader = new PdfReader(fileStream);
                    PdfStamper pdfStamper = new PdfStamper(reader, outputStream);
                    foreach (string imagePath in images)
                    {
                        int pageNumber = reader.NumberOfPages + 1;
                        pdfStamper.InsertPage(pageNumber, PageSize.A4);
                        PdfContentByte overContent = pdfStamper.GetOverContent(pageNumber);
                        using (FileStream imageStream = new FileStream(imagePath, FileMode.Open))
                        {
                            // Scaling follows the same 700- and 540-point rule as createPDF.
                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imageStream);
                            if (image.Height > image.Width)
                            {
                                float scale = 700f / image.Height;
                                image.ScalePercent(scale * 100f);
                            }
                            else
                            {
                                float scale = 540f / image.Width;
                                image.ScalePercent(scale * 100f);
                            }
                            image.Border = 15;
                            image.BorderColor = BaseColor.Black;
                            image.BorderWidth = 0f;
                            // Centres the image on the 595 by 842 point A4 page. A 500 by 700
                            // image is placed at x = 47.5 and y = 71.
                            image.SetAbsolutePosition((PageSize.A4.Width - image.ScaledWidth) / 2f, (PageSize.A4.Height - image.ScaledHeight) / 2f);
                            overContent.AddImage(image);
                            imageStream.Close();
                        }
                    }
                    // Closing the stamper writes the modified PDF into outputStream, so it must
                    // come before the streams are disposed.
                    pdfStamper.Close();
                    reader.Close();
                    outputStream.Dispose();
                    fileStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Concatenates every page of each file, in list order, into destinationfile. Every
        /// exception is logged and swallowed, so a caller cannot tell whether the merge succeeded,
        /// and a partial file may remain.
        /// </summary>
        public void mergePdfsItext(string destinationfile, List<string> files)
        {
            Document document = null;
            List<PdfReader> readers = new List<PdfReader>();
            FileStream output = null;
            try
            {
                List<int> pageCounts = new List<int>();
                foreach (string file in files)
                {
                    readers.Add(new PdfReader(file));
                }
                // An empty list fails here with an index exception before the output file is
                // created. The size set here is replaced before every page in writePage.
                document = new Document(readers[0].GetPageSizeWithRotation(1));
                PdfWriter writer = PdfWriter.GetInstance(document, output = new FileStream(destinationfile, FileMode.Create));
                document.Open();
                foreach (PdfReader reader in readers)
                {
                    pageCounts.Add(reader.NumberOfPages);
                    writePage(reader, document, writer);
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
            finally
            {
                if (document != null)
                {
                    document.Close();
                }
                // The document leaves the output file and the source files open; both are
                // released here.
                if (output != null) output.Close();
                readers.ForEach(reader => reader.Close());
            }
        }

        /// <summary>
        /// Copies every page of one reader into the open document. An exception stops the rest of
        /// this file's pages, but the merge goes on with the next reader.
        /// </summary>
        private void writePage(PdfReader reader, Document document, PdfWriter writer)
        {
            try
            {
                PdfContentByte directContent = writer.DirectContent;
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    // The size has to be set before NewPage because it applies to the page being
                    // started.
                    document.SetPageSize(reader.GetPageSizeWithRotation(i));
                    document.NewPage();
                    PdfImportedPage importedPage = writer.GetImportedPage(reader, i);
                    int pageRotation = reader.GetPageRotation(i);
                    if (pageRotation == 90 || pageRotation == 270)
                    {
                        directContent.AddTemplate(importedPage, 0f, -1f, 1f, 0f, 0f, reader.GetPageSizeWithRotation(i).Height);
                    }
                    else
                    {
                        directContent.AddTemplate(importedPage, 1f, 0f, 0f, 1f, 0f, 0f);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the file only to read its page count, then closes the reader.
        /// </summary>
        public int getTotalPages(string path)
        {
            PdfReader pdfReader = new PdfReader(path);
            int numberOfPages = pdfReader.NumberOfPages;
            pdfReader.Close();
            return numberOfPages;
        }

        /// <summary>
        /// Converts the images to black and white and writes them into the dated folder under the
        /// next running number. Unlike createPDF, it leaves savePath unchanged. A null or empty
        /// list does nothing and logs nothing.
        /// </summary>
        public void convertToPdf(List<string> pathList, int percentage)
        {
            int fileNumber = 0;
            if (pathList != null && pathList.Count > 0)
            {
                if (!existFolder(destPath + folderRoot, folderName))
                {
                    createFolder(destPath + folderRoot, folderName);
                }
                fileNumber = findLastFile(destPath + folderRoot + folderName) + 1;
                using (MagickImageCollection images = new MagickImageCollection())
                {
                    foreach (string filepath in pathList)
                    {
                        MagickImage image = new MagickImage(filepath);
                        // ImageMagick turns pixels above the threshold white and the rest black.
                        // With 60, pixels brighter than 60% of full intensity become white.
                        image.Threshold(new Percentage(percentage));
                        // Group4 is the CCITT fax compression for two-colour images, which the
                        // threshold above produces.
                        image.CompressionMethod = CompressionMethod.Group4;
                        images.Add(image);
                    }
                    images.Write(destPath + folderRoot + folderName + "\\" + fileName + "-" + fileNumber.ToString(prefix) + ".pdf");
                }
            }
        }

        /// <summary>
        /// Only the directory of outputPath is used; the file name comes from the fileName
        /// parameter, which hides the field of the same name. Given a directory and "scan", the PDF
        /// is written there as "scan.pdf".
        /// </summary>
        public void convertToPdf(List<string> pathList, int percentage, string fileName, string outputPath)
        {
            if (pathList != null && pathList.Count > 0)
            {
                using (MagickImageCollection images = new MagickImageCollection())
                {
                    foreach (string filepath in pathList)
                    {
                        MagickImage image = new MagickImage(filepath);
                        image.Threshold(new Percentage(percentage));
                        image.CompressionMethod = CompressionMethod.Group4;
                        images.Add(image);
                    }
                    images.Write(Path.GetDirectoryName(outputPath) + "\\" + fileName + ".pdf");
                }
            }
        }

        /// <summary>
        /// Skips paths that do not exist. An IOException on one file is logged and the loop goes
        /// on. Other exceptions, such as UnauthorizedAccessException, propagate and leave the rest
        /// of the list undeleted.
        /// </summary>
        public void deleteFile(List<string> fileList)
        {
            foreach (string file in fileList)
            {
                if (File.Exists(file))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException ex)
                    {
                        Logger.Instance.error("Error deleting temporary files", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the list overload, any exception from File.Delete propagates to the caller.
        /// </summary>
        private void deleteFile(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }
    }
}
