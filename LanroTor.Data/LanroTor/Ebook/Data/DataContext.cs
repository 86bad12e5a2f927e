/*
 * Gives typed access to lists held in the running WPF application's resource dictionary under
 * fixed keys. Each getter reads Application.Current.Resources on every call, so callers see
 * whatever object is stored at that moment. The "as" cast returns null when the key is missing or
 * holds another type, and Application.Current must exist, or the call throws.
 */
using System.Collections.Generic;
using System.Data.EntityClient;
using LanroTor.Data.Helper;
using System.Windows;
using System.ComponentModel;
using LanroTor.Data;
using LanroTor.Data.Model;

namespace LanroTor.Ebook.Data
{
    public static class DataContext
    {
        public static IList<Author> AuthorsResource
        {
            get
            {
                return Application.Current.Resources["Authors"] as IList<Author>;
            }
        }
        public static IList<BookGroup> BookGroupsResource
        {
            get
            {
                return Application.Current.Resources["BookGroups"] as IList<BookGroup>;
            }
        }
        public static IList<Book> BooksResource
        {
            get
            {
                return Application.Current.Resources["Books"] as IList<Book>;
            }
        }
        public static IList<Category> CategorysResource
        {
            get
            {
                // The key is spelled "Categorys" and must match the key the list is stored under.
                return Application.Current.Resources["Categorys"] as IList<Category>;
            }
        }

        public static IList<Page> PagesResource
        {
            get
            {
                return Application.Current.Resources["Pages"] as IList<Page>;
            }
        }
    }
}
