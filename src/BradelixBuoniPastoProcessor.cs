/*
 * Settles paper meal vouchers already kept in PluginHelpers.OrdersStorage for an order, with no
 * pinpad call at payment time. Pay ties the stored order to the transaction id and records the
 * voucher product line as a discount. It then turns that transaction's stored vouchers into
 * VoucherContext JSON and report text on the payment context. Data collection and deletion always
 * throw, and both the emergency cancel and the refund hand the whole order to
 * ReturnAllVouchersInOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors.Stubs;
using Brarovo.Front.Api.UI;
using Brarovo.Front.Api.SoltaRel.Properties;

namespace Brarovo.Front.Api.SoltaRel
{
internal sealed class BradelixBuoniPastoProcessor : BasePaymentProcessor
{
    public static IPaymentType PaymentType => PluginContext.Operations.GetPaymentTypes()
        .LastOrDefault(pType => pType.Kind == PaymentTypeKind.BonusCard && PluginContext.Operations.GetPaymentSystemKey(pType) == key);
    public static string name = "Bradelix Voucher";
    private static readonly string key = "BradelixVoucher";
    private readonly System.Reactive.Disposables.CompositeDisposable _subscriptions;

    public BradelixBuoniPastoProcessor()
    {
        try
        {
            PluginHelpers.GetAdditionalDishToMealVoucher();
        }
        catch
        {
            PluginContext.Operations.AddErrorMessage(Language.Product0WithOpenPriceNotConfiguredDonTForgetCreateThisProductAndWriteIntoConfigurationFile.Format(Settings.Default.ProductNumber), name);
            PluginContext.Log.Error($"Product \"{Settings.Default.ProductNumber}\" with open price not configured. ");
        }
        _subscriptions = new System.Reactive.Disposables.CompositeDisposable();
        paymentSystemName = name;
        paymentSystemKey = key;
    }

    public override void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        // Always throws, so this payment cannot be started through the standard data-collection
        // step.
        throw new PaymentActionFailedException(Language.PaymentCantBeRunningBy);
    }
    public override void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        // Always throws, so the POS cannot delete this payment item through the deletion callback.
        throw new PaymentActionFailedException(Language.ThisPaymentCantBeDeleteBy);
    }
    public override void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {

        // Must run before the voucher query below, which selects vouchers by this same transaction
        // id. When OrdersStorage is null, every storage step is skipped and no custom data is
        // written.
        PluginHelpers.OrdersStorage?.UpdateOrder(order.Id, transactionId: transactionId);
        // The constructor's catch shows this lookup can throw; here the exception propagates out
        // of Pay.
        var voucherProductId = PluginHelpers.GetAdditionalDishToMealVoucher().Id;
        var voucherDiscount = 0M;
        // Only the first line of the voucher product counts: lines of 5.00 and 3.00 give a
        // discount of 5.00.
        foreach (var orderItem in order.Items)
        {
            if (orderItem is IOrderProductItem productItem && productItem.Product.Id == voucherProductId)
            {
                voucherDiscount = productItem.ResultSum;
                break;
            }
        }
        // A zero total, including when no such line exists, leaves the stored discount unchanged.
        if (voucherDiscount > 0M)
        {
            PluginHelpers.OrdersStorage?.UpdateOrderDiscount(order.Id, voucherDiscount);
        }
        var vouchers = PluginHelpers.OrdersStorage?.GetVouchersByOrderId(order.Id, transactionId: transactionId);
        var voucherContexts = new List<VoucherContext>();
        var vouchersCode = string.Empty;
        if (vouchers != null && vouchers.Count > 0)
        {
            foreach (var voucher in vouchers)
            {
                // Each stored voucher counts as one, and GuestId stays unset.
                voucherContexts.Add(new VoucherContext() {Count = 1, EmitentCode = voucher.IssuerDesc, Value = voucher.Value, TransactionId = voucher.TransactionId});
                // Codes are joined with a trailing space, so codes A and B give "A B ".
                vouchersCode = vouchersCode + voucher.CodeLine + " ";
            }

            var customData = JsonConvert.SerializeObject(voucherContexts);
            PluginContext.Log.Debug(customData);
            context.SetCustomData(customData);

            context.SetInfoForReports(vouchersCode , "");
        }
        
    }
    public override void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        // Ignores sum and transaction id and returns every voucher of the order; a null orderId
        // throws InvalidOperationException from .Value.
        BradelixPayment.Wrapper?.ReturnAllVouchersInOrder(orderId.Value, PluginContext.Operations, viewManager, name);
    }
    public override void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        BradelixPayment.Wrapper?.ReturnAllVouchersInOrder(orderId.Value, PluginContext.Operations, viewManager, name);
    }
    public override void Dispose()
    {
        _subscriptions?.Dispose();
    }
}
}
