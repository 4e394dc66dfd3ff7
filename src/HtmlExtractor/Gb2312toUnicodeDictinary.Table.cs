namespace HtmlExtractor
{
    using System.Collections.Generic;
    using System.Text;

    internal static partial class Gb2312toUnicodeDictinary
    {
        // One entry for each character that GB2312-80 assigns (rows 0xA1 to 0xF7), keyed by its code
        // less 0x8080 as TryGetChar looks it up, taken from the GB2312 code page that .NET serves.
        static Gb2312toUnicodeDictinary()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var gb2312 = Encoding.GetEncoding(20936);
            gb2312toUnicode = new Dictionary<ushort, ushort>();
            for (int high = 0xA1; high <= 0xF7; high++)
            {
                for (int low = 0xA1; low <= 0xFE; low++)
                {
                    // A code that GB2312 leaves empty decodes to '?'.
                    string text = gb2312.GetString(new[] { (byte)high, (byte)low });
                    if (text.Length == 1 && text != "?")
                    {
                        gb2312toUnicode.Add((ushort)((high << 8 | low) - 0x8080), text[0]);
                    }
                }
            }
            Count = gb2312toUnicode.Count;
        }
    }
}
