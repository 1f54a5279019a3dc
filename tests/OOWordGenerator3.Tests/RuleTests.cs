/*
 * Checks the parsers for single rule lines and dictionary lines, and the detection of frequent
 * suffix beginnings.
 */
using System.Collections.Generic;
using Xunit;

namespace OOWordGenerator3.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ForensicsItemParsesRuleLinesOnly()
        {
            // The double space is accepted, and the fields map in order to code, removed text, new
            // value and the pattern the word must end with.
            ForensicsItem rule = ForensicsItem.Parse("SFX A  a y [^c]a");
            Assert.Equal(ForensicsType.Suffix, rule.Type);
            Assert.Equal('A', rule.Code);
            Assert.Equal("a", rule.Remove);
            Assert.Equal("y", rule.NewValue);
            Assert.Equal("[^c]a", rule.MustEndPattern);

            Assert.Equal(ForensicsType.Prefix, ForensicsItem.Parse("PFX N 0 ne .").Type);
            // A 0 in the new-value field stays as the literal text "0".
            Assert.Equal("0", ForensicsItem.Parse("SFX E e 0 e").NewValue);

            // A four-field header line, a blank line and a line with too few fields all give null
            // instead of a rule.
            Assert.Null(ForensicsItem.Parse("SFX A Y 4"));
            Assert.Null(ForensicsItem.Parse("   "));
            Assert.Null(ForensicsItem.Parse("SFX A a"));
        }

        [Fact]
        public void WordItemSplitsFlagsFromTheWord()
        {
            WordItem flagged = WordItem.Parse("kočka/A");
            Assert.Equal("kočka", flagged.Word);
            Assert.Equal("A", flagged.Codes);

            WordItem plain = WordItem.Parse("dům");
            Assert.Equal("dům", plain.Word);
            // A word without a slash gets an empty code string, not null.
            Assert.Equal(string.Empty, plain.Codes);
        }

        [Fact]
        public void FrequentSuffixBeginningsNeedTenSuffixesAndTheirShare()
        {
            WordSeparator separator = new WordSeparator(new DistinctList<string>());

            // Nine suffixes give no result, even though four of them begin with ov.
            Assert.Empty(separator.GetZnameSufy("hrad", "ova,ovi,ove,ovu,em,y,u,ami,ům"));
            // With twelve suffixes, the four that begin with ov are enough to return it.
            Assert.Equal(new List<string> { "ov" },
                separator.GetZnameSufy("hrad", "ova,ovi,ove,ovu,em,y,u,ami,ům,ích,ě,ách"));
        }
    }
}
