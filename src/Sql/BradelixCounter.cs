/*
 * Keeps a persistent sequence number in a SQL Server Compact file through LINQ to SQL, adding one
 * row per step. CreateDB must run first: it builds the file path, creates the single shared
 * context through GetInstance, stores it in PluginHelpers.BradelixCounter, and creates and seeds
 * the database when it is missing. Increase, GetLast and ResetCounter all act on the shared
 * _instance rather than on this, and each runs inside ExecuteDatabaseOperation, which serializes
 * calls on a per-object lock and turns any failure into a generic exception. The current value is
 * the CounterId of the row with the highest identity Id, so the newest insert defines it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.Exceptions;

namespace Brarovo.Front.Api.SoltaRel.Sql
{
    public class BradelixCounter : DataContext
    {
        /// <summary>
        /// The single context handed out by GetInstance; volatile so the unlocked first check in
        /// GetInstance sees a fully published reference.
        /// </summary>
        private static volatile BradelixCounter _instance;
         /// <summary>
         /// The file name carries PluginHelpers.VersionDB, so a different VersionDB value opens a
         /// different database file instead of the old one.
         /// </summary>
         private static readonly string dbName = $"counter_{PluginHelpers.VersionDB}.sdf";
        private static readonly object _lock = new object();

        /// <summary>
        /// Used by both ExecuteDatabaseOperation overloads; C# lock is reentrant, so nested
        /// operations on one thread, such as GetLast inside Increase, do not block themselves.
        /// </summary>
        private readonly object databaseLock = new object();
        
        public BradelixCounter(string connection) : base(connection, mappingSource)
        {
        }

        public BradelixCounter(IDbConnection connection) : base(connection, mappingSource)
        {
        }

        public BradelixCounter(string connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public BradelixCounter(IDbConnection connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public Table<Counter> Counter => this.GetTable<Counter>();

        private static string DatabaseFileFullPath {get; set;}
        
        private static ILog Log => PluginContext.Log;

        /// <summary>
        /// Double-checked creation: only the first call's connection string is used, and later
        /// calls return the existing instance and ignore their argument.
        /// </summary>
        public static BradelixCounter GetInstance(string connection)
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new BradelixCounter(connection);
                    }
                }
            }

            return _instance;
        }


        /// <summary>
        /// Must run before any counter operation, because Increase inserts nothing and GetLast
        /// returns 0 while _instance is null.
        /// </summary>
        public static void CreateDB()
        {
            var databaseFolderFullPath = SQLCompact.SQL40.EnsureStoragePath( PluginContext.Integration.GetDataStorageDirectoryPath());
            // CreateDirectory does nothing when the folder already exists, so repeated startups
            // reuse it.
            Directory.CreateDirectory(databaseFolderFullPath);
            DatabaseFileFullPath = Path.Combine(databaseFolderFullPath, dbName);

            PluginContext.Log.Info("Database path : " + DatabaseFileFullPath);
            
            // Opens the file read-write, caps it at 2048 MB, lets lock waits run up to 300000 ms
            // and flushes buffered changes every second.
            PluginHelpers.BradelixCounter = GetInstance($@"Persist Security Info = False; Data Source = ""{DatabaseFileFullPath}""; File Mode = 'Read Write'; Max Database Size = 2048; SSCE:Default Lock Timeout=300000; Flush interval = 1");

            try
            {
                // On a fresh file the schema is generated from the Counter mapping, then Increase
                // seeds the first row: GetLast finds no rows and returns 0, so CounterId 1 is
                // inserted.
                if (!PluginHelpers.BradelixCounter.DatabaseExists())
                {
                    PluginHelpers.BradelixCounter.CreateDatabase();
                    PluginHelpers.BradelixCounter.SubmitChanges();
                    PluginContext.Log.Info("Database " + dbName + " v." + PluginHelpers.VersionDB + " not found and created successful.");
                    BradelixCounter._instance?.Increase();
                }
                
                PluginContext.Log.Info("Database found. Connection successful.");
            }
            catch (Exception ex)
            {
                // Any failure here, including one from the seeding Increase, surfaces as
                // CannotCreateEntityException carrying only the message text.
                throw new CannotCreateEntityException(ex.Message);
            }
            
        }

        /// <summary>
        /// Builds table and column definitions from the [Table] and [Column] attributes on Counter;
        /// the one-argument constructors share it.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();
        
        

        /// <summary>
        /// Appends a row one past the current value: current 41 gives a new row with CounterId 42,
        /// and an empty table gives 1. GetLast runs inside this operation's lock, which the same
        /// thread re-enters.
        /// </summary>
        public void Increase()
        {
            ExecuteDatabaseOperation(
                () =>
                {
                    var last = GetLast();
                    if (last > 0)
                        _instance?.Counter.InsertOnSubmit(new Counter {CounterId = last + 1});
                    else _instance?.Counter.InsertOnSubmit(new Counter {CounterId = 1});

                    _instance?.SubmitChanges();
                });
        }


        /// <summary>
        /// Returns the CounterId of the row with the highest Id, or 0 when the table is empty. At
        /// int.MaxValue it first calls ResetCounter, which clears the table and inserts CounterId
        /// 1, yet this call still returns the int.MaxValue it already read; the next call sees 1.
        /// </summary>
        public int GetLast()
        {
            return ExecuteDatabaseOperation(() =>
            {
                var last = _instance?.Counter.OrderByDescending(x => x.Id).FirstOrDefault();
                if (last != null)
                {
                    if (last.CounterId == int.MaxValue)
                    {
                        ResetCounter();
                    }
                    
                    return last.CounterId;
                }

                return 0;
            });
            
        }





        /// <summary>
        /// Deletes every row, submits, then calls Increase, which finds the table empty and inserts
        /// CounterId 1, so after a reset the current value is 1 rather than 0.
        /// </summary>
        public void ResetCounter()
        {
            ExecuteDatabaseOperation(
                () =>
                {
                    // counters is null only when _instance is null, in which case nothing is
                    // deleted or added.
                    var counters = _instance?.Counter;
                    if (counters != null)
                    {
                        _instance?.Counter.DeleteAllOnSubmit(counters);
                        _instance?.SubmitChanges();
                        Increase();
                    }
                });

        }

        /// <summary>
        /// Runs func under databaseLock and returns its result. Any exception is logged by message
        /// and replaced by a plain Exception with a fixed message and no InnerException. In nested
        /// operations the inner replacement is caught, logged and replaced again by the outer one.
        /// </summary>
        public T ExecuteDatabaseOperation<T>(Func<T> func)
        {
            try
            {
                lock (databaseLock)
                {
                    return func.Invoke();
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Database operation failed: {0}", e.Message);
                throw new Exception("Сбой в БД счетчиков");
            }
        }

        /// <summary>
        /// Same locking and failure handling as the generic overload, for operations without a
        /// result.
        /// </summary>
        public void ExecuteDatabaseOperation(Action action)
        {
            try
            {
                lock (databaseLock)
                {
                    action.Invoke();
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Database operation failed: {0}", e.Message);
                throw new Exception("Сбой в БД счетчиков");
            }
        }
    }

    /// <summary>
    /// With no name given, LINQ to SQL maps this class to a table named Counter, which gains one
    /// row per Increase until ResetCounter clears it.
    /// </summary>
    [Table()]
    public class Counter : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is raised for every change, since change
        /// tracking only needs to know the entity is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Id;
        private int _CounterId;


        public Counter()
        {
        }

        /// <summary>
        /// Filled by the database on insert; AutoSync.OnInsert copies the generated value back
        /// after SubmitChanges, and GetLast orders by it to find the newest row.
        /// </summary>
        [Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true,
            IsDbGenerated = true)]
        public int Id
        {
            get => _Id;
            set
            {
                // Events fire only on a real change, so assigning the same value does not mark the
                // entity as modified.
                if (_Id != value)
                {
                    this.SendPropertyChanging();
                    _Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// The sequence value itself; unlike Id it is not generated by the database, and Increase
        /// computes it.
        /// </summary>
        [Column(Storage = "_CounterId", DbType = "Int NOT NULL")]
        public int CounterId
        {
            get => _CounterId;
            set
            {
                if (_CounterId != value)
                {
                    this.SendPropertyChanging();
                    this._CounterId = value;
                    this.SendPropertyChanged("CounterId");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            PropertyChanging?.Invoke(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
