/*
 * Carries a search request: book group, book and category ids, query text, field and search types,
 * and the query split into terms.
 */
using System.Collections.Generic;
using System.Linq;

namespace LanroTor.Data.Model
{
    public class SearchModel
    {
        private int bookGroupId;
        public int BookGroupId
        {
            get { return bookGroupId; }
            set { bookGroupId = value; }
        }
        private int bookId;
        public int BookId
        {
            get { return bookId; }
            set { bookId = value; }
        }
        private int categoryId;
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private FieldType fieldType;
        public FieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }
        private SearchType searchType;
        public SearchType SearchType
        {
            get { return searchType; }
            set { searchType = value; }
        }
        public IList<string> ContentArray
        {
            get
            {
                // Content must not be null. "Rome+ +War" splits into "Rome", " " and "War",
                // because RemoveEmptyEntries keeps the whitespace piece.
                var array = Content.Split(new[] { "+" }, System.StringSplitOptions.RemoveEmptyEntries);
                // Each term is lower-cased and trimmed, so the " " piece becomes "". A new list is
                // built on every read.
                return array.Select(s => s.ToLower().Trim()).ToList();
            }
        }
    }
}
