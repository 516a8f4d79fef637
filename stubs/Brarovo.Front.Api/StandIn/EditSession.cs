// Stands in for the host's edit session: records each change and applies them all on submit.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.StandIn;

internal sealed class EditSession : IEditSession, ISubmittedEntities
{
    private readonly List<Action> changes = new List<Action>();

    public bool HasChanges => changes.Count > 0;

    /// <summary>Applies the recorded changes; the stubs then give the entities they created.</summary>
    internal ISubmittedEntities Submit()
    {
        foreach (var change in changes)
            change();
        changes.Clear();
        return this;
    }

    public IOrderProductItem Get(INewOrderProductItemStub stub) => ((Stub<OrderProductItem>)stub).Entity;
    public IPaymentItem Get(INewPaymentItemStub stub) => ((Stub<OrderPayment>)stub).Entity;

    public INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize size)
    {
        var stub = new Stub<OrderProductItem>(new OrderProductItem
            { Product = (Product)product, Price = ((Product)product).Price, Amount = amount, Guest = (Guest)guest });
        changes.Add(() => ((Order)order).Items.Add(stub.Entity));
        return stub;
    }

    public void SetOpenPrice(decimal price, INewOrderProductItemStub item, IOrder order) =>
        changes.Add(() => ((Stub<OrderProductItem>)item).Entity.OpenPrice = price);

    public void DeleteOrderItem(IOrder order, IOrderRootItem item) =>
        changes.Add(() => ((Order)order).Items.Remove((OrderProductItem)item));

    /// <summary>Printed items stay on the order, marked deleted.</summary>
    public void DeletePrintedOrderItems(string comment, WriteoffOptions writeoffOptions, IOrder order, IEnumerable<IOrderRootItem> items)
    {
        var list = items.Cast<OrderProductItem>().ToList();
        changes.Add(() => list.ForEach(i => i.Deleted = true));
    }

    public INewPaymentItemStub AddExternalPaymentItem(decimal sum, bool isPrepay, PaymentItemAdditionalData additionalData,
        IOrderGuestItem guest, IPaymentType paymentType, IOrder order)
    {
        var stub = new Stub<OrderPayment>(new OrderPayment
        {
            Sum = sum, IsPrepay = isPrepay, IsExternal = true, GuestId = ((Guest)guest)?.Id, Type = (PaymentType)paymentType,
            AdditionalData = additionalData ?? new ExternalPaymentItemAdditionalData()
        });
        changes.Add(() => ((Order)order).Payments.Add(stub.Entity));
        return stub;
    }

    public void DeleteExternalPaymentItem(IPaymentItem item, IOrder order) =>
        changes.Add(() => ((Order)order).Payments.Remove((OrderPayment)item));

    public void ChangePaymentItemSum(decimal sum, decimal tipsSum, decimal chequeSum, INewPaymentItemStub item, IOrder order) =>
        changes.Add(() => ((Stub<OrderPayment>)item).Entity.Sum = sum);

    public void ChangePaymentItemSum(decimal sum, decimal tipsSum, decimal chequeSum, IPaymentItem item, IOrder order) =>
        changes.Add(() => ((OrderPayment)item).Sum = sum);

    public void ChangePaymentItemCustomData(string customData, INewPaymentItemStub item, IOrder order) =>
        changes.Add(() => SetCustomData(((Stub<OrderPayment>)item).Entity, customData));

    public void ChangePaymentItemCustomData(string customData, IPaymentItem item, IOrder order) =>
        changes.Add(() => SetCustomData((OrderPayment)item, customData));

    private static void SetCustomData(OrderPayment payment, string customData) =>
        payment.AdditionalData = new ExternalPaymentItemAdditionalData { CustomData = customData };

    public void AddFlexibleSumDiscount(decimal sum, IDiscountType discountType, IOrder order) =>
        changes.Add(() => ((Order)order).Discounts.Add(new Discount { DiscountType = (DiscountType)discountType, Sum = sum }));

    public void DeleteDiscount(IDiscountItem discount, IOrder order) =>
        changes.Add(() => ((Order)order).Discounts.Remove((Discount)discount));

    private sealed class Stub<T> : INewOrderProductItemStub, INewPaymentItemStub
    {
        public Stub(T entity) => Entity = entity;
        public T Entity { get; }
    }
}
