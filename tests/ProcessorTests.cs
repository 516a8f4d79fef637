/*
 * Tests the card, paper voucher and electronic voucher processors that the plugin exposes as
 * static fields, each inside a using block that creates and then disposes the plugin. Each test
 * makes its own host; a shared printer collects slips, and a shared payment data context captures
 * CustomData and the report info. The tests check amounts on slips, the links and credits written
 * to the orders storage, and the JSON voucher list. They also check the exception message each
 * refusal raises. Paper vouchers are first stored through the wrapper, then paid, refunded or
 * cancelled through the voucher processor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.StandIn;
using Newtonsoft.Json;
using Xunit;

namespace Brarovo.Front.Api.SoltaRel.Tests;

/// <summary>The three payment processors, created by the plugin behind the refused licence.</summary>
public class ProcessorTests
{
    /// <summary>
    /// Collects every slip the processors print in a test; Last is used for the most recent one.
    /// </summary>
    private readonly Printer printer = new Printer();
    private readonly PaymentDataContext context = new PaymentDataContext();

    /// <summary>
    /// Balancing dishes are recognised by the product number in the settings, not by the open-price
    /// flag.
    /// </summary>
    private static OrderProductItem[] BalancingDishes(Order order) =>
        order.Items.Where(i => i.Product.Number == Settings.Default.ProductNumber && !i.Deleted).ToArray();

    /// <summary>
    /// Stores paper vouchers on the order as the payment-screen handler does, through the pinpad
    /// stand-in, which reads a code's last four digits as its value in cents.
    /// </summary>
    private static string[] StoreVouchers(Order order, params string[] cents)
    {
        var codes = cents.Select(c => $"203{Guid.NewGuid():N}{c}").ToArray();
        TestHost.WithSetting("DebugBradelix", "0", () =>
        {
            foreach (var code in codes)
                PluginHelpers.OrdersStorage.AddVoucherToOrder(order.Id, BradelixPayment.Wrapper.PayVoucher(code, order.Number));
        });
        return codes;
    }

    [Fact]
    public void CardPaymentChargesTheSumInCentsPrintsTheSlipAndKeepsThePanForReports()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            BradelixPayment.bradelixPayment.Pay(12.345m, null, null, Guid.NewGuid(), null, null, host, printer, host.ViewManager, context);
            // 12.345 is printed as IMPORTO 12.34, so the third decimal is dropped rather than
            // rounded up.
            Assert.Equal(new[] { "PAGAMENTO", "TERMINALE 00000001", "IMPORTO 12.34", "TRANSAZIONE ESEGUITA" }, TestHost.Lines(printer.Printed.Single()));
            // A masked card number is kept in the first element of InfoForReports for reports.
            Assert.Equal(("************0001", ""), context.InfoForReports);

            // A zero sum is declined: the processor throws the KO answer text, and a slip showing
            // the refusal is still printed.
            var declined = Assert.Throws<PaymentActionFailedException>(() =>
                BradelixPayment.bradelixPayment.Pay(0m, null, null, Guid.NewGuid(), null, null, host, printer, host.ViewManager, new PaymentDataContext()));
            Assert.Equal(Language.AnswerCode.Format(EnumTransactionResult.KO), declined.Message);
            Assert.Contains("TRANSAZIONE NEGATA", TestHost.Lines(printer.Printed.Last()));
        }
    }

    [Fact]
    public void CardRefundIsAStornoOnThePinpadWithItsSlipAndADeclineIsRefused()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            BradelixPayment.bradelixPayment.ReturnPayment(2.5m, null, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context);
            Assert.Equal(new[] { "STORNO", "TERMINALE 00000001", "IMPORTO 2.50", "TRANSAZIONE ESEGUITA" }, TestHost.Lines(printer.Printed.Single()));
            // A successful refund shows no Ok dialog.
            Assert.DoesNotContain(host.ViewManager.Shown, s => s.Kind == "Ok");

            Assert.Equal(Language.AnswerCode.Format(EnumTransactionResult.KO), Assert.Throws<PaymentActionFailedException>(() =>
                BradelixPayment.bradelixPayment.ReturnPayment(0m, null, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context)).Message);
            Assert.Contains("TRANSAZIONE NEGATA", TestHost.Lines(printer.Printed.Last()));
            // A declined refund shows an Ok dialog with the sum it tried, here 0.
            Assert.Equal(("Ok", "Bradelix Payment", Language.PropablyItsNotLastTransaction.Format(0m)), host.ViewManager.Shown.Last());
        }
    }

    [Fact]
    public void WithoutAPinpadReplyCardPaymentAndRefundFail()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            // Clearing the wrapper leaves the processors with no pinpad reply at all.
            BradelixPayment.Wrapper = null;
            var card = BradelixPayment.bradelixPayment;
            foreach (var call in new Action[]
                     {
                         () => card.Pay(5m, null, null, Guid.NewGuid(), null, null, host, printer, host.ViewManager, context),
                         () => card.ReturnPayment(5m, null, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context)
                     })
                Assert.Equal(Language.OperationNotCompletedOnPinpadNoData, Assert.Throws<PaymentActionFailedException>(call).Message);
            // Both calls fail before anything is printed or written to the context.
            Assert.Empty(printer.Printed);
            Assert.Null(context.CustomData);
        }
    }

    [Fact]
    public void VoucherPaymentLinksTheStoredVouchersKeepsTheChangeAsCreditAndReportsTheVouchers()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            var order = host.NewOrder(10m);
            order.Items.Add(new OrderProductItem { Product = host.Products.Single(p => p.Number == Settings.Default.ProductNumber), OpenPrice = 2m });
            var codes = StoreVouchers(order, "0750", "0450");
            var transaction = Guid.NewGuid();

            // The vouchers 7.50 + 4.50 = 12.00 pay an order of 10 plus a dish of 2; the 2 is
            // stored as the order's discount.
            BradelixPayment.bradelixVoucher.Pay(12m, order, null, transaction, null, null, host, printer, host.ViewManager, context);

            var linked = PluginHelpers.OrdersStorage.GetVouchersByOrderId(order.Id, transactionId: transaction);
            Assert.Equal(codes, linked.Select(v => v.CodeLine));
            Assert.Equal(2m, PluginHelpers.OrdersStorage.GetDiscountByOrderId(order.Id).Value);
            // CustomData holds one JSON entry per voucher, in storage order, with its value and
            // issuer.
            Assert.Equal(new[] { (7.5m, "EDENRED"), (4.5m, "EDENRED") },
                JsonConvert.DeserializeObject<List<VoucherContext>>(context.CustomData).Select(v => (v.Value, v.EmitentCode)));
            // The report info is each code followed by a space, so the string ends with a trailing
            // space.
            Assert.Equal((string.Join(" ", codes) + " ", ""), context.InfoForReports);
        }
    }

    [Fact]
    public void VouchersCannotBeCollectedOrDeletedThroughTheVoucherPayment()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            var voucher = BradelixPayment.bradelixVoucher;
            // Neither collecting data nor deleting the payment is allowed through the voucher
            // processor; both throw with their own messages.
            Assert.Equal(Language.PaymentCantBeRunningBy, Assert.Throws<PaymentActionFailedException>(() =>
                voucher.CollectData(Guid.NewGuid(), Guid.NewGuid(), null, printer, host.ViewManager, context)).Message);
            Assert.Equal(Language.ThisPaymentCantBeDeleteBy, Assert.Throws<PaymentActionFailedException>(() =>
                voucher.OnPaymentDeleting(host.NewOrder(5m), null, null, host, printer, host.ViewManager, context)).Message);
        }
    }

    [Fact]
    public void VoucherRefundAndEmergencyCancelRefundEveryStoredVoucherAndDropTheOrderUnlessOneIsDeclined()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            var (refunded, cancelled) = (host.NewOrder(9m), host.NewOrder(3m));
            var codes = StoreVouchers(refunded, "0500", "0400").Concat(StoreVouchers(cancelled, "0300")).ToArray();

            // A refund and an emergency cancel each refund every voucher stored on their order.
            BradelixPayment.bradelixVoucher.ReturnPayment(9m, refunded.Id, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context);
            BradelixPayment.bradelixVoucher.EmergencyCancelPayment(3m, cancelled.Id, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context);

            // One removal notification per code, for the refunded order first and then the
            // cancelled one.
            Assert.Equal(codes.Select(c => Language.ReturnAllVouchersInOrder_VoucherRemovedSuccessful.Format(c)),
                host.Messages.Where(m => m.Kind == "Notification").Select(m => m.Text));
            foreach (var order in new[] { refunded, cancelled })
            {
                Assert.Empty(PluginHelpers.OrdersStorage.GetVouchersByOrderId(order.Id));
                // With every voucher refunded, neither order keeps a coupon link.
                Assert.False(PluginHelpers.OrdersStorage.CheckOrdersToOrder(order.Id));
            }

            // A refund the pinpad declines fails and keeps the voucher stored.
            var declined = host.NewOrder(1m);
            // A voucher result written directly rather than through StoreVouchers, refunded while
            // DebugBradelix is 0.
            PluginHelpers.OrdersStorage.AddVoucherToOrder(declined.Id, new VoucherResult("OK-000-OK-2030000-1-CARTACEO-T1-0-203-", 1, true));
            TestHost.WithSetting("DebugBradelix", "0", () => Assert.Throws<PaymentActionFailedException>(() =>
                BradelixPayment.bradelixVoucher.ReturnPayment(1m, declined.Id, Guid.NewGuid(), Guid.NewGuid(), null, null, printer, host.ViewManager, context)));
            // The failed refund leaves its voucher in storage.
            Assert.Single(PluginHelpers.OrdersStorage.GetVouchersByOrderId(declined.Id));
        }
    }

    [Fact]
    public void ElectronicVouchersAreChargedWhenAddedThenReportedRefundedAndDeleted()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            var eVoucher = BradelixPayment.bradelixEVoucher;
            var order = host.NewOrder(17m);
            var payment = new OrderPayment { Type = host.PaymentTypes.Single(t => t.PaymentSystemKey == "BradelixEVoucher"), Sum = 17m };
            order.Payments.Add(payment);

            eVoucher.OnPaymentAdded(order, payment, null, host, printer, host.ViewManager, context);
            var transaction = $"talrodex|{payment.Id}";
            // Adding the payment charges three vouchers of 8.00, which turns the 17 entered into 3
            // × 8 = 24.
            Assert.Equal(24m, payment.Sum);
            Assert.Equal(context.CustomData, ((ExternalPaymentItemAdditionalData)payment.AdditionalData).CustomData);
            // The single CustomData entry keeps the count, issuer, total and a transaction id
            // built from the payment id.
            Assert.Equal((3, "CIR", 24m, transaction), JsonConvert.DeserializeObject<List<VoucherContext>>(context.CustomData)
                .Select(v => (v.Count, v.EmitentCode, v.Value, v.TransactionId)).Single());
            // The overpayment of 24 − 17 = 7 becomes a balancing dish.
            Assert.Equal(7m, BalancingDishes(order).Single().ResultSum);
            Assert.Contains("BUONI 3 X 8.00", TestHost.Lines(printer.Printed.Single()));
            Assert.Equal(("************0001", ""), context.InfoForReports);

            eVoucher.Pay(24m, order, payment, Guid.NewGuid(), null, null, host, printer, host.ViewManager, context);
            // Pay reports the stored transaction id in a notification and does not charge again.
            Assert.Equal(("Notification", "Bradelix EVoucher", Language.AddButtonToPaymentScreen_VoucherAddedSuccessful.Format(transaction)), host.Messages.Last());

            eVoucher.ReturnPayment(24m, order.Id, payment.Type.Id, payment.Id, null, null, printer, host.ViewManager, context);
            // Refunding logs one StornoBPE line that carries the transaction id.
            Assert.Single(host.Log.Lines, l => l.Text.StartsWith("StornoBPE ") && l.Text.Contains(transaction));

            order.Items.Add(new OrderProductItem { Product = new Product { Name = "Coffee", Price = 3m }, Price = 3m });
            // With a coffee of 3 the order totals 20, so deleting the payment runs a second storno
            // and resizes the dish to 24 − 20 = 4.
            eVoucher.OnPaymentDeleting(order, payment, null, host, printer, host.ViewManager, context);
            Assert.Equal(2, host.Log.Lines.Count(l => l.Text.StartsWith("StornoBPE ") && l.Text.Contains(transaction)));
            Assert.Equal(4m, BalancingDishes(order).Single().ResultSum);
            // A zero-sum refund is declined with the KO answer.
            Assert.Equal(Language.AnswerCode.Format("KO"), Assert.Throws<PaymentActionFailedException>(() =>
                eVoucher.ReturnPayment(0m, order.Id, payment.Type.Id, payment.Id, null, null, printer, host.ViewManager, context)).Message);
        }
    }

    [Fact]
    public void ElectronicVoucherIsRefusedWhenDeclinedPrepaidWithoutGuestOrRefundedWithoutTransaction()
    {
        var host = TestHost.New();
        using (new BradelixPayment())
        {
            var eVoucher = BradelixPayment.bradelixEVoucher;
            var order = host.NewOrder();
            var payment = new OrderPayment { Type = host.PaymentTypes.Single(t => t.PaymentSystemKey == "BradelixEVoucher") };
            order.Payments.Add(payment);

            // The order and payment have no sum, so the charge is declined with KO.
            Assert.Equal(Language.AnswerCode.Format("KO"), Assert.Throws<PaymentActionFailedException>(() =>
                eVoucher.OnPaymentAdded(order, payment, null, host, printer, host.ViewManager, context)).Message);
            payment.IsPrepay = true;
            // A prepaid payment is refused before any charge is made.
            Assert.Equal(Language.PayOperationCanTWorkFromPrepayments, Assert.Throws<PaymentActionFailedException>(() =>
                eVoucher.OnPaymentAdded(order, payment, null, host, printer, host.ViewManager, context)).Message);
            // No voucher was stored for this payment, so a refund finds no transaction to reverse.
            Assert.Equal(Language.FailedToObtainTransactionInfo, Assert.Throws<PaymentActionFailedException>(() =>
                eVoucher.ReturnPayment(5m, order.Id, payment.Type.Id, payment.Id, null, null, printer, host.ViewManager, context)).Message);
            // Deleting it with no voucher stored runs no storno.
            eVoucher.OnPaymentDeleting(order, payment, null, host, printer, host.ViewManager, context);
            // The deletion leaves no CustomData, no slip and no StornoBPE log line.
            Assert.Null(context.CustomData);
            Assert.Empty(printer.Printed);
            Assert.DoesNotContain(host.Log.Lines, l => l.Text.StartsWith("StornoBPE "));
        }
    }
}
