/*
 * Builds a WinForms ImageList of eleven toolbar pictures, loaded one by one from embedded assembly
 * resources, and hands the list out through get. Each picture's position is fixed by the order of
 * the Add calls in the constructor. The public constants name those positions, so callers pick an
 * image by passing a constant as the index. Several actions have an enabled and a disabled picture
 * at separate indexes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NORMETORPowerPointAddIn
{
    /**
     * ImageToolBar
     */
    public class ImageToolBar
    {
        /// <summary>
        /// These constants must match the order of the Add calls below: the first image added is 0
        /// and the eleventh is 10. Inserting or reordering a resource load shifts every later index
        /// and makes these names point at the wrong pictures.
        /// </summary>
        public const int IMG_TOOLBAR_QUASATO = 0;
        public const int IMG_TOOLBAR_ADD = 1;
        public const int IMG_TOOLBAR_EDIT = 2;
        public const int IMG_TOOLBAR_CHECKIN = 3;
        public const int IMG_TOOLBAR_CANCELCHECKOUT = 4;
        public const int IMG_TOOLBAR_ADD_DISABLED = 5;
        public const int IMG_TOOLBAR_EDIT_DISABLED = 6;
        public const int IMG_TOOLBAR_CHECKIN_DISABLED = 7;
        public const int IMG_TOOLBAR_CANCELCHECKOUT_DISABLED = 8;
        public const int IMG_TOOLBAR_HELP = 9;
        public const int IMG_TOOLBAR_IMPORT_IMAGE = 10;

        /// <summary>
        /// Null until the constructor fills it; get returns this same field every time.
        /// </summary>
        private ImageList imageList = null;

        /**
         * ImageToolBar
         */
        public ImageToolBar()
        {
            // If any resource is missing or fails to decode, the exception is rethrown and the
            // constructor does not complete, so no partial list is handed out.
            try
            {
                imageList = new ImageList();

                // Each resource is opened by its full manifest name, decoded into an Image,
                // appended at the next index, then its stream closed; the following loads reuse
                // the same variable.
                Stream myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.quasato.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.add_document.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.edit.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.checkin.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.cancel_checkout.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                // Disabled variants start at index 5, after the first picture and the four enabled
                // action pictures, in the same order: add, edit, checkin, cancel checkout.
                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.add_document_disabled.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.edit_disabled.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.checkin_disabled.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.cancel_checkout_disabled.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.help.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();

                myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.picture_add.gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /**
         * get
         * @return
         */
        public ImageList get()
        {
            return imageList;
        }
    }
}
