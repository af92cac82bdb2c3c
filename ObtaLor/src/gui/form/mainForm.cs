/*
 * Main window of a desktop scanning tool. It scans pages through WIA or TWAIN into dated folders
 * under a local scan root, shows that root as a tree, and previews a clicked image (zoom, fit,
 * rotate) or PDF. It converts selected images to PDF on a background worker, removes page ranges
 * from a PDF, and appends images to a PDF in a three-step flow. It also uploads selected files to
 * a server folder on a second worker, optionally asks for metadata afterwards, and downloads
 * server documents back into the tree. Disk paths are always rebuilt from a tree node as destPath
 * plus its FullPath, and mainForm_Load must run before the menu handlers, langRefresh and reload,
 * because Load creates the subforms they use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using com.quasato.bean;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.exception;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.util;
using com.quasato.util;
using com.quasato.wia;
using com.quasato.pdf;
using NAPS2.Scan;
using NAPS2.Scan.Images;
using System.Linq;
using System.Runtime.InteropServices;
using AxAcroPDFLib;
using System.Globalization;
using ObtaLor;

namespace com.quasato.gui.form {
    public partial class mainForm : Form, TreeHandler, AttachmentHandler, ConfigurationHandler, ExplorerHandler {

        /// <summary>
        /// Read once by the field initializer, so a later change to the setting is not seen by this
        /// form until it is rebuilt.
        /// </summary>
        private String prefix = ObtaLor.Properties.Settings.Default.prefix;
        /// <summary>
        /// Shared by every save helper: its file path is set to the Images folder before each scan,
        /// and findLastFile supplies the number used in each new file name inside a date folder.
        /// </summary>
        private Scanner scanner;
        /// <summary>
        /// The bitmap currently on screen. The zoom, fit and rotate buttons do nothing while it is
        /// null, which is the case until an image node is clicked.
        /// </summary>
        private Bitmap img = null;
        private String pathRootScan;
        private String pathImagen;
        private String pathPdf;
        /// <summary>
        /// Length limit handed to Util.shortenPath when the server folder is shown in labelPath;
        /// the full text goes to labelPathOriginal and to the tooltip instead.
        /// </summary>
        private int shortenPath = 50;
        /// <summary>
        /// Set on every tree click to the node's FullPath with a leading backslash, so that
        /// appending it to destPath gives the file on disk.
        /// </summary>
        private String path;
        private String destPath;
        private List<string> nodeList;
        private String folderPdfs;
        private String folderImages;
        private String folderRoot;
        /// <summary>
        /// Opened for each clicked image and disposed once the bitmap has been copied out of it.
        /// </summary>
        FileStream fileStream;
        DictionaryHelper dictionary;
        ConfigurationForm configurationServerForm;
        ConfigurationScanner configScannerForm;
        TreeForm treeForm;
        NumberPagesForm pagesForm;
        String PDFAddImges;
        /// <summary>
        /// Target PDF of the add-images flow: set by step 1, read by step 3, and emptied after a
        /// confirmed add.
        /// </summary>
        String PDFSelect;
        /// <summary>
        /// Image paths chosen in step 2 and appended in step 3; set to null after a confirmed add,
        /// so step 2 must run again before another step 3.
        /// </summary>
        List<String> ImageList;
        /// <summary>
        /// Counts presses of buttonAddPage. An odd count opens the add-to-PDF panel and an even
        /// count closes it.
        /// </summary>
        int clicks;
        /// <summary>
        /// Server paths of the files that went up in the current upload run. Filled by the upload
        /// worker, handed to the metadata dialog, and cleared when the run completes.
        /// </summary>
        private List<string> upLoadList;
        /// <summary>
        /// Written by the upload worker and its completion handler: true only when at least one
        /// file went up and no uncaught error ended the run.
        /// </summary>
        bool loadOK;
        /// <summary>
        /// Outcome of the PDF conversion worker, read by its completion handler to decide whether
        /// the success message is shown.
        /// </summary>
        bool convertOK;
        /// <summary>
        /// Disk path of the image last clicked; RotateFlip rewrites this file so that a rotation
        /// survives a reload.
        /// </summary>
        private String imgRotate;
        AboutForm aboutForm;
        CompressForm compressForm;
        private TreeNode selectedNode;
        /// <summary>
        /// Set on the UI thread just before the conversion worker starts; the worker reads its
        /// nodes from here, and the completion handler clears it.
        /// </summary>
        private List<TreeNode> nodeListConvert;
        /// <summary>
        /// Static, so it is shared by every instance of the form; clearQueue empties it when the
        /// tree dialog is cancelled.
        /// </summary>
        public static List<string> filePaths = new List<string>();

        
        public const int STATUS_ADDING = 1;
        public const int STATUS_ADDED = 2;
        public const int STATUS_ERROR = 3;
        public const int STATUS_SKIP = 4;
        public const int STATUS_UPDATED = 5;
        private SelectMetadataForm selectMetadataForm;
        private ExplorerForm explorerForm;
        /// <summary>
        /// Dash-separated extension list passed unchanged to every ExplorerForm built in this
        /// class.
        /// </summary>
        private String extension;
        /// <summary>
        /// nodeType and multiSelect are passed together with extension to each ExplorerForm; the
        /// values are the same at every construction.
        /// </summary>
        private int nodeType;
        private bool multiSelect;

        /// <summary>
        /// All local work lives under MyPictures\NORMETORScan, with the subfolders Images and Pdfs.
        /// Load creates them if they are missing.
        /// </summary>
        public mainForm(DictionaryHelper dictionary) {
            scanner = new Scanner();
            destPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            folderRoot = "NORMETORScan";
            pathRootScan = destPath + @"\" + folderRoot;
            folderImages = "Images";
            pathImagen = pathRootScan + @"\" + folderImages;
            folderPdfs = "Pdfs";
            pathPdf = pathRootScan + @"\" + folderPdfs;
            nodeList = new List<string>();
            
            this.dictionary = dictionary;
            this.PDFAddImges = "";
            ImageList = new List<string>();
            clicks = 0;
            this.upLoadList = new List<string>();
            loadOK = false;
            this.imgRotate = "";
            this.aboutForm = new AboutForm(dictionary);
            this.compressForm = new CompressForm(dictionary);
            // These subforms exist before InitializeComponent runs. The server configuration,
            // scanner and tree forms are only built in Load, so handlers that use them need Load
            // to have run first.
            this.selectMetadataForm = new SelectMetadataForm(dictionary, Program.normetorWebservice);
            this.extension = ".pdf-.png-.jpg-.gif-.tif-.jpeg-.bmp";
            this.nodeType = 1;
            this.multiSelect = true;
            // Built here and built again in Load and in reload with the same arguments; whichever
            // was built last is the one the download button shows.
            this.explorerForm = new ExplorerForm(this, dictionary, Program.normetorWebservice, nodeType, multiSelect, extension);
            this.explorerForm.setActiveButtons(true, false);
            
            // Controls only exist after this call, so nothing earlier in the constructor can touch
            // them.
            InitializeComponent();
        }
        ~mainForm() {
        }

        /// <summary>
        /// Writes every scanned page as its own image file in the given date folder, then shows one
        /// completion message if any file was written. An empty list writes nothing and shows
        /// nothing.
        /// </summary>
        private void saveImages(List<IScannedImage> images,string folderName, string fileName, ImageFormat imgFormat)
        {
            bool saved = false;
            if (images.Count >0 ) {

                int lastID =0;
                // ImageFormat.ToString gives the format name, for example Png becomes png; Jpeg is
                // turned into jpg so the file takes the usual short extension.
                String ext = imgFormat.ToString().ToLower();
                if(ext.Equals("jpeg")){
                    ext="jpg";
                }
                foreach (IScannedImage image in images){
                    // Looked up again for each page rather than once, so every file is numbered
                    // from the folder's state after the previous page was written.
                    lastID = scanner.findLastFile(scanner.getFilepath() + folderName);
                     
                    // With fileName "scan", lastID 7 and a prefix setting of "000", ToString gives
                    // "007" and the file is scan-007.png in the date folder. The prefix is a .NET
                    // numeric format string. Images are written and read through file streams:
                    // GDI+ takes a file name as it is, without the backslash mapping.
                    String file = scanner.getFilepath() + folderName + @"\" + fileName + "-" + lastID.ToString(prefix) + "." + ext;
                    using (FileStream output = new FileStream(file, FileMode.Create)) image.GetImage().Save(output, imgFormat);
                    saved = true;
                }           
            }

            if(saved){
               MessageBox.Show(dictionary.getTranslation("message.operation.completed"), "", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Saves every page as an image, turns the whole list into PDF output in one PDFWrapper
        /// call, and deletes the image files once that succeeds. Group 4 compression, when switched
        /// on, takes precedence over the force-A4 setting.
        /// </summary>
        private void saveImagesDirectlyConverttoPDF(List<IScannedImage> images,string folderName, string fileName, ImageFormat imgFormat)
        {
            List<String> listPaths = new List<String>();
            PDFWrapper pdfWrapper = new PDFWrapper();
            bool saved = false;
           
            if (images.Count >0 ) {
                int lastID =0;
                String ext = imgFormat.ToString().ToLower();
                if(ext.Equals("jpeg")){
                    ext="jpg";
                }
                foreach (IScannedImage image in images){
                    lastID = scanner.findLastFile(scanner.getFilepath() + folderName);
                    String file = scanner.getFilepath() + folderName + @"\" + fileName + "-" + lastID.ToString(prefix) + "." + ext;
                    using (FileStream output = new FileStream(file, FileMode.Create)) image.GetImage().Save(output, imgFormat);
                    listPaths.Add(file);
                }
                
                if(listPaths.Count >0){

                    // The compression and A4 settings are read at call time, so a change made in
                    // the compression dialog applies to the very next scan.
                    if (ObtaLor.Properties.Settings.Default.group4Compress)
                    {
                        pdfWrapper.convertToPdf(listPaths, ObtaLor.Properties.Settings.Default.percentageCompress);
                        saved = true;

                    }
                    else
                    {
                        if (ObtaLor.Properties.Settings.Default.forceA4)
                        {
                            pdfWrapper.createPDF(listPaths, true);
                        }
                        else
                        {
                            pdfWrapper.createPDF(listPaths, false);
                        }
                        saved = true;
                    }

                }else{
                    MessageBox.Show(dictionary.getTranslation("message.convert.pdf.select"),
                                   dictionary.getTranslation("message.warning.title"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                if (saved)
                {
                    MessageBox.Show(dictionary.getTranslation("message.operation.completed"), "", MessageBoxButtons.OK);
                    // The source images are removed only after the conversion returned; if
                    // PDFWrapper throws, they stay on disk and the caller's catch handles the
                    // error.
                    pdfWrapper.deleteFile(listPaths);
                }
            }
        }

        /// <summary>
        /// Maps the imageFormat setting to a GDI+ format. Matching is exact and case-sensitive, so
        /// png in lower case and any unknown name both fall through to JPEG.
        /// </summary>
        private ImageFormat imageFormat(String imgFmt)
        {   
            switch (imgFmt)
            {
                case "BMP":
                    return ImageFormat.Bmp;
                case "GIF":
                    return ImageFormat.Gif;
                case "JPEG":
                    return ImageFormat.Jpeg;
                case "PNG":
                    return ImageFormat.Png;
                case "TIFF":
                    return ImageFormat.Tiff;
                default:
                    return ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// Wired to buttonConvertToPdf. The conversion runs on backgroundWorkerConvertPdf; the
        /// button stays disabled until the completion handler turns it back on, and the IsBusy
        /// check stops a second run while one is active.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            nodeListConvert = treeView1.SelectedNodes;

                if (!backgroundWorkerConvertPdf.IsBusy)
                {
                    showProgressConvert();
                    buttonConvertToPdf.BackgroundImage = ObtaLor.Properties.Resources.off_icon_pdf;
                    buttonConvertToPdf.Enabled = false;
                    backgroundWorkerConvertPdf.RunWorkerAsync();
                }
          
        }

        /// <summary>
        /// Needs Load to have created configScannerForm; before that the call fails and the
        /// exception is only logged.
        /// </summary>
        private void preferenciasDelEscanerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                configScannerForm.ShowDialog();
            }catch (Exception ex) {
                Logger.Instance.error("configuration", ex);
            }
        }

        /// <summary>
        /// After the scanner dialog closes, the scanner configuration is read again and the device
        /// probed, first through scanner.connect and then through TWAIN. The scan button is enabled
        /// with its active icon only if one of the two succeeds.
        /// </summary>
        private void configurarEscanerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                configScannerForm.ShowDialog();
            }catch (Exception ex) {
                Logger.Instance.error("configuration", ex);
            }
            
            scanner.readConfiguration();
            if (scanner.connect() != null || connectTwainDevice())
            {
                splitButtonScan.Enabled = true;
                splitButtonScan.Image = ObtaLor.Properties.Resources.scan32x32;
            }
            else
            {
                splitButtonScan.Enabled = false;
                splitButtonScan.Image = ObtaLor.Properties.Resources.off_scan32x32;
            }
        }

        /// <summary>
        /// Sets obtaLor on the shared server configuration form before showing it; the form is
        /// built once in Load and refreshed by reload, not rebuilt here.
        /// </summary>
        private void configurarToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                configurationServerForm.obtaLor = true;
                configurationServerForm.ShowDialog();
            }catch (Exception ex) {
                Logger.Instance.error("configuration", ex);
            }
        }

        /// <summary>
        /// Shows the splash screen modally first, so the folder checks and tree build below wait
        /// until it closes. Then it creates missing folders, builds the tree, restores the saved
        /// server folder, probes the scanner, sets the button states and creates the subforms used
        /// by the menus and by langRefresh.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            SplashForm frm = new SplashForm();
            frm.ShowDialog(this);
            frm.Dispose();
            // This local Scanner hides the field for the rest of Load; the configuration read and
            // connect below use it, while the field keeps its own state.
            Scanner scanner = new Scanner();
            // Each missing folder is created and existing ones are left untouched, so the tree
            // below always has a root to list.
            if(!existFldNORMETORScan(pathRootScan)){
                createFldNORMETORScan(pathRootScan);
            }
            if(!existFldNORMETORScan(pathImagen)){
                createFldNORMETORScan(pathImagen);
            }
            if (!existFldNORMETORScan(pathPdf)){
                createFldNORMETORScan(pathPdf);
            }
            ListDirectory(treeView1, pathRootScan);
            labelPath.Text = Util.shortenPath(ObtaLor.Properties.Settings.Default.NORMETORPath,shortenPath);
            // labelPathOriginal is a hidden label that stores the full server folder; the upload
            // worker reads its text as the upload target.
            labelPathOriginal.Text = ObtaLor.Properties.Settings.Default.NORMETORPath;
            toolTipMainForm.SetToolTip(labelPath, ObtaLor.Properties.Settings.Default.NORMETORPath);
            hideProgress();
            hideProgressConvert();
            hideDownloadProgress();
            
            if (img != null){
                panelOptionView.Visible = true;
            }
            scanner.readConfiguration();
            // The same probe as in the scanner menu handler: scanner.connect first, TWAIN second,
            // and the scan button follows the result.
            if (scanner.connect() != null || connectTwainDevice())
            {
                splitButtonScan.Enabled = true;
                splitButtonScan.Image = ObtaLor.Properties.Resources.scan32x32;
            }
            else
            {
                splitButtonScan.Enabled = false;
                splitButtonScan.Image = ObtaLor.Properties.Resources.off_scan32x32;
            }

            // labelPath holds the shortened saved server folder, so an empty setting leaves the
            // upload button off.
            if (!labelPath.Text.Equals(""))
            {
                buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.server_upload;
                buttonLoadServer.Enabled = true;
            }
            else
            {
                buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.off_server_upload;
                buttonLoadServer.Enabled = false;
            }
            // These three calls then leave convert, delete-page and upload all off until a tree
            // node is clicked and turns on the ones that fit it.
            showButtonConvertToPdf(false);
            showButtonDeletePage(false);
            showButtonLoadServer(false);
            // Each of these forms receives this form as its first argument; this class implements
            // the handler interfaces whose accept and cancel methods appear further down.
            configurationServerForm = new ConfigurationForm(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages(), 3);
            configScannerForm = new ConfigurationScanner(this, dictionary);
            treeForm = new TreeForm(this, dictionary, Program.normetorWebservice);
            explorerForm = new ExplorerForm(this, dictionary, Program.normetorWebservice, nodeType, multiSelect, extension);
            explorerForm.setActiveButtons(true, false);
            // Must come after the assignments above, because langRefresh forwards to each of these
            // forms.
            langRefresh();
           
        }

        /// <summary>
        /// Takes Program.dictionary and rebuilds or reloads every subform so that texts and server
        /// connection follow the new configuration, then relabels the window. It reads
        /// configurationServerForm, so it only works after Load.
        /// </summary>
        public void reload() {
            dictionary = Program.dictionary;
            configurationServerForm.reload(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages());
            selectMetadataForm.reload(dictionary, Program.normetorWebservice);
            configScannerForm = new ConfigurationScanner(this, dictionary);
            treeForm = new TreeForm(this, dictionary, Program.normetorWebservice);
            explorerForm = new ExplorerForm(this, dictionary, Program.normetorWebservice, nodeType, multiSelect, extension);
            explorerForm.setActiveButtons(true, false);
            langRefresh();
        }

        /// <summary>
        /// Sets every caption and tooltip from the dictionary by key, including the scan button
        /// tooltip chosen by the saved scan option, and then forwards to the subforms. compressForm
        /// and selectMetadataForm are not forwarded from here.
        /// </summary>
        public void langRefresh() {
            Text = dictionary.getTranslation("form.main.title");
            fileToolStripMenuItem.Text = dictionary.getTranslation("mainmenu.file");
            configurationToolStripMenuItem.Text = dictionary.getTranslation("mainmenu.configuration");
            exitMenuItem.Text = dictionary.getTranslation("mainmenu.exit");
            configurationHostMenuItem.Text = dictionary.getTranslation("mainmenu.configuration.server");
            configurationScanMenuItem.Text = dictionary.getTranslation("mainmenu.configuration.scan");
            // The translation gets " :" appended here, so the key's text should carry no colon of
            // its own.
            labelNORMETORPath.Text = dictionary.getTranslation("main.form.NORMETORPath")+" :";
            toolStripModify.Text = dictionary.getTranslation("main.form.contextMenuStripTreeViewScan.toolStripModify");
            toolStripDelete.Text = dictionary.getTranslation("main.form.contextMenuStripTreeViewScan.toolStripDelete");
            toolTipMainForm.SetToolTip(buttonFit, dictionary.getTranslation("main.form.toolTip.fit"));
            toolTipMainForm.SetToolTip(buttonZoomOut, dictionary.getTranslation("main.form.toolTip.zoomOut"));
            toolTipMainForm.SetToolTip(buttonZoomIn, dictionary.getTranslation("main.form.toolTip.zoomIn"));
            toolTipMainForm.SetToolTip(buttonRotateLeft, dictionary.getTranslation("main.form.toolTip.rotateLeft"));
            toolTipMainForm.SetToolTip(buttonRotateRight, dictionary.getTranslation("main.form.toolTip.rotateRight"));
            resultLabel.Text = dictionary.getTranslation("main.form.upload");
            labelProgessConvert.Text = dictionary.getTranslation("main.form.convert");
            labelProgressDowload.Text = dictionary.getTranslation("form.download.progressform");
            toolTipMainForm.SetToolTip(buttonConvertToPdf, dictionary.getTranslation("main.form.toolTip.convert.pdf"));
            toolTipMainForm.SetToolTip(buttonLoadServer, dictionary.getTranslation("main.form.toolTip.upload"));
            toolTipMainForm.SetToolTip(buttonDownload, dictionary.getTranslation("main.form.toolTip.download"));
            toolTipMainForm.SetToolTip(buttonRefresh, dictionary.getTranslation("main.form.toolTip.refresh"));
            toolTipMainForm.SetToolTip(buttonDeletePage, dictionary.getTranslation("main.form.toolTip.removePage"));
            toolTipMainForm.SetToolTip(buttonAddPage, dictionary.getTranslation("main.form.toolTip.addToPDF"));
            toolTipMainForm.SetToolTip(buttonStep1, dictionary.getTranslation("main.form.toolTip.step1"));
            toolTipMainForm.SetToolTip(buttonStep2, dictionary.getTranslation("main.form.toolTip.step2"));
            toolTipMainForm.SetToolTip(buttonStep3, dictionary.getTranslation("main.form.toolTip.step3"));
            ayudaToolStripMenuItem.Text = dictionary.getTranslation("mainmenu.help");
            acercaDeToolStripMenuItem.Text = dictionary.getTranslation("mainmenu.about");
            compresionGrupo4ToolStripMenuItem.Text = dictionary.getTranslation("mainmenu.configuration.compress");
            this.toolStripMenuItemScanToImg.Text = this.dictionary.getTranslation("main.form.toolTip.scan.img");
            this.toolStripMenuItemScanAllToPdf.Text = this.dictionary.getTranslation("main.form.toolTip.scan.pdf");
            this.toolStripMenuItemScanSeparateToPdf.Text = this.dictionary.getTranslation("main.form.toolTip.scan.pdfs");
            getToolTipSplitButton();
            configurationServerForm.langRefresh();
            configScannerForm.langRefresh();
            aboutForm.langRefresh();
            treeForm.langRefresh();
            explorerForm.langRefresh();
        }

        public void clearQueue() {
            filePaths.Clear();
        }

        public void configurationButtonCancelled() {
        }

        /// <summary>
        /// Writes the accepted server settings to the configuration file and then calls
        /// Program.reload. Any failure, in writing or in the reload, is logged only and the user
        /// sees no message.
        /// </summary>
        public void configurationButtonAccepted(ConfigBean configBean) {
            try {
                ConfigXML configXML = new ConfigXML();
                configXML.setHost(configBean.Host);
                configXML.setUser(configBean.User);
                configXML.setPassword(configBean.Password);
                configXML.setVersion(configBean.Version.ToString());
                configXML.setObtalorLanguage(configBean.ObtaLorLanguage);
                configXML.setAddMetadata(configBean.AddMetadata);
                configXML.CreateConfigurationFile();
                Program.reload();
            } catch (Exception ex) {
                Logger.Instance.error(ex.Message, ex);
            }
        }
        private bool existFldNORMETORScan(String path) {
            if (Directory.Exists(path))
                return true;

            return false;
        }
        private void createFldNORMETORScan(String path) {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Wired to NodeMouseClick. An image node is loaded into the picture box, a PDF node is
        /// shown in the PDF viewer placed over the image panel, and a folder node clears the
        /// preview. A right click then opens the rename and delete menu, except on the three fixed
        /// folders.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            selectedNode = treeView1.HitTest(e.Location).Node;
            // The tree's root node takes its name from folderRoot, and destPath is that folder's
            // parent. So destPath plus "\" plus a node's FullPath is the file on disk. For a node
            // NORMETORScan\Images\x\a.png this gives destPath\NORMETORScan\Images\x\a.png. Every
            // handler here that turns a node into a disk path depends on the root node keeping
            // that name.
            path = "\\" + e.Node.FullPath;
            if (path != "" &&  path != null){
                // Path.GetExtension of a folder name without a dot gives an empty string, which
                // imageExtent rejects, so folders fall to the else branch.
                if (imageExtent(Path.GetExtension(path))){
                    pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                    // If the file was removed since the tree was built, FileMode.Open throws and
                    // the rest of this handler does not run.
                    fileStream = new FileStream(destPath+path,FileMode.Open);
                    // A 32-bit copy is shown: libgdiplus aborts when a drawn 24-bit bitmap is rotated.
                    using (Bitmap loaded = new Bitmap(fileStream)) img = new Bitmap(loaded);
                    // Remembered so that the rotate buttons rewrite this same file.
                    imgRotate = destPath + path;
                    if (img != null){
                        panelOptionView.Visible = true;
                        pictureBox1.Image = img;
                        pictureBox1.Refresh();
                        showButtonConvertToPdf(true);
                        showButtonLoadServer(true);
                        panelImagenView.Visible = true;
                        AcroPDFView.Visible = false;
                        showButtonDeletePage(false);
                        
                    }
                    fileStream.Dispose();
                }else{
                    if (path.EndsWith(".pdf")){
                        
                        showButtonLoadServer(true);
                        panelImagenView.Visible = false;
                        // The viewer is not docked; it is moved and sized to the image panel's
                        // bounds on every PDF click, so it follows any resize since the last one.
                        AcroPDFView.Location = panelImagenView.Location;
                        AcroPDFView.Width = panelImagenView.Width;
                        AcroPDFView.Height = panelImagenView.Height;
                        AcroPDFView.Visible = true;
                        // Setting src loads the PDF file into the viewer control.
                        AcroPDFView.src = destPath + path;
                        showButtonDeletePage(true);
                        PDFAddImges = destPath + path;
                        showButtonConvertToPdf(false);
                    }else{
                        panelOptionView.Visible = false;
                        showButtonConvertToPdf(false);
                        showButtonLoadServer(false);
                        showButtonDeletePage(false);
                        clear_PictureBox(pictureBox1);
                        labelPDFSelect.Visible = true;

                    }
                }
                
            }
            // A right click also moves the tree's selection to the clicked node, so the Modify and
            // Delete handlers, which read SelectedNode, act on the node under the pointer.
            if (e.Button == MouseButtons.Right) {
                treeView1.SelectedNode = e.Node;
                if (e.Node != null) {
                    /*regla para mostrar el menu desde el treeview solo para caundo no sea ninguna de las carpetas de sistema*/
                    String fullPath = treeView1.SelectedNode.FullPath;
                    // FullPath has no leading separator, so Path.Combine joins it to destPath
                    // directly; the left-click path above adds the backslash by hand instead.
                    DirectoryInfo oneDirInfo = new DirectoryInfo(Path.Combine(destPath, fullPath));
                    // Only the last segment of the path is compared. Any node named Images, Pdfs
                    // or NORMETORScan, at any depth, therefore gets no menu.
                    if (!oneDirInfo.Name.Equals(folderImages) && !oneDirInfo.Name.Equals(folderRoot) && !oneDirInfo.Name.Equals(folderPdfs))
                    {
                        contextMenuStripTreeViewScan.Show(treeView1, e.Location);
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from disk after clearing it, so expansion and selection are
        /// lost. Called after every change this form makes to the scan folders.
        /// </summary>
        private void ListDirectory(TreeView treeView, String path){
            treeView.Nodes.Clear();
            
            var rootDirectoryInfo = new DirectoryInfo(path);
            treeView.Nodes.Add(CreateDirectoryNode(rootDirectoryInfo));
        }

        /// <summary>
        /// Builds one folder node and recurses into its subfolders. Icon indexes follow imageList1:
        /// 0 folder, 1 selected, 2 image, 3 PDF. Only PDF and image files are listed; any other
        /// file is skipped.
        /// </summary>
        private TreeNode CreateDirectoryNode(DirectoryInfo directoryInfo){

            var directoryNode = new TreeNode(directoryInfo.Name,0,0);
            
            foreach (var directory in directoryInfo.GetDirectories()){
                
                // The subtree is built before the dot check, so a folder whose name contains a dot
                // is still walked in full and only then left out of the tree.
                var subDirNode = CreateDirectoryNode(directory);
                if (!directory.Name.Contains(".")){
                    directoryNode.Nodes.Add(subDirNode);
                }
             }
             foreach (var file in directoryInfo.GetFiles()){
                 TreeNode fileNode;
                 // Compared case-sensitively: a file ending in .PDF is not listed as a PDF and
                 // imageExtent rejects it too, so it does not appear at all.
                 if (file.Extension.Equals(".pdf")){
                    fileNode = new TreeNode(file.Name, 3, 1);
                 }else{
                    if (imageExtent(file.Extension)){
                        fileNode = new TreeNode(file.Name, 2, 1);
                    }else{
                        continue;

                    }

                }
                directoryNode.Nodes.Add(fileNode);

            }
            return directoryNode;

         }

        private  void loadImageList(DirectoryInfo directoryInfo)
        {
            foreach (var file in directoryInfo.GetFiles())
            {   
                if (imageExtent(file.Extension))
                {
                    imageList1.Images.Add(Image.FromFile(file.FullName));
                }
            }

        }

        /// <summary>
        /// All five view buttons below check img first, so none of them acts until a tree click has
        /// loaded an image.
        /// </summary>
        private void buttonZoomIn_Click(object sender, EventArgs e) {
            if (img != null) {
                zoomIn(pictureBox1);
                resize();
            }
        }
        private void buttonZoomOut_Click(object sender, EventArgs e) {
            if (img != null) {
                zoomOut(pictureBox1);
                resize();
            }
        }
        private void buttonFit_Click(object sender, EventArgs e) {
            if (img != null) {
                fitImagen(pictureBox1);
            }
        }
        private void buttonRotateLeft_Click(object sender, EventArgs e) {
            if (img != null) {
                rotareLeft(pictureBox1);

            }
        }
        private void buttonRotateRight_Click(object sender, EventArgs e) {
            if (img != null) {
                rotareRight(pictureBox1);

            }
        }

        

        /// <summary>
        /// Grows the box by 80 pixels each way per click, for example 365 by 384 becomes 445 by
        /// 464; with Zoom size mode the image scales with the box, and resize then recentres it in
        /// panel1.
        /// </summary>
        private void zoomIn(PictureBox pictureBox) {
            pictureBox.Width += 80;
            pictureBox.Height += 80;
            pictureBox.Refresh();
        }
        /// <summary>
        /// Shrinks the box by 80 pixels each way per click, the reverse of zoomIn, and the click
        /// handler recentres it afterwards.
        /// </summary>
        private void zoomOut(PictureBox pictureBox) {
            pictureBox.Width -= 80;
            pictureBox.Height -= 80;
            pictureBox.Refresh();
        }
        /// <summary>
        /// Rotate270 turns a quarter counter-clockwise. The image on screen is turned in place
        /// first, then the file on disk is turned separately, so both stay in step.
        /// </summary>
        private void rotareLeft(PictureBox pictureBox) {
            pictureBox.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            pictureBox.Refresh();
            RotateFlip(RotateFlipType.Rotate270FlipNone);
        }
        /// <summary>
        /// Rotate90 turns a quarter clockwise, with the same screen-then-file order as rotareLeft.
        /// </summary>
        private void rotareRight(PictureBox pictureBox) {
            pictureBox.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            pictureBox.Refresh();
            RotateFlip(RotateFlipType.Rotate90FlipNone);
        }
        /// <summary>
        /// Sizes the box to panel1 minus 100 pixels each way, for example 678 by 535 gives 578 by
        /// 435, and recentres it. Also called on every form resize, even with no image loaded.
        /// </summary>
        private void fitImagen(PictureBox pictureBox) {
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            if (img != null) {
                panelOptionView.Visible = true;
                pictureBox.Width = panel1.Width-100;
                pictureBox.Height = panel1.Height - 100;
                pictureBox.Image = img;
                pictureBox.Refresh();
            }
            resize();
        }

        private void clear_PictureBox(PictureBox pictureBox) {
            pictureBox.Image = null;
            pictureBox1.Refresh();
        }

        private void salirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Wired to the tree menu's Delete item. After a yes or no question it deletes the folder,
        /// with everything in it, or the file behind the selected node, then removes that node from
        /// the tree without rebuilding it.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {   
            String type = "";
            // The same existence test decides both the wording of the question and, below, whether
            // a folder or a file is deleted.
            if (Directory.Exists(System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath)))
            {
                type = dictionary.getTranslation("message.delete.folder");

            }
            else
            {
                type = dictionary.getTranslation("message.delete.file");
            }
            if(MessageBox.Show(dictionary.getTranslation("message.delete.question") +" "+type+ " ?", dictionary.getTranslation("message.delete.title"), 
                    MessageBoxButtons.YesNo) == DialogResult.Yes){
            try{
                if (Directory.Exists(System.IO.Path.Combine(destPath,treeView1.SelectedNode.FullPath))){
                         // The second argument true removes the folder's files and subfolders as
                         // well; without it a non-empty folder would not be deleted.
                         Directory.Delete(System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath), true);
                }
                else{
                     File.Delete(System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath));
                }
                
                // Path.Combine with a one-element array returns that element, so the message shows
                // the full disk path of what was deleted.
                MessageBox.Show( type+" " + dictionary.getTranslation("message.delete")+" " + System.IO.Path.Combine(new string[] { System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath) }));
                treeView1.SelectedNode.Remove();
                treeView1.SelectedNode = null;
                }catch (Exception ex){
                    MessageBox.Show(string.Format(dictionary.getTranslation("message.delete.error")+" "+type+" {0},  error is: {1}", treeView1.SelectedNode.Name, ex.Message));
                }
           }
        }

        /// <summary>
        /// Wired to AfterLabelEdit. Renames the folder or file on disk to the new label; a null
        /// label means the edit was cancelled and nothing moves. A file keeps its old extension:
        /// renaming scan-001.png to page gives page.png, while page.png stays page.png.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // The edited node is SelectedNode, set by the right click; the rename stays inside
                // the same parent folder.
                String fullPath = treeView1.SelectedNode.Parent.FullPath;
                String nameOriginal = treeView1.SelectedNode.Text;
                String oldExtension = Path.GetExtension(nameOriginal);
                String newFileName = "";
                String type = "";
                if (Directory.Exists(System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath))){
                    type = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(dictionary.getTranslation("message.delete.folder"));
                    if(e.Label != null){
                        Directory.Move(System.IO.Path.Combine(System.IO.Path.Combine(destPath, fullPath), nameOriginal), System.IO.Path.Combine(System.IO.Path.Combine(destPath, fullPath), e.Label));
                    }


                }else{
                    type = System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(dictionary.getTranslation("message.delete.file"));
                    if(e.Label != null){
                        // This is a containment test, not an end match: a label such as a.png.old
                        // already contains .png and is used unchanged.
                        if(e.Label.Contains(oldExtension)){
                            newFileName = e.Label;
                        }else{
                            newFileName = e.Label + oldExtension;
                        }
                        File.Move(System.IO.Path.Combine(System.IO.Path.Combine(destPath,fullPath), nameOriginal),System.IO.Path.Combine(System.IO.Path.Combine(destPath,fullPath), newFileName));
                        MessageBox.Show (String.Format(type +" "+dictionary.getTranslation("message.modified.name"), nameOriginal,e.Label));
                        // Only a file rename shows a message and rebuilds the tree from disk; a
                        // folder rename keeps the edited node as it is.
                        ListDirectory(treeView1, pathRootScan);
                    }
                }

                
                

                // Editing is switched off again, so the next rename has to start from the Modify
                // menu item.
                treeView1.LabelEdit = false;
                Logger.Instance.info(String.Format(type + " name was modified {0} by {1}", nameOriginal,e.Label));
            }catch(Exception ex){
                MessageBox.Show(ex.Message);
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Wired to the Modify item. It turns label editing on only for this one edit;
        /// AfterLabelEdit turns it off again when the edit ends.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            treeView1.LabelEdit = true;
            treeView1.SelectedNode.BeginEdit();
        }

        private void treeView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            Directory.Delete(System.IO.Path.Combine(destPath, treeView1.SelectedNode.FullPath));
        }

        /// <summary>
        /// Opens the server folder tree as a modal dialog; a chosen folder comes back through
        /// treeButtonAccepted, a cancel through treeButtonCancelled.
        /// </summary>
        public void showNavigatorTree() {
            try {
                // The tree form loads its tree only on reload; shown without it, its Load fails.
                treeForm.reload();
                treeForm.setFirstTime(true);
                treeForm.StartPosition = FormStartPosition.CenterScreen;
                treeForm.ShowDialog();
            }catch (Exception ex) {
                Logger.Instance.error("treeForm", ex);
            }
        }

        public void treeButtonCancelled() {
            clearQueue();
        }

        /// <summary>
        /// Stores the chosen server folder in labelPathOriginal, which the upload worker reads as
        /// its target, and in the saved settings so that it survives a restart.
        /// </summary>
        public void treeButtonAccepted(String fldPath, String fldUuid) {
            labelPath.Text = Util.shortenPath(fldPath, shortenPath);
            labelPathOriginal.Text = fldPath;
            toolTipMainForm.SetToolTip(labelPath, fldPath);
            ObtaLor.Properties.Settings.Default.NORMETORPath = fldPath;
            ObtaLor.Properties.Settings.Default.Save();
       }

    /// <summary>
    /// Forwards to the two-argument form; the grouped flag makes no difference here.
    /// </summary>
    public void treeButtonAccepted(String fldPath, String fldUuid, Boolean grouped){
            treeButtonAccepted(fldPath, fldUuid);
        }

        /// <summary>
        /// Tests the server first with a separate client built from the saved host and credentials,
        /// asking it for its version; any failure there shows the connection error and nothing is
        /// uploaded. The upload itself runs on backgroundWorker1 through
        /// Program.normetorWebservice.
        /// </summary>
        private void buttonLoadServer_Click(object sender, EventArgs e){
            try{
                ConfigXML xml = new ConfigXML();
                xml.ReadConfig();
                if(xml != null){
                    NORMETORWebservice ws = NORMETORWebservicesFactory.newInstance(xml.getHost(), xml.getUser(), xml.getPassword());
                    AppVersion appVersion = ws.getAppVersion();
                    String version = " - QuasaTo " + appVersion.major + "." + appVersion.minor + " " + appVersion.extension + " build (" + appVersion.build + ")";
                    if(version != null){
                        if (!backgroundWorker1.IsBusy){
                            showProgress();
                            buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.off_server_upload;
                            buttonLoadServer.Enabled = false;
                            backgroundWorker1.RunWorkerAsync();
                        }
                    }
                }
            }catch (Exception ex){
                MessageBox.Show(dictionary.getTranslation("form.configuration.test.error"));
            }

        }

        /// <summary>
        /// Returns "0" when the user declines to replace an existing server document or the server
        /// refuses the file, and "" otherwise.
        /// </summary>
        private String loadFile(string path, string destPath,string fileName){
            Logger.Instance.info("MainForm(loadFile): start");
            String result = "";

            try{
                String extension = System.IO.Path.GetExtension(path);
                // Server paths use forward slashes: folder /a/b and file scan-001.png give
                // /a/b/scan-001.png.
                String destination = destPath + "/" + fileName;
               
                Logger.Instance.info("MainForm(loadFile)DestPath :" + destination);
                FileStream fileStream = new FileStream(path, FileMode.Open);
                // The target folder must already exist on the server. If it does not, the local
                // stream is closed and an exception carrying a translated message is raised,
                // which ends the worker and is shown when it completes.
                if (Program.normetorWebservice.hasNode(destPath)){

                    // A name not yet on the server is created as a new document; an existing one
                    // is replaced through checkin only if the user agrees.
                    if (!Program.normetorWebservice.hasNode(destination))
                    {
                        Program.normetorWebservice.createDocumentSimple(destination, fileStream);
                    }
                    else
                    {    
                        if(DialogResult.Yes == MessageBox.Show(String.Format(dictionary.getTranslation("message.change.existing.document"), fileName),
                                                                "", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                            if (!checkin(fileStream, destination)){
                                result = "0";
                            }
                        }else{
                            result = "0" ;
                        }
                    }
                }else{
                    fileStream.Close();
                    throw new Exception(dictionary.getTranslation("message.exists.folder"));
                }
                fileStream.Close();
                Logger.Instance.info("MainForm(backgroundWorker1_DoWork): finish");
                return result;

            }catch (WebserviceException ex){
                loadOK = false;
                Logger.Instance.error(ex.Message);
                return "0";
            }
            
        }//loadFile

        /// <summary>
        /// Uploads each selected image or PDF node to the folder in labelPathOriginal, under its
        /// own file name. Refusals are counted, successes are recorded in upLoadList, and folder
        /// nodes in the selection are skipped.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e){
            try{
                Logger.Instance.info("MainForm(backgroundWorker1_DoWork): start");
                BackgroundWorker worker = sender as BackgroundWorker;
                // Cancellation is checked once, before the first file; a cancel requested during
                // the loop is not seen.
                if (worker.CancellationPending){
                    e.Cancel = true;
                    return;
                }
               
                
                List<TreeNode> nodes = new List<TreeNode>();
                nodes = treeView1.SelectedNodes;
                String treeViewPath = labelPathOriginal.Text;
                
                
                int countFail = 0;

                foreach (TreeNode node in nodes){
                    
                    if (imageExtent(Path.GetExtension(node.FullPath)) || node.FullPath.EndsWith(".pdf")){
                        // node.Text is the file name, so the server document keeps the local name;
                        // the path sent is the disk path built from destPath.
                        String uploaded = loadFile(Path.Combine(destPath, node.FullPath), treeViewPath, node.Text);
                        if(uploaded.Equals("0")){
                            countFail++;
                        }else{
                            upLoadList.Add(treeViewPath + "/" + node.Text);
                        }
                        
                    }

                }//for nodes.
                // loadOK is true if at least one file went up, even when others were refused or
                // skipped.
                if (upLoadList.Count >0){
                    loadOK = true;
                }else{
                    loadOK = false;
                }
                Logger.Instance.info("MainForm(backgroundWorker1_DoWork): finish");
            }catch (WebserviceException we){
                loadOK = false;
                Logger.Instance.error("Webservice error", we);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e){
            this.Cursor = Cursors.WaitCursor;
            showProgress();
        }

        /// <summary>
        /// Runs on the UI thread. After a successful run, if the server has any metadata groups,
        /// the metadata dialog may open for the uploaded paths depending on the AddMetadata
        /// setting, and the success message follows. The button comes back and the list is emptied
        /// whatever the outcome, so the next run starts clean.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e){
            
            this.Cursor = Cursors.Default;
            // An exception the worker does not catch, such as the missing server folder, ends it
            // with e.Error: its message is shown and nothing of this run counts as uploaded.
            if (e.Error != null){
                loadOK = false;
                MessageBox.Show(e.Error.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (loadOK){
                
                // Fetched here only to learn whether any metadata group exists at all.
                var metaGroup = Program.normetorWebservice.getAllGroups();
                
                if (metaGroup.Count >0){
                    Program.configXML.ReadConfig();
                    if (Program.configXML.getAddMetadata())
                    {
                        addMetaData(upLoadList);
                    }

                    // follow and the message are set back so the next run's dialog loop starts
                    // from its initial state.
                    selectMetadataForm.follow = true;
                    selectMetadataForm.resetMessage();

                }
                MessageBox.Show(dictionary.getTranslation("message.successful.upload"), "", MessageBoxButtons.OK);
                
              
                
            }
            hideProgress();
            buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.server_upload;
            buttonLoadServer.Enabled = true;
            upLoadList.Clear();
            
        }

        private void showProgress(bool show){
            panelProgress.Visible = show;
        }

        /// <summary>
        /// showProgress, showProgressConvert and showDownloadProgress each turn their panel both
        /// enabled and visible; the matching hide methods turn both off.
        /// </summary>
        private void showProgress(){
            panelProgress.Enabled = true;
            panelProgress.Visible = true;
        }

        private void hideProgress(){
            panelProgress.Enabled = false;
            panelProgress.Visible = false;
        }

        private void showProgressConvert()
        {
            panelProgressConvert.Enabled = true;
            panelProgressConvert.Visible = true;
        }

        private void hideProgressConvert()
        {
            panelProgressConvert.Enabled = false;
            panelProgressConvert.Visible = false;
        }


        private void showDownloadProgress()
        {
            panelDowloadProgress.Enabled = true;
            panelDowloadProgress.Visible = true;
        }

        private void hideDownloadProgress()
        {
            panelDowloadProgress.Enabled = false;
            panelDowloadProgress.Visible = false;
        }
        /// <summary>
        /// Case-insensitive check of an extension including its dot: .Jpg and .TIF are accepted,
        /// while jpg without the dot and the empty string are not.
        /// </summary>
        private bool imageExtent(String extent) {
            switch (extent.ToUpper()) {
                case ".BMP":
                    return true;
                case ".GIF":
                    return true;
                case ".JPEG":
                    return true;
                case ".PNG":
                    return true;
                case ".TIFF":
                    return true;
                case ".JPG":
                    return true;
                case ".TIF":
                    return true;
                default:
                    return false;

            }
        }

        /// <summary>
        /// Rebuilds the tree, probes the scanner the same way as Load, turns the action buttons off
        /// and closes the add-to-PDF panel.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            ListDirectory(treeView1, pathRootScan);
            scanner.readConfiguration();
            if (scanner.connect() != null || connectTwainDevice())
            {
                splitButtonScan.Enabled = true;
                splitButtonScan.Image = ObtaLor.Properties.Resources.scan32x32;
            }
            else
            {
                splitButtonScan.Enabled = false;
                splitButtonScan.Image = ObtaLor.Properties.Resources.off_scan32x32;
            }
            showButtonConvertToPdf(false);
            showButtonLoadServer(false);
            showButtonDeletePage(false);
            buttonAddPage.Visible = true;
            showPanelAddToPdf(false);
        }

        private void ShowSplashForm()
        {   
            SplashForm frm = new SplashForm(); 
            frm.ShowDialog(); 
            frm.Dispose(); 
        }

        /// <summary>
        /// Wired to buttonDeletePage. Removes a page range from the single PDF in the selection;
        /// with none or more than one it shows a hint and changes nothing. For a five-page file, 2
        /// to 3 passes the range 2-3 to deletePages, while 1 to 5 covers every page and deletes the
        /// whole file after confirmation.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            Logger.Instance.info("MainForm(Delete pages of pdf action): start");
            List<TreeNode> nodes = new List<TreeNode>();
            List<String> pathPDFSelected = new List<string>();

            nodes = treeView1.SelectedNodes;
            int index = 0;
            TreeNode nodeSelected = new TreeNode();
            foreach (TreeNode node in nodes){
                if (Path.GetExtension(node.FullPath).Equals(".pdf")){
                    pathPDFSelected.Add(destPath + @"\" + node.FullPath);
                    nodeSelected = node;
                    index = node.Index;
                }
            }

            if (pathPDFSelected.Count == 1){
                PDFWrapper pdfWrapper = new PDFWrapper();
                String pdf = pathPDFSelected[0];
                pagesForm = new NumberPagesForm(dictionary, pdfWrapper.getTotalPages(pdf));
                pagesForm.ShowDialog();
                // If either bound is 0 or less nothing is removed, though the tree is still
                // rebuilt below.
                int from = pagesForm.getPageFrom();
                int to = pagesForm.getPageTo();

                int pagesPDFSelected = pdfWrapper.getTotalPages(pathPDFSelected[0]);
                // Pages counted inclusively: from 2 to 4 gives 4 - 2 + 1 = 3, which is compared
                // against the file's total page count.
                int selectedPages = to - from + 1;
                if (from > 0 && to >0){
                    if (selectedPages == pagesPDFSelected){

                        if (MessageBox.Show (dictionary.getTranslation("message.pdf.delete.pages"),"", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes){
                            pdfWrapper.deleteFile(pathPDFSelected);
                            MessageBox.Show(dictionary.getTranslation("message.delete.file")+" " + dictionary.getTranslation("message.delete") + " " + pathPDFSelected[0]);
                            treeView1.SelectedNode = null;
                        }
                    
                   }else{
                      if (pdf.EndsWith(".pdf") && pdf != ""){
                            // Source and target are the same path, so the PDF is rewritten in
                            // place with the range taken out.
                            pdfWrapper.deletePages(from.ToString() + "-" + to.ToString(), pdf, pdf, "");
                        }
                   }
                }
                ListDirectory(treeView1, pathRootScan);
            }else{
                MessageBox.Show(dictionary.getTranslation("numberpages.select.pdf"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }//buttonDeletePage_Click

        /// <summary>
        /// Shows the metadata dialog again and again while its follow flag stays true. Each round
        /// asks which groups the first uploaded document already carries, removes those from the
        /// full list by label and stops when none are left. With groups A, B and C on the server
        /// and A on the document, the dialog offers B and C.
        /// </summary>
        private void addMetaData (List<string> nodePathList){
            Logger.Instance.info("MainForm(addMetadata):start");
            selectMetadataForm.setDocumentList(nodePathList);
            List<PropertyGroup> metadataList = new List<PropertyGroup>();
            List<PropertyGroup> groups = new List<PropertyGroup>();
            metadataList = Program.normetorWebservice.getAllGroups();

               
                selectMetadataForm.resetMessage();
                while(selectMetadataForm.follow){
                    selectMetadataForm.enableAddButton(true);
                    groups = Program.normetorWebservice.getGroups(nodePathList[0]);
                    if (groups.Count == 0){
                        selectMetadataForm.propertyGroup = metadataList;
                    }else{
                        foreach (PropertyGroup group in groups) {
                            // SingleOrDefault throws if two server groups share a label; if none
                            // matches, Remove gets null and removes nothing.
                            var listGroup = metadataList.SingleOrDefault(r => r.label == group.label);
                            metadataList.Remove(listGroup);
                        }
                        selectMetadataForm.propertyGroup = metadataList;
                    }

                    groups.Clear();
                    // Groups removed in earlier rounds stay removed, so the list only shrinks and
                    // the loop ends once every group is present.
                    if (metadataList.Count == 0){
                        break;
                    }

                    if (selectMetadataForm.message != string.Empty ){
                        selectMetadataForm.showMessage();
                    }else{
                        selectMetadataForm.resetMessage();
                    }

                    selectMetadataForm.ShowDialog();
               }
             Logger.Instance.info("MainForm(addMetadata):finish");
            
        }

        /// <summary>
        /// Wired to buttonAddPage. Opening the panel moves the path labels right: with the panel at
        /// x 359 and width 162, the caption goes to 601 and the path to 661; closing puts them back
        /// at 375 and 435. Either way the flow restarts at step 1.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {   
            clicks++;
            if (clicks % 2== 0)
            {   
                showPanelAddToPdf(false);
                labelNORMETORPath.Location = new System.Drawing.Point(375, 15);
                labelPath.Location = new System.Drawing.Point(435, 15);
            }
            else
            {
                showPanelAddToPdf(true);
                int x = panelAddToPdf.Location.X;
                int widthPanelAddToPDF = panelAddToPdf.Size.Width;

                labelNORMETORPath.Location = new System.Drawing.Point(x+widthPanelAddToPDF+80, 15);
                labelPath.Location = new System.Drawing.Point(x + widthPanelAddToPDF+140, 15);
            
            }
            showButtonStep1(true);
            showButtonStep2(false);
            showButtonStep3(false);
            pictureBoxStep2.Visible = false;
            pictureBoxStep3.Visible = false;
            
        }

        /// <summary>
        /// Each showButton helper changes icon and enabled state together, so a button's icon
        /// always tells whether it responds to clicks.
        /// </summary>
        private void showButtonDeletePage(bool show){
            if(show){
            buttonDeletePage.Enabled = true;
            buttonDeletePage.BackgroundImage = ObtaLor.Properties.Resources.page_delete;
            buttonDeletePage.Cursor = Cursors.Hand;
        }else{
            buttonDeletePage.Enabled = false;
            buttonDeletePage.BackgroundImage = ObtaLor.Properties.Resources.off_page_delete;
            }
            
        }
        private void showButtonLoadServer(bool show) {
            if (show) {
                buttonLoadServer.Enabled = true;
                buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.server_upload;
                buttonLoadServer.Cursor = Cursors.Hand;
            } else {
                buttonLoadServer.Enabled = false;
                buttonLoadServer.BackgroundImage = ObtaLor.Properties.Resources.off_server_upload;
            }

        }
        private void showButtonConvertToPdf(bool show) {
            if (show) {
                buttonConvertToPdf.Enabled = true;
                buttonConvertToPdf.BackgroundImage = ObtaLor.Properties.Resources.icono_pdf;
                buttonConvertToPdf.Cursor = Cursors.Hand;
            } else {
                buttonConvertToPdf.Enabled = false;
                buttonConvertToPdf.BackgroundImage = ObtaLor.Properties.Resources.off_icon_pdf;
            }

        }

        private void showLabelPDFSelect(bool show, String text){

            labelPDFSelect.Text = "";
            if (show){
                labelPDFSelect.Visible = true;
                labelPDFSelect.Text = text;
            }else{
                labelPDFSelect.Visible = false;
            }
        }

        /// <summary>
        /// Wired to buttonStep1. Exactly one PDF must be in the selection, and other selected nodes
        /// are ignored; that PDF becomes PDFSelect and step 2 is unlocked. Anything else shows a
        /// hint and locks steps 2 and 3.
        /// </summary>
        private void buttonPDFSelect_Click(object sender, EventArgs e){

            List<TreeNode> nodes = new List<TreeNode>();
            List<String> pathPDFSelected = new List<string>();

            nodes = treeView1.SelectedNodes;
            TreeNode nodeSelected = new TreeNode();
            foreach (TreeNode node in nodes)
            {
                if (Path.GetExtension(node.FullPath).Equals(".pdf"))
                {
                    pathPDFSelected.Add(destPath + @"\" + node.FullPath);
                }
            }

            if (pathPDFSelected.Count == 1 && pathPDFSelected != null && nodes != null ){
                PDFSelect = pathPDFSelected[0];
                showButtonStep2(true);
              
            }else{
                MessageBox.Show(dictionary.getTranslation("message.pdf.select"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                showButtonStep2(false);
                showButtonStep3(false);
            }
        }

        /// <summary>
        /// Step 2: every selected node must be an image. One non-image node, or an empty selection,
        /// rejects the whole choice and keeps step 3 locked, so the PDF picked in step 1 must be
        /// deselected first.
        /// </summary>
        private void buttonStep2_Click(object sender, EventArgs e)
        {
            bool confirmate = false;
            List<TreeNode> nodes = new List<TreeNode>();
            List<String> pathImagesSelected = new List<string>();
            nodes = treeView1.SelectedNodes;

            foreach (TreeNode node in nodes)
            {
                if (imageExtent(Path.GetExtension(node.FullPath)))
                {
                    pathImagesSelected.Add(destPath + @"\" + node.FullPath);
                    confirmate = true;
                }else{
                    confirmate = false;
                    break;
                }
            }
            if (confirmate&& pathImagesSelected != null && nodes != null)
            {
                ImageList = pathImagesSelected;
                showButtonStep3(true);
            }
            else
            {
                MessageBox.Show(dictionary.getTranslation("message.images.select"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                showButtonStep3(false);
            }
        }

        /// <summary>
        /// Step 3, after confirmation, appends the step 2 images to the step 1 PDF. Both branches
        /// build the result in a temporary file beside the PDF, delete the original and copy the
        /// temporary file into its place.
        /// </summary>
        private void buttonStep3_Click(object sender, EventArgs e) {
            try {
                if (MessageBox.Show(dictionary.getTranslation("message.adding") + Path.GetFileName(PDFSelect), "", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    PDFWrapper pdfWrapper = new PDFWrapper();
                    if (ObtaLor.Properties.Settings.Default.group4Compress) {
                        List<String> pdfsToMerge = new List<String>();
                        // With Group 4 compression the images first become tmpimg.pdf beside the
                        // target, are merged after the original into tmppdf.pdf, and that file
                        // replaces the original; both temporary files are then removed.
                        pdfWrapper.convertToPdf(ImageList, ObtaLor.Properties.Settings.Default.percentageCompress, "tmpimg", PDFSelect);
                        pdfsToMerge.Add(PDFSelect);
                        pdfsToMerge.Add(Path.GetDirectoryName(PDFSelect) + @"\tmpimg.pdf");
                        pdfWrapper.mergePdfsItext(Path.GetDirectoryName(PDFSelect) + @"\tmppdf.pdf", pdfsToMerge);
                        String pdfNew = PDFSelect;
                        File.Delete(PDFSelect);
                        File.Delete(Path.GetDirectoryName(PDFSelect) + @"\tmpimg.pdf");
                        File.Copy(Path.GetDirectoryName(PDFSelect) + @"\tmppdf.pdf", pdfNew);
                        File.Delete(Path.GetDirectoryName(PDFSelect) + @"\tmppdf.pdf");
                        MessageBox.Show(dictionary.getTranslation("message.adding.successfully"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else {
                        // Without compression PDFWrapper writes the original plus the images into
                        // tmp.pdf, which then replaces the original.
                        pdfWrapper.addAnImage(PDFSelect, Path.GetDirectoryName(PDFSelect) + @"\tmp.pdf", ImageList);
                        File.Delete(PDFSelect);
                        File.Copy(Path.GetDirectoryName(PDFSelect) + @"\tmp.pdf", PDFSelect);
                        File.Delete(Path.GetDirectoryName(PDFSelect) + @"\tmp.pdf");
                        MessageBox.Show(dictionary.getTranslation("message.adding.successfully"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    showButtonStep1(false);
                    showButtonStep2(false);
                    showButtonStep3(false);
                    buttonAddPage.Visible = true;
                    showPanelAddToPdf(false);
                    // The flow state is cleared, so a further add has to start again at step 1.
                    PDFSelect = "";
                    ImageList = null;
                    showButtonDeletePage(true);
                    showButtonLoadServer(true);
                }
                // The tree is rebuilt even when the user answers No.
                ListDirectory(treeView1, pathRootScan);
            }
            catch (Exception ex) {
                MessageBox.Show("Error.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.error("Adding pages to pdf", ex);
            }

        }

        private void showButtonStep1(bool show){
            if(show){
                buttonStep1.Enabled = show;
                buttonStep1.BackgroundImage = ObtaLor.Properties.Resources.step1;
                buttonStep1.Cursor = Cursors.Hand;
             }else{
                buttonStep1.Enabled = show;
            }
        }

        /// <summary>
        /// The step 2 and step 3 helpers also show or hide the arrow picture in front of their
        /// button, so the arrows mark how far the flow has got.
        /// </summary>
        private void showButtonStep2(bool show)
        {
            if (show){
                buttonStep2.BackgroundImage = ObtaLor.Properties.Resources.step2;
                buttonStep2.Cursor = Cursors.Hand;
                pictureBoxStep2.Visible = show;
                buttonStep2.Enabled = show;
            }
            else{
                pictureBoxStep2.Visible = show;
                buttonStep2.BackgroundImage = ObtaLor.Properties.Resources.off_step2;
                buttonStep2.Enabled = show;
            }
        }

        private void showButtonStep3(bool show){
            if (show){
                buttonStep3.Enabled = show;
                buttonStep3.BackgroundImage = ObtaLor.Properties.Resources.step3;
                buttonStep3.Cursor = Cursors.Hand;
                pictureBoxStep3.Visible = show;
            }else{
                buttonStep3.Enabled = show;
                pictureBoxStep3.Visible = show;
                buttonStep3.BackgroundImage = ObtaLor.Properties.Resources.off_step3;
            }
        }

        /// <summary>
        /// Opening the panel also sets its colour to 255, 192, 128, a deeper orange than the 255,
        /// 224, 192 it gets at startup.
        /// </summary>
        private void showPanelAddToPdf(bool show){
            
            if (show){
                panelAddToPdf.Visible = show;
                panelAddToPdf.BackColor = Color.FromArgb(255, 192, 128);
                
            }else{
                panelAddToPdf.Visible = show;
            }
        }

        /// <summary>
        /// True only if TWAIN initialises against this window's handle and a source with the saved
        /// device name can be selected; any exception is logged and counts as no device.
        /// </summary>
        private bool connectTwainDevice()
        {
            bool result = false;
            try
            {
                com.quasato.twain.Twain twain = new com.quasato.twain.Twain();
                if (twain.Init(this.Handle))
                {
                    if (twain.SelectByName(ObtaLor.Properties.Settings.Default.name))
                    {
                        return true;
                    }else{
                        return false;
                    }
                }else {
                    return false;
                }
                
            }
            catch (Exception ex) {
                Logger.Instance.error("Connection to TWIA device error", ex); 
                return false;   
            }
        }

        /// <summary>
        /// The rotation is written back to the file, in the format it was read in, so it survives
        /// a reload. The on-screen copy has already been rotated by the caller.
        /// </summary>
        private void RotateFlip(RotateFlipType rotateFlip)
        {
            // The file is read through an in-memory byte copy, so it is not held open when it is
            // written back a few lines below.
            Bitmap bm = new Bitmap(new MemoryStream(File.ReadAllBytes(imgRotate)));
            // RawFormat keeps the format the file was decoded from, so a JPEG is saved as JPEG
            // again and is re-encoded on every turn.
            ImageFormat imgFmt = bm.RawFormat;
            bm.RotateFlip(rotateFlip);
            using (FileStream output = new FileStream(imgRotate, FileMode.Create)) bm.Save(output, imgFmt);
            bm.Dispose();
        }

        private void acercaDeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            aboutForm.ShowDialog();
        }

        private void compresionGrupo4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            compressForm.ShowDialog();
        }

        /// <summary>
        /// Converts the image nodes in nodeListConvert; PDFs and folders in the selection are
        /// ignored. Unlike the scan path, the source images stay on disk afterwards. Every
        /// exception is caught here, so e.Error stays null and convertOK carries the outcome.
        /// </summary>
        private void backgroundWorkerConvertPdf_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset first, so that a failure anywhere below leaves it false.
            convertOK = false;
            try
            {   
                BackgroundWorker worker = sender as BackgroundWorker;
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                List<TreeNode> nodes = new List<TreeNode>();
                PDFWrapper pdfWrapper = new PDFWrapper();
                List<String> pathImagesSelected = new List<string>();
                nodes = nodeListConvert;

                foreach (TreeNode node in nodes)
                {

                    if (imageExtent(Path.GetExtension(node.FullPath)))
                    {
                        pathImagesSelected.Add(destPath + @"\" + node.FullPath);
                    }

                }//foreach nodes

                // An empty list, for example a selection of only PDFs, shows a warning and leaves
                // convertOK false.
                if (pathImagesSelected.Count > 0)
                {

                    if (ObtaLor.Properties.Settings.Default.group4Compress)
                    {
                        pdfWrapper.convertToPdf(pathImagesSelected, ObtaLor.Properties.Settings.Default.percentageCompress);
                        convertOK = true;

                    }
                    else
                    {
                        if (ObtaLor.Properties.Settings.Default.forceA4)
                        {
                            pdfWrapper.createPDF(pathImagesSelected, true);
                        }
                        else
                        {
                            pdfWrapper.createPDF(pathImagesSelected, false);
                        }
                        convertOK = true;
                    }

                }
                else
                {
                    MessageBox.Show(dictionary.getTranslation("message.convert.pdf.select"),
                                    dictionary.getTranslation("message.warning.title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

            }catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
                MessageBox.Show(ex.Message,
                                    dictionary.getTranslation("message.warning.title"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                convertOK = false;
                
            }

        }

        private void backgroundWorkerConvertPdf_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            showProgressConvert();
        }

        /// <summary>
        /// Runs on the UI thread: restores the cursor and the convert button, clears
        /// nodeListConvert and rebuilds the tree so the new PDF output appears.
        /// </summary>
        private void backgroundWorkerConvertPdf_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            this.Cursor = Cursors.Default;
            if (convertOK)
            {
                MessageBox.Show(dictionary.getTranslation("message.successful.convert"), "", MessageBoxButtons.OK);
            }
            
            hideProgressConvert();
            buttonConvertToPdf.BackgroundImage = ObtaLor.Properties.Resources.icono_pdf;
            buttonConvertToPdf.Enabled = true;
            nodeListConvert.Clear();
            ListDirectory(treeView1, pathRootScan);
        }

        #region scan methods
        /// <summary>
        /// Both scan helpers run the driver with a form that is never shown as its dialog parent
        /// and gather every page it yields into a list before returning, so callers receive all
        /// pages at once.
        /// </summary>
        private List<IScannedImage> scan_twain()
        {
            com.quasato.twain.TWainDriver driver = new com.quasato.twain.TWainDriver();
            ScanDevice device = new ScanDevice(ObtaLor.Properties.Settings.Default.deviceId, ObtaLor.Properties.Settings.Default.name);
            driver.ScanDevice = device;
            Form frm = new Form();
            frm.Visible = false;
            driver.DialogParent = frm;
            driver.ScanSettings = readConfiguration(device);
            List<IScannedImage> scannedImages = new List<IScannedImage>();
            foreach (IScannedImage image in driver.Scan())
            {
                scannedImages.Add(image);
            }

            return scannedImages;
        }

        private List<IScannedImage> scan_wia()
        {
            com.quasato.wia.WiaDriver driver = new com.quasato.wia.WiaDriver();
            ScanDevice device = new ScanDevice(ObtaLor.Properties.Settings.Default.deviceId, ObtaLor.Properties.Settings.Default.name);
            driver.ScanDevice = device;
            Form frm = new Form();
            frm.Visible = false;
            driver.DialogParent = frm;
            driver.ScanSettings = readConfigurationWia(device);
            List<IScannedImage> scannedImages = new List<IScannedImage>();
            foreach (IScannedImage image in driver.Scan())
            {
                scannedImages.Add(image);
            }

            return scannedImages;
        }//scan_wia

        /// <summary>
        /// Reloads the settings from storage first, so values just saved by the scanner dialog are
        /// used. The integer settings are cast to the scan enums unchanged and must hold their
        /// values. This one always names the wia driver; readConfiguration below picks it from
        /// usingWia.
        /// </summary>
        private ExtendedScanSettings readConfigurationWia(ScanDevice scanDevice)
        {
            ExtendedScanSettings settings = new ExtendedScanSettings();
            ObtaLor.Properties.Settings.Default.Reload();
            settings.Resolution = (ScanDpi)ObtaLor.Properties.Settings.Default.resolution;
            settings.PageAlign = (ScanHorizontalAlign)ObtaLor.Properties.Settings.Default.align;
            settings.BitDepth = (ScanBitDepth)ObtaLor.Properties.Settings.Default.wiaIntent;
            settings.PaperSource = (ScanSource)ObtaLor.Properties.Settings.Default.source;
            settings.PageSize = (ScanPageSize)ObtaLor.Properties.Settings.Default.pageSize;
            settings.AfterScanScale = (ScanScale)ObtaLor.Properties.Settings.Default.scale;
            settings.Contrast = ObtaLor.Properties.Settings.Default.contrast;
            settings.Brightness = ObtaLor.Properties.Settings.Default.brightness;
            settings.DisplayName = ObtaLor.Properties.Settings.Default.name;
            settings.DriverName = "wia";
            settings.Device = scanDevice;
            settings.UseNativeUI = ObtaLor.Properties.Settings.Default.useNativeUI;

            return settings;
        }//readConfigurationWia

        /// <summary>
        /// Same settings as readConfigurationWia, used for TWAIN scans; the driver name follows the
        /// usingWia setting.
        /// </summary>
        private ExtendedScanSettings readConfiguration(ScanDevice scanDevice)
        {
            ExtendedScanSettings settings = new ExtendedScanSettings();
            ObtaLor.Properties.Settings.Default.Reload();
            settings.Resolution = (ScanDpi)ObtaLor.Properties.Settings.Default.resolution;
            settings.PageAlign = (ScanHorizontalAlign)ObtaLor.Properties.Settings.Default.align;
            settings.BitDepth = (ScanBitDepth)ObtaLor.Properties.Settings.Default.wiaIntent;
            settings.PaperSource = (ScanSource)ObtaLor.Properties.Settings.Default.source;
            settings.PageSize = (ScanPageSize)ObtaLor.Properties.Settings.Default.pageSize;
            settings.AfterScanScale = (ScanScale)ObtaLor.Properties.Settings.Default.scale;
            settings.Contrast = ObtaLor.Properties.Settings.Default.contrast;
            settings.Brightness = ObtaLor.Properties.Settings.Default.brightness;
            settings.DisplayName = ObtaLor.Properties.Settings.Default.name;
            if (ObtaLor.Properties.Settings.Default.usingWia)
            {
                settings.DriverName = "wia";
            }
            else
            {
                settings.DriverName = "twain";
            }

            settings.Device = scanDevice;
            settings.UseNativeUI = ObtaLor.Properties.Settings.Default.useNativeUI;

            return settings;
        }//readConfiguration
        #endregion

        /// <summary>
        /// Keeps the view buttons centred under the image and the progress panels below the tree.
        /// With panel2 678 wide, half is 339 and 339 - 80 = 259, so the buttons sit at panel2's x
        /// plus 259.
        /// </summary>
        private void mainForm_SizeChanged(object sender, EventArgs e)
        {
            int widthPanel = panel2.Size.Width;
            // widthPanel / 2 is integer division, so an odd width is rounded down before
            // Math.Round sees it: 679 gives 339.
            double divide = widthPanel / 2;
            int halfWidth = (int)Math.Round(divide);
            int substract = halfWidth - 80;
            int x = panel2.Location.X;
            int y = panelOptionView.Location.Y;
             panelOptionView.Location = new Point(x + substract, y);
            fitImagen(pictureBox1);
            
            int x1 = panel4.Location.X-4;
            // The progress panels go 80 pixels plus the tree panel's height down, so with its 583
            // they sit at y 663.
            int y1 = 80 + panel4.Height;
            panelProgressConvert.Location = new Point(x1, y1);
            panelProgress.Location = new Point(x1, y1);
        }

        /// <summary>
        /// Centres pictureBox1 on panel1. With panel1 678 by 535 and the box 578 by 435, the
        /// offsets are 339 - 289 = 50 and 267 - 217 = 50. Math.Abs keeps the offset positive when
        /// the box is larger than the panel, and panel1's own location is added on top.
        /// </summary>
        private void resize()
        {
            
            double widthPanel = panel1.Width /2;
            double heightPanel = panel1.Height / 2;
            double widthImage = pictureBox1.Width/2;
            double heightImage = pictureBox1.Height/2;
            int centerX = (int)Math.Abs(widthPanel-widthImage);
            int centerY = (int)Math.Abs(heightPanel - heightImage);
            int x = panel1.Location.X + centerX;
            int y = panel1.Location.Y + centerY;
            
            pictureBox1.Location = new Point(x, y);
        }

        /// <summary>
        /// Wired to the server path label. It runs the same server check as the upload button and
        /// then opens the server folder tree.
        /// </summary>
        private void labelNORMETORPath_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigXML xml = new ConfigXML();
                
                xml.ReadConfig();
                
                if (xml != null)  {
                    NORMETORWebservice ws = NORMETORWebservicesFactory.newInstance(xml.getHost(), xml.getUser(), xml.getPassword());
                    AppVersion appVersion = ws.getAppVersion();
                    String version = " - QuasaTo " + appVersion.major + "." + appVersion.minor + " " + appVersion.extension + " build (" + appVersion.build + ")";
                    if (version != null) {
                        showNavigatorTree();
                    }
                }
            }catch (Exception ex){
                MessageBox.Show(dictionary.getTranslation("form.configuration.test.error"));
            }

        }

        public void attachmentButtonCancelled() {
        }
        public void attachmentButtonAccepted(Dictionary<int, string> attachments) {

        }

        /// <summary>
        /// Scans through WIA or TWAIN, chosen by usingWia, into today's folder under Images and
        /// turns the pages into PDF output: with all true in one call for the whole batch, with all
        /// false in one call per page. The folder is named year-month-day with two-digit month and
        /// day and a leading backslash, so it can be appended to the scanner path.
        /// </summary>
        void converToPdf(bool all){
            try {
                Logger.Instance.info("MainForm(converToPdf): start");
                List<IScannedImage> images = new List<IScannedImage>();
                if (ObtaLor.Properties.Settings.Default.usingWia) {
                    // In the WIA branch scanner errors are logged and swallowed, so the user sees
                    // nothing; in the TWAIN branch they reach the outer catch and show the device
                    // error.
                    try {
                        scanner.setFilepath(pathImagen);
                        String fldCurrentDate = "\\" + DateTime.Now.Year.ToString() + "-" + String.Format("{0:00}", DateTime.Now.Month) + "-" + String.Format("{0:00}", DateTime.Now.Day);
                    if (!scanner.existFolder(scanner.getFilepath(), fldCurrentDate)) {
                            scanner.createFolder(scanner.getFilepath(), fldCurrentDate);
                        }

                        String imgFormat = ObtaLor.Properties.Settings.Default.imageFormat;
                        foreach (IScannedImage image in scan_wia()) {
                            images.Add(image);
                        }
                        if(all){
                            saveImagesDirectlyConverttoPDF(images, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                        }else{
                            if (images != null && images.Count >0) {
                                foreach (IScannedImage image in images){
                                    saveImagesDirectlyConverttoPDF(image, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                                }
                            }
                        }

                    }catch (COMException ex) {
                        Logger.Instance.error(ex.Message, ex);
                    }catch (NullReferenceException ex) {
                        // probably due to no scanners found
                        Logger.Instance.error("Did not detect any scanners", ex);
                    }catch (Exception ex) {
                        Logger.Instance.error(ex.Message);
                    }

                }else {
                    scanner.setFilepath(pathImagen);
                    String fldCurrentDate = "\\" + DateTime.Now.Year.ToString() + "-" + String.Format("{0:00}", DateTime.Now.Month) + "-" + String.Format("{0:00}", DateTime.Now.Day);
                    if (!scanner.existFolder(scanner.getFilepath(), fldCurrentDate)) {
                        scanner.createFolder(scanner.getFilepath(), fldCurrentDate);
                    }
                    String imgFormat = ObtaLor.Properties.Settings.Default.imageFormat;
                    foreach (IScannedImage image in scan_twain()) {
                        images.Add(image);
                    }
                    if(all){
                        saveImagesDirectlyConverttoPDF(images, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                    }else{
                         if (images != null && images.Count >0) {
                                foreach (IScannedImage image in images){
                                    saveImagesDirectlyConverttoPDF(image, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                                }
                         }
                    }
                }
                // The tree is rebuilt after either branch, including after a swallowed WIA error.
                ListDirectory(treeView1, pathRootScan);
                images.Clear();
                Logger.Instance.info("MainForm(converToPdf): finish");
            }catch (Exception ex) {
                MessageBox.Show("Device not found.", "Error",
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.error("Device not found", ex);
            }
        }

        /// <summary>
        /// The single-page form of the list version: the page is saved, converted and, on success,
        /// its image deleted. Called once per page, it shows one completion message per page.
        /// </summary>
        private void saveImagesDirectlyConverttoPDF(IScannedImage scannedImage, string folderName, string fileName, ImageFormat imgFormat)
        {
            List<String> listPaths = new List<String>();
            PDFWrapper pdfWrapper = new PDFWrapper();
            bool saved = false;

                int lastID = 0;
                String ext = imgFormat.ToString().ToLower();
                if (ext.Equals("jpeg"))
                {
                    ext = "jpg";
                }  
                    lastID = scanner.findLastFile(scanner.getFilepath() + folderName);
                    String file = scanner.getFilepath() + folderName + @"\" + fileName + "-" + lastID.ToString(prefix) + "." + ext;
                    using (FileStream output = new FileStream(file, FileMode.Create)) scannedImage.GetImage().Save(output, imgFormat);
                    listPaths.Add(file);
               

                if (listPaths.Count > 0)
                {

                    if (ObtaLor.Properties.Settings.Default.group4Compress)
                    {
                        pdfWrapper.convertToPdf(listPaths, ObtaLor.Properties.Settings.Default.percentageCompress);
                        saved = true;

                    }
                    else
                    {
                        if (ObtaLor.Properties.Settings.Default.forceA4)
                        {
                            pdfWrapper.createPDF(listPaths, true);
                        }
                        else
                        {
                            pdfWrapper.createPDF(listPaths, false);
                        }
                        saved = true;
                    }

                }
                else
                {
                    MessageBox.Show(dictionary.getTranslation("message.convert.pdf.select"),
                                   dictionary.getTranslation("message.warning.title"),
                                   MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                if (saved)
                {
                    MessageBox.Show(dictionary.getTranslation("message.operation.completed"), "", MessageBoxButtons.OK);
                    pdfWrapper.deleteFile(listPaths);
                }
            
        }//saveImagesDirectlyConverttoPDF

        /// <summary>
        /// Same scan path as converToPdf, but the pages stay as image files through saveImages and
        /// no PDF is made.
        /// </summary>
        void scanAndConvertToImg()
        {
            try {
               
                List<IScannedImage> images = new List<IScannedImage>();
                if (ObtaLor.Properties.Settings.Default.usingWia) {
                    try {
                        scanner.setFilepath(pathImagen);
                        String fldCurrentDate = "\\" + DateTime.Now.Year.ToString() + "-" + String.Format("{0:00}", DateTime.Now.Month) + "-" + String.Format("{0:00}", DateTime.Now.Day);
                        if (!scanner.existFolder(scanner.getFilepath(), fldCurrentDate)) {
                            scanner.createFolder(scanner.getFilepath(), fldCurrentDate);
                        }

                        String imgFormat = ObtaLor.Properties.Settings.Default.imageFormat;
                        foreach (IScannedImage image in scan_wia()) {
                            images.Add(image);
                        }
                        saveImages(images, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                    }catch (COMException ex) {
                        Logger.Instance.error(ex.Message, ex);
                    }catch (NullReferenceException ex) {
                        // probably due to no scanners found
                        Logger.Instance.error("Did not detect any scanners", ex);
                    }catch (Exception ex) {
                        Logger.Instance.error(ex.Message);
                    }

                }else {
                    scanner.setFilepath(pathImagen);
                    String fldCurrentDate = "\\" + DateTime.Now.Year.ToString() + "-" + String.Format("{0:00}", DateTime.Now.Month) + "-" + String.Format("{0:00}", DateTime.Now.Day);
                    if (!scanner.existFolder(scanner.getFilepath(), fldCurrentDate)) {
                        scanner.createFolder(scanner.getFilepath(), fldCurrentDate);
                    }
                    String imgFormat = ObtaLor.Properties.Settings.Default.imageFormat;
                    foreach (IScannedImage image in scan_twain()){
                        images.Add(image);
                    }
                    saveImages(images, fldCurrentDate, scanner.getFileName(), imageFormat(imgFormat));
                }
                ListDirectory(treeView1, pathRootScan);
                images.Clear();
                
            }catch (Exception ex) {
                MessageBox.Show("Device not found.", "Error",
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Instance.error("Device not found", ex);
            }
        }//scanAndConvertToImg

        #region options scan

            /// <summary>
            /// Each menu choice saves its option number, 1 for images, 2 for one PDF batch and 3
            /// for a PDF per page, so a plain click on the scan button repeats it; it also sets the
            /// matching tooltip before scanning.
            /// </summary>
            private void toolStripMenuItemScanToImg_Click(object sender, EventArgs e)
            {
                
                Logger.Instance.info("MainForm(toolStripMenuItemScanToImg_Click): start option 1");
                ObtaLor.Properties.Settings.Default.optionScan = 1;
                ObtaLor.Properties.Settings.Default.Save();
                toolTipMainForm.SetToolTip(splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.img"));
                scanAndConvertToImg();
                Logger.Instance.info("MainForm(toolStripMenuItemScanToImg_Click): finish");
            }

            private void toolStripMenuItemScanAllToPdf_Click(object sender, EventArgs e)
            {
                Logger.Instance.info("MainForm(toolStripMenuItemScanAllToPdf_Click): start option 2");
                ObtaLor.Properties.Settings.Default.optionScan = 2;
                ObtaLor.Properties.Settings.Default.Save();
                toolTipMainForm.SetToolTip(splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.pdf"));
                converToPdf(true);
                Logger.Instance.info("MainForm(toolStripMenuItemScanAllToPdf_Click): finish");
            }

            private void toolStripMenuItemScanSeparateToPdf_Click(object sender, EventArgs e)
            {
                Logger.Instance.info("MainForm(toolStripMenuItemScanSeparateToPdf_Click): start option 3");
                ObtaLor.Properties.Settings.Default.optionScan = 3;
                ObtaLor.Properties.Settings.Default.Save();
                toolTipMainForm.SetToolTip(splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.pdfs"));
                converToPdf(false);
                Logger.Instance.info("MainForm(toolStripMenuItemScanSeparateToPdf_Click): finish");
            }

            /// <summary>
            /// Reloads the settings and runs the saved option; a value other than 1, 2 or 3 does
            /// nothing.
            /// </summary>
            private void splitButtonScan_Click(object sender, EventArgs e)
            {
                Logger.Instance.info("MainForm(splitButtonScan_Click): start");
                ObtaLor.Properties.Settings.Default.Reload();
                int optionScan = ObtaLor.Properties.Settings.Default.optionScan;
                Logger.Instance.info("MainForm(splitButtonScan_Click): option " + optionScan.ToString());
                switch (optionScan)
                {
                    case 1:
                        scanAndConvertToImg();
                        break;
                    case 2:
                        converToPdf(true);
                        break;
                    case 3:
                        converToPdf(false);
                        break;
                }
            }

            /// <summary>
            /// The same option-to-text mapping as the menu handlers, used by langRefresh; any other
            /// value leaves the tooltip as it was.
            /// </summary>
            private void getToolTipSplitButton(){
                    switch (ObtaLor.Properties.Settings.Default.optionScan)
                    {
                        case 1:
                            toolTipMainForm.SetToolTip(this.splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.img"));
                            break;
                        case 2:
                            toolTipMainForm.SetToolTip(this.splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.pdf"));
                            break;
                        case 3:
                            toolTipMainForm.SetToolTip(this.splitButtonScan, dictionary.getTranslation("main.form.toolTip.scan.pdfs"));
                            break;
                    }
            }

        #endregion
        /// <summary>
        /// Opens the server explorer only if the configuration test passes; documents chosen there
        /// come back through selectButtonAccepted with a document list and are downloaded.
        /// </summary>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            try{
                bool conecctOk = Util.testConfiguration(Program.normetorWebservice);
                if (conecctOk){
                    explorerForm.showTaxonomy(true);
                    explorerForm.ShowDialog();
                }else{
                    MessageBox.Show(dictionary.getTranslation("form.configuration.test.error"));
                }
                
                
            }catch (Exception ex){
                Logger.Instance.error(ex.Message, ex);
            }

        }

        /// <summary>
        /// Counts documents whose path ends in .pdf in any letter case; a null or empty list gives
        /// 0.
        /// </summary>
        private int getCountPdfs(List<Document> documents){
            int countPdf = 0;
                    if (documents != null && documents.Count > 0){
                        foreach (Document doc in documents){
                            if (Path.GetExtension(doc.path).ToLower().Equals(".pdf")){
                                countPdf++;
                            }
                        }
                    }
                    return countPdf;
        } 
        /// <summary>
        /// Writes each document into today's date folder under Pdfs or Images and creates a folder
        /// only if at least one document goes there. Three PDFs and two images give countPDFs 3 and
        /// countImages 2, so both folders are made.
        /// </summary>
        private void download(List<Document> documents){
            BeanHelper helper = new BeanHelper();
            try{
                if (documents != null && documents.Count >0){
                    String currentDate = DateTime.Now.Year.ToString() + "-" + String.Format("{0:00}", DateTime.Now.Month) + "-" + String.Format("{0:00}", DateTime.Now.Day);
                    int countPDFs = getCountPdfs(documents);
                    int countImages = documents.Count - countPDFs;
                    if (countPDFs >0 ){
                        if (!scanner.existFolder(pathPdf, currentDate)){
                            scanner.createFolder(pathPdf, currentDate);
                        }
                    }
                    
                    if (countImages > 0){
                        if (!scanner.existFolder(pathImagen, currentDate)){
                            scanner.createFolder(pathImagen, currentDate);
                        }
                    }
                    foreach (Document doc in documents){
                        Stream stream = Program.normetorWebservice.getContent(doc.uuid);
                        FileStream fileStreamDownload;
                        // PDF detection here ignores case. Every non-PDF document is written to
                        // the Images date folder. A local file of the same name is replaced whole.
                        if (Path.GetExtension(PathUtils.getName(doc.path)).ToLower().Equals(".pdf")){
                             fileStreamDownload = new FileStream(pathPdf + @"\" + currentDate + @"\" + PathUtils.getName(doc.path), FileMode.Create, FileAccess.ReadWrite);
                        }else{
                             fileStreamDownload = new FileStream(pathImagen + @"\" + currentDate + @"\" + PathUtils.getName(doc.path), FileMode.Create, FileAccess.ReadWrite);

                        }
                        stream.CopyTo(fileStreamDownload);
                        fileStreamDownload.Close();
                        stream.Close();
                        // The tree is rebuilt after every single document rather than once at the
                        // end.
                        ListDirectory(treeView1, pathRootScan);
                    }
                    MessageBox.Show(dictionary.getTranslation("message.download.completed")+" :"+currentDate, "",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    
                }
            }catch (Exception ex){
                Logger.Instance.error(ex.Message, ex);

            }
        }//download
        /// <summary>
        /// Returns false when the server refuses the check-in, after logging the error.
        /// </summary>
        public bool checkin(FileStream content, string destPath){
            try{

                String newName = "";
                String token = "";
                Boolean newVersion = false;
                Boolean keepLock = false;
                int createNewVersion = 0;
                // The document is locked first unless it is already locked; checkin then receives
                // the content stream and an empty new name.
                if (!Program.normetorWebservice.isLocked(destPath)){
                    Program.normetorWebservice.lockDocument(destPath);
                }
                Program.normetorWebservice.checkin(destPath, newName, content);
                return true;
            }catch (Exception ex){
                Logger.Instance.error(ex.Message, ex);
                return false;
            }
        }

        public void explorerButtonCancelled(){
            
        }

        public void explorerButtonAccepted(String docPath, String docUuid){
        }

        #region override methods from ExplorerHandler

        /// <summary>
        /// The only ExplorerHandler callback with a body here: documents picked in the explorer are
        /// downloaded into the scan folders.
        /// </summary>
        public void selectButtonAccepted(List<Document> documents){
            download(documents);
        }

        public void selectButtonAccepted(List<Folder> folders){
            
        }

        public void selectButtonAccepted(List<Mail> mails){
           
        }

        public void selectButtonAccepted(List<Record> records){
           
        }

        #endregion
    }
}
