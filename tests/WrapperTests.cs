/*
 * Drives ArgWrapper's pinpad calls against the host that TestHost sets up: card payments and
 * refunds, totals, BPE payments and voids, and single vouchers. Each test checks the results and
 * the text lines of the printed slips. Voucher calls share the process-wide counter in
 * PluginHelpers, so each check compares against the value read at the start of the test. The
 * assembly attribute turns off parallel runs because all tests share that storage and
 * Settings.Default.
 */
using System;
using System.Linq;
using Brarovo.Front.Api.Data.Cheques;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brarovo.Front.Api.SoltaRel.Tests;

public class WrapperTests
{
    // The storage contexts are process-wide: every test class works on TestHost's data folder.
    private readonly Host host = TestHost.New();
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own wrapper and host.
    /// </summary>
    private readonly ArgWrapper wrapper = new ArgWrapper();

    private static BradelixCounter Counter => PluginHelpers.BradelixCounter;

    /// <summary>
    /// The counter database must exist before any voucher call advances the counter.
    /// </summary>
    public WrapperTests() => BradelixCounter.CreateDB();

    private static string[] Lines(ReceiptSlip slip) => TestHost.Lines(slip.Doc);

    [Fact]
    public void PayChargesTheSumInCents()
    {
        // Amounts go to the pinpad in cents with the fraction cut off: 12.345 gives 1234, and the
        // slip prints 12.34.
        var paid = wrapper.Pay(12.345m);
        Assert.Equal((1234, EnumTransactionResult.OK, "************0001"), (paid.Amount, paid.TransactionResult, paid.PAN));
        Assert.Contains("IMPORTO 12.34", Lines(paid.ReceiptSlip));

        var declined = wrapper.Pay(0m);
        // A zero amount is declined with no card number, yet a slip is still returned.
        Assert.Equal((0, EnumTransactionResult.KO, null), (declined.Amount, declined.TransactionResult, declined.PAN));
        Assert.Contains("TRANSAZIONE NEGATA", Lines(declined.ReceiptSlip));
    }

    [Fact]
    public void ReturnPaymentRefundsTheSumInCents()
    {
        var refunded = wrapper.ReturnPayment(2.5m);
        Assert.Equal((250, EnumTransactionResult.OK, "************0001"), (refunded.Amount, refunded.TransactionResult, refunded.PAN));
        Assert.Contains("IMPORTO 2.50", Lines(refunded.ReceiptSlip));

        var declined = wrapper.ReturnPayment(0m);
        Assert.Equal((0, EnumTransactionResult.KO, null), (declined.Amount, declined.TransactionResult, declined.PAN));
    }

    [Fact]
    public void GetBalanceAndReconciliationGiveOneResultPerBlock()
    {
        wrapper.Pay(12.34m);
        wrapper.Pay(5m);
        wrapper.ReturnPayment(2m);

        // Both calls run before the loop. The payments of 12.34 and 5 give 1734 cents over two
        // payments, and the 2.00 refund forms its own block.
        foreach (var (totals, operation) in new[] { (wrapper.GetBalance(), "TOTALI"), (wrapper.Reconciliation(), "CHIUSURA") })
        {
            Assert.Equal(1, totals.ReturnValue);
            Assert.Equal(new[] { (1734, $"{operation} PAGAMENTI"), (200, $"{operation} STORNI") },
                totals.BalanceResultList.Select(b => (b.Amount, b.Description)));
            Assert.Equal(new[] { $"{operation} PAGAMENTI", "TERMINALE 00000001", "NUMERO 2", "IMPORTO 17.34" },
                Lines(totals.BalanceResultList[0].ReceiptSlip));
            Assert.Equal(new[] { $"{operation} STORNI", "TERMINALE 00000001", "NUMERO 1", "IMPORTO 2.00" },
                Lines(totals.BalanceResultList[1].ReceiptSlip));
        }
        // Totals read after the closing are all zero, so Reconciliation clears them while
        // GetBalance, called before it, did not.
        Assert.All(wrapper.GetBalance().BalanceResultList, b => Assert.Equal(0, b.Amount));
    }

    [Fact]
    public void PaymentBPEAndStornoBPEReadVouchersIssuerPANAndTransaction()
    {
        var id = Guid.NewGuid();
        var paid = wrapper.PaymentBPE(17m, id);
        // The transaction id joins a fixed prefix and the order id with a bar.
        Assert.Equal((EnumTransactionResult.OK, 3, 24m, EnumIssuerCode.CIR, "************0001", $"talrodex|{id}"),
            (paid.TransactionResult, paid.Count, paid.Value, paid.IssuerDescription, paid.PAN, paid.TransactionId));
        Assert.Contains("BUONI 3 X 8.00", Lines(paid.ReceiptSlip));

        // The void reads the count and value back for the same transaction id.
        var voided = wrapper.StornoBPE(paid.Value, paid.TransactionId);
        Assert.Equal((EnumTransactionResult.OK, 3, 24m, paid.TransactionId),
            (voided.TransactionResult, voided.Count, voided.Value, voided.TransactionId));

        var declined = wrapper.PaymentBPE(0m, id);
        Assert.Equal((EnumTransactionResult.KO, 0, 0m), (declined.TransactionResult, declined.Count, declined.Value));
        // Three vouchers of 800 cents each give 24, matching the slip line.
        Assert.Equal(24m, PluginHelpers.GetEVoucherAmount("102|3|800|"));
    }

    [Fact]
    public void TheBPEMenuCallsReachThePinpad()
    {
        // These calls pass as long as none of them throws.
        wrapper.PaymentBPE(8m, Guid.NewGuid());
        wrapper.BalanceBPE();
        wrapper.TotaliBPE();
        wrapper.RistampaScontrinoBPE();
        wrapper.ChiusuraBPE();
    }

    [Fact]
    public void PayVoucherAndRefundVoucherAskThePinpadAndAdvanceTheCounterOnOK() => TestHost.WithSetting("DebugBradelix", "0", () =>
    {
        var last = Counter.GetLast();
        // The device code is 00, then the shop code, then the counter padded to five digits, and
        // it comes back as the transaction id.
        var device = $"00{Settings.Default.ShopCode}{last:00000}";
        var paid = wrapper.PayVoucher("2020001230750", 42);
        Assert.Contains(host.Log.Lines, l => l.Text.Contains(
            $"COUP_CODE=2020001230750-PROG={last}-CASSA={Settings.Default.RUPP}-COD_DEV={device}-COD_SCON=42-"));
        Assert.Equal((EnumTransactionResult.OK, 7.5m, "2020001230750", "202", device),
            (paid.TransactionResult, paid.Value, paid.CodeLine, paid.RFU1, paid.TransactionId));
        Assert.NotEmpty(paid.IssuerDesc);
        // An approved payment advances the counter by one.
        Assert.Equal(last + 1, Counter.GetLast());

        var refunded = wrapper.RefundVoucher(paid.CodeLine, paid.TransactionId, 42);
        Assert.Contains(host.Log.Lines, l => l.Text.Contains(
            $"COUP_CODE=2020001230750-PROG={last + 1}-CASSA={Settings.Default.RUPP}-COD_DEV={Settings.Default.ShopCode:00000}{Settings.Default.CashCounter:00000}-COD_SCON=42-TRAN_ID={device}-"));
        Assert.Equal((EnumTransactionResult.OK, 7.5m, device), (refunded.TransactionResult, refunded.Value, refunded.TransactionId));
        Assert.Equal(last + 2, Counter.GetLast());

        // A voucher worth nothing is refused and leaves the counter where it was.
        Assert.Equal(EnumTransactionResult.KO, wrapper.PayVoucher("2020001230000", 42).TransactionResult);
        Assert.Equal(EnumTransactionResult.KO, wrapper.RefundVoucher("2020001230000", device, 42).TransactionResult);
        Assert.Equal(last + 2, Counter.GetLast());
    });

    [Fact]
    public void WithDebugBradelix1978VouchersAreNotSentToThePinpad() => TestHost.WithSetting("DebugBradelix", "1978", () =>
    {
        var last = Counter.GetLast();
        // The pinpad would refuse a voucher worth nothing; the canned replies accept it.
        var paid = wrapper.PayVoucher("2020001230000", 42);
        Assert.Equal(EnumTransactionResult.OK, paid.TransactionResult);
        // The canned value lies between 2.50 and 10, and both calls still advance the counter.
        Assert.InRange(paid.Value.Value, 2.5m, 10m);
        Assert.Equal(EnumTransactionResult.OK, wrapper.RefundVoucher("2020001230000", paid.TransactionId, 42).TransactionResult);
        Assert.Equal(last + 2, Counter.GetLast());
    });

    [Fact]
    public void ResetCounterVoucherResetsTheCounterOnOK()
    {
        // Advancing first means the later 1 comes from the reset and not from a counter still at
        // its start.
        Counter.Increase();
        var last = Counter.GetLast();
        // An empty RUPP makes the reset fail and leaves the counter where it was.
        TestHost.WithSetting("RUPP", "", () => Assert.Equal(EnumTransactionResult.KO, wrapper.ResetCounterVoucher().TransactionResult));
        Assert.Equal(last, Counter.GetLast());

        Assert.Equal(EnumTransactionResult.OK, wrapper.ResetCounterVoucher().TransactionResult);
        Assert.Equal(1, Counter.GetLast());
    }
}
