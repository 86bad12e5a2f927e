/*
 * Marks keyword matches in text with an HTML background-color tag, and strips markup tags with a
 * regex.
 */
using System.Xml.Schema;

namespace LanroTor.Ebook.Helper
{
    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    public static class Extensions
    {

        public static string HighlightKeywords(this string input, string keywords, string highlightColor)
        {
            // The match is case-sensitive: "Cat" in "a cat" is left unwrapped.
            return input.Replace(keywords, string.Format("<FONT style=\"background-color:{0}\">{1}</FONT>", highlightColor, keywords));
        }
       
        static string HtmlRemove(string htmlDocument)
        {
            // Deletes each span from '<' to the next '>', so "<b>x</b>" becomes "x".
            return Regex.Replace(htmlDocument, @"<[^>]*>", string.Empty);
        }
    }
}
