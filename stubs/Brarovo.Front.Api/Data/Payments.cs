// Stands in for the host's payment data: payment types, payment items and the payment data context.
using System;
using Brarovo.Front.Api.Data.Orders;

namespace Brarovo.Front.Api.Data.Payments;

public enum PaymentTypeKind { Cash, Card, BonusCard }

public enum FiscalPaymentTypeGroup { Fiscal, NonFiscal }

public interface IPaymentType
{
    Guid Id { get; }
    PaymentTypeKind Kind { get; }
}

public interface IPaymentItem
{
    Guid Id { get; }
    IPaymentType Type { get; }
    decimal Sum { get; }
    PaymentStatus Status { get; }
    bool IsPreliminary { get; }
    bool IsExternal { get; }
    bool IsFiscalizedExternally { get; }
    bool IsProcessedExternally { get; }
    bool IsPrepay { get; }
    Guid? GuestId { get; }
    PaymentItemAdditionalData AdditionalData { get; }
}

public class PaymentItemAdditionalData
{
}

public class ExternalPaymentItemAdditionalData : PaymentItemAdditionalData
{
    public string CustomData { get; set; }
}

public interface IPaymentDataContext
{
    string GetCustomData();
    void SetCustomData(string customData);
    void SetInfoForReports(string info, string additionalInfo);
}
