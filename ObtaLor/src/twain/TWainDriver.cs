/*
 * Scan is an iterator, so nothing runs until it is enumerated. It then opens the TWAIN manager on
 * DialogParent's window, opens the source, sets it from ScanSettings and yields each acquired
 * page. The resolution and page-size tables and the final scaling come from WiaDriver, so both
 * drivers map the settings the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.quasato.wia;
using NAPS2.Scan;
using NAPS2.Scan.Images;
using TWAIN;

namespace com.quasato.twain
{
    /// <summary>
    /// Runs one scan job on the TWAIN source named by ScanDevice with ScanSettings and yields each
    /// page it transfers. A source that cannot be opened gives a NullReferenceException.
    /// </summary>
    public class TWainDriver
    {
        public ScanDevice ScanDevice { get; set; }

        public IWin32Window DialogParent { get; set; }

        public ExtendedScanSettings ScanSettings { get; set; }

        public IEnumerable<IScannedImage> Scan()
        {
            SourceManager manager = new SourceManager();
            manager.Open(DialogParent.Handle);
            DataSource source = manager.OpenSource(ScanDevice.ID);
            int dpi = WiaDriver.dpis[(int)ScanSettings.Resolution];
            int size = (int)ScanSettings.PageSize;
            source.ShowUI = ScanSettings.UseNativeUI;
            source.Resolution = dpi;
            source.PixelType = new PixelType[] { PixelType.RGB, PixelType.Gray, PixelType.BW }[(int)ScanSettings.BitDepth];
            source.FeederEnabled = ScanSettings.PaperSource != ScanSource.Glass;
            source.DuplexEnabled = ScanSettings.PaperSource == ScanSource.Duplex;
            // pageSizes holds thousandths of an inch, so dividing by 1000 gives inches: Letter
            // becomes 8.5 by 11.
            source.PageSize = new SizeF(WiaDriver.pageSizes[size, 0] / 1000f, WiaDriver.pageSizes[size, 1] / 1000f);
            foreach (Bitmap page in source.Acquire())
            {
                // Scaled with the same dpi that was set on the source, so 300 dpi at 1:2 gives
                // half the pixels, marked 150 dpi.
                yield return new ScannedImage(WiaDriver.scale(page, ScanSettings.AfterScanScale, dpi));
            }
        }
    }
}
