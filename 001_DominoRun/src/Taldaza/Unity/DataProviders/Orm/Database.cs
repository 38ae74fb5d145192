/*
 * Sets up the SQLite-backed ORM for one database file and exposes it as Orm. Configure builds the
 * connection string from an optional folder and a file name, then initializes the shared
 * OrmHelperSingleton with the ORM and mapping assemblies. After that it scans the mapping assembly
 * for table mappings. Orm stays null until Configure has run.
 */
using System;
using System.Reflection;
using Taldaza.Data;
using Taldaza.Data.SQLite;
using Taldaza.Unity.DataProviders.Orm.Mappings;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class Database : IDisposable, IDatabase
    {
        public IOrm Orm { get; private set; }

        public Database()
        {

        }

        public void Configure(string filename)
        {
            // A null or empty file name is rejected here and again in the two-argument overload.
            if (string.IsNullOrEmpty(filename)) 
                throw new ArgumentNullException("filename");

            Configure(filename, string.Empty);
        }

        public void Configure(string filename, string path)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");            

            Assembly coreOrmAssembly = typeof(SQLiteOrm).GetAssembly();
            Assembly proctonUnityLibraryAssembly = typeof(ConfigurationMapping).GetAssembly();

            // A path of "Data" and a file name of "game.db" give "Data/game.db"; a null or empty
            // path leaves just the file name.
            var fullPath = !string.IsNullOrEmpty(path) ? path + "/" + filename : filename;

            OrmHelperSingleton.Instance.Initialize("SQLite", coreOrmAssembly,
                proctonUnityLibraryAssembly, "Data Source=" + fullPath);
            // Runs after Initialize so the singleton's Orm is already in place to take the
            // mappings.
            OrmHelperSingleton.Instance.Orm.Configuration.MappingStore.DiscoverMappings(proctonUnityLibraryAssembly);

            Orm = OrmHelperSingleton.Instance.Orm;
        }

        /// <summary>
        /// Does nothing, and the ORM remains referenced by the shared singleton.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
