#pragma warning disable 0675
#pragma warning disable 1591

namespace mireTec.Shared
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Diagnostics;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Web;
    using Environment = System.Environment;

    public class UtilityDataModel : ObjectContext
    {
        #region Enumerations

        public enum ItemType
        {
            Collection = 0,
            Item = 1,
            Device = 2
        }

        #endregion

        #region Constants and Fields

        private const string LibraryCompanyName = "ZalsaVel";
        private const string LibraryName = LibraryCompanyName + " Core Library";
        private const string LibraryNamespace = "mireTec";

        // ReSharper disable once InconsistentNaming
        private const string Provider = "System.Data.SQLite";

        // ReSharper disable once InconsistentNaming
        private const string ProviderLinq = Provider + ".Linq";

        // Must match name of resource file
        private const string InteropDllName = "SQLite.Interop.dll";
        private static readonly object ContextLock = new object();
        private static readonly object SaveDataLock = new object();

        private static readonly Dictionary<string, Assembly> SqliteAssemblyDictionary =
            new Dictionary<string, Assembly>();
        
        private static readonly List<string> SQLiteInteropLocationList = new List<string>
            {
                "x86",
                "x64"
            };

        /// <summary>
        ///     Event called after a saveDataModel has successfully completed.
        /// </summary>
        private EventHandler _onSavedChanges;

        private static bool _addedSQLiteFactory;
        private static bool _setSQLiteBaseDirectory;
        private static bool _sqliteCanLoadAssemblies;

        private static bool _alreadyLoaded;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<Application> _Applications;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<Config> _Configs;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<Download> _Downloads;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<Favorite> _Favorites;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<PathItem> _PathItems;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<PlaylistPath> _PlaylistPaths;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private ObjectQuery<Playlist> _Playlists;

        #endregion

        #region Event handling

        /// <summary>
        ///     Invokes the custom event handlers
        /// </summary>
        private void InvokeSavedChanges()
        {
            if (_onSavedChanges != null)
                _onSavedChanges(this, new EventArgs());
        }

        /// <summary>
        ///     Event hook to be alerted after the data model has finished updating the data store.
        /// </summary>
        /// <remarks>
        ///     The event is subscribed and event handled is called.
        ///     No changes to the UtilityDataModel should be made in after receiving notification of change.
        ///     The change to UtilityDataModel will lead to it's fall and runtime errors
        ///     will result if any change is done after the event is called.
        ///     read only is preferred but re-save is possible.
        ///     Changes to UtilityDataModel should be done outside a UtilityDataModel saveContext()
        ///     or by using the SmartContextAction() and SmartContextFunc<T>() functions.
        /// </remarks>
        public event EventHandler SavedChanges
        {
            add
            {
                _onSavedChanges += value;
            }
            remove
        {
            _onSavedChanges -= value;
        }
        }

        #endregion

        /// <summary>
        ///     Gets the connection string for UtilityDataModel.
        /// </summary>
        /// <param name="fileName">The filename after the datadirectory path</param>
        /// <returns>The connection string for UtilityDataModel</returns>
        // ReSharper disable once UnusedMember.Global
        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once InconsistentNaming
        public static string GetUtilityDataModelConnectionString(string fileName)
        {
            // Initialize the EntityConnectionStringBuilder.
            EntityConnectionStringBuilder entityBuilder = new EntityConnectionStringBuilder
                {
                    Provider = Provider,
                    ProviderConnectionString =
                        string.Format("Data Source={0};Foreign Keys=True;Journal Mode=Memory;",fileName),
                    Metadata = GetUtilityDataModelConnectionStringMetadata()
                };

            return entityBuilder.ToString();
        }

        #region Class Utilites

        /// <summary>
        ///     Creates a new  context.
        /// </summary>
        public static UtilityDataModel NewContext()
        {
            lock (ContextLock)
            {
                EnsureSQLiteProviderFactory();
                EnsureSQLiteBaseDirectory();
                EnsureSQLiteCanLoadAssemblies();

                UtilityDataModel context;
                if (HttpContext.Current == null)
                {
                    // UtilityDataModel is in Terminal Mode
                    EnsureUtilityDatabase();
                    context = new UtilityDataModel(GetUtilityDataModelConnectionString(Utility.UtilityDatabasePath));
                }
                else
                {
                    // UtilityDataModel is in http Mode, get the utilityDataModel file from the 
                    // data directory path. Set it if it does not exist.
                    const string appDataDirectoryName = "DataDirectory";
                    string appDataDirectory = Convert.ToString(AppDomain.CurrentDomain.GetData(appDataDirectoryName));

                    if (string.IsNullOrEmpty(appDataDirectory))
                        // DataDirectory has not been set
                    {
                        string dataDirectory =
                            Utility.UtilityDataStorageFolder.FullName.TrimEnd(Path.DirectorySeparatorChar);
                        AppDomain.CurrentDomain.SetData(appDataDirectoryName, dataDirectory);
                    }

                    context = new UtilityDataModel();
                }

                return context;
            }
        }

        /// <summary>
        /// Ensures the SQLITE can load from the resource assemblies.
        /// </summary>
        /// <exception cref="System.NullReferenceException">Sqlite provider assembly not found</exception>
        private static void EnsureSQLiteCanLoadAssemblies()
        {
            if (!_sqliteCanLoadAssemblies)
            {
                _sqliteCanLoadAssemblies = true;

                SqliteAssemblyDictionary.Add(Provider, LoadSQLiteDllFromResource(Provider));
                SqliteAssemblyDictionary.Add(ProviderLinq, LoadSQLiteDllFromResource(ProviderLinq));

                AppDomain currentDomain = AppDomain.CurrentDomain;

                currentDomain.AssemblyResolve += (sender, args) =>
                    {
                        string name = args.Name.Split(',')[0];
                        Logger.TraceInfo("Trying to resolve " + name);

                        Assembly assemblyResource = null;
                        switch (name)
                        {
                            case Provider:
                                Assembly[] assemblyList = AppDomain.CurrentDomain.GetAssemblies();

                                for (int i = 0; i < assemblyList.Length; i++)
                                {
                                    Assembly assembly = assemblyList[i];

                                    string assemblyName = assembly.FullName.Split(',')[0];
                                    if (assemblyName == name)
                                    {
                                        if (assembly.GlobalAssemblyCache)
                                        {
                                            Logger.TraceInfo("Found in GAC " + name);
                                            return assembly;
                                        }
                                        
                                        Logger.TraceInfo("Found in Assembly List " + name);
                                        assemblyResource = assembly;
                                    }
                                }
                                
                                if (!_alreadyLoaded && assemblyResource != null &&
                                    !assemblyResource.GlobalAssemblyCache)
                                {
                                    _alreadyLoaded = true;
                                    assemblyResource = Assembly.Load(assemblyResource.FullName);
                                }

                                if (assemblyResource != null)
                                    break;

                                Logger.TraceInfo("Not found in Assembly List " + name + " loading from type.");
                                assemblyResource = SqliteAssemblyDictionary[name];
                                break;

                            case ProviderLinq:
                                assemblyResource = SqliteAssemblyDictionary[name];
                                break;
                        }
                        return assemblyResource;
                    };

                currentDomain.AssemblyLoad += (sender, args) =>
                    {
                        Assembly assembly = args.LoadedAssembly;
                        string name = assembly.FullName.Split(',')[0];

                        switch (name)
                        {
                            case Provider:
                            case ProviderLinq:
                                if (SqliteAssemblyDictionary.ContainsKey(name))
                                    SqliteAssemblyDictionary[name] = assembly;
                                break;
                        }
                    };
            }
        }


        /// <summary>
        /// Loads the SQLITE DLL from resource stream.
        /// </summary>
        /// <param name="providerName">Name of the provider.</param>
        /// <returns>The Sqlite provider Assembly.</returns>
        /// <exception cref="System.NullReferenceException">Sqlite provider assembly not found</exception>
        private static Assembly LoadSQLiteDllFromResource(string providerName)
        {
            const string resourceNameFormat = "{0}.{1}.dll";
           
                
            return Utility.LoadAssemblyResource(
                string.Format(resourceNameFormat, LibraryNamespace, providerName)
                );
        }

        /// <summary>
        ///     refreshes the specified entity and then saves the data model.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="refreshMode">
        ///     The refresh mode that determines how discrepancies between the in-memory state of objects  and their
        ///     representation in the data source are handled.
        /// </param>
        /// <returns>The number of objects in an Added, Modified, or Deleted state when SaveChanges was called.</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        public int SaveAndRefreshDataModel(ObjectQuery entity, RefreshMode refreshMode = RefreshMode.ClientWins)
        {
            // It would result in race condition otherwise.
            // we would query the data model with one context and set another
            // therefore, we should save atomically
            
            lock (SaveDataLock)
            {
                Refresh(refreshMode, entity);

                return SaveDataModel(entity);
            }
        }


        /// <summary>
        ///     saves the Data model.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The number of objects in an Added, Modified, or Deleted state when SaveChanges was called.</returns>
        /// <exception cref="System.InvalidOperationException">
        ///     A concurrency violation encountered while saving is retried with this context's values;
        ///     an InvalidOperationException is thrown when a changed object's row is gone from the store
        /// </exception>
        public int SaveDataModel(ObjectQuery entity)
        {
            lock (SaveDataLock)
            {
                try
                {
                    IEnumerable<ObjectStateEntry> changedEntities=
                        ObjectStateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted | EntityState.Modified);
                    if (changedEntities.Any())
                    {
                        int savedCount = SaveChanges();
                        Refresh(RefreshMode.StoreWins, entity);
                        
                        Utility.TriggerUtilityDataWatchers();
                        InvokeSavedChanges();

                        return savedCount;
                    }
                }
                catch (OptimisticConcurrencyException ex)
                {
                    Logger.TraceErr(ex);
                    // The conflicting objects themselves are refreshed: one whose row is gone from
                    // the store throws InvalidOperationException, instead of failing the save again.
                    Refresh(RefreshMode.ClientWins, ex.StateEntries.Select(e => e.Entity));
                    return SaveDataModel(entity);
                }

                InvokeSavedChanges();
                return 0;
            }
        }

        /// <summary>
        /// Smarts the context action.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="action">The action.</param>
        internal static void SmartContextAction(UtilityDataModel context, Action<UtilityDataModel> action)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool nullContext = false;
            if (context == null)
            {
                nullContext = true;
                context = NewContext();
            }

            try
            {
                ConnectionState connectionState = context.Connection.State;
                action(context);

                if (connectionState != context.Connection.State && context.Connection.State == ConnectionState.Open)
                {// Was closed before but is now open.
                    // Close it again but physically dispose it later. Probably not necessary.
                    context.Connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(new StackFrame(1).GetMethod(), ex, true);
                throw;
            }

            finally
            {
                if (nullContext)
                    context.Dispose();

                stopwatch.Stop();
                Logger.Trace0(new StackFrame(1).GetMethod(), "Elapsed time: {0}.", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Performs the function with the context and closes the context after.
        /// </summary>
        /// <typeparam name="T">the type of the returned value</typeparam>
        /// <param name="context">The context. May be Null. </param>
        /// <param name="func">The func.</param>
        /// <returns>returned value of the function.</returns>
        internal static T SmartContextFunc<T>(UtilityDataModel context, Func<UtilityDataModel, T> func)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool nullContext = false;
            if (context == null)
            {
                nullContext = true;
                context = NewContext();
            }

            try
            {
                return func(context);
            }
            catch (Exception ex)
            {
                Logger.TraceErr(new StackFrame(1).GetMethod(), ex, true);
                throw;
            }

            finally
            {
                if (nullContext)
                    context.Dispose();

                Utility.Logwatch(new StackFrame(1).GetMethod(), stopwatch, "");
            }
        }

        /// <summary>
        /// Ensures the SQLITE base directory.
        /// </summary>
        private static void EnsureSQLiteBaseDirectory()
        {
            if (!_setSQLiteBaseDirectory)
            {
                _setSQLiteBaseDirectory = true;
                string directory = GetSQLiteBaseDirectory();
                if (directory == null)
                    return;

                // Extracted to the program's own temporary storage, as the directory found may be
                // a read-only program folder.
                string tempDirectory = Path.Combine(Utility.TemporaryStoragePath, "temp");
                ExtractSQLiteInteropDlls(tempDirectory);

                bool dllsAreTheSame = true;
                foreach (string location in SQLiteInteropLocationList)
                {
                    var filePath = Path.Combine(directory, location, "SQLite.Interop.dll");
                    var tempFilePath = Path.Combine(tempDirectory, location, "SQLite.Interop.dll");
                    if (!Utility.FileCompare(filePath, tempFilePath))
                    {
                        Logger.TraceWarn("SQLite Interop DLLs have changed. Deleting old files.");
                        File.Delete(filePath);
                        dllsAreTheSame = false;
                    }
                }
                if (!dllsAreTheSame)
                    directory = GetSQLiteBaseDirectory();

                // Create a BaseDirectory for the client application
                Environment.SetEnvironmentVariable("PreLoadSQLite_BaseDirectory", directory);
            }
        }

        /// <summary>
        /// Creates the database file and its tables where Utility.UtilityDatabasePath points, when the file is missing.
        /// </summary>
        private static void EnsureUtilityDatabase()
        {
            if (File.Exists(Utility.UtilityDatabasePath))
                return;

            Utility.UtilityDataStorageFolder.Create();
            using (var connection = new SQLiteConnection(string.Format("Data Source={0};", Utility.UtilityDatabasePath)))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = Encoding.UTF8.GetString(Utility.ReadResource(LibraryNamespace + ".Shared.UtilityDataModel.SQLite.sql"));
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Ensures the SQLITE provider factory.
        /// </summary>
        private static void EnsureSQLiteProviderFactory()
        {
            if (!_addedSQLiteFactory)
            {
                _addedSQLiteFactory = true;
                DbConfiguration.SetConfiguration(new UtilityDataModelConfiguration());
                try
                {
                    var config = ConfigurationManager.GetSection("system.data") as DataSet;

                    if (config != null)
                    {
                        DataRow sqLiteRow = config.Tables[0].Rows.OfType<DataRow>().FirstOrDefault(
                            row => (string) row["InvariantName"] == Provider);

                        if (sqLiteRow != null)
                            config.Tables[0].Rows.Remove(sqLiteRow);

                        config.Tables[0].Rows.Add(
                            "SQLite Data Provider",
                            ".Net Framework Data Provider for SQLite",
                            Provider,
                            "System.Data.SQLite.SQLiteFactory, System.Data.SQLite");
                    }
                }
                catch (ConstraintException)
                {

                }
            }

        }

        /// <summary>
        /// Gets the SQLITE base directory.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.IO.FileNotFoundException">Could not find the SQLite Interop assembly</exception>
        private static string GetSQLiteBaseDirectory()
        {
            string currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (currentLocation == null)
                throw new NullReferenceException("currentLocation cannot be null");

            string programFiles = Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ??
                                  Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string defaultProgramFilesDirectory = Path.Combine(programFiles, LibraryCompanyName, LibraryName);

            string tempDirectory = Utility.TemporaryStoragePath;
            // A directory counts only with the interop of every platform, so one deleted as changed
            // is extracted again.
            Func<string, bool> hasInteropDlls = folder => SQLiteInteropLocationList.All(location => File.Exists(Path.Combine(folder, location, InteropDllName)));

            if (hasInteropDlls(currentLocation))
            {
                Logger.TraceInfo("SQL Interop Assemblies directory: " + currentLocation);
                return currentLocation;
            }
            if (hasInteropDlls(defaultProgramFilesDirectory))
            {
                Logger.TraceInfo("SQL Interop Assemblies directory: " + defaultProgramFilesDirectory);
                return defaultProgramFilesDirectory;
            }
            if (hasInteropDlls(tempDirectory))
            {
                Logger.TraceInfo("SQL Interop Assemblies directory: " + tempDirectory);
                return tempDirectory;
            }
            try
            {
                Logger.TraceInfo("Creating temporary SQL Interop Assemblies directory: " + tempDirectory);
                ExtractSQLiteInteropDlls(tempDirectory);

                return tempDirectory;
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }

            return null;
        }

        /// <summary>
        /// Extracts the SQLITE interop dlls.
        /// </summary>
        /// <param name="tempDirectory">The temp directory.</param>
        /// <exception cref="System.InvalidOperationException">Could not read local file</exception>
        private static void ExtractSQLiteInteropDlls(string tempDirectory)
        {
            foreach (string location in SQLiteInteropLocationList)
            {
                var resourceName = string.Format("{0}.{1}.{2}", LibraryNamespace, location, InteropDllName);
                byte[] resourceBytes = Utility.ReadResource(resourceName);

                if (resourceBytes == null)
                    throw new InvalidOperationException("Could not read " + resourceName);

                Directory.CreateDirectory(Path.Combine(tempDirectory, location));
                File.WriteAllBytes(Path.Combine(tempDirectory, location, "SQLite.Interop.dll"), resourceBytes);
            }

        }

        /// <summary>
        /// Gets the utility data model connection string metadata.
        /// </summary>
        /// <returns></returns>
        private static string GetUtilityDataModelConnectionStringMetadata()
        {
            const string metadataTemplate = "res://{0}/Shared.UtilityDataModel.csdl|" +
                                            "res://{0}/{1}.Shared.UtilityDataModel.SQLite.ssdl|" +
                                            "res://{0}/Shared.UtilityDataModel.msl";
            return string.Format(metadataTemplate, typeof (UtilityDataModel).Assembly.FullName, LibraryNamespace);
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see>
        /// <cref>UtilityDataModel</cref>
        /// </see>
        /// class.
        /// </summary>
        public UtilityDataModel()
            : base("name=UtilityDataModel", "UtilityDataModel")
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see>
        /// <cref>UtilityDataModel</cref>
        /// </see>
        /// class.
        /// </summary>
        public UtilityDataModel(string connectionString)
            : base(connectionString, "UtilityDataModel")
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see>
        /// <cref>UtilityDataModel</cref>
        /// </see>
        /// class.
        /// </summary>
        public UtilityDataModel(EntityConnection connection)
            : base(connection, "UtilityDataModel")
        {
        }

        #endregion

        #region Query Properties

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<Application> Applications
        {
            get
            {
                if ((this._Applications == null))
                {
                    this._Applications = base.CreateQuery<Application>("[Applications]", new ObjectParameter[0]);
                }
                return this._Applications;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<Config> Configs
        {
            get
            {
                if ((this._Configs == null))
                {
                    this._Configs = base.CreateQuery<Config>("[Configs]", new ObjectParameter[0]);
                }
                return this._Configs;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<Download> Downloads
        {
            get
            {
                if ((this._Downloads == null))
                {
                    this._Downloads = base.CreateQuery<Download>("[Downloads]", new ObjectParameter[0]);
                }
                return this._Downloads;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<Favorite> Favorites
        {
            get
            {
                if ((this._Favorites == null))
                {
                    this._Favorites = base.CreateQuery<Favorite>("[Favorites]", new ObjectParameter[0]);
                }
                return this._Favorites;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<PathItem> PathItems
        {
            get
            {
                if ((this._PathItems == null))
                {
                    this._PathItems = base.CreateQuery<PathItem>("[PathItems]", new ObjectParameter[0]);
                }
                return this._PathItems;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<PlaylistPath> PlaylistPaths
        {
            get
            {
                if ((this._PlaylistPaths == null))
                {
                    this._PlaylistPaths = base.CreateQuery<PlaylistPath>("[PlaylistPaths]", new ObjectParameter[0]);
                }
                return this._PlaylistPaths;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public ObjectQuery<Playlist> Playlists
        {
            get
            {
                if ((this._Playlists == null))
                {
                    this._Playlists = base.CreateQuery<Playlist>("[Playlists]", new ObjectParameter[0]);
                }
                return this._Playlists;
            }
        }

        #endregion
        #region AddTo Methods

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToApplications(Application application)
        {
            base.AddObject("Applications", application);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToConfigs(Config config)
        {
            base.AddObject("Configs", config);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToDownloads(Download download)
        {
            base.AddObject("Downloads", download);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToFavorites(Favorite favorite)
        {
            base.AddObject("Favorites", favorite);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToPathItems(PathItem pathItem)
        {
            base.AddObject("PathItems", pathItem);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToPlaylistPaths(PlaylistPath playlistPath)
        {
            base.AddObject("PlaylistPaths", playlistPath);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public void AddToPlaylists(Playlist playlist)
        {
            base.AddObject("Playlists", playlist);
        }

        #endregion

    }
}
#pragma warning restore 1591
#pragma warning restore 0675
