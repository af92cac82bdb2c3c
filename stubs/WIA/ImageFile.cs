// Stand-in for WIA.ImageFile and WIA.Vector: the encoded image a transfer returns.
namespace WIA
{
    public class ImageFile
    {
        internal ImageFile(byte[] data)
        {
            FileData = new Vector(data);
        }

        public Vector FileData { get; private set; }
    }

    public class Vector
    {
        private readonly byte[] data;

        internal Vector(byte[] data)
        {
            this.data = data;
        }

        /// <summary>
        /// The bytes of the encoded image file (a byte[]).
        /// </summary>
        public object get_BinaryData()
        {
            return data;
        }
    }
}
