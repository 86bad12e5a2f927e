/*
 * Adds a lower-cased search copy of a page's content to the Page entity.
 */
using System.Text.RegularExpressions;
using System.Data.Objects.DataClasses;

namespace LanroTor.Data
{
    using System;
    public partial class Page : EntityObject
    {
        public string ContentForSearch { get; set; }
        public void SetContentForSearch()
        {
            // Content must not be null here. It is emptied right after the copy is made.
            ContentForSearch = Content.ToLower();
            Content = string.Empty;
        }
        private static string HtmlRemove(string htmlDocument)
        {
            // Removes anything between angle brackets, so "<b>Hi</b>" becomes "hi".
            return Regex.Replace(htmlDocument, @"<[^>]*>", string.Empty).ToLower();
        }
    }
}
