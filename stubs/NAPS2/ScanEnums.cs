// Stand-in for NAPS2's scan setting enums (NAPS2.Scan). The member order is the order of the
// lists in 008's ConfigurationScanner, whose positions are stored and cast to these enums.
namespace NAPS2.Scan
{
    public enum ScanDpi
    {
        Dpi100,
        Dpi150,
        Dpi200,
        Dpi300,
        Dpi400,
        Dpi600,
        Dpi800,
        Dpi1200
    }

    public enum ScanHorizontalAlign
    {
        Left,
        Center,
        Right
    }

    public enum ScanBitDepth
    {
        C24Bit,
        Grayscale,
        BlackWhite
    }

    public enum ScanSource
    {
        Glass,
        Feeder,
        Duplex
    }

    public enum ScanPageSize
    {
        Letter,
        Legal,
        A5,
        A4,
        A3,
        B5,
        B4
    }

    public enum ScanScale
    {
        OneToOne,
        OneToTwo,
        OneToFour,
        OneToEight
    }
}
