/*
 * Loads XML catalogue text into the e-book database. Each public Import method binds the shared
 * generic Import to three things: an entity set, that entity's factory and a fill action, which
 * copies named child elements onto properties. Import parses the text and opens a fresh context.
 * It finds or creates the entity for each Item's Id, fills it, and calls SaveChanges once, after
 * all items.
 */
using System;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml;

namespace LanroTor.Data.Helper
{
    /// <summary>
    /// Imports the catalogue files. Each file is a root element holding Item elements, and each
    /// child of an Item is the property of the same name. An item whose Id is already stored is
    /// updated, any other is added, and each file is saved at once.
    /// </summary>
    public static class DataHelper
    {
        public static void ImportCategory(string content)
        {
            // For example, an Item with Id 3 and a Name but no SortNumber element stores Name and
            // a null SortNumber.
            Import(content, context => context.Categories, Category.CreateCategory, (item, node) =>
            {
                item.Name = GetText(node, "Name");
                item.SortNumber = GetNumber(node, "SortNumber");
            });
        }

        public static void ImportBookGroup(string content)
        {
            Import(content, context => context.BookGroups, BookGroup.CreateBookGroup, (item, node) =>
            {
                item.Name = GetText(node, "Name");
                item.CategoryId = GetNumber(node, "CategoryId");
                item.AuthorId = GetNumber(node, "AuthorId");
                item.Publisher = GetText(node, "Publisher");
                item.PublisherOfYear = GetNumber(node, "PublisherOfYear");
            });
        }

        public static void ImportBook(string content)
        {
            Import(content, context => context.Books, Book.CreateBook, (item, node) =>
            {
                item.Name = GetText(node, "Name");
                item.BookGroupId = GetNumber(node, "BookGroupId");
            });
        }

        public static void ImportAuthor(string content)
        {
            Import(content, context => context.Authors, Author.CreateAuthor, (item, node) =>
            {
                item.Name = GetText(node, "Name");
            });
        }

        public static void ImportPage(string content)
        {
            Import(content, context => context.Pages, Page.CreatePage, (item, node) =>
            {
                item.OrderPage = GetNumber(node, "OrderPage");
                item.Note = GetText(node, "Note");
                item.Content = GetText(node, "Content");
                item.BookId = GetNumber(node, "BookId");
            });
        }

        /// <summary>
        /// Each call opens its own context, so no tracked entity is shared between files. The key
        /// lookup needs the qualified set name, which is the container name and the set name joined
        /// by a dot.
        /// </summary>
        private static void Import<T>(string content, Func<EbookDataEntities, ObjectSet<T>> getObjectSet, Func<int, T> create, Action<T, XmlNode> fill) where T : EntityObject
        {
            var doc = new XmlDocument();
            // With no resolver, the parser fetches no external DTD or entity while loading the
            // text.
            doc.XmlResolver = null;
            // An empty download is no catalogue: LoadXml throws, and the updater reports the error.
            doc.LoadXml(content);
            using (var context = new EbookDataEntities(GlobalHelper.GetConnectionString()))
            {
                var objectSet = getObjectSet(context);
                var entitySetName = string.Format("{0}.{1}", objectSet.EntitySet.EntityContainer.Name, objectSet.EntitySet.Name);
                // Only direct Item children of the root element are read; deeper or differently
                // named elements are skipped.
                foreach (XmlNode node in doc.DocumentElement.SelectNodes("Item"))
                {
                    // Every Item needs an Id element holding an integer. A missing element throws
                    // NullReferenceException and non-numeric text throws FormatException. Either
                    // way the loop stops before SaveChanges, so nothing from the file is stored.
                    var id = int.Parse(node["Id"].InnerText);
                    object stored;
                    T item;
                    // Finds an entity already tracked or stored with this Id, so a re-import
                    // updates that row instead of adding a copy.
                    if (context.TryGetObjectByKey(new EntityKey(entitySetName, "Id", id), out stored))
                    {
                        item = (T)stored;
                    }
                    else
                    {
                        item = create(id);
                        objectSet.AddObject(item);
                    }
                    // Fill runs on found and new entities alike. Any field the Item omits is set
                    // to null, so an update clears values missing from the file.
                    fill(item, node);
                }
                // One SaveChanges writes every item of the file together; if it throws, none of
                // them is stored.
                context.SaveChanges();
            }
        }

        private static string GetText(XmlNode node, string name)
        {
            var element = node[name];
            // A missing element gives null, while an empty element gives an empty string.
            return element == null ? null : element.InnerText;
        }

        private static int? GetNumber(XmlNode node, string name)
        {
            var text = GetText(node, name);
            // Both missing and empty text give null, and "12" gives 12. Other text, such as "abc",
            // makes int.Parse throw.
            return string.IsNullOrEmpty(text) ? (int?)null : int.Parse(text);
        }
    }
}
