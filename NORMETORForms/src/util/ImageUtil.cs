using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.quasato.sdk4csharp.bean;

namespace com.quasato.util
{
    /// <summary>
    /// Images of the folder trees: the list a TreeView takes and the index for each kind of node.
    /// </summary>
    public class ImageUtil
    {
        public const int FOLDER = 0;
        public const int RECORD = 1;

        private ImageList imageList;

        public ImageUtil()
        {
            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(load("NORMETORForms.images.icons.folder.png"));
            imageList.Images.Add(load("NORMETORForms.images.icons.record.png"));
        }

        public ImageList get()
        {
            return imageList;
        }

        public int selectImageIndex(Folder folder)
        {
            return FOLDER;
        }

        public int selectImageIndex(Record record)
        {
            return RECORD;
        }

        private Image load(string name)
        {
            using (Stream stream = GetType().Assembly.GetManifestResourceStream(name))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
