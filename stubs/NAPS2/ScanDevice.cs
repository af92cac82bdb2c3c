// Stand-in for NAPS2.Scan.ScanDevice: the scanner a scan job runs on.
namespace NAPS2.Scan
{
    /// <summary>
    /// A scanner known by its driver's id and its display name.
    /// </summary>
    public class ScanDevice
    {
        public ScanDevice(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; private set; }

        public string Name { get; private set; }
    }
}
