/*
 * Exercises the plugin's counter and order storage directly through the shared contexts in
 * PluginHelpers. Each test makes its own orders with random GUID code lines, so tests that share
 * one database file don't collide. Where a result must be on disk, a second context is opened on
 * the same file with Connection. Settings that a test changes are put back in finally blocks,
 * because Settings.Default is shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Xunit;

namespace Brarovo.Front.Api.SoltaRel.Tests;

public class StorageTests
{
    // The storage contexts are process-wide: every test class works on TestHost's data folder.
    public StorageTests()
    {
        // xUnit runs the constructor before each test, so the host is set up and both databases
        // exist before any store call.
        TestHost.New();
        BradelixCounter.CreateDB();
        OrdersStorage.CreateDB();
    }

    private static OrdersStorage Store => PluginHelpers.OrdersStorage;

    /// <summary>
    /// Builds the file name the plugin uses, name plus VersionDB, so a fresh context reads what the
    /// shared one wrote.
    /// </summary>
    private static string Connection(string name) => $@"Data Source = ""{Path.Combine(TestHost.DataFolder, $"{name}_{PluginHelpers.VersionDB}.sdf")}""";

    private static string Code() => Guid.NewGuid().ToString("N");

    // A PayVoucher reply: result, code, description, code line, value in cents, type, transaction, commit, issuer, RFU2.
    private static VoucherResult Voucher(string code, string cents = "500") => new VoucherResult($"OK-00-APPROVED-{code}-{cents}-BP-T1-0-203-", 0, true);

    /// <summary>
    /// An order is stored by adding its first voucher.
    /// </summary>
    private static Guid NewOrder(string code = null)
    {
        var id = Guid.NewGuid();
        Store.AddVoucherToOrder(id, Voucher(code ?? Code()));
        return id;
    }

    /// <summary>
    /// Moves the stored order's date back by the given number of days and saves it, so the
    /// day-window rules can be tested without waiting.
    /// </summary>
    private static void Age(Guid orderId, int days)
    {
        Store.Orders.First(o => o.OrderId == orderId).DateTime = DateTime.Now.AddDays(-days);
        Store.SubmitChanges();
    }

    [Fact]
    public void CounterStartsAt1AdvancesAndResetsTo1()
    {
        var counter = PluginHelpers.BradelixCounter;
        var second = new BradelixCounter(Connection("counter"));
        Assert.Equal(1, second.Counter.OrderBy(c => c.Id).First().CounterId);
        var last = counter.GetLast();
        counter.Increase();
        Assert.Equal(last + 1, counter.GetLast());
        // Increase appends a row, and the newest row by Id carries the new value.
        Assert.Equal(last + 1, second.Counter.OrderByDescending(c => c.Id).First().CounterId);

        counter.ResetCounter();
        Assert.Equal(1, counter.GetLast());
        Assert.Equal(1, second.Counter.Single().CounterId);

        // At int.MaxValue the read still returns it, and the counter starts again at 1.
        second.Counter.InsertOnSubmit(new Counter { CounterId = int.MaxValue });
        second.SubmitChanges();
        Assert.Equal(int.MaxValue, counter.GetLast());
        Assert.Equal(1, counter.GetLast());
    }

    [Fact]
    public void AddVoucherToOrderCreatesThenExtendsTheOrder()
    {
        var id = Guid.NewGuid();
        var (first, next) = (Code(), Code());
        // FindVoucherByNumber returns true while the number is not yet stored, and false once an
        // order holds it.
        Assert.True(Store.FindVoucherByNumber(first));

        Store.AddVoucherToOrder(id, Voucher(first, "525"));
        Store.AddVoucherToOrder(id, Voucher(next, "300"));

        Assert.False(Store.FindVoucherByNumber(first));
        Assert.False(Store.FindVoucherByNumber(next));
        // Values in cents become decimals: 525 gives 5.25 and 300 gives 3.
        Assert.Equal(new[] { (first, 5.25m, "EDENRED"), (next, 3m, "EDENRED") },
            Store.GetVouchersByOrderId(id).Select(v => (v.CodeLine, v.Value, v.IssuerDesc)));
        var stored = new OrdersStorage(Connection("orders")).Orders.Single(o => o.OrderId == id);
        Assert.Equal(new[] { first, next }, stored.Vouchers.Select(v => v.CodeLine));

        // A reply without a value stores nothing and fails.
        var empty = Code();
        Assert.Throws<Exception>(() => Store.AddVoucherToOrder(Guid.NewGuid(), Voucher(empty, "")));
        Assert.True(Store.FindVoucherByNumber(empty));
    }

    [Fact]
    public void UpdateOrderPrefersThePaymentItemAndGetVouchersByOrderIdFilters()
    {
        var id = NewOrder();
        var (payment, transaction) = (Guid.NewGuid(), Guid.NewGuid());
        Store.UpdateOrder(id, transactionId: transaction);
        // Only the voucher present at this point gets the ids; the one added next has none.
        Store.UpdateOrder(id, payment, Guid.NewGuid());
        Store.AddVoucherToOrder(id, Voucher(Code()));

        Assert.Equal(2, Store.GetVouchersByOrderId(id).Count);
        // The flag splits the two vouchers one each way, and an unknown payment item matches none.
        Assert.Single(Store.GetVouchersByOrderId(id, true));
        Assert.Single(Store.GetVouchersByOrderId(id, false));
        Assert.Single(Store.GetVouchersByOrderId(id, false, payment));
        Assert.Empty(Store.GetVouchersByOrderId(id, false, Guid.NewGuid()));
        Assert.Single(Store.GetVouchersByOrderId(id, null, null, transaction));
        var stored = new OrdersStorage(Connection("orders")).Vouchers.Where(v => v.Orders.OrderId == id && v.PaymentItemId != null);
        // The stored transaction is the one from the first call, so the second call, which also
        // gives a payment item, keeps the earlier transaction.
        Assert.Equal((payment, transaction), stored.AsEnumerable().Select(v => (v.PaymentItemId.Value, v.TransactionOrderId.Value)).Single());
    }

    [Fact]
    public void DiscountIsFoundInsideTheDateBeforeAtWindowOnly()
    {
        var id = NewOrder();
        Store.UpdateOrderDiscount(id, 4.5m);
        Assert.Equal(4.5m, Store.GetDiscountByOrderId(id).Value);
        Assert.Equal(id, Store.GetLastDiscountFromOrderId());

        var window = Settings.Default["DateBeforeAt"];
        Settings.Default["DateBeforeAt"] = (short)2;
        try
        {
            // With a two-day window, an order one day old still yields its discount, and one three
            // days old yields null.
            Age(id, 1);
            Assert.NotNull(Store.GetDiscountByOrderId(id));
            Age(id, 3);
            Assert.Null(Store.GetDiscountByOrderId(id));
        }
        finally
        {
            Settings.Default["DateBeforeAt"] = window;
        }
    }

    [Fact]
    public void OrdersAreLinkedToAnOrderAndUnlinked()
    {
        var (coupon, target) = (NewOrder(), Guid.NewGuid());
        // CheckOrdersToOrder is true for a stored order not yet linked, and false for an id that
        // was never stored.
        Assert.True(Store.CheckOrdersToOrder(coupon));
        Assert.False(Store.CheckOrdersToOrder(Guid.NewGuid()));
        Assert.False(Store.GetOrdersToOrder(target));

        // Linking takes the order out of the unlinked set and marks the target as having linked
        // orders; unlinking reverses both.
        Store.UpdateOrdersToOrder(coupon, target);
        Assert.False(Store.CheckOrdersToOrder(coupon));
        Assert.True(Store.GetOrdersToOrder(target));

        Store.UpdateOrdersDeleteToOrder(target);
        Assert.True(Store.CheckOrdersToOrder(coupon));
        Assert.False(Store.GetOrdersToOrder(target));
    }

    [Fact]
    public void DeletingAVoucherOrAnOrderTakesItOutOfStorage()
    {
        var (first, next, other) = (Code(), Code(), Code());
        var id = NewOrder(first);
        Store.AddVoucherToOrder(id, Voucher(next));

        // Deleting one voucher by its reply frees its number and leaves the other voucher on the
        // order.
        Store.DeleteVoucherFromOrder(id, Voucher(first));
        Assert.True(Store.FindVoucherByNumber(first));
        Assert.Equal(new[] { next }, Store.GetVouchersByOrderId(id).Select(v => v.CodeLine));

        // Without a voucher, the call removes the remaining vouchers and the order itself.
        Store.DeleteVoucherFromOrder(id);
        Assert.True(Store.FindVoucherByNumber(next));
        Assert.False(Store.CheckOrdersToOrder(id));

        var deleted = NewOrder(other);
        Store.DeleteOrder(deleted);
        Assert.True(Store.FindVoucherByNumber(other));
        // A fresh context confirms that the voucher is gone from the file and not only from the
        // shared context.
        Assert.DoesNotContain(new OrdersStorage(Connection("orders")).Vouchers, v => v.CodeLine == other);
    }

    [Fact]
    public void CleanOrderStoragePurgesOrdersCleanDbDaysOld()
    {
        var (old, recent) = (Code(), Code());
        var (oldOrder, recentOrder) = (NewOrder(old), NewOrder(recent));
        Age(oldOrder, 31);
        Age(recentOrder, 29);

        var days = Settings.Default["CleanDbDays"];
        Settings.Default["CleanDbDays"] = 30;
        try
        {
            Store.CleanOrderStorage();
        }
        finally
        {
            Settings.Default["CleanDbDays"] = days;
        }
        // The number on the purged order is free again, while the one on the kept order is still
        // taken.
        Assert.False(Store.CheckOrdersToOrder(oldOrder));
        Assert.True(Store.FindVoucherByNumber(old));
        Assert.True(Store.CheckOrdersToOrder(recentOrder));
        Assert.False(Store.FindVoucherByNumber(recent));
    }
}
