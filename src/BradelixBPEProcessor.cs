/*
 * Runs an electronic meal-voucher payment on the pinpad through BradelixPayment.Wrapper and keeps
 * the voucher result in the payment's data context. OnPaymentAdded does the pinpad charge and
 * stores one VoucherContext as JSON in both the context and the payment item. It then resizes the
 * item to the voucher value and recalculates add-ons. Pay, ReturnPayment and OnPaymentDeleting
 * read the stored voucher back through PluginHelpers.GetVoucherResult, so the refund path depends
 * on OnPaymentAdded having stored it; without a stored transaction id, ReturnPayment throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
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
internal sealed class BradelixBPEProcessor : BasePaymentProcessor
{
    /// <summary>
    /// Looks up the payment types on every access and returns the last bonus-card type mapped to
    /// this processor's key, or null when there is none.
    /// </summary>
    public static IPaymentType PaymentType => PluginContext.Operations.GetPaymentTypes()
        .LastOrDefault(pType => pType.Kind == PaymentTypeKind.BonusCard && PluginContext.Operations.GetPaymentSystemKey(pType) == key);

    public static string name = "Bradelix EVoucher";
    private static readonly string key = "BradelixEVoucher";
    private readonly System.Reactive.Disposables.CompositeDisposable _subscriptions;

    public BradelixBPEProcessor()
    {
        // A missing open-price voucher product is reported to the operator and logged, but
        // construction carries on and the processor is still created.
        try
        {
            PluginHelpers.GetAdditionalDishToMealVoucher();
        }
        catch
        {
            PluginContext.Operations.AddErrorMessage(Language.Product0WithOpenPriceNotConfiguredDonTForgetCreateThisProductAndWriteIntoConfigurationFile.Format(Settings.Default.ProductNumber),name);
            PluginContext.Log.Error($"Product \"{Settings.Default.ProductNumber}\" with open price not configured. ");
        }
        _subscriptions = new System.Reactive.Disposables.CompositeDisposable();
        paymentSystemName = name;
        paymentSystemKey = key;
    }

    public override void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.OnPaymentDeleting :: Started.");

        var pointOfSale = operationService.GetHostTerminalPointsOfSale().FirstOrDefault();
        var vouchers = PluginHelpers.GetVoucherResult(context);
        if (vouchers != null && vouchers.Count > 0)
        {
            // The payment item id is passed as the transaction id, but ReturnPayment refunds by
            // the stored voucher's TransactionId. If that refund throws, the add-on recalculation
            // below is skipped and the deletion fails.
            ReturnPayment(paymentItem.Sum, order.Id, paymentItem.Type.Id, paymentItem.Id, pointOfSale, cashier, printer,viewManager, context);
        }

        // Add-ons are recalculated with the first stored voucher's value, or zero when the context
        // holds no voucher.
        PluginHelpers.RecalculateAddons(order.Id, operationService, vouchers?.FirstOrDefault()?.Value ?? default(decimal));
        PluginContext.Log.Info($"{PaymentSystemName}.OnPaymentDeleting :: Completed.");
    }
    public override void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.OnPaymentAdded :: Started.");
        viewManager.ChangeProgressBarMessage(Language.RunningOperationOnPinpad);

        // A prepayment is accepted only when it is tied to a guest.
        if (paymentItem.IsPrepay)
        {
            if (!paymentItem.GuestId.HasValue)
            {
                throw new PaymentActionFailedException(Language.PayOperationCanTWorkFromPrepayments);
            }
        }

        // Charges the whole order's ResultSum, not the item sum. A null result, from a missing
        // wrapper or no pinpad reply, falls through to the throw at the end.
        var payResult = BradelixPayment.Wrapper?.PaymentBPE(order.ResultSum, paymentItem.Id);
        if (payResult != null)
        {
            PluginContext.Log.Debug(payResult);
            // A declined charge throws before any custom data or sum change is written.
            if (payResult.TransactionResult != EnumTransactionResult.OK)
            {
                PluginContext.Log.Info($"{PaymentSystemName}.Pay :: OnPaymentAdded.");
                throw new PaymentActionFailedException(Language.AnswerCode.Format(payResult.ResultCode));
            }
            // Wrapped in a one-element list so the JSON has the same list shape that the
            // meal-voucher processor writes for several vouchers.
            var customData = JsonConvert.SerializeObject(new List<VoucherContext>() { new VoucherContext(){GuestId = paymentItem.GuestId, Count = payResult.Count, EmitentCode = payResult.IssuerDescription.ToString(), Value = payResult.Value,TransactionId = payResult.TransactionId} });
            PluginContext.Log.Debug(customData);
            context.SetCustomData(customData);
            var editSession = operationService.CreateEditSession(); 
            editSession.ChangePaymentItemCustomData(customData, paymentItem, operationService.GetOrderById(order.Id));
            // Replaces the item's amount with what the voucher covered: for a 25.00 order and an
            // 8.00 voucher, the payment item becomes 8.00, with all three amount arguments set to
            // that value.
            editSession.ChangePaymentItemSum(payResult.Value, payResult.Value, payResult.Value, paymentItem, operationService.TryGetOrderById(order.Id));
            // Both edits are submitted together in one edit session.
            operationService.SubmitChanges(editSession);
            context.SetInfoForReports(payResult.PAN, "");

            // Add-ons are recalculated only after the new item sum has been submitted.
            PluginHelpers.RecalculateAddons(order.Id, operationService, payResult.Value);
            printer.Print(payResult.ReceiptSlip);
            PluginContext.Log.Info($"{PaymentSystemName}.OnPaymentAdded :: Completed.");
            return;
        }

        PluginContext.Log.Error($"{PaymentSystemName}.OnPaymentAdded :: Operation failed. No data was received from the pinpad.");
        throw new PaymentActionFailedException(Language.OperationNotCompletedOnPinpadNoData);
    }
    public override void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.Pay :: Started.");

        // No pinpad call happens here because the charge already ran in OnPaymentAdded; Pay only
        // confirms a stored voucher to the operator.
        var vouchers = PluginHelpers.GetVoucherResult(context);

        if (vouchers != null && vouchers.Count > 0)
        {
            operationService.AddNotificationMessage(Language.AddButtonToPaymentScreen_VoucherAddedSuccessful.Format(vouchers.FirstOrDefault().TransactionId), PaymentSystemName, TimeSpan.FromSeconds(20));
        }
        PluginContext.Log.Info($"{PaymentSystemName}.Pay :: Completed.");
    }

    public override void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.ReturnPayment :: Started.");
        viewManager.ChangeProgressBarMessage(Language.RunningOperationOnPinpad);

        var vouchers = PluginHelpers.GetVoucherResult(context);
        // The first stored voucher must carry a non-empty TransactionId, since that id is what the
        // storno targets.
        if (vouchers != null && vouchers.Count > 0 && !string.IsNullOrEmpty(vouchers.FirstOrDefault().TransactionId))
        {
            // A storno the terminal declines, or that gets no reply, fails the refund.
            var voidResult = BradelixPayment.Wrapper?.StornoBPE(sum, vouchers.FirstOrDefault().TransactionId);
            if (voidResult == null)
                throw new PaymentActionFailedException(Language.OperationNotCompletedOnPinpadNoData);
            if (voidResult.TransactionResult != EnumTransactionResult.OK)
                throw new PaymentActionFailedException(Language.AnswerCode.Format(voidResult.ResultCode));
        }
        else
        {
            PluginContext.Log.Error($"{PaymentSystemName}.ReturnPayment :: Failed to obtain transaction information to complete a refund");
            // Reached when the context holds no voucher, for example when OnPaymentAdded never
            // stored one.
            throw new PaymentActionFailedException(Language.FailedToObtainTransactionInfo);
        }

        PluginContext.Log.Info($"{PaymentSystemName}.ReturnPayment :: Completed.");
    }

    public override void Dispose()
    {
        _subscriptions?.Dispose();
    }
}
}
