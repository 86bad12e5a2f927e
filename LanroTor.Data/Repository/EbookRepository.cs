/*
 * Reads and searches an e-book catalogue of categories, book groups, books, authors and pages, and
 * writes version records. LoadAllSystemData creates the database when it is absent and publishes
 * the author, category, book group, book and page tables as detached arrays in the WPF application
 * resources. Most read and search methods query DataContext's Resource collections instead of
 * opening a context. InsertVersion, SearchAllPages and GetVersions each open their own
 * EbookDataEntities and read their results before it is disposed. SearchAllBooks stamps each hit
 * with a row number, the search text and the field type.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using System.Windows;
using LanroTor.Data.Helper;
using LanroTor.Data.Model;
using LanroTor.Ebook.Data;

namespace LanroTor.Data.Repository
{
    /// <summary>
    /// Holds no fields of its own, so any state its methods share lives in the database, the
    /// application resources or DataContext.
    /// </summary>
    public class EbookRepository : IEbookRepository
    {
        /// <summary>
        /// Adds the version and commits it at once with SaveChanges inside a short-lived context; a
        /// failing save throws to the caller.
        /// </summary>
        public void InsertVersion(Version item)
        {
            using (var context = new EbookDataEntities(GlobalHelper.GetConnectionString()))
            {
                context.Versions.AddObject(item);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Builds one CategoryModel per category. Amount counts only the book groups of that
        /// category that hold at least one book: a category with group A of two books and group B
        /// of none gets Amount 1.
        /// </summary>
        public IList<CategoryModel> GetAllCategorys()
        {
            var linq = from c in DataContext.CategorysResource
                       select new CategoryModel
                       {
                           Name = c.Name,
                           SortNumber = c.SortNumber,
                           Id = c.Id,
                           Amount = (from bg in DataContext.BookGroupsResource
                                     where bg.CategoryId == c.Id &&
                                           DataContext.BooksResource.Count(q => q.BookGroupId == bg.Id) > 0
                                     select bg.Id).Count()
                       };
            return linq.ToList();
        }

        /// <summary>
        /// Returns the pages of item's book as content plus order, sorted ascending by OrderPage.
        /// item.BookItem must be set, or the filter throws when the query runs at ToArray.
        /// </summary>
        public IList<PageModel> GetAllPages(BookModel item)
        {
            var linq = from p in DataContext.PagesResource
                       where p.BookId == item.BookItem.Id
                       select new PageModel { Content = p.Content, OrderPage = p.OrderPage };
            var result = linq.OrderBy(p => p.OrderPage).ToArray();
            return result;
        }

        /// <summary>
        /// Returns every book group of the category as a new list, which is empty when none match.
        /// </summary>
        public IList<BookGroup> GetFilterBookGroups(int categoryId)
        {
            var linq = from p in DataContext.BookGroupsResource where p.CategoryId == categoryId select p;
            return linq.ToList();
        }

        /// <summary>
        /// Same pattern as the book group filter, keyed on BookGroupId.
        /// </summary>
        public IList<Book> GetFilterBooks(int bookGroupId)
        {
            var linq = from p in DataContext.BooksResource where p.BookGroupId == bookGroupId select p;
            return linq.ToList();
        }

        public void LoadAllSystemData()
        {
            // A new install has neither the per-user folder nor the database: both are made here,
            // so the catalogue starts empty and can take an update.
            System.IO.Directory.CreateDirectory(GlobalHelper.BaseApplicationDataDir);
            using (var context = new EbookDataEntities(GlobalHelper.GetConnectionString()))
            {
                if (!context.DatabaseExists())
                {
                    context.CreateDatabase();
                }
                // Proxies off and NoTracking keep the loaded entities plain and unattached, so
                // they stay usable as data after the context is disposed at the end of the using
                // block.
                context.ContextOptions.ProxyCreationEnabled = false;
                context.Authors.MergeOption = MergeOption.NoTracking;
                context.Categories.MergeOption = MergeOption.NoTracking;
                context.BookGroups.MergeOption = MergeOption.NoTracking;
                context.Books.MergeOption = MergeOption.NoTracking;
                context.Pages.MergeOption = MergeOption.NoTracking;

                var authors = context.Authors.ToArray();
                var categorys = context.Categories.ToArray();
                var bookGroups = context.BookGroups.ToArray();
                var books = context.Books.ToArray();
                var pages = context.Pages.ToList();
                // ContentForSearch is filled for every page before the pages are published; the
                // content search in SearchAllBooks reads that property, not Content.
                pages.ForEach(q => q.SetContentForSearch());

                // ResourceDictionary.Add throws on a key that is already present, so this method
                // can succeed only once per application run.
                Application.Current.Resources.Add("Categorys", categorys);
                Application.Current.Resources.Add("Authors", authors);
                Application.Current.Resources.Add("BookGroups", bookGroups);
                Application.Current.Resources.Add("Books", books);
                Application.Current.Resources.Add("Pages", pages);
            }
        }

        /// <summary>
        /// Finds books joined to their group, category and author, narrowed by the optional
        /// category, group and book ids and by item.Content in the field that item.FieldType picks.
        /// Pages are group-joined, so when no text is searched a book with no pages is still
        /// returned.
        /// </summary>
        public IList<BookModel> SearchAllBooks(SearchModel item)
        {
            IEnumerable<BookModel> linqJoin;
            if (string.IsNullOrEmpty(item.Content))
            {
                // A filter id of zero or less means no restriction and is checked as Id > 0
                // instead: CategoryId 3 keeps only category 3, and CategoryId 0 keeps every
                // category with a positive id.
                var linq = from c in DataContext.CategorysResource join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId join b in DataContext.BooksResource on bg.Id equals b.BookGroupId join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id join p in DataContext.PagesResource on b.Id equals p.BookId into g select new { a, b, bg, c, g };
                linqJoin = from r in linq
                           where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) && (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) && (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0)
                           select new BookModel { AuthorItem = r.a, BookGroupItem = r.bg, CategoryItem = r.c, BookItem = r.b };
            }
            else
            {
                // The Name, Author and Publisher branches lower-case the stored field but not
                // item.Content, so an upper-case letter in the search text does not match.
                if (item.FieldType == FieldType.Name)
                {
                    var linq = from c in DataContext.CategorysResource
                               join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId
                               join b in DataContext.BooksResource on bg.Id equals b.BookGroupId
                               join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id
                               join p in DataContext.PagesResource on b.Id equals p.BookId into g
                               select new { a, b, bg, c, g };
                    linqJoin = from r in linq
                               where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) &&
                                     (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) &&
                                     (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0) &&
                                     r.b.Name.ToLower().Contains(item.Content)
                               select new BookModel { AuthorItem = r.a, BookGroupItem = r.bg, CategoryItem = r.c, BookItem = r.b };
                }
                else if (item.FieldType == FieldType.Content)
                {
                    // With two entries in ContentArray, a page matches when each key's ordinal
                    // index in ContentForSearch is above zero and the first key's index is below
                    // the second's. With keys "ab" and "cd", the text "x ab y cd" gives 2 and 7
                    // and matches, while "x cd ab" does not. Otherwise item.Content must appear as
                    // one piece.
                    if (item.ContentArray.Count == 2)
                    {
                        var startKeySearch = item.ContentArray[0];
                        var endKeySearch = item.ContentArray[1];
                        var linq = from c in DataContext.CategorysResource
                                   join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId
                                   join b in DataContext.BooksResource on bg.Id equals b.BookGroupId
                                   join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id
                                   join p in DataContext.PagesResource on b.Id equals p.BookId into g
                                   select new { a, b, bg, c, g };

                        linqJoin = from r in linq
                                   where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) &&
                                         (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) &&
                                         (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0) &&
                                         r.g.Any(k => k.ContentForSearch.IndexOf(startKeySearch, StringComparison.Ordinal) > 0 &&
                                                      k.ContentForSearch.IndexOf(endKeySearch, StringComparison.Ordinal) > 0 &&
                                                      k.ContentForSearch.IndexOf(startKeySearch, StringComparison.Ordinal) < k.ContentForSearch.IndexOf(endKeySearch, StringComparison.Ordinal))
                                   select new BookModel { BookGroupItem = r.bg, CategoryItem = r.c, AuthorItem = r.a, BookItem = r.b };
                    }
                    else
                    {
                        var linq = from c in DataContext.CategorysResource
                                   join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId
                                   join b in DataContext.BooksResource on bg.Id equals b.BookGroupId
                                   join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id
                                   join p in DataContext.PagesResource on b.Id equals p.BookId into g
                                   select new { a, b, bg, c, g };
                        linqJoin = from r in linq
                                   where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) &&
                                         (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) &&
                                         (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0) &&
                                         r.g.Any(k => k.ContentForSearch.Contains(item.Content))
                                   select new BookModel { BookGroupItem = r.bg, CategoryItem = r.c, AuthorItem = r.a, BookItem = r.b };
                    }
                }
                else if (item.FieldType == FieldType.Author)
                {
                    var linq = from c in DataContext.CategorysResource
                               join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId
                               join b in DataContext.BooksResource on bg.Id equals b.BookGroupId
                               join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id
                               join p in DataContext.PagesResource on b.Id equals p.BookId into g
                               select new { a, b, bg, c, g };
                    linqJoin =
                        from r in linq
                        where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) &&
                              (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) &&
                              (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0) &&
                              r.a.Name.ToLower().Contains(item.Content)
                        select new BookModel { AuthorItem = r.a, BookGroupItem = r.bg, CategoryItem = r.c, BookItem = r.b };
                }
                else
                {
                    // Any other FieldType searches the book group's Publisher.
                    var linq = from c in DataContext.CategorysResource
                               join bg in DataContext.BookGroupsResource on c.Id equals bg.CategoryId
                               join b in DataContext.BooksResource on bg.Id equals b.BookGroupId
                               join a in DataContext.AuthorsResource on bg.AuthorId equals a.Id
                               join p in DataContext.PagesResource on b.Id equals p.BookId into g
                               select new { a, b, bg, c, g };
                    linqJoin =
                        from r in linq
                        where (item.CategoryId > 0 ? r.c.Id == item.CategoryId : r.c.Id > 0) &&
                              (item.BookGroupId > 0 ? r.bg.Id == item.BookGroupId : r.bg.Id > 0) &&
                              (item.BookId > 0 ? r.b.Id == item.BookId : r.b.Id > 0) &&
                              r.bg.Publisher.ToLower().Contains(item.Content)
                        select new BookModel { AuthorItem = r.a, BookGroupItem = r.bg, CategoryItem = r.c, BookItem = r.b };
                }
            }
            // A CategoryId of 1 or less keeps the join order; any higher id sorts the hits by book
            // group name.
            IList<BookModel> result = item.CategoryId <= 1 ? linqJoin.ToArray() : linqJoin.OrderBy(q => q.BookGroupItem.Name).ToArray();
            // STT numbers the rows from 1 in result order, so three hits get 1, 2 and 3. The
            // search text and field type are copied onto each model.
            for (int i = 0; i < result.Count; i++)
            {
                var bookModel = result[i];
                bookModel.STT = i + 1;
                bookModel.KeySearch = item.Content;
                bookModel.FieldType = item.FieldType;
            }
            return result;
        }

        /// <summary>
        /// Returns the pages of one book ordered by OrderPage. With isViewAll it returns all of
        /// them; otherwise it returns those containing keyWord, or those with the pair of keys from
        /// item.ContentArray in order. It matches against Content, not ContentForSearch, and in the
        /// two-key case keyWord only has to be non-empty.
        /// </summary>
        public IList<Page> SearchAllPages(BookModel item, string keyWord, bool isViewAll)
        {
            IList<Page> result;
            using (var context = new EbookDataEntities(GlobalHelper.GetConnectionString()))
            {
                // Plain, untracked pages stay readable after the context is disposed.
                context.ContextOptions.ProxyCreationEnabled = false;
                context.Pages.MergeOption = MergeOption.NoTracking;
                IEnumerable<Page> linq;

                if (isViewAll)
                {
                    linq = from p in context.Pages
                           where p.BookId == item.BookItem.Id
                           select p;
                }
                else
                {
                    if (!string.IsNullOrEmpty(keyWord))
                    {
                        // ContentArray is taken from the BookModel here, not from a SearchModel;
                        // two entries mean the first key must start before the second.
                        if (item.ContentArray.Count == 2)
                        {
                            var startKeySearch = item.ContentArray[0];
                            var endKeySearch = item.ContentArray[1];
                            linq = from p in context.Pages
                                   where p.BookId == item.BookItem.Id &&
                                         p.Content.IndexOf(startKeySearch) > 0 &&
                                         p.Content.IndexOf(endKeySearch) > 0 &&
                                         p.Content.IndexOf(startKeySearch) < p.Content.IndexOf(endKeySearch)
                                   select p;

                        }
                        else
                        {
                            linq = from p in context.Pages
                                   where p.BookId == item.BookItem.Id &&
                                         p.Content.Contains(keyWord)
                                   select p;
                        }
                    }
                    else
                    {
                        // An empty keyword without isViewAll returns an empty list at once rather
                        // than every page; the using block still disposes the context.
                        result = new List<Page>();
                        return result;
                    }
                }
                // ToArray runs the query while the context is still open, sorting ascending by
                // OrderPage.
                result = linq.OrderBy(p => p.OrderPage).ToArray();
            }

            return result;
        }

        public IList<Version> GetVersions()
        {
            using (var context = new EbookDataEntities(GlobalHelper.GetConnectionString()))
            {
                // ToArray reads all versions before the using block disposes the context.
                return context.Versions.ToArray();
            }
        }

        /// <summary>
        /// Cuts from the first keyStartWith to the end of the first keyEndWith found at or after
        /// it, ignoring case. Input "ab[x]cd" with "[" and "]" gives start 2, end 4 and
        /// Substring(2, 4 - 2 + 1), which is "[x]". Null or empty input, or a key that is not
        /// found, gives an empty string.
        /// </summary>
        private static string GetKeySearch(string input, string keyStartWith, string keyEndWith)
        {
            var result = string.Empty;
            if (!string.IsNullOrEmpty(input))
            {
                var indexStart = input.IndexOf(keyStartWith, StringComparison.OrdinalIgnoreCase);
                if (indexStart > 0)
                {
                    var indexEnd = input.IndexOf(keyEndWith, indexStart, StringComparison.OrdinalIgnoreCase);
                    if (indexStart > 0 && indexEnd > 0)
                    {
                        result = input.Substring(indexStart, indexEnd - indexStart + keyEndWith.Length);
                    }
                }
            }

            return result;
        }
    }
}
