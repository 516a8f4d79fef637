/*
 * Runs card payments and refunds on the pinpad through BradelixPayment.Wrapper, by amount. Pay and
 * ReturnPayment follow the same steps: show a pinpad message, call the wrapper and print the
 * returned slip. They then throw PaymentActionFailedException when the reply is missing or not OK.
 * Only a successful Pay writes the card PAN into the report info, and the class keeps no state
 * beyond its name and key.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.SoltaRel
{
    internal sealed class BradelixPaymentProcessor : BasePaymentProcessor
{
    /// <summary>
    /// Same lookup as the other processors: the last bonus-card payment type mapped to this key, or
    /// null.
    /// </summary>
    public static IPaymentType PaymentType => PluginContext.Operations.GetPaymentTypes()
        .LastOrDefault(pType => pType.Kind == PaymentTypeKind.BonusCard && PluginContext.Operations.GetPaymentSystemKey(pType) == key);

    public static string name = "Bradelix Payment";
    private static readonly string key = "BradelixPayment";

    public BradelixPaymentProcessor()
    {
        paymentSystemName = name;
        paymentSystemKey = key;
    }
    public override void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.ReturnPayment :: Started.");

        viewManager.ChangeProgressBarMessage(Language.RunningOperationOnPinpad);

        // Only the amount is sent; no transaction id identifies which payment is being refunded.
        var returnPaymentResult = BradelixPayment.Wrapper?.ReturnPayment(sum);
        if (returnPaymentResult != null)
        {
            PluginContext.Log.Debug(returnPaymentResult);

            viewManager.ChangeProgressBarMessage(Language.BillPrinting);
            // The slip is printed before the result is checked, so a declined refund still prints
            // its slip.
            printer.Print(returnPaymentResult.ReceiptSlip);
            // A declined refund shows a popup and then throws, so the POS does not record the
            // refund.
            if (returnPaymentResult.TransactionResult != EnumTransactionResult.OK)
            {
                PluginContext.Log.Info($"{PaymentSystemName}.ReturnPayment :: Failed.");
                // The popup text is built from the refunded sum and is shown before the exception.
                viewManager.ShowOkPopup(PaymentSystemName, Language.PropablyItsNotLastTransaction.Format(sum));
                // Formats the TransactionResult value, not a result code.
                throw new PaymentActionFailedException(Language.AnswerCode.Format(returnPaymentResult.TransactionResult));
            }
        }
        else
        {
            PluginContext.Log.Error($"{PaymentSystemName}.ReturnPayment :: Operation failed. No data was received from the pinpad.");
            throw new PaymentActionFailedException(Language.OperationNotCompletedOnPinpadNoData);
        }

        PluginContext.Log.Info($"{PaymentSystemName}.ReturnPayment :: Completed.");
    }
    public override void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
        PluginContext.Log.Info($"{PaymentSystemName}.Pay :: Started.");

        viewManager.ChangeProgressBarMessage(Language.RunningOperationOnPinpad);

        // Null when the wrapper is missing or the pinpad sends nothing, which leads to the else
        // branch.
        var payResult = BradelixPayment.Wrapper?.Pay(sum);
        if (payResult != null)
        {
            PluginContext.Log.Debug(payResult);

            viewManager.ChangeProgressBarMessage(Language.BillPrinting);
            // As with the refund, the slip prints whether or not the charge was approved.
            printer.Print(payResult.ReceiptSlip);
            if (payResult.TransactionResult != EnumTransactionResult.OK)
            {
                PluginContext.Log.Info($"{PaymentSystemName}.Pay :: Failed.");
                throw new PaymentActionFailedException(Language.AnswerCode.Format(payResult.TransactionResult));
            }
            // Only approved payments reach this line and record the card PAN.
            context.SetInfoForReports(payResult.PAN, "");
        }
        else
        {
            PluginContext.Log.Error($"{PaymentSystemName}.Pay :: Operation failed. No data was received from the pinpad.");
            throw new PaymentActionFailedException(Language.OperationNotCompletedOnPinpadNoData);
        }

        PluginContext.Log.Info($"{PaymentSystemName}.Pay :: Completed.");
    }
}
}
