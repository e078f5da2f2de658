/*
 * Declares sized overlay structs and a shared sound-system pointer, and writes an overlay's width
 * and height at byte offsets 8 and 12.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct Overlay2D
{
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct TextOverlay
{
}

internal partial class Module
{
    public static unsafe FMOD.System* dcw;

    /// <summary>
    /// The overlay pointer must reach at least 16 writable bytes, which the 28-byte size declared
    /// for Overlay2D covers.
    /// </summary>
    public static unsafe void hmu(Overlay2D* overlay, int width, int height)
    {
        *(int*)((nint)overlay + 8) = width;
        *(int*)((nint)overlay + 12) = height;
    }
}
