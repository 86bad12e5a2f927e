/*
 * Checks that SearchModel and BookModel split a search key on "+" into trimmed, lower-case terms,
 * and that HighlightKeywords wraps matches in a FONT tag with the given background colour.
 */
using LanroTor.Data.Model;
using LanroTor.Ebook.Helper;
using Xunit;

namespace LanroTor.Tests
{
    /// <summary>
    /// The two-key searches split the key on "+", and the reader marks the key in the page.
    /// </summary>
    public class SearchTermTests
    {
        [Fact]
        public void SearchModelSplitsTheKeyIntoLowerCaseTerms()
        {
            // "Faith + Hope++" gives two terms: spaces are trimmed, case is lowered, and the empty
            // pieces left by the trailing pluses are dropped.
            Assert.Equal(new[] { "faith", "hope" }, new SearchModel { Content = "Faith + Hope++" }.ContentArray);
            Assert.Equal(new[] { "faith" }, new SearchModel { Content = "Faith" }.ContentArray);
        }

        [Fact]
        public void BookModelSplitsTheKeyIntoLowerCaseTerms()
        {
            Assert.Equal(new[] { "faith", "hope" }, new BookModel { KeySearch = "Faith + Hope++" }.ContentArray);
            Assert.Equal(new[] { "faith" }, new BookModel { KeySearch = "Faith" }.ContentArray);
        }

        [Fact]
        public void HighlightWrapsEveryOccurrenceOfTheSameCase()
        {
            // Matching is case-sensitive, so "ÂN" stays unwrapped while both "ân" are wrapped.
            var page = "<p>ân ÂN ân</p>".HighlightKeywords("ân", "Yellow");

            Assert.Equal("<p><FONT style=\"background-color:Yellow\">ân</FONT> ÂN <FONT style=\"background-color:Yellow\">ân</FONT></p>", page);
        }
    }
}
