/*
 * Parses integer arguments, starts the sound system and builds a shown white text overlay owned
 * through a node and a share count of one. It then sizes, aligns and renders the overlay, updates
 * the sound system and tears everything down in reverse order.
 */
using System.Runtime.InteropServices;

internal static class Program
{
    public static unsafe int Main(string[] args)
    {
        // Indexes 0 to 6 are read below, so fewer than seven arguments or a non-numeric one throws
        // before anything is created.
        int[] numbers = Array.ConvertAll(args, int.Parse);
        FMOD.System* system;
        if (Module.CreateSoundSystem(&system) != 0)
        {
            return 1;
        }
        // UpdateSoundSystem and ReleaseSoundSystem take no argument and act on this shared field,
        // so it must be set first.
        Module.dcw = system;

        float* white = stackalloc float[] { 1, 1, 1 };
        TextOverlay* overlay = (TextOverlay*)NativeMemory.AllocZeroed((nuint)sizeof(TextOverlay));
        *(byte*)((nint)overlay + 4) = 1;
        *(float**)((nint)overlay + 44) = white;
        *(int*)((nint)overlay + 52) = numbers[6];

        std.qr allocator;
        std.qo other;
        Module.ConvertAllocator(&allocator, &other);
        std.qp._Node* node = (std.qp._Node*)NativeMemory.AllocZeroed((nuint)sizeof(std.qp._Node));
        Module.ConstructNodePointer((std.qp._Node**)node, &node);
        boost.detail.sp_counted_base* count = (boost.detail.sp_counted_base*)NativeMemory.AllocZeroed((nuint)sizeof(boost.detail.sp_counted_base));
        *(int*)count = 1;
        *(TextOverlay**)((nint)count + 8) = overlay;
        *(boost.detail.sp_counted_base**)((nint)node + 12) = count;

        Module.Resize(overlay, numbers[0], numbers[1]);
        Module.SetAlignment(overlay, numbers[2], numbers[3], numbers[4], numbers[5]);
        Module.Render(overlay);
        Module.UpdateSoundSystem();

        Module.DestroyNodePointer((std.qp._Node**)node);
        Module.DeleteNode(node, 1);
        Module.ReleaseSoundSystem();
        return 0;
    }
}
