// Stands in for the host's plugin services: log, operations, notifications, integration and the
// plugin and payment-system contracts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.Data.Screens;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.OperationContexts;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api;

public interface ILog
{
    void Info(string message);
    void InfoFormat(string format, params object[] args);
    void Warn(string message);
    void Error(string message);
    void Error(string message, Exception exception);
    void ErrorFormat(string format, params object[] args);
}

public interface IPluginIntegrationService
{
    string GetDataStorageDirectoryPath();
}

public interface IFrontPlugin : IDisposable
{
}

public interface IOperationService
{
    IRestaurant GetHostRestaurant();
    IHostTerminalSettings GetHostTerminalSettings();
    IEnumerable<IPointOfSale> GetHostTerminalPointsOfSale();
    ICredentials AuthenticateByPin(string pin);
    IEditSession CreateEditSession();
    ISubmittedEntities SubmitChanges(IEditSession session, ICredentials credentials);
    IOrder GetOrderById(Guid orderId);
    IOrder TryGetOrderById(Guid orderId);
    void TryEditCurrentOrder(Action<(IOrder Order, IOperationService OperationService, IViewManager ViewManager)> edit);
    IEnumerable<IProduct> GetActiveProducts();
    IEnumerable<IRemovalType> GetActiveRemovalTypes();
    IEnumerable<IDiscountType> GetDiscountTypes();
    IEnumerable<IPaymentType> GetPaymentTypes();
    string GetPaymentSystemKey(IPaymentType paymentType);
    IPrinterQueueRef TryGetBillPrinter();
    IPrinterQueueRef TryGetReceiptChequePrinter();
    void Print(IPrinterQueueRef printer, Document document);
    void AddErrorMessage(string message, string title, TimeSpan? duration = null);
    void AddWarningMessage(string message, string title, TimeSpan? duration = null);
    void AddNotificationMessage(string message, string title, TimeSpan? duration = null);
    IDisposable RegisterPaymentSystem(IPaymentProcessor paymentSystem, bool canProcessPaymentsSilently, FiscalPaymentTypeGroup group);
    (Guid ButtonId, IDisposable Subscription) AddButtonToPaymentScreen(string caption, bool isChecked, bool isEnabled,
        Action<(IOrder Order, IOperationService OperationService, IViewManager ViewManager,
            (Guid accountId, string accountCcid, bool isAccountChecked, string accountSum) Account)> onClick, string iconGeometry);
    IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager ViewManager, IReceiptPrinter Printer)> onClick);
}

public interface INotificationService
{
    IObservable<(IOrder Order, IPointOfSale PointOfSale, IOperationService OperationService, IViewManager ViewManager,
        INavigatingToPaymentScreenOperationContext Context)> NavigatingToPaymentScreen { get; }
    IObservable<EntityChangedEventArgs<IOrder>> OrderChanged { get; }
    IObservable<(CultureInfo Culture, CultureInfo UICulture)> CurrentCultureChanged { get; }
    IObservable<Unit> CafeSessionOpening { get; }
    IObservable<IScreen> ScreenChanged { get; }
    IObservable<(IOrder Order, IOperationService OperationService)> BeforeDoCheque { get; }
    HandlerChain<(string Barcode, IOrder Order, IOperationService OperationService, IViewManager ViewManager)> OrderEditBarcodeScanned { get; }
}

/// <summary>Handlers asked in turn until one answers true (the event is then handled).</summary>
public sealed class HandlerChain<T>
{
    private readonly List<Func<T, bool>> handlers = new List<Func<T, bool>>();

    public IDisposable Subscribe(Func<T, bool> handler)
    {
        handlers.Add(handler);
        return System.Reactive.Disposables.Disposable.Create(() => handlers.Remove(handler));
    }

    public bool Handle(T arg)
    {
        foreach (var handler in handlers.ToArray())
            if (handler(arg))
                return true;
        return false;
    }
}

public interface IPaymentProcessor : IDisposable
{
    string PaymentSystemKey { get; }
    string PaymentSystemName { get; }
    bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context);
    void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager,
        IPaymentDataContext context);
    void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale,
        IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);
    void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
        IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
        IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier,
        IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale,
        IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);
    void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale,
        IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier,
        IReceiptPrinter printer, IViewManager viewManager);
    void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
        IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
    void ReturnPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale,
        IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);
}
