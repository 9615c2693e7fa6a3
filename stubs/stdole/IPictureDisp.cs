// Stand-in for stdole (OLE Automation): IPictureDisp, the picture type of Office toolbar buttons.
using System.Runtime.InteropServices;

namespace stdole
{
    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    public interface IPictureDisp
    {
        [DispId(0)] int Handle { get; }
        [DispId(2)] int hPal { get; }
        [DispId(3)] short Type { get; }
        [DispId(4)] int Width { get; }
        [DispId(5)] int Height { get; }
    }
}
