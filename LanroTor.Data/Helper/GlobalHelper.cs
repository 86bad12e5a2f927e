/*
 * Builds the file locations and the database connection string for the data layer. The XML
 * download paths sit under the folder of the executing assembly, while the database file sits in a
 * per-user roaming AppData folder. The connection string wraps a SQL Server Compact 4.0 store
 * connection inside an Entity Framework entity connection string whose model metadata is read from
 * embedded resources.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data.EntityClient;
using System.IO.Compression;

namespace LanroTor.Data.Helper
{
    public static class GlobalHelper
    {
        /// <summary>
        /// Each name starts with a backslash because the path properties join it straight onto
        /// BaseDir, which has no trailing separator.
        /// </summary>
        private const string fileCategory = "\\Download\\mucluc.xml";
        private const string fileBookGroup = "\\Download\\sach.xml";
        private const string fileBook = "\\Download\\danhmuc.xml";
        private const string filePage = "\\Download\\trang.xml";
        private const string fileAuthor = "\\Download\\tacgia.xml";
        public static string CategoryPath { get { return string.Format("{0}{1}", BaseDir, fileCategory); } }
        public static string BookGroupPath { get { return string.Format("{0}{1}", BaseDir, fileBookGroup); } }
        public static string BookPath { get { return string.Format("{0}{1}", BaseDir, fileBook); } }
        public static string PagePath { get { return string.Format("{0}{1}", BaseDir, filePage); } }
        public static string AuthorPath { get { return string.Format("{0}{1}", BaseDir, fileAuthor); } }
        public static string BaseDir
        {
            get
            {
                // GetDirectoryName drops the file name, so "C:\App\LanroTor.Data.dll" gives
                // "C:\App" and CategoryPath becomes "C:\App\Download\mucluc.xml".
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);//Application Directory
            }
        }

        /// <summary>
        /// The per-user data root is the roaming AppData folder plus "\LANROTOR", for example
        /// "C:\Users\x\AppData\Roaming\LANROTOR".
        /// </summary>
        public static string BaseApplicationDataDir { get { return string.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\LANROTOR"); } }

        public static string GetConnectionString()
        {
            return ConnectionStringRelease();
        }

        private static string ConnectionStringRelease()
        {
            // The database file EbookData.sdf is expected directly inside BaseApplicationDataDir.
            string connectionString = string.Format("Data Source={0}\\EbookData.sdf;Temp File Max Size=512;Persist Security Info=False;Max Database Size=4091;Max Buffer Size=1024", BaseApplicationDataDir);
            EntityConnectionStringBuilder connectionStringBuilder = new EntityConnectionStringBuilder();
            // This invariant name must match an installed SQL Server Compact 4.0 ADO.NET provider,
            // or opening the entity connection fails.
            connectionStringBuilder.Provider = "System.Data.SqlServerCe.4.0";
            connectionStringBuilder.ProviderConnectionString = connectionString;

            connectionStringBuilder.Metadata = @"res://*/EbookData.csdl|res://*/EbookData.ssdl|res://*/EbookData.msl";
            return connectionStringBuilder.ToString();
        }

    }
}
