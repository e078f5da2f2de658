/*
 * Checks the module's overlay placement, its conditional rendering, the sound lifecycle and node
 * share counting. Each test writes fields at raw offsets, then reads them back or captures console
 * output.
 */
using System.Runtime.InteropServices;
using Xunit;

public unsafe class ModuleTests
{
    [Fact]
    public void PlacesTextByAlignmentAgainstWindowSize()
    {
        TextOverlay* o = (TextOverlay*)NativeMemory.AllocZeroed((nuint)sizeof(TextOverlay));
        int* xy = (int*)((nint)o + 20);
        Module.Resize(o, 640, 480);
        Module.SetAlignment(o, 1, 1, 5, -10);
        // Centre alignment on 640x480 is half of each side plus the offset: 320+5 and 240-10.
        Assert.Equal((325, 230), (xy[0], xy[1]));
        Module.SetAlignment(o, 2, 3, 5, -10);
        // Here alignment 2 across and 3 down both anchor at the far edge: 640+5 and 480-10.
        Assert.Equal((645, 470), (xy[0], xy[1]));
        Module.Resize(o, 800, 600);
        // Resize recomputes the position from the stored alignment and offsets, giving 800+5 and
        // 600-10.
        Assert.Equal((805, 590), (xy[0], xy[1]));
        Module.SetAlignment(o, 3, 2, 0, 0);
        Assert.Equal((805, 590), (xy[0], xy[1]));
    }

    [Fact]
    public void RendersOnlyWhenShown()
    {
        StringWriter output = new();
        Console.SetOut(output);
        float* color = stackalloc float[] { 0, 1, 1 };
        TextOverlay* o = (TextOverlay*)NativeMemory.AllocZeroed((nuint)sizeof(TextOverlay));
        *(float**)((nint)o + 44) = color;
        *(int*)((nint)o + 52) = 7;
        Module.SetAlignment(o, 0, 4, 5, 10);
        Module.Render(o);
        // The shown flag at offset 4 is still zero from the allocation, so nothing is printed.
        Assert.Equal("", output.ToString());
        *(byte*)((nint)o + 4) = 1;
        Module.Render(o);
        Assert.Equal("text 7 font 0 at 5,10 color 0 1 1", output.ToString().Trim());
    }

    [Fact]
    public void SoundSystemIsCreatedUpdatedAndReleased()
    {
        StringWriter output = new();
        Console.SetOut(output);
        FMOD.System* system = null;
        Assert.Equal(0, Module.CreateSoundSystem(&system));
        Module.dcw = system;
        Module.UpdateSoundSystem();
        Assert.Equal(1, *(int*)system);
        Module.ReleaseSoundSystem();
        Assert.EndsWith("sound: released", output.ToString().Trim());
    }

    [Fact]
    public void NodeLinksItselfAndReleasesOneShare()
    {
        std.qr allocator;
        Assert.True(Module.ConvertAllocator(&allocator, null) == &allocator);
        std.qp._Node* node = (std.qp._Node*)NativeMemory.AllocZeroed((nuint)sizeof(std.qp._Node));
        Module.ConstructNodePointer((std.qp._Node**)node, &node);
        // The node's first field now holds the node's own address.
        Assert.Equal((nint)node, *(nint*)node);
        int* count = (int*)NativeMemory.AllocZeroed((nuint)sizeof(boost.detail.sp_counted_base));
        *count = 3;
        *(int**)((nint)node + 12) = count;
        // The second argument does not change the decrement: each call drops exactly one share.
        Module.DeleteNode(node, 0);
        Assert.Equal(2, *count);
        Module.DeleteNode(node, 1);
        Assert.Equal(1, *count);
        // A zeroed node with no count pointer is also accepted.
        Module.DeleteNode((std.qp._Node*)NativeMemory.AllocZeroed((nuint)sizeof(std.qp._Node)), 1);
    }
}
