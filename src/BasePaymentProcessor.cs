/*
 * Gives payment processors a default IPaymentProcessor so that each subclass overrides only the
 * callbacks it handles. Subclasses assign the two protected fields in their constructors, and the
 * public properties read them back. Most callbacks have empty bodies and finish without doing
 * anything. CanPaySilently reports false, and OnPreliminaryPaymentEditing,
 * ReturnPaymentWithoutOrder and ReturnPaymentSilently throw NotSupportedException.
 */
using System;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.SoltaRel
{
internal abstract class BasePaymentProcessor : IPaymentProcessor
{
    /// <summary>
    /// Null until a subclass constructor assigns it; the Bradelix processors set it to their static
    /// key.
    /// </summary>
    protected string paymentSystemKey;
    protected string paymentSystemName;


    public string PaymentSystemKey => paymentSystemKey;
    public string PaymentSystemName => paymentSystemName;

    public virtual bool CanPaySilently(
        decimal sum,
        Guid? orderId,
        Guid paymentTypeId,
        IPaymentDataContext context)
    {
        // Declines silent payment for any sum, order or payment type unless a subclass overrides
        // this.
        return false;
    }

    public virtual void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer,
        IViewManager viewManager,
        IPaymentDataContext context)
    {
    }

    public virtual void Dispose()
    {
    }


    /// <summary>
    /// With an empty body, an emergency cancel reports success without touching any device unless a
    /// subclass overrides it.
    /// </summary>
    public virtual void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager,
        IPaymentDataContext context)
    {
    }

    public virtual void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId,
        Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
    {
    }

    public virtual void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier,
        IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager,
        IPaymentDataContext context)
    {
    }

    public virtual bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier,
        IOperationService operationService, IReceiptPrinter printer,
        IViewManager viewManager, IPaymentDataContext context)
    {
        // Throws instead of returning true or false, so a processor must override this before
        // preliminary editing can be used with it.
        throw new NotSupportedException();
    }

    /// <summary>
    /// A Pay that is not overridden finishes without charging anything; the Bradelix processors
    /// override it.
    /// </summary>
    public virtual void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier,
        IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager,
        IPaymentDataContext context)
    {
    }

    public virtual void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier,
        IReceiptPrinter printer, IPaymentDataContext context)
    {
    }

    public virtual void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier,
        IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
    }

    public virtual void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId,
        IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager)
    {
        throw new NotSupportedException();
    }

    public virtual void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier,
        IOperationService operationService,
        IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
    {
    }

    public virtual void ReturnPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
        IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
    {
        // The default ReturnPayment is an empty no-op, but the silent refund throws when not
        // overridden.
        throw new NotSupportedException();
    }
}
}
