/*
 * Takes a snapshot of a payment item's amount, status, flags and id as plain settable properties,
 * copying each value once in the constructor.
 */
namespace Brarovo.Front.Api.SoltaRel
{
    public class PaymentItem
    {
        public decimal Sum { get; set; }

        public Brarovo.Front.Api.Data.Orders.PaymentStatus Status { get; set; }

        public bool IsPreliminary { get; set; }

        public bool IsExternal { get; set; }

        public bool IsFiscalizedExternally { get; set; }

        public bool IsProcessedExternally { get; set; }

        public bool IsPrepay { get; set; }

        public System.Guid Id { get; set; }

        public PaymentItem(Brarovo.Front.Api.Data.Payments.IPaymentItem item)
        {
            // A null source does not throw: every property keeps its type's default, so the result
            // can't be told apart from an item whose values are all defaults.
            if (item == null) { return; }
            Sum = item.Sum;
            Status = item.Status;
            IsPreliminary = item.IsPreliminary;       
            IsExternal = item.IsExternal;
            IsFiscalizedExternally = item.IsFiscalizedExternally;
            IsProcessedExternally = item.IsProcessedExternally;
            IsPrepay = item.IsPrepay;
            Id = item.Id;
        }
    }
}
