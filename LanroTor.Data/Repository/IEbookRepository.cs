/*
 * Declares what the application asks of the e-book store: listing categories, book groups, books
 * and pages, searching books and pages, and reading or adding version records.
 */
using System.Collections.Generic;
using LanroTor.Data.Model;

namespace LanroTor.Data.Repository
{
    public interface IEbookRepository
    {
        void InsertVersion(Version item);

        IList<CategoryModel> GetAllCategorys();

        IList<PageModel> GetAllPages(BookModel item);

        IList<BookGroup> GetFilterBookGroups(int categoryId);

        IList<Book> GetFilterBooks(int bookGroupId);

        void LoadAllSystemData();

        IList<BookModel> SearchAllBooks(SearchModel item);

        IList<Page> SearchAllPages(BookModel item, string keyWord, bool isViewAll);

        IList<Version> GetVersions();
    }
}
