/*
 * Drives the plugin's private event handlers through reflection against a host whose view manager
 * replays queued answers and records the dialogs, messages, printed tickets and log lines they
 * produce. Each test builds orders on the host and seeds vouchers, credits or coupon links in the
 * orders storage. It then calls one or more handlers and checks the order's payments, balancing
 * dish, discounts and the storage rows. Answers must be queued before the handler that reads them
 * runs, because they are taken in the order they were enqueued. The plugin is disposed after every
 * test through Dispose.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.View;
using Brarovo.Front.Api.OperationContexts;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.StandIn;
using Brarovo.Front.Api.UI;
using Xunit;

namespace Brarovo.Front.Api.SoltaRel.Tests;

/// <summary>
/// The plugin's handlers (J4, J7 to J14), called by reflection on the plugin the test created, behind
/// the refused licence.
/// </summary>
public class HandlerTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so every test gets its own host and
    /// plugin.
    /// </summary>
    private readonly Host host = TestHost.New();
    private readonly BradelixPayment plugin = new BradelixPayment();

    public void Dispose() => plugin.Dispose();

    /// <summary>
    /// The storage is reached through a static property rather than per test, so tests keep their
    /// rows apart by using fresh Guids as order ids.
    /// </summary>
    private static OrdersStorage Store => PluginHelpers.OrdersStorage;
    private static Guid VoucherType => BradelixBuoniPastoProcessor.PaymentType.Id;
    /// <summary>
    /// The balancing dish is the one product that accepts an open price; Single throws if the host
    /// offers none or several.
    /// </summary>
    private Product Dish => host.Products.Single(p => p.CanSetOpenPrice);

    /// <summary>
    /// Finds a non-public instance method by name and invokes it. A misspelt name makes GetMethod
    /// return null, and an exception inside a handler arrives wrapped in TargetInvocationException.
    /// </summary>
    private object Call(string handler, params object[] args) =>
        typeof(BradelixPayment).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, args);

    /// <summary>
    /// The casts give the tuple elements the interface types that the handler's parameter tuple
    /// declares; the trailing tuple is passed as an empty Guid, two empty strings and false.
    /// </summary>
    private void PaymentScreen(Order order) => Call("AddButtonToPaymentScreen",
        ((IOrder)order, (IOperationService)host, (IViewManager)host.ViewManager, (Guid.Empty, "", false, "")));

    /// <summary>
    /// The handler's bool result is what the coupon tests check: true when the scanned code was
    /// accepted.
    /// </summary>
    private bool Scan(string barcode, Order order) => (bool)Call("OrderEditBarcodeScannedSubscribe",
        (barcode, (IOrder)order, (IOperationService)host, (IViewManager)host.ViewManager));

    /// <summary>
    /// Each answer, a menu index or a dialog result, is enqueued in argument order and consumed by
    /// the dialogs the next handler call opens.
    /// </summary>
    private void Answer(params object[] answers) => Array.ForEach(answers, host.ViewManager.Answers.Enqueue);

    // A paper voucher code the pinpad stand-in reads: issuer 203, face value in its last four digits.
    private static string Code(int cents) => "203" + Guid.NewGuid().ToString("N") + cents.ToString("0000");

    /// <summary>
    /// Writes a paper voucher result straight into storage without going through a handler. A
    /// positive credit is also stored as the order's discount, while zero or less leaves no
    /// discount row.
    /// </summary>
    private static string StoreVoucher(Guid orderId, int cents, decimal credit = 0m)
    {
        var code = Code(cents);
        Store.AddVoucherToOrder(orderId, new VoucherResult($"OK-000-OK-{code}-{cents}-CARTACEO-T1-0-203-", 1, true));
        if (credit > 0m)
            Store.UpdateOrderDiscount(orderId, credit);
        return code;
    }

    /// <summary>
    /// Items already marked deleted are skipped, so a printed dish that was voided does not count.
    /// </summary>
    private OrderProductItem[] Dishes(Order order) => order.Items.Where(i => i.Product == Dish && !i.Deleted).ToArray();

    [Fact]
    public void PaymentScreenVouchersAreChargedStoredAndPaidWithABalancingDishThenRefunded()
    {
        var order = host.NewOrder(10m);
        var (six, seven, five) = (Code(600), Code(700), Code(500));
        // Add typed, scanned and card codes, delete the second one, continue.
        Answer(0, new StringInputDialogResult(six), 0, new BarcodeInputDialogResult(seven), 0, new CardInputDialogResult(five),
            1, 1, -1, 2);
        // The DebugBradelix setting is applied only for this handler call.
        TestHost.WithSetting("DebugBradelix", "0", () => PaymentScreen(order));

        // The second code entered (seven) was deleted, so only six and five stay stored, in entry
        // order.
        Assert.Equal(new[] { six, five }, Store.GetVouchersByOrderId(order.Id).Select(v => v.CodeLine));
        var payment = order.Payments.Single();
        // Traced: 6.00 + 5.00 = 11.00 becomes one external voucher payment, and both stored
        // vouchers carry that payment's id.
        Assert.Equal((VoucherType, 11m, true), (payment.Type.Id, payment.Sum, payment.IsExternal));
        Assert.Equal(2, Store.GetVouchersByOrderId(order.Id, false, payment.Id).Count);
        // The order is worth 10, so a dish at 11 − 10 = 1 is added to make the order total match
        // the voucher payment.
        Assert.Equal(1m, Dishes(order).Single().OpenPrice);
        Assert.Equal(11m, order.ResultSum);
        // One success notification per code in the order it was entered, then a single removal
        // notice for the deleted code.
        Assert.Equal(new[] { six, seven, five }.Select(c => string.Format(Language.AddButtonToPaymentScreen_VoucherAddedSuccessful, c))
                .Append(string.Format(Language.ReturnAllVouchersInOrder_VoucherRemovedSuccessful, seven)),
            host.Messages.Where(m => m.Kind == "Notification").Select(m => m.Text));

        // Deleting the vouchers left refunds each; with none left the voucher payment goes too.
        Answer(1, 0, 0, 2);
        TestHost.WithSetting("DebugBradelix", "0", () => PaymentScreen(order));
        Assert.Empty(Store.GetVouchersByOrderId(order.Id));
        Assert.Empty(order.Payments);
        Assert.Empty(Dishes(order));
        // With the vouchers, payment and dish all removed, the order falls back to its own 10.
        Assert.Equal(10m, order.ResultSum);
    }

    [Fact]
    public void PaymentScreenRefusesAnEmptyCodeAStoredVoucherAndADeclinedOne()
    {
        var order = host.NewOrder(10m);
        var stored = StoreVoucher(Guid.NewGuid(), 500);
        var declined = Code(0);
        // An empty typed code, a code already stored on another order, and a code whose value is
        // zero cents are entered in turn before leaving.
        Answer(0, new StringInputDialogResult(""), 0, new CardInputDialogResult(stored), 0, new StringInputDialogResult(declined), -1);
        TestHost.WithSetting("DebugBradelix", "0", () => PaymentScreen(order));

        // The empty code is rejected by an error dialog whose text starts with the plugin title,
        // not by a message.
        Assert.Contains(("Error", "", "Bradelix Voucher\n" + Language.AddButtonToPaymentScreen_VoucherNotEntered), host.ViewManager.Shown);
        // The stored code is refused as added earlier, and the zero-value code brings the pinpad's
        // KO answer with code 005.
        Assert.Equal(new[]
            {
                string.Format(Language.CheckVoucherBeforePay_VoucherHasBeenAddedEarlier, stored),
                string.Format(Language.OperationNotCompletedHostAnswerCodeDescription, "KO", "005", "TRANSAZIONE NEGATA")
            },
            host.Messages.Where(m => m.Kind == "Error").Select(m => m.Text));
        Assert.Empty(Store.GetVouchersByOrderId(order.Id));
        // The test expects the declined code to be found by FindVoucherByNumber even though it is
        // not linked to this order.
        Assert.True(Store.FindVoucherByNumber(declined));
        Assert.Empty(order.Payments);
    }

    [Fact]
    public void AnOrderInBillStatusWithVouchersIsRefusedOnThePaymentScreenAndInOrderEdit()
    {
        var order = host.NewOrder(10m);
        // An order in Bill status that already holds a voucher payment of 12 and a balancing dish
        // of 2.
        order.Status = OrderStatus.Bill;
        order.Payments.Add(new OrderPayment { Type = host.PaymentTypes.Single(t => t.Id == VoucherType), Sum = 12m });
        order.Items.Add(new OrderProductItem { Product = Dish, OpenPrice = 2m });
        host.CurrentOrder = order;

        PaymentScreen(order);
        Call("NavigatingToPaymentScreenSubscribe", ((IOrder)order, (IPointOfSale)null, (IOperationService)host,
            (IViewManager)host.ViewManager, (INavigatingToPaymentScreenOperationContext)null));
        Call("ScreenChangedSubscribe", new OrderEditScreen());

        // Each of the three handlers shows the same error once and changes nothing, so the dish
        // and the 12 payment remain.
        Assert.Equal(Enumerable.Repeat(("Error", "", Language.OperationCantBeCompletedInBillStatus), 3), host.ViewManager.Shown);
        Assert.Single(Dishes(order));
        Assert.Equal(12m, order.Payments.Single().Sum);
    }

    [Fact]
    public void PluginsMenuPrintsTotalsAndClosingResetsTheCounterAndReprintsTheLastTicket()
    {
        var slips = new Printer();
        host.ReceiptPrinter = new Printer();
        var order = host.NewOrder(10m);
        StoreVoucher(order.Id, 1250, 2.5m);
        // Raises the counter before the menu runs, so that closing has a nonzero value to act on.
        PluginHelpers.BradelixCounter.Increase();
        // Choices 0 to 3 select the four report and closing entries in turn; the final -1 leaves
        // the menu.
        foreach (var choice in new[] { 0, 1, 2, 3, -1 })
        {
            Answer(choice);
            Call("AddButtonToPluginsMenu", ((IViewManager)host.ViewManager, (IReceiptPrinter)slips));
        }

        // Each slip's first f0 element carries its heading, in menu order.
        Assert.Equal(new[] { "TOTALI PAGAMENTI", "TOTALI STORNI", "CHIUSURA PAGAMENTI", "CHIUSURA STORNI" },
            slips.Printed.Select(s => s.Descendants("f0").First().Value));
        Assert.Equal(1, PluginHelpers.BradelixCounter.GetLast());
        // A closing shows the host's OK answer in an Ok dialog titled with the plugin name.
        Assert.Contains(("Ok", "Bradelix Voucher", string.Format(Language.OperationCompletedHostAnswerCodeDescription,
            "OK", "000", "TRANSAZIONE ESEGUITA")), host.ViewManager.Shown);
        // The last discount ticket is reprinted on the host's receipt printer, identified by the
        // order id in its QR code.
        Assert.Equal(order.Id.ToString(), host.ReceiptPrinter.Printed.Single().Element("qrcode").Value);
        Assert.Equal("Chooser", host.ViewManager.Shown.Last().Kind);
    }

    [Fact]
    public void BeforeTheChequeTheDiscountTicketIsPrintedOnThePrinterOfPrinterType()
    {
        (host.Restaurant.CompanyName, host.Restaurant.Name, host.Restaurant.Address) = ("Company", "Trattoria", "Via Roma 1");
        (host.ReceiptPrinter, host.BillPrinter) = (new Printer(), new Printer());
        var order = host.NewOrder(10m);
        StoreVoucher(order.Id, 1250, 2.5m);

        Call("BeforeDoCheque", order);
        var ticket = host.ReceiptPrinter.Printed.Single();
        // The restaurant's company name, name and address are printed centred, in that order.
        Assert.Equal(new[] { "Company", "Trattoria", "Via Roma 1" }, ticket.Elements("center").Select(e => e.Value));
        // The 2.5 credit is printed with a comma decimal as 2,50 EUR, and the expiry date is today
        // plus nine days.
        Assert.Equal(new[]
            {
                "After using mealvoucher", "you have left a 2,50 EUR", "You can use this amount in our",
                $"restaurant no later than {DateTime.Today.AddDays(9):dd-MM-yyyy}"
            },
            ticket.Elements("left").Select(e => e.Value));
        Assert.Equal(order.Id.ToString(), ticket.Element("qrcode").Value);

        // With no credit stored, the ticket shows the value of the electronic vouchers paid.
        var paid = host.NewOrder(20m);
        // This order has no stored credit, so the amount comes from the Value fields in the
        // electronic voucher payment's CustomData: 24.0 is printed as 24,00.
        paid.Payments.Add(new OrderPayment { Type = host.PaymentTypes.Single(t => t.PaymentSystemKey == "BradelixEVoucher"),
            AdditionalData = new ExternalPaymentItemAdditionalData { CustomData = "[{\"Value\":24.0}]" } });
        Call("BeforeDoCheque", paid);
        Assert.Contains("you have left a 24,00 EUR", host.ReceiptPrinter.Printed.Last().Elements("left").Select(e => e.Value));

        // With PrinterType set to Bill, the ticket goes to the bill printer instead of the receipt
        // printer.
        TestHost.WithSetting("PrinterType", PrintType.Bill, () => Call("BeforeDoCheque", order));
        Assert.Single(host.BillPrinter.Printed);

        order.Status = OrderStatus.Closed;
        Call("BeforeDoCheque", order);
        order.Status = OrderStatus.Bill;
        host.ReceiptPrinter = null;
        Call("BeforeDoCheque", order);
        // Neither the Closed-status call nor the call with no receipt printer adds a ticket to the
        // bill printer; the second call logs an error instead.
        Assert.Single(host.BillPrinter.Printed);
        Assert.Contains(("ERROR", "Printer not configured."), host.Log.Lines);
    }

    [Fact]
    public void ScannedCouponReplacesThePluginDiscountByItsCreditOnce()
    {
        var coupon = Guid.NewGuid();
        StoreVoucher(coupon, 1250, 2.5m);
        var order = host.NewOrder(10m);
        // An existing plugin discount of 1 that the coupon is expected to overwrite.
        order.Discounts.Add(new Discount { DiscountType = (DiscountType)PluginHelpers.BradelixDiscount, Sum = 1m });

        Assert.True(Scan(coupon.ToString(), order));
        // The coupon's stored credit of 2.5 replaces the 1, giving 10 − 2.5 = 7.5.
        Assert.Equal(2.5m, order.Discounts.Single().Sum);
        Assert.Equal(7.5m, order.ResultSum);
        // After use the coupon no longer reports as available, and this order is recorded as
        // linked to a coupon.
        Assert.False(Store.CheckOrdersToOrder(coupon));
        Assert.True(Store.GetOrdersToOrder(order.Id));
        var popup = host.ViewManager.Shown.Single();
        Assert.Equal(("Close", "Bradelix"), (popup.Kind, popup.Title));
        Assert.Contains("2,5", popup.Text);

        // Used and unknown coupons, and a stored order without credit, are refused.
        var noCredit = Guid.NewGuid();
        StoreVoucher(noCredit, 500);
        Assert.False(Scan(coupon.ToString(), host.NewOrder(10m)));
        Assert.False(Scan(Guid.NewGuid().ToString(), order));
        Assert.False(Scan(noCredit.ToString(), order));
        // The expected errors, in scan order: the used coupon and the unknown Guid both bring
        // DiscountAlreadyUsed, and the stored order without credit brings DiscountNotFound.
        Assert.Equal(new[]
            {
                Language.OrderEditBarcodeScannedSubscribe_DiscountAlreadyUsed, Language.OrderEditBarcodeScannedSubscribe_DiscountAlreadyUsed,
                Language.OrderEditBarcodeScannedSubscribe_DiscountNotFound
            },
            host.ViewManager.Shown.Where(s => s.Kind == "Error").Select(s => s.Text));
        // None of the refused scans touch the discount applied by the first scan.
        Assert.Equal(2.5m, order.Discounts.Single().Sum);
    }

    [Fact]
    public void AnOrderThatLostTheCouponDiscountIsUnlinked()
    {
        var coupon = Guid.NewGuid();
        StoreVoucher(coupon, 1250, 2.5m);
        var order = host.NewOrder(10m);
        var discount = new Discount { DiscountType = (DiscountType)PluginHelpers.BradelixDiscount, Sum = 2.5m };
        order.Discounts.Add(discount);
        Store.UpdateOrdersToOrder(coupon, order.Id);

        // While the order still holds the plugin discount, the change event keeps the coupon link.
        Call("OrderChangedSubscribe", new EntityChangedEventArgs<IOrder>(order));
        Assert.True(Store.GetOrdersToOrder(order.Id));

        order.Discounts.Remove(discount);
        Call("OrderChangedSubscribe", new EntityChangedEventArgs<IOrder>(order));
        // Once the discount is gone, the link is dropped and the coupon counts as available again.
        Assert.False(Store.GetOrdersToOrder(order.Id));
        Assert.True(Store.CheckOrdersToOrder(coupon));
    }

    [Fact]
    public void GoingToThePaymentScreenWithAVoucherPaymentAddsTheBalancingDish()
    {
        var order = host.NewOrder(10m);
        StoreVoucher(order.Id, 1200);
        void Navigate() => Call("NavigatingToPaymentScreenSubscribe", ((IOrder)order, (IPointOfSale)null, (IOperationService)host,
            (IViewManager)host.ViewManager, (INavigatingToPaymentScreenOperationContext)null));

        Navigate();
        // A stored voucher alone does not add a dish; the order also needs a payment of the
        // voucher type.
        Assert.Empty(Dishes(order));

        order.Payments.Add(new OrderPayment { Type = host.PaymentTypes.Single(t => t.Id == VoucherType), Sum = 12m });
        Navigate();
        // A voucher payment of 12 on an order of 10 gives a dish of 12 − 10 = 2.
        Assert.Equal(2m, Dishes(order).Single().OpenPrice);
    }

    [Fact]
    public void EnteringOrderEditRemovesTheBalancingDishes()
    {
        // A removal type is registered for the handler to use when voiding items that were already
        // printed.
        host.RemovalTypes.Add(new RemovalType { WriteoffType = WriteoffType.None });
        var order = host.NewOrder(10m);
        var printed = new OrderProductItem { Product = Dish, OpenPrice = 1m, Status = OrderItemStatus.Printed };
        order.Items.Add(new OrderProductItem { Product = Dish, OpenPrice = 2m });
        order.Items.Add(printed);
        host.CurrentOrder = order;

        Call("ScreenChangedSubscribe", new OrderEditScreen());

        Assert.Empty(Dishes(order));
        // The unprinted dish is removed from the items, while the printed one stays in the list,
        // marked deleted, beside the original "Dish".
        Assert.Equal(new[] { "Dish", Dish.Name }, order.Items.Select(i => i.Product.Name));
        Assert.True(printed.Deleted);
        Assert.Equal(10m, order.ResultSum);
    }

    [Fact]
    public void CafeSessionOpeningPurgesOrdersOlderThanCleanDbDays()
    {
        var (old, recent) = (Guid.NewGuid(), Guid.NewGuid());
        StoreVoucher(old, 500);
        StoreVoucher(recent, 500);
        // Moves the old order's date one day past the retention limit in CleanDbDays, then commits
        // that change to the storage.
        Store.Orders.First(o => o.OrderId == old).DateTime = DateTime.Now.AddDays(-Settings.Default.CleanDbDays - 1);
        Store.SubmitChanges();

        Call("CafeSessionOpening");

        Assert.Empty(Store.GetVouchersByOrderId(old));
        Assert.Single(Store.GetVouchersByOrderId(recent));
    }

    [Fact]
    public void ChangedCulturesApplyToTheThreadAndAsDefaults()
    {
        // The first argument is the culture and the second the UI culture, applied both to the
        // current thread and as the defaults for new threads.
        Call("ReinitializeCulture", new CultureInfo("de-DE"), new CultureInfo("fr-FR"));

        Assert.Equal(("de-DE", "fr-FR"), (Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name));
        Assert.Equal(("de-DE", "fr-FR"), (CultureInfo.DefaultThreadCurrentCulture.Name, CultureInfo.DefaultThreadCurrentUICulture.Name));
    }
}
