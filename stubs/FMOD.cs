// Stand-in for the FMOD sound engine, which can't be had here: it plays nothing.
using System.Runtime.InteropServices;

namespace FMOD
{
    // The update count at 0.
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct System
    {
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FMOD_SYSTEM
{
}

internal partial class Module
{
    public static unsafe int FMOD_System_Create(FMOD_SYSTEM** system)
    {
        *system = (FMOD_SYSTEM*)NativeMemory.AllocZeroed((nuint)sizeof(FMOD_SYSTEM));
        Console.WriteLine("sound: created");
        return 0;
    }

    public static unsafe void hva(FMOD.System* system)
    {
        Console.WriteLine($"sound: update {++*(int*)system}");
    }

    public static unsafe void hvb(FMOD.System* system)
    {
        NativeMemory.Free(system);
        Console.WriteLine("sound: released");
    }
}
