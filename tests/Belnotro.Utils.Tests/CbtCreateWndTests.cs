using System;
using System.Runtime.InteropServices;
using Belnotro.Utils.Win32;
using Xunit;

namespace Belnotro.Utils.Tests
{
    public class CbtCreateWndTests
    {
        [Fact]
        public void AHooksCreateWindowParameterReadsItsPointerAndInsertAfterHandle()
        {
            // What a CBT hook's lParam points to: a pointer to the CREATESTRUCT, then the handle
            // the window goes after (zeros follow, so a wrong layout reads zeros, not garbage).
            CREATESTRUCT create = new CREATESTRUCT { cx = 200, cy = 100 };
            IntPtr createBlock = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CREATESTRUCT)));
            IntPtr block = Marshal.AllocHGlobal(256);
            try
            {
                Marshal.StructureToPtr(create, createBlock, false);
                Marshal.Copy(new byte[256], 0, block, 256);
                Marshal.WriteIntPtr(block, createBlock);
                Marshal.WriteIntPtr(block, IntPtr.Size, new IntPtr(0x1234));

                CBT_CREATEWND cbt = (CBT_CREATEWND)Marshal.PtrToStructure(block, typeof(CBT_CREATEWND));

                Assert.Equal(new IntPtr(0x1234), cbt.hwndInsertAfter);
                Assert.Equal(200, ((CREATESTRUCT)Marshal.PtrToStructure(cbt.lpcs, typeof(CREATESTRUCT))).cx);
            }
            finally
            {
                Marshal.FreeHGlobal(block);
                Marshal.FreeHGlobal(createBlock);
            }
        }
    }
}
