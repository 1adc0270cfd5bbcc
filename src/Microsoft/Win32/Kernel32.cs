/*
 * Imports the Win32 Beep function, which plays a tone of a set frequency and duration.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Win32
{
    class Kernel32
    {
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        public static extern Boolean Beep(UInt32 iFreq, UInt32 iDuration);
    }
}
