// Stands in for the point-of-sale host itself: builds the in-memory services, installs them into
// PluginContext and keeps what the plugin did, for the example program and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Security.Authentication;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.StandIn;

/// <summary>
/// The host player: fill its lists, then create the plugin. Everything the plugin logs, shows,
/// prints and edits lands in these objects.
/// </summary>
public sealed class Host : IOperationService, IPluginIntegrationService
{
    public Host(string dataStorageDirectory)
    {
        DataStorageDirectory = dataStorageDirectory;
        PluginContext.Log = Log;
        PluginContext.Operations = this;
        PluginContext.Notifications = Notifications;
        PluginContext.Integration = this;
    }

    public string DataStorageDirectory { get; }
    public Log Log { get; } = new Log();
    public Notifications Notifications { get; } = new Notifications();
    public ViewManager ViewManager { get; } = new ViewManager();
    public Restaurant Restaurant { get; } = new Restaurant();
    public TerminalSettings TerminalSettings { get; } = new TerminalSettings();
    public List<PointOfSale> PointsOfSale { get; } = new List<PointOfSale>();
    public List<Product> Products { get; } = new List<Product>();
    public List<PaymentType> PaymentTypes { get; } = new List<PaymentType>();
    public List<DiscountType> DiscountTypes { get; } = new List<DiscountType>();
    public List<RemovalType> RemovalTypes { get; } = new List<RemovalType>();
    public List<Order> Orders { get; } = new List<Order>();
    /// <summary>The order open on the terminal (one of Orders), for TryEditCurrentOrder; null when none.</summary>
    public Order CurrentOrder { get; set; }
    /// <summary>Null when no such printer is configured.</summary>
    public Printer BillPrinter { get; set; }
    public Printer ReceiptPrinter { get; set; }
    /// <summary>Operation messages: Kind is "Error", "Warning" or "Notification".</summary>
    public List<(string Kind, string Title, string Text)> Messages { get; } = new List<(string, string, string)>();
    /// <summary>Captions of the buttons the plugin has added and not yet removed.</summary>
    public List<string> Buttons { get; } = new List<string>();

    public string GetDataStorageDirectoryPath() => DataStorageDirectory;
    public IRestaurant GetHostRestaurant() => Restaurant;
    public IHostTerminalSettings GetHostTerminalSettings() => TerminalSettings;
    public IEnumerable<IPointOfSale> GetHostTerminalPointsOfSale() => PointsOfSale;
    public IEnumerable<IProduct> GetActiveProducts() => Products;
    public IEnumerable<IRemovalType> GetActiveRemovalTypes() => RemovalTypes;
    public IEnumerable<IDiscountType> GetDiscountTypes() => DiscountTypes;
    public IEnumerable<IPaymentType> GetPaymentTypes() => PaymentTypes;
    public string GetPaymentSystemKey(IPaymentType paymentType) => ((PaymentType)paymentType).PaymentSystemKey;

    public IOrder TryGetOrderById(Guid orderId) => Orders.FirstOrDefault(o => o.Id == orderId);
    public IOrder GetOrderById(Guid orderId) =>
        TryGetOrderById(orderId) ?? throw new InvalidOperationException($"Order {orderId} not found.");

    public void TryEditCurrentOrder(Action<(IOrder Order, IOperationService OperationService, IViewManager ViewManager)> edit)
    {
        if (CurrentOrder != null)
            edit((CurrentOrder, this, ViewManager));
    }

    /// <summary>Any pin signs in.</summary>
    public ICredentials AuthenticateByPin(string pin) => new Credentials();

    public IEditSession CreateEditSession() => new EditSession();

    public ISubmittedEntities SubmitChanges(IEditSession session, ICredentials credentials)
    {
        if (!(credentials is Credentials))
            throw new AuthenticationException("Not signed in.");
        return ((EditSession)session).Submit();
    }

    public IPrinterQueueRef TryGetBillPrinter() => BillPrinter;
    public IPrinterQueueRef TryGetReceiptChequePrinter() => ReceiptPrinter;
    public void Print(IPrinterQueueRef printer, Document document) => ((Printer)printer).Printed.Add(document.Markup);

    public void AddErrorMessage(string message, string title, TimeSpan? duration = null) => Messages.Add(("Error", title, message));
    public void AddWarningMessage(string message, string title, TimeSpan? duration = null) => Messages.Add(("Warning", title, message));
    public void AddNotificationMessage(string message, string title, TimeSpan? duration = null) => Messages.Add(("Notification", title, message));

    /// <summary>
    /// The host checks the plugin's licence here; no licence can be had, so registration is always
    /// refused.
    /// </summary>
    public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentSystem, bool canProcessPaymentsSilently, FiscalPaymentTypeGroup group) =>
        throw new LicenseRestrictionException($"Payment system '{paymentSystem.PaymentSystemName}' not registered: no licence for its module.");

    public (Guid ButtonId, IDisposable Subscription) AddButtonToPaymentScreen(string caption, bool isChecked, bool isEnabled,
        Action<(IOrder Order, IOperationService OperationService, IViewManager ViewManager,
            (Guid accountId, string accountCcid, bool isAccountChecked, string accountSum) Account)> onClick, string iconGeometry) =>
        (Guid.NewGuid(), AddButton(caption));

    public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager ViewManager, IReceiptPrinter Printer)> onClick) =>
        AddButton(caption);

    private IDisposable AddButton(string caption)
    {
        Buttons.Add(caption);
        return Disposable.Create(() => Buttons.Remove(caption));
    }

    private sealed class Credentials : ICredentials
    {
    }
}

public sealed class Log : ILog
{
    public List<(string Level, string Text)> Lines { get; } = new List<(string, string)>();

    public void Info(string message) => Lines.Add(("INFO", message));
    public void InfoFormat(string format, params object[] args) => Info(string.Format(format, args));
    public void Warn(string message) => Lines.Add(("WARN", message));
    public void Error(string message) => Lines.Add(("ERROR", message));
    public void Error(string message, Exception exception) => Error(message + ": " + exception);
    public void ErrorFormat(string format, params object[] args) => Error(string.Format(format, args));
}

public sealed class Restaurant : IRestaurant
{
    public string Name { get; set; } = "";
    public string CompanyName { get; set; } = "";
    public string Address { get; set; } = "";
    public CurrencySettings Currency { get; } = new CurrencySettings();
    ICurrencySettings IRestaurant.Currency => Currency;
}

public sealed class CurrencySettings : ICurrencySettings
{
    public NumberFormatInfo FormatInfo { get; set; } = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
}

public sealed class TerminalSettings : IHostTerminalSettings
{
    public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;
    public CultureInfo UICulture { get; set; } = CultureInfo.InvariantCulture;
}

public sealed class PointOfSale : IPointOfSale
{
    public string Name { get; set; } = "";
}

/// <summary>A bill or receipt printer that keeps every document it prints.</summary>
public sealed class Printer : IPrinterQueueRef, IReceiptPrinter
{
    public List<System.Xml.Linq.XElement> Printed { get; } = new List<System.Xml.Linq.XElement>();
    public void Print(Data.Cheques.ReceiptSlip slip) => Printed.Add(slip.Doc);
}
