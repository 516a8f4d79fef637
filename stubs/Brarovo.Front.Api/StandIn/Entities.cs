// Stands in for the host's entities: orders with their items, guests, payments and discounts,
// products, payment, discount and removal types, users.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;

namespace Brarovo.Front.Api.StandIn;

public sealed class Order : IOrder
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public int Number { get; set; }
    public OrderStatus Status { get; set; } = OrderStatus.New;
    public DateTime OpenTime { get; set; } = DateTime.Now;
    public DateTime? CloseTime { get; set; }
    public User Waiter { get; set; } = new User();
    public List<OrderProductItem> Items { get; } = new List<OrderProductItem>();
    public List<Guest> Guests { get; } = new List<Guest>();
    public List<OrderPayment> Payments { get; } = new List<OrderPayment>();
    public List<Discount> Discounts { get; } = new List<Discount>();

    /// <summary>Sum of the items not deleted, less the discounts.</summary>
    public decimal ResultSum => Items.Where(i => !i.Deleted).Sum(i => i.ResultSum) - Discounts.Sum(d => d.Sum);

    IUser IOrder.Waiter => Waiter;
    // The plugin reads copies, so it may submit edits while it walks them.
    IReadOnlyList<IOrderRootItem> IOrder.Items => Items.ToArray();
    IReadOnlyList<IOrderGuestItem> IOrder.Guests => Guests.ToArray();
    IReadOnlyList<IPaymentItem> IOrder.Payments => Payments.ToArray();
    IReadOnlyList<IDiscountItem> IOrder.Discounts => Discounts.ToArray();
}

public sealed class OrderProductItem : IOrderProductItem
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public Product Product { get; set; }
    public Guest Guest { get; set; }
    public decimal Amount { get; set; } = 1;
    public decimal Price { get; set; }
    /// <summary>When set, replaces the price.</summary>
    public decimal? OpenPrice { get; set; }
    public OrderItemStatus Status { get; set; } = OrderItemStatus.Added;
    public bool Deleted { get; set; }
    public decimal ResultSum => Amount * (OpenPrice ?? Price);
    IProduct IOrderProductItem.Product => Product;
}

public sealed class Guest : IOrderGuestItem
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
}

public sealed class OrderPayment : IPaymentItem
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public PaymentType Type { get; set; }
    public decimal Sum { get; set; }
    public PaymentStatus Status { get; set; }
    public bool IsPreliminary { get; set; }
    public bool IsExternal { get; set; }
    public bool IsFiscalizedExternally { get; set; }
    public bool IsProcessedExternally { get; set; }
    public bool IsPrepay { get; set; }
    public Guid? GuestId { get; set; }
    public PaymentItemAdditionalData AdditionalData { get; set; } = new ExternalPaymentItemAdditionalData();
    IPaymentType IPaymentItem.Type => Type;
}

public sealed class Discount : IDiscountItem
{
    public DiscountType DiscountType { get; set; }
    public decimal Sum { get; set; }
    IDiscountType IDiscountItem.DiscountType => DiscountType;
}

public sealed class DiscountType : IDiscountType
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
    public bool Deleted { get; set; }
}

public sealed class RemovalType : IRemovalType
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
    public WriteoffType WriteoffType { get; set; }
}

public sealed class Product : IProduct
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
    public string Number { get; set; } = "";
    public decimal Price { get; set; }
    public bool CanSetOpenPrice { get; set; }
    public ProductType Type { get; set; } = ProductType.Dish;
}

public sealed class PaymentType : IPaymentType
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = "";
    public PaymentTypeKind Kind { get; set; }
    /// <summary>Key of the payment system that serves this type; null for the host's own types.</summary>
    public string PaymentSystemKey { get; set; }
}

public sealed class User : IUser
{
    public string Name { get; set; } = "";
}
