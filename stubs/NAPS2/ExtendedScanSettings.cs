// Stand-in for NAPS2.Scan.ExtendedScanSettings: the settings of one scan job.
namespace NAPS2.Scan
{
    /// <summary>
    /// What a driver needs to run one scan: the device, the driver name ("wia" or "twain"), whether
    /// to show the device's own dialog, and the page settings.
    /// </summary>
    public class ExtendedScanSettings
    {
        public string DisplayName { get; set; }

        public string DriverName { get; set; }

        public ScanDevice Device { get; set; }

        public bool UseNativeUI { get; set; }

        public ScanDpi Resolution { get; set; }

        public ScanHorizontalAlign PageAlign { get; set; }

        public ScanBitDepth BitDepth { get; set; }

        public ScanSource PaperSource { get; set; }

        public ScanPageSize PageSize { get; set; }

        public ScanScale AfterScanScale { get; set; }

        public int Contrast { get; set; }

        public int Brightness { get; set; }
    }
}
