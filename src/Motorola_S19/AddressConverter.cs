/*
 * Maps a paged logical address to a linear global one. Bits 16 to 23 are the page and the low 16
 * bits are the offset. The offset's range picks a window that sits either at a fixed global base
 * or at a base that is also shifted by the page.
 */
using System;
namespace Motorola_S19
{
    /// <summary>
    /// Adress converter
    /// </summary>
    public class AddressConverter
    {

        public static uint ConvertLogicalPToGlobalP(uint LogicalP)
        {
            // The byte cast drops any bits above 23; the page matters only in the 0x800, 0x1000
            // and 0x8000 windows.
            byte Page = (byte)(LogicalP >> 16);
            UInt16 Offset = (UInt16)LogicalP;
            if (Offset >= 0 && Offset <= 0x7FF)
            {
                return Offset;
            }
            else if (Offset >= 0x800 && Offset <= 0xBFF)
            {
                return (((UInt32)Page) << 10) + (UInt32)(Offset - 0x800) + 0x100000;
            }
            else if (Offset >= 0xC00 && Offset <= 0xFFF)
            {
                return (UInt32)(Offset - 0xC00) + 0x13FC00;
            }
            else if (Offset >= 0x1000 && Offset <= 0x1FFF)
            {
                return (((UInt32)Page) << 12) + (UInt32)(Offset - 0x1000);
            }
            else if (Offset >= 0x2000 && Offset <= 0x3FFF)
            {
                return (UInt32)(Offset - 0x2000) + 0x0FE000;
            }
            else if (Offset >= 0x4000 && Offset <= 0x7FFF)
            {
                return (UInt32)(Offset - 0x4000) + 0x7F4000;
            }
            else if (Offset >= 0x8000 && Offset <= 0xBFFF)
            {
                // Example: logical 0x3A8123 has page 0x3A and offset 0x8123, which gives 0xE8000 +
                // 0x123 + 0x400000 = 0x4E8123.
                return ((((UInt32)Page) << 14) & 0xFFC000) + (UInt32)(Offset - 0x8000) + 0x400000;
            }
            else if (Offset >= 0xC000 && Offset <= 0xFFFF)
            {
                return (UInt32)(Offset - 0xC000) + 0x7FC000;
            }
            else
                return 0xFFFFFF;
        }
    }
}
