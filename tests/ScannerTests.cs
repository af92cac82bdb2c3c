/*
 * Exercises ObtaLor's scanning and PDF tools through its main window. OnMainForm saves scanner
 * settings, opens mainForm on its own STA thread with a timer that answers dialogs, runs the job
 * there, and rethrows any failure on the test thread. NewFiles compares a folder before and after
 * an action to find what the action produced, while Picture and Pdf prepare input files. Get,
 * Click, Node and ClickNode reach the form's private controls by reflection and press them as a
 * user would. Work folders are named by today's date, and each test deletes the files it made in a
 * finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using com.quasato.gui;
using com.quasato.gui.form;
using com.quasato.pdf;
using com.quasato.util;
using com.quasato.wia;
using iTextSharp.text.pdf;
using ObtaLor.Properties;
using Xunit;

namespace NORMETOR.Tests
{
    /// <summary>
    /// Tests in a collection with DisableParallelization never run alongside tests from other
    /// collections.
    /// </summary>
    [CollectionDefinition("ScannerTests", DisableParallelization = true)]
    public class ScannerTestsCollection
    {
    }

    /// <summary>
    /// ObtaLor's local jobs, driven through its main window with the WIA scanner stand-in (its
    /// feeder holds three sheets). Work files go to today's folders under
    /// MyPictures\NORMETORScan; each test removes what it made. Dialogs are answered Yes/OK.
    /// The windows run on their own thread, so no other test class runs alongside.
    /// </summary>
    [Collection("ScannerTests")]
    public class ScannerTests
    {
        /// <summary>
        /// Computed once when the class loads, in yyyy-MM-dd form. Node matches a file only under a
        /// parent node with this text.
        /// </summary>
        internal static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");
        private static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "NORMETORScan");
        private static readonly string Images = Path.Combine(Root, "Images", Today);
        internal static readonly string Pdfs = Path.Combine(Root, "Pdfs", Today);

        [Fact]
        public void ScanToImagesWritesOneNumberedImagePerPage()
        {
            // The scan runs inside NewFiles, so only images that did not exist before count.
            List<string> made = NewFiles(Images, () => OnMainForm(form => Click(form, "toolStripMenuItemScanToImg")));
            try
            {
                Assert.Equal(3, made.Count);
                // The first number is read from the first new file rather than assumed, and the
                // others must follow it. For example, Scanned-007.png gives first = 7, so the next
                // files must be Scanned-008.png and Scanned-009.png.
                int first = int.Parse(Path.GetFileNameWithoutExtension(made[0]).Substring("Scanned-".Length));
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal("Scanned-" + (first + i).ToString("000") + ".png", Path.GetFileName(made[i]));
                    using (Image page = Image.FromFile(made[i]))
                    {
                        // A4 at 100 dpi.
                        Assert.Equal(new Size(826, 1169), page.Size);
                    }
                }
            }
            finally
            {
                // Files are removed even when an assertion fails, so later runs start from the
                // same folder contents.
                made.ForEach(File.Delete);
            }
        }

        [Fact]
        public void ScanToPdfWritesOnePdfOfAllPagesAndRemovesTheImages()
        {
            List<string> images = null;
            // The inner NewFiles records images made during the scan, and the outer one records
            // PDFs. An image created and deleted within the job never appears in the list, so an
            // empty list means the scan's images were removed.
            List<string> pdfs = NewFiles(Pdfs, () => images = NewFiles(Images, () => OnMainForm(form => Click(form, "toolStripMenuItemScanAllToPdf"))));
            try
            {
                Assert.Empty(images);
                Assert.Single(pdfs);
                // One page for each of the feeder's three sheets.
                Assert.Equal(3, Pages(pdfs[0]));
            }
            finally
            {
                pdfs.ForEach(File.Delete);
            }
        }

        [Fact]
        public void Group4GivesCcittImagesInThePdf()
        {
            // The only difference from the plain PDF scan is group4, which OnMainForm saves as
            // group4Compress.
            List<string> pdfs = NewFiles(Pdfs, () => OnMainForm(form => Click(form, "toolStripMenuItemScanAllToPdf"), group4: true));
            try
            {
                Assert.Single(pdfs);
                PdfReader reader = new PdfReader(pdfs[0]);
                try
                {
                    Assert.Equal(3, reader.NumberOfPages);
                    for (int page = 1; page <= 3; page++)
                    {
                        // The page's first XObject is expected to be its scanned image.
                        PdfDictionary xobjects = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                        // GetPdfObject resolves the indirect reference in the XObject dictionary
                        // to the image's own dictionary.
                        PdfDictionary image = (PdfDictionary)PdfReader.GetPdfObject(xobjects.Get(xobjects.Keys.Cast<PdfName>().First()));
                        // The CCITT fax filter with 1 bit per component means every page was
                        // stored as a black-and-white image.
                        Assert.Equal(PdfName.Ccittfaxdecode, image.GetAsName(PdfName.Filter));
                        Assert.Equal(1, image.GetAsNumber(PdfName.Bitspercomponent).IntValue);
                    }
                }
                finally
                {
                    // The reader is closed before the outer finally deletes the file.
                    reader.Close();
                }
            }
            finally
            {
                pdfs.ForEach(File.Delete);
            }
        }

        [Fact]
        public void ConvertingTwoSelectedImagesGivesATwoPagePdf()
        {
            // One portrait and one landscape image, so the two pages differ in orientation.
            string[] images = { Picture("convert-a.png", 300, 400), Picture("convert-b.png", 400, 300) };
            List<string> pdfs = NewFiles(Pdfs, () => OnMainForm(form =>
            {
                // A plain click on the first image runs the form's node-click handling. Then both
                // images are set as the tree's multi-selection.
                ClickNode(form, "convert-a.png");
                Tree(form).SelectedNodes = new List<TreeNode> { Node(form, "convert-a.png"), Node(form, "convert-b.png") };
                Click(form, "buttonConvertToPdf");
                // Conversion runs on a background worker. Waiting here keeps the form open until
                // the PDF is written.
                WaitFor(Get<BackgroundWorker>(form, "backgroundWorkerConvertPdf"));
            }));
            try
            {
                Assert.Single(pdfs);
                Assert.Equal(2, Pages(pdfs[0]));
                // Converting must leave the source images in place.
                Assert.All(images, image => Assert.True(File.Exists(image)));
            }
            finally
            {
                pdfs.ForEach(File.Delete);
                Array.ForEach(images, File.Delete);
            }
        }

        [Fact]
        public void DeletingPagesTwoToTwoOfAThreePagePdfLeavesTwoPages()
        {
            // A three-page PDF made with the program's own writer.
            string pdf = Pdf("delete-1.png", "delete-2.png", "delete-3.png");
            try
            {
                OnMainForm(form =>
                {
                    ClickNode(form, Path.GetFileName(pdf));
                    Click(form, "buttonDeletePage");
                }, pages: 2);
                Assert.Equal(2, Pages(pdf));
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void AddingAnImageToAPdfAddsAPage()
        {
            string pdf = Pdf("add-1.png");
            string image = Picture("add-2.png", 300, 400);
            try
            {
                // The add-page flow follows its steps in order: choose the PDF, confirm step 1,
                // choose the image, then confirm steps 2 and 3.
                OnMainForm(form =>
                {
                    Click(form, "buttonAddPage");
                    ClickNode(form, Path.GetFileName(pdf));
                    Click(form, "buttonStep1");
                    ClickNode(form, "add-2.png");
                    Click(form, "buttonStep2");
                    Click(form, "buttonStep3");
                });
                Assert.Equal(2, Pages(pdf));
            }
            finally
            {
                File.Delete(pdf);
                File.Delete(image);
            }
        }

        [Theory]
        [InlineData("PNG")]
        [InlineData("JPEG")]
        public void RotatingAScannedPageTurnsItOnDisk(string format)
        {
            // Starts as an empty list so the finally block can run even if the scan throws before
            // it is reassigned.
            List<string> pages = new List<string>();
            try
            {
                OnMainForm(form =>
                {
                    // Set inside the job, after OnMainForm has saved PNG, so only this scan uses
                    // the format under test.
                    Settings.Default.imageFormat = format;
                    // NewFiles runs on the form's thread here, so the scan and its dialogs go
                    // through the same message loop.
                    pages = NewFiles(Images, () => Click(form, "toolStripMenuItemScanToImg"));
                    ClickNode(form, Path.GetFileName(pages[0]));
                    Click(form, "buttonRotateRight");
                });
                using (Image rotated = Image.FromFile(pages[0]))
                {
                    // The A4 page at 100 dpi, on its side, still in the format of its file.
                    Assert.Equal(new Size(1169, 826), rotated.Size);
                    // RawFormat shows the file was rewritten in its own format, not converted.
                    Assert.Equal(format == "PNG" ? ImageFormat.Png : ImageFormat.Jpeg, rotated.RawFormat);
                }
            }
            finally
            {
                pages.ForEach(File.Delete);
            }
        }

        [Fact]
        public void OnlyAnAttachedScannerCanHaveAFeeder()
        {
            Scanner scanner = new Scanner();
            // selectScanner must find the attached device, and that device reports a feeder.
            Assert.True(scanner.selectScanner());
            Assert.True(scanner.existsFeeder());
            // After the device id is changed to one no device has, existsFeeder reports false.
            scanner.setDeviceID("unplugged");
            Assert.False(scanner.existsFeeder());
        }

        /// <summary>
        /// Opens the main window on an STA thread with the scanner set up as the scanner dialog
        /// would save it (the WIA stand-in, feeder, 100 dpi, A4, colour, PNG), runs job on it and
        /// closes it. The page range dialog gets from = to = pages; every other dialog, on any
        /// thread, is handed once per showing to answer on its own thread (by default: Yes). A
        /// dialog whose answer throws is closed and the exception rethrown at the end.
        /// </summary>
        internal static void OnMainForm(Action<mainForm> job, bool group4 = false, int pages = 0, Action<Form> answer = null)
        {
            // Unless the caller passes an answer, every dialog is answered Yes.
            answer = answer ?? (dialog => dialog.DialogResult = DialogResult.Yes);
            Scanner scanner = new Scanner();
            Assert.True(scanner.selectScanner());
            Settings.Default.usingWia = true;
            Settings.Default.deviceId = scanner.getDeviceID();
            Settings.Default.name = scanner.getDeviceName();
            Settings.Default.source = 1;
            Settings.Default.resolution = 0;
            Settings.Default.pageSize = 3;
            Settings.Default.wiaIntent = 0;
            Settings.Default.scale = 0;
            Settings.Default.imageFormat = "PNG";
            Settings.Default.prefix = "000";
            Settings.Default.group4Compress = group4;
            Settings.Default.percentageCompress = 50;
            Settings.Default.forceA4 = true;
            // The settings are saved before the window is built, so it is created with them in
            // place.
            Settings.Default.Save();
            // Both dated folders exist before the window opens, even when a test makes no files of
            // one kind.
            Directory.CreateDirectory(Images);
            Directory.CreateDirectory(Pdfs);

            // error holds an exception that escaped the window thread. failure holds the first
            // exception thrown by an answer and is rethrown in preference to error.
            ExceptionDispatchInfo error = null, failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // A Windows Forms context on this thread lets BackgroundWorker completions
                    // post back to this message loop.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    using (mainForm form = new mainForm(new DictionaryHelper()))
                    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
                    {
                        // answered makes each showing of a dialog get one answer. Dialogs that are
                        // no longer visible are dropped each tick, so a dialog shown again is
                        // answered again.
                        HashSet<Form> answered = new HashSet<Form>();
                        timer.Interval = 100;
                        timer.Tick += (sender, e) =>
                        {
                            answered.RemoveWhere(dialog => !dialog.Visible);
                            // OpenForms is copied because answering may close forms while the loop
                            // runs.
                            foreach (Form dialog in new ArrayList(Application.OpenForms))
                            {
                                // The page range dialog is filled and accepted directly on every
                                // tick it is open, without the answered check.
                                if (dialog is NumberPagesForm)
                                {
                                    ((NumericUpDown)dialog.Controls.Find("numericFrom", true)[0]).Value = pages;
                                    ((NumericUpDown)dialog.Controls.Find("numericTo", true)[0]).Value = pages;
                                    ((Button)dialog.Controls.Find("buttonAccept", true)[0]).PerformClick();
                                }
                                else if (dialog != form && dialog.Visible && dialog.IsHandleCreated && answered.Add(dialog))
                                {
                                    // BeginInvoke queues the answer on the dialog's own thread, so
                                    // a modal dialog shown from another thread is answered there,
                                    // and the timer tick returns without waiting.
                                    dialog.BeginInvoke((Action)(() =>
                                    {
                                        try
                                        {
                                            answer(dialog);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Only the first failure is kept. Closing the dialog
                                            // ends its modal loop, so the job can continue to the
                                            // end.
                                            failure = failure ?? ExceptionDispatchInfo.Capture(ex);
                                            dialog.Close();
                                        }
                                    }));
                                }
                            }
                        };
                        timer.Start();
                        form.Show();
                        // Mono's WindowsFormsSynchronizationContext posts to a control made by the
                        // first thread that used it, so the workers' completion would go to a
                        // thread that has ended: it is pointed at this window while the job runs.
                        FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
                        // The previous value is restored in the finally block even when the job
                        // throws, so later windows are not left pointing at a disposed form.
                        object previous = invokeControl.GetValue(null);
                        invokeControl.SetValue(null, form);
                        try
                        {
                            job(form);
                        }
                        finally
                        {
                            invokeControl.SetValue(null, previous);
                        }
                        // Closing here, and disposing when the using blocks end, ends the window
                        // before the thread exits and Join returns.
                        form.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Captured rather than thrown, because an exception on this thread would not
                    // reach the test.
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            });
            // Windows Forms needs a single-threaded apartment. Join makes OnMainForm block until
            // the window has closed.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            (failure ?? error)?.Throw();
        }

        internal static List<string> NewFiles(string folder, Action action)
        {
            // Files are compared by full path. A file overwritten in place is not new and is not
            // returned.
            Directory.CreateDirectory(folder);
            HashSet<string> before = new HashSet<string>(Directory.GetFiles(folder));
            action();
            // Sorting by name keeps zero-padded numbered files in order; for example,
            // Scanned-009.png comes before Scanned-010.png.
            return Directory.GetFiles(folder).Where(file => !before.Contains(file)).OrderBy(file => file).ToList();
        }

        private static string Picture(string name, int width, int height)
        {
            Directory.CreateDirectory(Images);
            string file = Path.Combine(Images, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // A white image with a black rectangle over the left half of the top third. For
                // 300 by 400 pixels the rectangle is 150 by 133.
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Black, 0, 0, width / 2, height / 3);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// A PDF in today's Pdfs folder with one page per image, made by the program's PDFWrapper.
        /// </summary>
        internal static string Pdf(params string[] imageNames)
        {
            // The prefix is set as in OnMainForm before the wrapper is made.
            Settings.Default.prefix = "000";
            List<string> images = imageNames.Select(name => Picture(name, 300, 400)).ToList();
            PDFWrapper wrapper = new PDFWrapper();
            wrapper.createPDF(images, true);
            // The source images are deleted once the PDF exists, so only the PDF at getSavePath
            // remains for the caller to remove.
            images.ForEach(File.Delete);
            return wrapper.getSavePath();
        }

        private static int Pages(string pdf)
        {
            return new PDFWrapper().getTotalPages(pdf);
        }

        /// <summary>A private field of the form (or dialog) by name.</summary>
        internal static T Get<T>(object form, string field)
        {
            // GetField returns null for an unknown name, and the following GetValue call then
            // throws NullReferenceException.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the window's message loop until the worker has finished.</summary>
        internal static void WaitFor(BackgroundWorker worker)
        {
            while (worker.IsBusy)
            {
                // Pumping is needed because the worker's completion is posted to this thread's
                // message loop, and waiting without pumping would never let it run. The sleep
                // keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static void Click(mainForm form, string name)
        {
            // Fields are read as object because the named control may be a menu item, a label or a
            // button.
            object item = Get<object>(form, name);
            if (item is ToolStripItem)
            {
                ((ToolStripItem)item).PerformClick();
            }
            else if (item is Label)
            {
                // Label has no PerformClick, so its protected OnClick is invoked to raise Click.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
            }
            else
            {
                Button button = (Button)item;
                // PerformClick does nothing on a disabled button, so the check makes a silent
                // no-op fail the test.
                Assert.True(button.Enabled, name + " is disabled");
                button.PerformClick();
            }
        }

        internal static MultiSelectTreeview Tree(mainForm form)
        {
            return Get<MultiSelectTreeview>(form, "treeView1");
        }

        internal static TreeNode Node(mainForm form, string text)
        {
            // Depth-first search over the whole tree using an explicit stack.
            Stack<TreeNode> nodes = new Stack<TreeNode>(Tree(form).Nodes.Cast<TreeNode>());
            while (nodes.Count > 0)
            {
                TreeNode node = nodes.Pop();
                // Only files under today's folder match, so a file with the same name on another
                // day is skipped.
                if (node.Text == text && node.Parent.Text == Today)
                {
                    return node;
                }
                foreach (TreeNode child in node.Nodes)
                {
                    nodes.Push(child);
                }
            }
            throw new ArgumentException(text + " is not in the tree");
        }

        internal static void ClickNode(mainForm form, string text)
        {
            ClickNode(Node(form, text));
        }

        /// <summary>
        /// A plain left click on the node, as the tree raises it, after selecting it.
        /// </summary>
        internal static void ClickNode(TreeNode node)
        {
            // The node is selected first, as a real click would, and then NodeMouseClick is raised
            // as a single left click at (0, 0).
            node.TreeView.SelectedNode = node;
            MethodInfo onNodeMouseClick = typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            onNodeMouseClick.Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
        }
    }
}
