/*
 * Unsafe static helpers that work on native structures through raw pointers and fixed byte
 * offsets. Node teardown releases a shared counter and may free the node. Text overlay setters
 * write alignment or size, then call UpdatePosition so the drawn position at offsets 20 and 24
 * matches them. Render reads that position. The sound helpers pass FMOD calls through, and the
 * last two act on the shared dcw.
 */
using System.Runtime.CompilerServices;

internal partial class Module
{
    public static unsafe void ConstructNodePointer(std.qp._Node** _Ptr, std.qp._Node** _Val)
    {
        // A null destination is skipped, and then the source is never dereferenced.
        if (_Ptr != null)
        {
            *_Ptr = *_Val;
        }
    }

    public static unsafe void DestroyNodePointer(std.qp._Node** _Ptr)
    {
    }

    [SpecialName]
    public static unsafe std.qr* ConvertAllocator(std.qr* target, std.qo* other)
    {
        return target;
    }

    public static unsafe void* DeleteNode(std.qp._Node* node, uint flags)
    {
        DestroyNode(node);
        // Bit 0 of flags alone decides whether memory is freed; with flags 0 only the counter is
        // released, and the node pointer is returned either way.
        if ((flags & 1u) != 0u)
        {
            delete(node);
        }
        return node;
    }

    public static unsafe void DestroyNode(std.qp._Node* node)
    {
        // The node's stored value starts 8 bytes in; its shared-count pointer sits 4 bytes past
        // that, at 12.
        boost.detail.sp_counted_base* counter = *(boost.detail.sp_counted_base**)((nint)node + 12);
        if (counter != null)
        {
            hts(counter);
        }
    }

    public static unsafe void SetAlignment(TextOverlay* overlay, int hori, int vert, int offsetX, int offsetY)
    {
        *(int*)((nint)overlay + 36) = hori;
        *(int*)((nint)overlay + 40) = vert;
        *(int*)((nint)overlay + 28) = offsetX;
        *(int*)((nint)overlay + 32) = offsetY;
        // Without this recompute, the position at 20 and 24 would keep the old alignment.
        UpdatePosition(overlay);
    }

    public static unsafe void Resize(TextOverlay* overlay, int width, int height)
    {
        hmu((Overlay2D*)overlay, width, height);
        // The position is recomputed from whatever hmu leaves at offsets 8 and 12.
        UpdatePosition(overlay);
    }

    public static unsafe void UpdatePosition(TextOverlay* overlay)
    {
        int horizontal = *(int*)((nint)overlay + 36);
        // With mode 1, a value of 100 at offset 8 and an offsetX of 10, x becomes 100/2+10=60;
        // modes other than 0 to 2 leave x unchanged.
        if (horizontal == 0)
        {
            *(int*)((nint)overlay + 20) = *(int*)((nint)overlay + 28);
        }
        else if (horizontal == 1)
        {
            *(int*)((nint)overlay + 20) = *(int*)((nint)overlay + 8) / 2 + *(int*)((nint)overlay + 28);
        }
        else if (horizontal == 2)
        {
            *(int*)((nint)overlay + 20) = *(int*)((nint)overlay + 28) + *(int*)((nint)overlay + 8);
        }

        int vertical = *(int*)((nint)overlay + 40);
        // Only modes 1, 3 and 4 set y; any other mode keeps the previous y.
        if (vertical == 1)
        {
            *(int*)((nint)overlay + 24) = *(int*)((nint)overlay + 12) / 2 + *(int*)((nint)overlay + 32);
        }
        else if (vertical == 3)
        {
            *(int*)((nint)overlay + 24) = *(int*)((nint)overlay + 32) + *(int*)((nint)overlay + 12);
        }
        else if (vertical == 4)
        {
            *(int*)((nint)overlay + 24) = *(int*)((nint)overlay + 32);
        }
    }

    public static unsafe void Render(TextOverlay* overlay)
    {
        // Nothing is drawn while the byte at offset 4 is zero.
        if (*(byte*)((nint)overlay + 4) != 0)
        {
            glColor3fv(*(float**)((nint)overlay + 44));
            hty((uint)(*(int*)((nint)overlay + 20)), (uint)(*(int*)((nint)overlay + 24)), *(int*)((nint)overlay + 16), *(int*)((nint)overlay + 52));
        }
    }

    public static unsafe int CreateSoundSystem(FMOD.System** system)
    {
        return FMOD_System_Create((FMOD_SYSTEM**)system);
    }

    public static unsafe void UpdateSoundSystem()
    {
        hva(dcw);
    }

    public static unsafe void ReleaseSoundSystem()
    {
        hvb(dcw);
    }
}
