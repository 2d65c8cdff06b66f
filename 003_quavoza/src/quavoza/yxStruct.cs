/*
 * Lays out a packed, sequential struct so its fields match a native memory layout, byte for byte,
 * when marshaled.
 */
using System.Runtime.InteropServices;
namespace quavoza
{
    /// <summary>
    /// C++结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct yxStruct
    {
        public int header;
        /// <summary>
        /// Marshaled inline as a fixed 128-character buffer, not as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string str;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] group;
    }
}
