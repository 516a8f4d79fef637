// Stands in for the host's order editors: edit sessions, the stubs of entities they create and the
// entities handed back on submit.
using System.Collections.Generic;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.Editors.Stubs
{
    public interface INewOrderProductItemStub
    {
    }

    public interface INewPaymentItemStub
    {
    }
}

namespace Brarovo.Front.Api.Editors
{
    public interface IEditSession
    {
        bool HasChanges { get; }
        INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize size);
        void SetOpenPrice(decimal price, INewOrderProductItemStub item, IOrder order);
        void DeleteOrderItem(IOrder order, IOrderRootItem item);
        void DeletePrintedOrderItems(string comment, WriteoffOptions writeoffOptions, IOrder order, IEnumerable<IOrderRootItem> items);
        INewPaymentItemStub AddExternalPaymentItem(decimal sum, bool isPrepay, PaymentItemAdditionalData additionalData,
            IOrderGuestItem guest, IPaymentType paymentType, IOrder order);
        void DeleteExternalPaymentItem(IPaymentItem item, IOrder order);
        void ChangePaymentItemSum(decimal sum, decimal tipsSum, decimal chequeSum, INewPaymentItemStub item, IOrder order);
        void ChangePaymentItemSum(decimal sum, decimal tipsSum, decimal chequeSum, IPaymentItem item, IOrder order);
        void ChangePaymentItemCustomData(string customData, INewPaymentItemStub item, IOrder order);
        void ChangePaymentItemCustomData(string customData, IPaymentItem item, IOrder order);
        void AddFlexibleSumDiscount(decimal sum, IDiscountType discountType, IOrder order);
        void DeleteDiscount(IDiscountItem discount, IOrder order);
    }

    public interface ISubmittedEntities
    {
        IOrderProductItem Get(INewOrderProductItemStub stub);
        IPaymentItem Get(INewPaymentItemStub stub);
    }

    public sealed class WriteoffOptions
    {
        private WriteoffOptions(IRemovalType removalType) => RemovalType = removalType;
        internal IRemovalType RemovalType { get; }
        public static WriteoffOptions WithoutWriteoff(IRemovalType removalType) => new WriteoffOptions(removalType);
    }
}
