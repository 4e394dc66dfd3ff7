/*
 * Looks up GB2312 byte pairs, where an assigned code yields its Unicode character and an empty one
 * is not found. Input longer than two bytes is refused.
 */
using System;
using HtmlExtractor;
using Xunit;

namespace 芒果新闻.Tests
{
    public class Gb2312Tests
    {
        /// <summary>
        /// 0xB0A1 less 0x8080 is table key 0x3021. Row 0xAA has no characters in GB2312.
        /// </summary>
        [Theory]
        [InlineData(0xB0, 0xA1, true, '啊')]
        [InlineData(0xA1, 0xA1, true, '\u3000')]
        [InlineData(0xAA, 0xA1, false, 'e')]
        public void TryGetCharLooksUpTheGb2312Code(byte high, byte low, bool found, char expected)
        {
            char c;
            Assert.Equal(found, Gb2312toUnicodeDictinary.TryGetChar(new[] { high, low }, out c));
            Assert.Equal(expected, c);
        }

        [Fact]
        public void TryGetCharRefusesMoreThanTwoBytes()
        {
            char c;
            Assert.Throws<ArgumentOutOfRangeException>(() => Gb2312toUnicodeDictinary.TryGetChar(new byte[] { 0xB0, 0xA1, 0xA1 }, out c));
        }
    }
}
