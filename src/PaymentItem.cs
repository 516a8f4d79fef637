namespace Brarovo.Front.Api.SoltaRel
{
    public class PaymentItem
    {
        /// <summary>
        /// new decimal() is zero, new bool() is false and new Guid() is Guid.Empty.
        /// </summary>
        public decimal Sum { get; set; } = new decimal();

        public Brarovo.Front.Api.Data.Orders.PaymentStatus Status { get; set; } = new Brarovo.Front.Api.Data.Orders.PaymentStatus();

        public bool IsPreliminary { get; set; } = new bool();

        public bool IsExternal { get; set; } = new bool();

        public bool IsFiscalizedExternally { get; set; } = new bool();

        public bool IsProcessedExternally { get; set; } = new bool();

        public bool IsPrepay { get; set; } = new bool();

        public System.Guid Id { get; set; } = new System.Guid();

        /// <summary>
        /// Copies one point-of-sale payment record field by field. A null item leaves every
        /// property at its default: zero Sum, default Status, all flags false and an empty Id.
        /// </summary>
        public PaymentItem(Brarovo.Front.Api.Data.Payments.IPaymentItem item)
        {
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
