// Stand-in for the C++ runtime and boost pieces that Module uses.
using System.Runtime.InteropServices;

namespace std
{
    internal struct qp
    {
        [StructLayout(LayoutKind.Sequential, Size = 20)]
        internal struct _Node
        {
        }
    }

    internal struct qr
    {
    }

    internal struct qo
    {
    }
}

namespace boost.detail
{
    // The use count at 0, the owned object's pointer at 8.
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct sp_counted_base
    {
    }
}

internal partial class Module
{
    public static unsafe void delete(void* p)
    {
        NativeMemory.Free(p);
    }

    public static unsafe void hts(boost.detail.sp_counted_base* count)
    {
        if (--*(int*)count == 0)
        {
            NativeMemory.Free(*(void**)((nint)count + 8));
            NativeMemory.Free(count);
        }
    }
}
