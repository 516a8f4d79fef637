// Stands in for the host's order data: orders, their items, guests, discounts and removal types.
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;

namespace Brarovo.Front.Api.Data.Orders;

public enum OrderStatus { New, Bill, Closed }

public enum OrderItemStatus { Added, Printed }

public enum PaymentStatus { New, Processed }

public enum WriteoffType { None, Cafe }

public interface IOrder
{
    Guid Id { get; }
    int Number { get; }
    OrderStatus Status { get; }
    DateTime OpenTime { get; }
    DateTime? CloseTime { get; }
    IUser Waiter { get; }
    decimal ResultSum { get; }
    IReadOnlyList<IOrderRootItem> Items { get; }
    IReadOnlyList<IOrderGuestItem> Guests { get; }
    IReadOnlyList<IPaymentItem> Payments { get; }
    IReadOnlyList<IDiscountItem> Discounts { get; }
}

public interface IOrderRootItem
{
}

public interface IOrderProductItem : IOrderRootItem
{
    IProduct Product { get; }
    OrderItemStatus Status { get; }
    bool Deleted { get; }
    decimal ResultSum { get; }
}

public interface IOrderGuestItem
{
}

public interface IDiscountType
{
    Guid Id { get; }
    string Name { get; }
    bool Deleted { get; }
}

public interface IDiscountItem
{
    IDiscountType DiscountType { get; }
}

public interface IRemovalType
{
    WriteoffType WriteoffType { get; }
}
