/*
 * Converts a two-byte GB2312 code to a char by looking it up in a shared table that maps GB2312
 * codes to UTF-16 values.
 */
namespace HtmlExtractor
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal static partial class Gb2312toUnicodeDictinary
    {
        public static Dictionary<ushort, ushort> gb2312toUnicode;
        public static readonly int Count;

        public static bool TryGetChar(byte[] b, out char gbchar)
        {
            if (b.Length > 2)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Swaps the caller's bytes in place so that, on little-endian machines, the first byte
            // becomes the high byte.
            byte temp = b[0];
            b[0] = b[1];
            b[1] = temp;

            // For example, bytes B0 A1 read as 0xB0A1 and become key 0x3021.
            var word = (ushort)(BitConverter.ToUInt16(b, 0) - 0x8080);
            ushort unicode;
            if (gb2312toUnicode.TryGetValue(word, out unicode))
            {
                gbchar = Encoding.Unicode.GetChars(BitConverter.GetBytes(unicode))[0];
                return true;
            }
            gbchar = 'e';
            return false;
        }
    }
}
