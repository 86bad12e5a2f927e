/*
 * Holds one book search entry: a running number, the search text, a field type, and the related
 * book, group, category and author. ContentArray turns the search text into lowercase terms split
 * on "+".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LanroTor.Data.Model
{
    /// <summary>
    /// Hiển thị Sách
    /// </summary>
    public class BookModel : BaseModel
    {
        /// <summary>
        /// Số thứ tự
        /// </summary>
        public int STT { get; set; }
        /// <summary>
        /// Từ khóa tìm kiếm
        /// </summary>
        public string KeySearch { get; set; }
        public FieldType FieldType { get; set; }
        public Book BookItem { get; set; }
        public BookGroup BookGroupItem { get; set; }
        public Category CategoryItem { get; set; }
        public Author AuthorItem { get; set; }
        
        public IList<string> ContentArray
        {
            get
            {
                // Empty pieces are dropped before trimming, so "a+ +b" gives "a", "" and "b", and
                // a null KeySearch throws.
                string[] arrayString = KeySearch.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries);
                // A new list is built on each read, so changes to it are not kept.
                return (from s in arrayString select s.ToLower().Trim()).ToList();
            }
        }
    }
}
