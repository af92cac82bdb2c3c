/*
 * Builds a WinForms ImageList holding one picture read from an embedded assembly resource, and
 * hands that list out through get.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NORMETORPowerPointAddIn
{
    /**
     * ImageLargeToolbar
     */
    public class ImageLargeToolbar
    {
        /// <summary>
        /// Index of that picture in the list; it is 0 because it is the only image added.
        /// </summary>
        public const int IMG_TOOLBAR_LOGO = 0;

        private ImageList imageList = null;

        /**
         * ImageLargeToolbar
         */
        public ImageLargeToolbar()
        {
            // A missing resource or an image that cannot be decoded makes the constructor fail,
            // with the exception rethrown to the caller.
            try
            {
                imageList = new ImageList();

                Stream myStream = GetType().Assembly.GetManifestResourceStream("NORMETORPowerPointAddIn.images.toolbar.logo.gif");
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
