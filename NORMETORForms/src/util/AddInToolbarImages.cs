using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace com.quasato.util
{
    /// <summary>
    /// An Office add-in's toolbar image list: the images embedded in the add-in's assembly as
    /// &lt;namespace&gt;.images.toolbar.&lt;name&gt;.gif, in the order given, which gives their
    /// indexes. Each add-in derives its ImageToolBar and ImageLargeToolbar from it.
    /// </summary>
    public abstract class AddInToolbarImages
    {
        private ImageList imageList = new ImageList();

        protected AddInToolbarImages(params string[] names)
        {
            foreach (string name in names)
            {
                using (Stream stream = GetType().Assembly.GetManifestResourceStream(GetType().Namespace + ".images.toolbar." + name + ".gif"))
                {
                    imageList.Images.Add(Image.FromStream(stream));
                }
            }
        }

        public ImageList get()
        {
            return imageList;
        }
    }
}
