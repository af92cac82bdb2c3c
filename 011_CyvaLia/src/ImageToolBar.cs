using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CyvaLia
{
    /**
     * ImageToolBar
     */
    public class ImageToolBar
    {
        /// <summary>
        /// Positions in imageList; the images are added in the order of IMAGES.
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
        public const int IMG_TOOLBAR_COMPARE = 10;
        public const int IMG_TOOLBAR_COMPARE_DISABLED = 11;
        public const int IMG_TOOLBAR_IMPORT_IMAGE = 12;

        private static readonly string[] IMAGES = { "quasato", "add_document", "edit", "checkin", "cancel_checkout",
            "add_document_disabled", "edit_disabled", "checkin_disabled", "cancel_checkout_disabled", "help",
            "compare", "compare_disabled", "picture_add" };

        private ImageList imageList = null;

        /**
         * ImageToolBar
         */
        public ImageToolBar()
        {
            imageList = new ImageList();
            foreach (string image in IMAGES)
            {
                // A missing resource gives a null stream and fails the whole constructor.
                Stream myStream = GetType().Assembly.GetManifestResourceStream("CyvaLia.images.toolbar." + image + ".gif");
                imageList.Images.Add(Image.FromStream(myStream));
                myStream.Close();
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
