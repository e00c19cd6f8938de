// Stand-in for SIGSIGNLib.dll, the interop assembly that the SDK's tools generate on Windows from
// the SigSign control's type library: just the members that src/SigPlus.NET.cs calls.
namespace SIGSIGNLib
{
    public interface _DSigSign
    {
        string SigString { get; set; }
        string Title1 { get; set; }
        string Title2 { get; set; }
        string WindowTitle { get; set; }
        bool GetSignature();
        void SetTabletArea(short xStart, short yStart, short xStop, short yStop);
        void AboutBox();
    }

    public interface _DSigSignEvents
    {
    }
}
