/*
 * Stores discount orders and the vouchers attached to them in a local SQL Server Compact file,
 * using LINQ to SQL mapped by attributes. CreateDB must run first: it builds the file path, gets
 * the shared OrdersStorage through GetInstance and creates the database if it is absent. Every
 * public data method then runs its query through ExecuteDatabaseOperation, which serialises calls
 * on an instance lock and turns any failure into a logged, generic exception. The queries use the
 * static _instance rather than this, so all work goes through the one shared context. Orders rows
 * link to other orders through ToOrderId, and each order owns a set of Vouchers rows joined on Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Data;
using System.IO;
using log4net;
using Brarovo.Front.Api;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.Exceptions;

namespace Brarovo.Front.Api.SoltaRel.Sql
{
    public class OrdersStorage : DataContext
    {
        /// <summary>
        /// Forwards to the plugin-wide logger, so log output goes wherever PluginContext sends it.
        /// </summary>
        private static ILog Log => PluginContext.Log;
        /// <summary>
        /// Marked volatile so the unlocked first check in GetInstance sees a fully built instance
        /// published by another thread.
        /// </summary>
        private static volatile OrdersStorage _instance;
        /// <summary>
        /// Per-instance lock taken by both ExecuteDatabaseOperation overloads, so operations on the
        /// same context run one at a time.
        /// </summary>
        private readonly object databaseLock = new object();
        /// <summary>
        /// One attribute-based mapping source is shared by every context, so the [Table], [Column]
        /// and [Association] metadata is read once.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();
        /// <summary>
        /// The database version is part of the file name, so each schema version gets its own file.
        /// </summary>
        private static readonly string dbName = $"orders_{PluginHelpers.VersionDB}.sdf";
        private static readonly object _lock = new object();
        /// <summary>
        /// The constructors only pass through to DataContext, using the shared attribute mapping
        /// unless a caller supplies one.
        /// </summary>
        public OrdersStorage(string connection) : base(connection, mappingSource)
        {
        }

        public OrdersStorage(IDbConnection connection) : base(connection, mappingSource)
        {
        }

        public OrdersStorage(string connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public OrdersStorage(IDbConnection connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public Table<Orders> Orders => GetTable<Orders>();

        public Table<Vouchers> Vouchers => GetTable<Vouchers>();

        /// <summary>
        /// Set by CreateDB and used only to build the connection string and the log line there.
        /// </summary>
        private static string DatabaseFileFullPath { get; set; }

        /// <summary>
        /// Double-checked lazy singleton: the connection string is used only by the first call that
        /// creates the instance, and later calls return that instance whatever argument they pass.
        /// </summary>
        public static OrdersStorage GetInstance(string connection)
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new OrdersStorage(connection);
                    }
                }
            }

            return _instance;
        }

        public static void CreateDB()
        {
            // Both directory calls must succeed before the file path is fixed;
            // Directory.CreateDirectory does nothing if the folder already exists.
            var path = SQLCompact.SQL40.EnsureStoragePath(PluginContext.Integration.GetDataStorageDirectoryPath());

            Directory.CreateDirectory(path);

            DatabaseFileFullPath = Path.Combine(path, dbName);

            PluginContext.Log.Info($@"Database path : {DatabaseFileFullPath}");

            // The connection string opens the file read-write and carries the size, lock-timeout
            // and flush settings; the resulting singleton is also published as
            // PluginHelpers.OrdersStorage for the rest of the plugin.
            PluginHelpers.OrdersStorage = GetInstance($@"Persist Security Info = False; Data Source = ""{DatabaseFileFullPath}""; File Mode = 'Read Write'; Max Database Size = 2048; SSCE:Default Lock Timeout=300000; Flush interval = 1");

            try
            {
                // Creates the schema from the mapped classes only when the file is missing. The
                // "found" message below is logged in both cases.
                if (!PluginHelpers.OrdersStorage.DatabaseExists())
                {
                    PluginHelpers.OrdersStorage.CreateDatabase();
                    PluginHelpers.OrdersStorage.SubmitChanges();

                    PluginContext.Log.Info($@"Database {dbName} v.{PluginHelpers.VersionDB} not found and created successful.");
                }

                PluginContext.Log.Info(@"Database found. Connection successful.");
            }
            catch (Exception e)
            {
                // Only the message of the original error is carried into
                // CannotCreateEntityException.
                throw new CannotCreateEntityException(e.Message);
            }
        }

        /// <summary>
        /// Removes orders whose DateTime is CleanDbDays or more in the past. With CleanDbDays = 30,
        /// an order saved 31 days ago is deleted and one saved 29 days ago is kept.
        /// </summary>
        public void CleanOrderStorage() => ExecuteDatabaseOperation(() =>
        {
            var oldOrders = _instance?.Orders.Where(o => o.DateTime <= DateTime.Now.AddDays(-Settings.Default.CleanDbDays));
            if(oldOrders.Any())
            {
                _instance?.Orders.DeleteAllOnSubmit(oldOrders);
                _instance?.SubmitChanges();
            }
        });


        /// <summary>
        /// With no voucherResult the whole order row is deleted. Otherwise only the first voucher
        /// of that order whose CodeLine matches is deleted. A missing order or voucher is logged
        /// and nothing is written.
        /// </summary>
        public void DeleteVoucherFromOrder(Guid orderId, VoucherResult voucherResult = null)
        {
            ExecuteDatabaseOperation(() =>
            {
                var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);
                if (order == null)
                {
                    PluginContext.Log.Error($"DeleteVoucherFromOrder :: order {orderId} not found in DB.");
                    return;
                }

                if (voucherResult == null)
                {
                    _instance?.Orders.DeleteOnSubmit(order);
                }
                else
                {
                    // The search runs over the order's loaded voucher set in memory, not as a
                    // database query.
                    var voucher = order.Vouchers.FirstOrDefault(v => v.CodeLine.Equals(voucherResult.CodeLine));
                    if (voucher == null)
                    {
                        PluginContext.Log.Error($"DeleteVoucherFromOrder :: Voucher {voucherResult.CodeLine} to order {orderId} not found in DB.");
                        return;
                    }

                    _instance?.Vouchers.DeleteOnSubmit(voucher);
                }

                _instance?.SubmitChanges();
            });

        }

        /// <summary>
        /// добавление скидки к существующему ордеру
        /// </summary>
        /// <param name="orderId">Id главного ордера</param>
        /// <param name="discountSum">Сумма скидки</param>
        public void UpdateOrderDiscount(Guid orderId, decimal discountSum) => ExecuteDatabaseOperation(() =>
         {
             var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);

             if (order == null)
             {
                 PluginContext.Log.Error($"UpdateOrderDiscount :: order {orderId} not found in DB.");
                 return;
             }

             // Replaces the stored Value with discountSum; it does not add to the previous amount.
             order.Value = discountSum;
             _instance?.SubmitChanges();
         });


        /// <summary>
        /// Поиск последней скидки
        /// </summary>
        /// <returns>ID скидки</returns>
        public Guid GetLastDiscountFromOrderId() => ExecuteDatabaseOperation(() =>
         {
             Guid orderId = Guid.Empty;
             var order = _instance?.Orders.OrderByDescending(d => d.DateTime).FirstOrDefault();
             if (order != null)
             {
                 orderId = order.OrderId;
             }
             return orderId;
         });

        /// <summary>
        /// Удаление строки ордера из БД
        /// </summary>
        public void DeleteOrder(Guid orderId) => ExecuteDatabaseOperation(() =>
        {
            var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);
            if (order != null)
            {
                _instance?.Orders.DeleteOnSubmit(order);
                _instance?.SubmitChanges();
            }
        }
      );


        /// <summary>
        /// Удаление признака связи с ордером записи в БД
        /// </summary>
        public void UpdateOrdersDeleteToOrder(Guid toOrderId) => ExecuteDatabaseOperation(() =>
        {
              // Only the first order that points to toOrderId is unlinked. Any further orders
              // pointing to the same id keep their link.
              var order = _instance?.Orders.FirstOrDefault(o => o.ToOrderId == toOrderId);
              if (order != null)
              {
                  order.ToOrderId = null;
                  _instance?.SubmitChanges();
              }
          }
      );

        /// <summary>
        /// Проверка выполнена ли связка с ордером для основного
        /// </summary>
        public bool CheckOrdersToOrder(Guid orderId) => ExecuteDatabaseOperation(() =>
        {
            // True only when the order exists and has not yet been linked to another order,
            // meaning its ToOrderId is null.
            var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId && o.ToOrderId == null);
            return order != null;
        });


        /// <summary>
        /// Проверка выполнена ли связка с ордером для дополнительного
        /// </summary>
        public bool GetOrdersToOrder(Guid orderId) => ExecuteDatabaseOperation(() =>
        {
            // True when any order points to orderId through ToOrderId; orderId here is the target
            // of the link.
            var order = _instance?.Orders.FirstOrDefault(o => o.ToOrderId == orderId);
            return order != null;
        });


        /// <summary>
        /// Установка связи записи ордера с другим ордером
        /// </summary>
        public void UpdateOrdersToOrder(Guid orderId, Guid toOrderId) => ExecuteDatabaseOperation(() =>
         {
             // Overwrites any existing link; an unknown orderId is silently ignored.
             var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);
             if (order != null)
             {
                 order.ToOrderId = toOrderId;
                 _instance?.SubmitChanges();
             }
         }
     );


        #region "Discount"

        /// <summary>
        /// Ищем запись скидки за время хранения данных
        /// </summary>
        public Orders GetDiscountByOrderId(Guid orderId) => ExecuteDatabaseOperation(() =>
        {
            // An order is returned only while it is within DateBeforeAt days of its DateTime. With
            // DateBeforeAt = 3, an order saved 2 days ago is returned and one saved 4 days ago
            // gives null.
            return _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId && o.DateTime.AddDays(Settings.Default.DateBeforeAt) >= DateTime.Now);
        }
       );

        #endregion
        /// <summary>
        /// Stamps every voucher of the order with one id. paymentItemId wins over transactionId,
        /// and if both are null no field changes but SubmitChanges still runs.
        /// </summary>
        public void UpdateOrder(Guid orderId, Guid? paymentItemId = null, Guid? transactionId = null) => ExecuteDatabaseOperation(() =>
        {
            var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);
            if (order == null)
            {
                PluginContext.Log.Error($"UpdatePaymentItemIdInOrder :: order {orderId} not found in DB.");
                return;
            }

            // An order with no vouchers is logged and left alone before any stamping.
            if (!order.Vouchers.Any())
            {
                PluginContext.Log.Error($"UpdatePaymentItemIdInOrder :: Vouchers with nulled PaymentItemId in order {orderId} not found in DB.");
                return;
            }

            if (paymentItemId != null)
            {
                // ToList is needed because List<T>.ForEach is not available on EntitySet.
                order.Vouchers.ToList().ForEach(v => v.PaymentItemId = paymentItemId.Value);
            }
            else if (transactionId != null)
            {
                order.Vouchers.ToList().ForEach(v => v.TransactionOrderId = transactionId.Value);
            }

            _instance?.SubmitChanges();
        });

        /// <summary>
        /// Creates the order, timestamped now, if it does not exist yet; otherwise it appends the
        /// voucher to the existing order. Both branches map RFU1 to Issuer and read Value.Value, so
        /// a voucherResult without a Value throws and is reported through ExecuteDatabaseOperation.
        /// </summary>
        public void AddVoucherToOrder(Guid orderId, VoucherResult voucherResult) => ExecuteDatabaseOperation(() =>
        {
            var order = _instance?.Orders.FirstOrDefault(o => o.OrderId == orderId);
            if (order == null)
            {
                // A new order's Value is not set here, so it is stored as 0.
                _instance?.Orders.InsertOnSubmit(new Orders
                {
                    DateTime = DateTime.Now,
                    OrderId = orderId,
                    Vouchers = new EntitySet<Vouchers>
                    {
                        new Vouchers
                        {
                            Issuer = voucherResult.RFU1,
                            IssuerDesc = voucherResult.IssuerDesc,
                            CodeLine = voucherResult.CodeLine,
                            ResultCode = voucherResult.ResultCode,
                            TipoBuno = voucherResult.TipoBuono,
                            TransactionId = voucherResult.TransactionId,
                            Value = voucherResult.Value.Value
                        }
                    }
                });
            }
            else
            {
                order.Vouchers.Add(new Vouchers
                {
                    Issuer = voucherResult.RFU1,
                    IssuerDesc = voucherResult.IssuerDesc,
                    CodeLine = voucherResult.CodeLine,
                    ResultCode = voucherResult.ResultCode,
                    TipoBuno = voucherResult.TipoBuono,
                    TransactionId = voucherResult.TransactionId,
                    Value = voucherResult.Value.Value
                });
            }

            _instance?.SubmitChanges();
        });

        /// <summary>
        /// Returns true when no voucher with this code line exists, and false when one is already
        /// stored.
        /// </summary>
        public bool FindVoucherByNumber(string voucherNum) => ExecuteDatabaseOperation(() =>
        {
            var result = _instance?.Vouchers.FirstOrDefault(x => x.CodeLine == voucherNum);
            return result == null;
        });

        /// <summary>
        /// woPaymentItemId picks the rows: true gives vouchers without a PaymentItemId, false gives
        /// those with one, and null gives all of the order's vouchers. The result is then narrowed
        /// in memory by paymentItemId, or by transactionId only when paymentItemId is null. For
        /// example, woPaymentItemId = false with paymentItemId = P keeps only the vouchers stamped
        /// with P.
        /// </summary>
        public List<Vouchers> GetVouchersByOrderId(Guid orderId, bool? woPaymentItemId = null, Guid? paymentItemId = null,
            Guid? transactionId = null) => ExecuteDatabaseOperation(() =>
        {
            var result = new List<Vouchers>();

            if (woPaymentItemId != null)
            {
                if (woPaymentItemId.Value)
                {
                    result = _instance?.Vouchers.Where(x => x.Orders.OrderId == orderId && x.PaymentItemId == null).ToList();
                }
                else
                {                   
                    result = _instance?.Vouchers.Where(x => x.Orders.OrderId == orderId && x.PaymentItemId != null).ToList();
                }
            }
            else
            {
                result = _instance?.Vouchers.Where(x => x.Orders.OrderId == orderId).ToList();
            }

            if (paymentItemId != null)
            {
                result = result.Where(pI => pI.PaymentItemId == paymentItemId).ToList();
            }
            else if (transactionId != null)
            {
                result = result.Where(pI => pI.TransactionOrderId == transactionId).ToList();
            }
           
            return result;
        });

        /// <summary>
        /// Runs func under databaseLock. Any exception is logged with its message and replaced by a
        /// plain Exception with a fixed text, so callers cannot see the original type or stack.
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
            catch (Exception ex)
            {
                Log.ErrorFormat("Database operation failed: {0}", ex.Message);
                throw new Exception("Failure in the counter database");
            }
        }

        /// <summary>
        /// Same locking and error wrapping as the generic overload, for operations that return
        /// nothing.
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
            catch (Exception ex)
            {
                Log.ErrorFormat("Database operation failed: {0}", ex.Message);
                throw new Exception("Failure in the counter database");
            }
        }
    }

    /// <summary>
    /// Mapped to the Orders table. The change notifications let the DataContext track edits without
    /// keeping copies of each row.
    /// </summary>
    [Table]
    public class Orders : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// A single shared instance with an empty property name is used for every changing
        /// notification.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Id;

        private DateTime _DateTime;

        private Guid _OrderId;

        private Guid? _ToOrderId;

        private decimal _Value;

        private EntitySet<Vouchers> _Vouchers;

        /// <summary>
        /// The EntitySet callbacks keep each voucher's Orders back-reference in step as vouchers
        /// are added to or removed from the set.
        /// </summary>
        public Orders() => _Vouchers = new EntitySet<Vouchers>(attach_Vouchers, detach_Vouchers);

        /// <summary>
        /// The database generates the identity key, and AutoSync.OnInsert copies it back into the
        /// object after the insert.
        /// </summary>
        [Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true,
            IsDbGenerated = true)]
        public int Id
        {
            get => _Id;
            set
            {
                // Each setter raises changing before the write and changed after it, and only when
                // the value actually differs. The other column setters follow the same pattern.
                if (_Id != value)
                {
                    SendPropertyChanging();
                    _Id = value;
                    SendPropertyChanged("Id");
                }
            }
        }
        [Column(Storage = "_DateTime", DbType = "DateTime NOT NULL")]
        public DateTime DateTime
        {
            get => _DateTime;
            set
            {
                if (_DateTime != value)
                {
                    SendPropertyChanging();
                    _DateTime = value;
                    SendPropertyChanged("DateTime");
                }
            }
        }
        [Column(Storage = "_OrderId", DbType = "UniqueIdentifier NOT NULL")]
        public Guid OrderId
        {
            get => _OrderId;
            set
            {
                if (_OrderId != value)
                {
                    SendPropertyChanging();
                    _OrderId = value;
                    SendPropertyChanged("OrderId");
                }
            }
        }

        /// <summary>
        /// Nullable; null means the order is not linked to another order.
        /// </summary>
        [Column(Storage = "_ToOrderId", DbType = "UniqueIdentifier")]
        public Guid? ToOrderId
        {
            get => _ToOrderId;
            set
            {
                if (_ToOrderId != value)
                {
                    SendPropertyChanging();
                    _ToOrderId = value;
                    SendPropertyChanged("ToOrderId");
                }
            }
        }

        [Column(Storage = "_Value", DbType = "Decimal(29,4) NOT NULL")]
        public decimal Value
        {
            get => _Value;
            set
            {
                if (_Value != value)
                {
                    SendPropertyChanging();
                    _Value = value;
                    SendPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Vouchers.Id_Orders refers to this order's Id. The association declares a CASCADE delete
        /// rule.
        /// </summary>
        [Association(Name = "FK_Orders_Vouchers_01", Storage = "_Vouchers", ThisKey = "Id", OtherKey = "Id_Orders",
            DeleteRule = "CASCADE")]
        public EntitySet<Vouchers> Vouchers
        {
            get => _Vouchers;
            // Assign copies the given vouchers into the tracked set instead of replacing it, so
            // attach_Vouchers runs for each voucher.
            set => _Vouchers.Assign(value);
        }

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
                PropertyChanging.Invoke(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void attach_Vouchers(Vouchers entity)
        {
            SendPropertyChanging();
            // Setting the back-reference ties the voucher to this order, so its Id_Orders is
            // filled in when the order is saved.
            entity.Orders = this;
        }

        private void detach_Vouchers(Vouchers entity)
        {
            SendPropertyChanging();
            // Clears the back-reference when a voucher is removed from this order's set.
            entity.Orders = null;
        }
    }
}
