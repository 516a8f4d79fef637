/*
 * Static helpers for a front-end plugin that takes meal vouchers as payment. They find the
 * configured open-price addon dish and keep it priced at any surplus of voucher value over what is
 * still owed. They also replace, delete and refund voucher payments, check pinpad results, parse
 * voucher data strings and print a ticket for leftover credit. Shared state is the static
 * OrdersStorage, which records vouchers and orders per order id. RecalculateAddons always removes
 * existing addon dishes before adding a new one. FixAllPaymentByVoucher rebuilds the voucher
 * payment from storage and then calls RecalculateAddons, so the addon follows the new payment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Editors.Stubs;
using Brarovo.Front.Api.UI;
using Language = Brarovo.Front.Api.SoltaRel.Resources.Language;

namespace Brarovo.Front.Api.SoltaRel
{
    using Data.Organization.Sections;
    using static Settings;

    internal static class PluginHelpers
    {
        public const string BradelixIcon =
            "M252.885 30.173 C 207.704 42.304,170.730 52.817,170.719 53.535 C 170.709 54.253,178.258 57.005,187.495 59.650 C 256.416 79.389,311.036 133.140,333.996 203.822 C 337.866 215.732,341.641 223.758,342.386 221.656 C 349.512 201.558,387.261 56.598,387.261 49.331 C 387.261 28.742,365.022 7.341,344.185 7.880 C 339.151 8.010,298.066 18.042,252.885 30.173 M81.769 80.224 C 38.655 89.983,21.795 112.742,35.977 142.039 C 42.334 155.170,55.699 164.840,70.064 166.704 C 81.715 168.216,250.999 123.025,250.745 118.471 C 250.478 113.682,210.421 91.612,189.908 84.952 C 164.159 76.592,108.556 74.162,81.769 80.224 M254.976 228.662 C 242.014 274.554,230.874 314.052,230.222 316.435 C 226.597 329.676,241.990 355.432,257.326 361.784 C 328.890 391.427,352.246 251.094,291.143 158.599 C 286.283 151.242,281.460 145.223,280.426 145.223 C 279.391 145.223,267.939 182.771,254.976 228.662";

        internal static string VersionDB = "007";

        internal static BradelixCounter BradelixCounter;

        /// <summary>
        /// May be null. Every use in this class goes through ?. or a null check, so a null storage
        /// reads as no stored vouchers or orders.
        /// </summary>
        internal static OrdersStorage OrdersStorage;

        /// <summary>
        /// Статическая скидка Bradelix
        /// </summary>
        internal static IDiscountType BradelixDiscount;

        /// <summary>
        /// Maps an issuer code string to a display name through the switch below. Codes not listed,
        /// such as "205" or "211", and a null code match no case and return the empty string.
        /// </summary>
        internal static string GetIssuerDescByCode(string issuerCode)
        {
            var issuerDesc = string.Empty;
            switch (issuerCode)
            {
                case "201":
                    issuerDesc = "BLUETICKET";
                    break;
                case "202":
                    issuerDesc = "DAY";
                    break;
                case "203":
                    issuerDesc = "EDENRED";
                    break;
                case "204":
                    issuerDesc = "PELLEGRINI";
                    break;
                case "206":
                    issuerDesc = "REPAS";
                    break;
                case "207":
                    issuerDesc = "RISTOMAT";
                    break;
                case "208":
                    issuerDesc = "SODEXO";
                    break;
                case "209":
                    issuerDesc = "AGAPE";
                    break;
                case "210":
                    issuerDesc = "Lunch Time";
                    break;
                case "212":
                    issuerDesc = "EP";
                    break;
                case "213":
                    issuerDesc = "Yes!Ticket";
                    break;
                case "214":
                    issuerDesc = "PassShopping";
                    break;
                case "215":
                    issuerDesc = "MIG";
                    break;
            }
            return issuerDesc;
        }

        /// <summary>
        /// Picks the first active product that allows an open price, is a dish and has Number equal
        /// to Default.ProductNumber. If none matches, it throws a plain Exception with a localized
        /// message. Callers invoke it inside loops, so each call queries the active products again.
        /// </summary>
        internal static IProduct GetAdditionalDishToMealVoucher()
        {
            var specialProduct =
                PluginContext.Operations.GetActiveProducts().FirstOrDefault(prod =>
                    prod.CanSetOpenPrice && prod.Number.Equals(Default.ProductNumber) &&
                    prod.Type == ProductType.Dish);
            return specialProduct ?? throw new Exception(Language.SpecialDishNotConfiguredOperationHalted);
        }

        /// <summary>
        /// Returns true only when the order is in Bill status and either still holds an undeleted
        /// addon dish or has a payment of BradelixBuoniPastoProcessor's payment type. Any other
        /// status returns false without looking at items or payments.
        /// </summary>
        internal static bool CheckBillStatus(Guid orderId)
        {
            var result = false;
            IOrder order = PluginContext.Operations.GetOrderById(orderId);
            if (order.Status == OrderStatus.Bill)
            {
                foreach (var el in PluginContext.Operations.GetOrderById(orderId).Items)
                {
                    if (el is IOrderProductItem item)
                    {
                        if (item.Product.Id == GetAdditionalDishToMealVoucher().Id && !item.Deleted)
                        {
                            result = true;
                            break;
                        }
                    }
                }

                // This loop runs even when the item loop already set result; it can only turn
                // result true, never back to false.
                foreach (var p in PluginContext.Operations.GetOrderById(orderId).Payments)
                {
                    var paymentType = p.Type.Id;
                    // When the processor has no payment type, this is a null Guid?, and comparing
                    // it with a Guid is false, so no payment matches.
                    var currentPaymentType = BradelixBuoniPastoProcessor.PaymentType?.Id;
                    if (paymentType == currentPaymentType)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads value as a count of minor currency units. With NumberDecimalDigits 2 the
        /// multiplier is 100, so 1234 becomes 12.34.
        /// </summary>
        internal static decimal ToCurrency(this int value)
        {
            var currencySettings = PluginContext.Operations.GetHostRestaurant().Currency;

            var multiplier = (int)Math.Pow(10, currencySettings.FormatInfo.NumberDecimalDigits);

            return decimal.Round((decimal)value / multiplier, currencySettings.FormatInfo.NumberDecimalDigits,
                MidpointRounding.ToEven);
        }

        /// <summary>
        /// Rounds to the currency's decimal digits with banker's rounding: with 2 digits, 2.345
        /// gives 2.34 and 2.355 gives 2.36.
        /// </summary>
        internal static decimal ToCurrency(this decimal value)
        {
            var currencySettings = PluginContext.Operations.GetHostRestaurant().Currency;
            return decimal.Round(value, currencySettings.FormatInfo.NumberDecimalDigits, MidpointRounding.ToEven);
        }

        /// <summary>
        /// Prints a ticket for credit left on the order. Default.PrinterType selects the bill
        /// printer or the receipt printer. Without a printer, it logs and returns before any
        /// lookup, and it prints nothing when GetDiscountSum gives zero or less.
        /// </summary>
        internal static void PrintDiscountTicket(Guid orderId)
        {
            IPrinterQueueRef printer;
            if (Default.PrinterType == PrintType.Bill)
                printer = PluginContext.Operations.TryGetBillPrinter();
            else
                printer = PluginContext.Operations.TryGetReceiptChequePrinter();
            if (printer == null)
            {
                PluginContext.Log.Error("Printer not configured.");
                return;
            }
            var order = PluginContext.Operations.TryGetOrderById(orderId);
            // The stored discount record for the order, or null when storage is missing or holds
            // none; GetDiscountSum then works from the order's payments.
            var orders = OrdersStorage?.GetDiscountByOrderId(orderId);
            var leftSum = GetDiscountSum(order, orders);
            if (leftSum > decimal.Zero)
            {
                // Header lines: company name, restaurant name and address centred, then order
                // number, open and close times and waiter as left/right pairs.
                var markup = new XElement("doc");
                var host = PluginContext.Operations.GetHostRestaurant();
                markup.Add(new XElement("center", host.CompanyName));
                markup.Add(new XElement("center", host.Name));
                markup.Add(new XElement("center", host.Address));
                markup.Add(new XElement("pair", new XAttribute("left", "Order No."), new XAttribute("right", order.Number)));
                markup.Add(new XElement("pair", new XAttribute("left", "Open time"), new XAttribute("right", order.OpenTime.ToString("yyyy-MM-dd HH:mm:ss"))));
                // An order with no close time prints the current time instead.
                markup.Add(new XElement("pair", new XAttribute("left", "Close time"), new XAttribute("right", (order?.CloseTime ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"))));
                markup.Add(new XElement("pair", new XAttribute("left", "Waiter"), new XAttribute("right", order?.Waiter.Name)));
                markup.Add(new XElement("np"));

                // Expiry is the last second of the day Default.DateBeforeAt days from today; with
                // 30 it is 23:59:59 thirty days ahead.
                var dateBefore = DateTime.Now.Date.AddDays(Default.DateBeforeAt)
                    .AddHours(23)
                    .AddMinutes(59)
                    .AddSeconds(59);

                // Any exception while expanding the template lines is swallowed, so the ticket
                // still prints with the header and whatever lines were added before the failure.
                try
                {
                    if (Default.ClientCheque.Count > 0)
                    {
                        foreach (string cm in Default.ClientCheque)
                        {
                            // {{LeftSum}} is replaced with the remaining credit found above in
                            // fixed-point format and {{DateBefore}} with the expiry date.
                            var str = cm.Replace("{{LeftSum}}", leftSum.ToString("F"))
                                .Replace("{{DateBefore}}", dateBefore.ToString("dd-MM-yyyy"));
                            
                            // A template line containing {{QRCode}} is replaced as a whole by a
                            // qrcode element holding the order id. With EnablePrintQRCode off,
                            // that line is dropped rather than printed as text.
                            if (str.Contains("{{QRCode}}"))
                            {
                                if (Default.EnablePrintQRCode)
                                {
                                    markup.Add(new XElement("qrcode", orderId));
                                }
                            }
                            else markup.Add(new XElement("left", str));
                        }
                    }
                }
                catch { }

                var document = new Document { Markup = markup };
                if (printer != null)
                {
                    PluginContext.Log.Debug("Try to print.");
                    PluginContext.Operations.Print(printer, document);
                    PluginContext.Log.Debug("Printed.");
                }
                else
                {
                    PluginContext.Log.Error("Printer not configured.");
                }
            }
        }

        /// <summary>
        /// Replaces every payment of paymentType on the order with a single external payment equal
        /// to the stored voucher total. It then refits the addon dish.
        /// </summary>
        internal static void FixAllPaymentByVoucher(Guid orderId, IOperationService operationService, IPaymentType paymentType)
        {
            var value = OrdersStorage?.GetVouchersByOrderId(orderId)?.Sum(vs => vs.Value) ?? default(decimal);
            // Zero covers a missing storage, no stored vouchers and vouchers summing to zero; in
            // each case the order's payments and addon stay untouched.
            if (value == decimal.Zero)
                return;
            // Old payments of this type go first, in their own submitted session, so the new
            // payment is not added on top of them.
            operationService.DeleteAllPaymentByPaymentTypeId(orderId, paymentType.Id);

            var es = operationService.CreateEditSession();
            INewPaymentItemStub item = es.AddExternalPaymentItem(value, false, null, null, paymentType, operationService.TryGetOrderById(orderId));
            // The sum fields are all set to the voucher total.
            es.ChangePaymentItemSum(value, value, value, item, operationService.TryGetOrderById(orderId));
            es.ChangePaymentItemCustomData("", item, operationService.TryGetOrderById(orderId));
            if (es.HasChanges)
            {
                var result = operationService.SubmitChanges(es);
                // result.Get(item) gives the created payment item; its id is stored against the
                // order.
                OrdersStorage?.UpdateOrder(orderId, result.Get(item).Id);
            }

            // Runs after the payment is submitted, so the recalculation sees the new payment.
            RecalculateAddons(orderId, operationService);
        }

        /// <summary>
        /// Queues deletion of each payment of the given type in one edit session and submits only
        /// if something was queued; an order without such payments causes no submit.
        /// </summary>
        internal static void DeleteAllPaymentByPaymentTypeId(this IOperationService operationService, Guid orderId, Guid paymentTypeId)
        {
            var es = operationService.CreateEditSession();
            foreach (var pi in operationService.GetPaymentsByPaymentTypeId(orderId, paymentTypeId))
            {
                es.DeleteExternalPaymentItem(pi, operationService.GetOrderById(orderId));
            }

            if (es.HasChanges)
                operationService.SubmitChanges(es);
        }

        /// <summary>
        /// The Where is lazy: the filter runs over the payments of the order fetched here only when
        /// the result is enumerated.
        /// </summary>
        internal static IEnumerable<IPaymentItem> GetPaymentsByPaymentTypeId(this IOperationService operationService, Guid orderId, Guid paymentTypeId)
        {
            return operationService.GetOrderById(orderId).Payments.Where(p => p.Type.Id == paymentTypeId);
        }

        /// <summary>
        /// Removes every undeleted addon dish from the order, each in its own edit session
        /// submitted at once. Throws NotSupportedException for a printed addon when no removal type
        /// without write-off is active.
        /// </summary>
        internal static void RemoveAddons(Guid orderId, IOperationService operationService)
        {
            var order = operationService.GetOrderById(orderId);
            foreach (var e in order.Items)
            {
                if (e is IOrderProductItem item)
                {
                    if (item.Product.Id == GetAdditionalDishToMealVoucher().Id && !item.Deleted)
                    {
                        var es = operationService.CreateEditSession();
                        PluginContext.Log.Debug($"RemoveAddons :: Find {item.Product.Name}");

                        // An item still in Added status can be deleted directly; any other status
                        // goes through printed-item deletion with a removal type.
                        if (item.Status.Equals(OrderItemStatus.Added))
                        {
                            es.DeleteOrderItem(operationService.GetOrderById(orderId), item);
                            PluginContext.Log.Debug($"RemoveAddons ::  OrderId : {orderId} delete {item.Product.Id} {item.Product.Name}");
                        }
                        else
                        {
                            var removalType = operationService.GetActiveRemovalTypes()
                                .FirstOrDefault(s => s.WriteoffType == WriteoffType.None);
                            // Only a removal type without write-off is accepted. When there is none,
                            // the operation stops with NotSupportedException.
                            if (removalType?.WriteoffType == WriteoffType.None)
                            {
                                es.DeletePrintedOrderItems(string.Empty, WriteoffOptions.WithoutWriteoff(removalType),
                                    operationService.GetOrderById(orderId), new List<IOrderRootItem> { item });
                            }
                            else
                            {
                                throw new NotSupportedException($"RemoveAddons :: Write-off type '{removalType?.WriteoffType}' is not supported.");
                            }
                            PluginContext.Log.Debug($"RemoveAddons ::  OrderId : {orderId} delete (D) {item.Product.Id} {item.Product.Name}");
                        }
                        if (es.HasChanges)
                            operationService.SubmitChanges(es);
                    }
                }
            }
        }

        /// <summary>
        /// Removes existing addon dishes as RemoveAddons does, then adds one addon priced at the
        /// stored voucher total minus what the other payments leave unpaid.
        /// </summary>
        internal static void RecalculateAddons(Guid orderId, IOperationService operationService)
        {
            // Stored vouchers are read before any change to the order; with no storage or no
            // vouchers their sum counts as zero.
            var vouchers = OrdersStorage?.GetVouchersByOrderId(orderId);
            foreach (var e in operationService.GetOrderById(orderId).Items)
            {
                if (e is IOrderProductItem item)
                {
                    if (item.Product.Id == GetAdditionalDishToMealVoucher().Id && !item.Deleted)
                    {
                        var es = operationService.CreateEditSession();
                        PluginContext.Log.Debug($"RecalculateAddons :: Find {item.Product.Name}");
                        if (item.Status.Equals(OrderItemStatus.Added))
                        {
                            es.DeleteOrderItem(operationService.GetOrderById(orderId), item);
                            PluginContext.Log.Debug($"RecalculateAddons ::  OrderId : {orderId} delete {item.Product.Id} {item.Product.Name}");
                        }
                        else
                        {
                            var removalType = operationService.GetActiveRemovalTypes()
                                .FirstOrDefault(s => s.WriteoffType == WriteoffType.None);
                            if (removalType?.WriteoffType == WriteoffType.None)
                            {
                                es.DeletePrintedOrderItems(string.Empty, WriteoffOptions.WithoutWriteoff(removalType),
                                    operationService.GetOrderById(orderId), new List<IOrderRootItem> { item });
                            }
                            else
                            {
                                throw new NotSupportedException($"RecalculateAddons :: Write-off type '{removalType?.WriteoffType}' is not supported.");
                            }
                            PluginContext.Log.Debug($"RecalculateAddons ::  OrderId : {orderId} delete (D) {item.Product.Id} {item.Product.Name}");
                        }
                        if (es.HasChanges)
                            operationService.SubmitChanges(es);
                    }
                }
            }

            // The order is fetched again after the removals, so ResultSum no longer includes the
            // addons just deleted.
            var order = operationService.GetOrderById(orderId);
            // Other payments are those not of BradelixBuoniPastoProcessor's payment type; when
            // that type is null, every payment counts here.
            var otherPaymentsSum = (order.Payments?.Where(p =>
                p.Type.Id != BradelixBuoniPastoProcessor.PaymentType?.Id
                ).Sum(s => s.Sum)) ?? default(decimal);
            PluginContext.Log.Debug($"RecalculateAddons :: Sum of other payments {otherPaymentsSum}");
            // With vouchers 25, ResultSum 30 and other payments 10, change is 25 - (30 - 10) = 5,
            // so an addon priced 5 is added.
            var change = (vouchers?.Sum(s => s.Value) ?? default(decimal)) - (order.ResultSum - otherPaymentsSum);
            // Zero or negative change leaves the order with no addon, since all addons were
            // removed above.
            if (change > 0)
            {
                PluginContext.Log.Debug($"RecalculateAddons ::  Found change {change}. Adding additional product ");

                var ord = operationService.GetOrderById(orderId);
                var es = operationService.CreateEditSession();
                // One unit of the addon dish goes to the first guest, or to null when the order
                // has no guests, and its open price is then set to change.
                var itemStub = es.AddOrderProductItem(1, GetAdditionalDishToMealVoucher(), ord,
                    ord.Guests.FirstOrDefault(), null);
                es.SetOpenPrice(change, itemStub, ord);
                var result = operationService.SubmitChanges(es);
                PluginContext.Log.Debug($"Type : {result.Get(itemStub).Product.Type}");
                PluginContext.Log.Debug($"Change {change} added successful");
            }
        }

        /// <summary>
        /// Same removal steps as the overload above; when change is positive, one addon priced at
        /// change is added.
        /// </summary>
        internal static void RecalculateAddons(Guid orderId, IOperationService operationService, decimal sum)
        {
            // Each undeleted addon is removed in its own session: Added items directly, others as
            // printed items with the first active removal type without write-off, or
            // NotSupportedException when there is none.
            foreach (var e in operationService.GetOrderById(orderId).Items)
            {
                if (e is IOrderProductItem item)
                {
                    if (item.Product.Id == GetAdditionalDishToMealVoucher().Id && !item.Deleted)
                    {
                        var es = operationService.CreateEditSession();
                        PluginContext.Log.Debug($"RecalculateAddons :: Find {item.Product.Name}");
                        if (item.Status.Equals(OrderItemStatus.Added))
                        {
                            es.DeleteOrderItem(operationService.GetOrderById(orderId), item);
                            PluginContext.Log.Debug($"RecalculateAddons ::  OrderId : {orderId} delete {item.Product.Id} {item.Product.Name}");
                        }
                        else
                        {
                            var removalType = operationService.GetActiveRemovalTypes()
                                .FirstOrDefault(s => s.WriteoffType == WriteoffType.None);
                            if (removalType?.WriteoffType == WriteoffType.None)
                            {
                                es.DeletePrintedOrderItems(string.Empty, WriteoffOptions.WithoutWriteoff(removalType),
                                    operationService.GetOrderById(orderId), new List<IOrderRootItem> { item });
                            }
                            else
                            {
                                throw new NotSupportedException($"RecalculateAddons :: Write-off type '{removalType?.WriteoffType}' is not supported.");
                            }
                            PluginContext.Log.Debug($"RecalculateAddons ::  OrderId : {orderId} delete (D) {item.Product.Id} {item.Product.Name}");
                        }
                        if (es.HasChanges)
                            operationService.SubmitChanges(es);
                    }
                }
            }

            var order = operationService.GetOrderById(orderId);
            var otherPaymentsSum = (order.Payments?.Where(p =>
                p.Type.Id != BradelixBPEProcessor.PaymentType?.Id
                ).Sum(s => s.Sum)) ?? default(decimal);
            PluginContext.Log.Debug($"RecalculateAddons :: Sum of other payments {otherPaymentsSum}");
            // This overload works like the one above, but the covered amount comes from the
            // caller's sum instead of the stored vouchers. The payments excluded here are those of
            // BradelixBPEProcessor's payment type. With sum 12, ResultSum 20 and other payments
            // 10, the change is 12 - (20 - 10) = 2.
            var change = sum - (order.ResultSum - otherPaymentsSum);
            // A sum that does not exceed the amount still owed adds nothing, leaving the order
            // without addons.
            if (change > 0)
            {
                PluginContext.Log.Debug($"RecalculateAddons ::  Found change {change}. Adding additional product ");

                var ord = operationService.GetOrderById(orderId);
                var es = operationService.CreateEditSession();
                var itemStub = es.AddOrderProductItem(1, GetAdditionalDishToMealVoucher(), ord, 
                    ord.Guests.FirstOrDefault(), null);
                es.SetOpenPrice(change, itemStub, ord);
                var result = operationService.SubmitChanges(es);
                PluginContext.Log.Debug($"Type : {result.Get(itemStub).Product.Type}");
                PluginContext.Log.Debug($"Change {change} added successful");
            }
        }

        /// <summary>
        /// Returns false and shows a 20-second error only when storage exists and
        /// FindVoucherByNumber returns false. A null storage always passes.
        /// </summary>
        internal static bool CheckVoucherBeforePay(string voucher, string paymentName, IOperationService os)
        {
            PluginContext.Log.Debug($"Check voucher {voucher} that it isn't added early in any order in local DB");
            if (OrdersStorage != null && !OrdersStorage.FindVoucherByNumber(voucher))
            {
                os.AddErrorMessage(string.Format(Language.CheckVoucherBeforePay_VoucherHasBeenAddedEarlier, voucher), paymentName, TimeSpan.FromSeconds(20));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks in order: a null result, then ReturnValue 0, then a KO transaction result. Each
        /// shows a 20-second error and logs before returning false; any other transaction result
        /// passes.
        /// </summary>
        internal static bool CheckVoucherOperation(VoucherResult voucherResult, string paymentName, IOperationService os)
        {
            PluginContext.Log.Debug(voucherResult);
            if (voucherResult == null)
            {
                os.AddErrorMessage(Language.OperationNotCompletedOnPinpadNoData, paymentName, TimeSpan.FromSeconds(20));
                PluginContext.Log.Error(Language.OperationNotCompletedOnPinpadNoData);
                return false;
            }

            if (voucherResult.ReturnValue == 0)
            {
                os.AddErrorMessage(Language.OperationNotCompletedOnPinpadNoData, paymentName, TimeSpan.FromSeconds(20));
                PluginContext.Log.Error(Language.OperationNotCompletedOnPinpad);
                return false;
            }

            if (voucherResult.TransactionResult == EnumTransactionResult.KO)
            {
                os.AddErrorMessage(string.Format(Language.OperationNotCompletedHostAnswerCodeDescription, voucherResult.TransactionResult, voucherResult.ResultCode, voucherResult.ResultDescription), paymentName, TimeSpan.FromSeconds(20));
                PluginContext.Log.Error(string.Format(Language.OperationNotCompletedHostAnswerCodeDescription, voucherResult.TransactionResult, voucherResult.ResultCode, voucherResult.ResultDescription));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refunds each stored voucher of the order through the wrapper, using its code line,
        /// transaction id and the order number. woPaymentItemId is passed on to the storage query
        /// to select the vouchers.
        /// </summary>
        internal static void ReturnAllVouchersInOrder(this ArgWrapper wrapper, Guid orderId,
            IOperationService os, IViewManager viewManager, string paymentName, bool? woPaymentItemId = null)
        {
            PluginContext.Log.Info($"ReturnAllVouchersInOrder :: Order {orderId} prepare to remove from db.");
            var vouchers = OrdersStorage?.GetVouchersByOrderId(orderId, woPaymentItemId);
            viewManager.ChangeProgressBarMessage(Language.StorningVouchersPleaseWait);
            var refunded = true;
            // With no stored vouchers, refunded stays true, so the order record is deleted without
            // any refund call.
            if (vouchers != null && vouchers.Count > 0)
                foreach (var voucher in vouchers)
                {
                    // A failed refund does not stop the loop; later vouchers are still tried and
                    // the failure is remembered in refunded.
                    var refundResult = wrapper.RefundVoucher(voucher.CodeLine, voucher.TransactionId, os.TryGetOrderById(orderId).Number);
                    if (CheckVoucherOperation(refundResult, paymentName, os))
                    {
                        // The refund result gets the stored voucher's code line before it is
                        // handed to DeleteVoucherFromOrder.
                        refundResult.CodeLine = voucher.CodeLine;
                        OrdersStorage?.DeleteVoucherFromOrder(orderId, refundResult);
                        PluginContext.Operations.AddNotificationMessage(string.Format(Language.ReturnAllVouchersInOrder_VoucherRemovedSuccessful, voucher.CodeLine), 
                            paymentName, TimeSpan.FromSeconds(20));
                        PluginContext.Log.Info($@"Voucher {voucher.CodeLine} has been removed from {orderId}.");
                    }
                    else refunded = false;
                }
            // The order record is deleted from storage only when every refund succeeded; otherwise
            // the refund fails and the order keeps the vouchers still to refund.
            if (!refunded)
                throw new PaymentActionFailedException(Language.OperationNotCompletedOnPinpad);
            OrdersStorage?.DeleteOrder(orderId);
            PluginContext.Log.Info($@"Order {orderId} removed from db.");
        }

        /// <summary>
        /// Получить сумму цифрового ваучера по DataType
        /// </summary>
        internal static decimal GetEVoucherAmount(string data)
        {
            // The first '|' field is skipped. The rest are read as pairs of count and face value,
            // and each count is multiplied by its value. For "x|2|5.29|1|8" the result is 2 * 5.29
            // + 1 * 8 = 18.58. An unparsable count or value counts as zero, and a count with no
            // value after it is skipped.
            var amounts = data.Split('|').Skip(1).ToArray();
            decimal amount = default(decimal);
            // The i + 1 < Length test keeps amounts[i + 1] in range, and the even-index test makes
            // each pair start at a count.
            for (int i = 0; i + 1 < amounts.Length; i++)
            {
                if ((i & 1) == 0)
                    amount += amounts[i].ToInt().GetValueOrDefault() * amounts[i + 1].ToDecimal().GetValueOrDefault(decimal.Zero);
            }
            return amount;
        }

        /// <summary>
        /// Получить количество циифровых ваучеров по DataType
        /// </summary>
        internal static int GetEVoucherCount(string data)
        {
            // Reads the field after the first '|' as the count: "x|3|5.29" gives 3. A missing or
            // unparsable field gives 0, because TryParse sets voucherCount to 0 on failure.
            var voucherCount = 0;
            var vs = data.Split('|').Skip(1).ToArray();
            if (vs.Length > 0)
            {
                int.TryParse(vs[0], out voucherCount);
            }
            return voucherCount;
        }

        /// <summary>
        /// Deserializes the payment's custom data as a JSON list of VoucherContext. Null or empty
        /// data gives an empty list; malformed JSON makes JsonConvert throw.
        /// </summary>
        internal static List<VoucherContext> GetVoucherResult(IPaymentDataContext context)
        {
            var customData = context.GetCustomData();
            List<VoucherContext> vouchers = new List<VoucherContext>();
            if (!string.IsNullOrEmpty(customData))
            {
                vouchers = JsonConvert.DeserializeObject<List<VoucherContext>>(customData);
            }
            return vouchers;
        }

        /// <summary>
        /// A stored record with a positive value wins. Otherwise the sum is the voucher total in
        /// the custom data of the first BradelixBPEProcessor payment, minus the ResultSum of each
        /// undeleted addon dish. Vouchers 15 and one addon of 3 give 12.
        /// </summary>
        private static decimal GetDiscountSum(IOrder order, Sql.Orders orders)
        {
            decimal result = default(decimal);
            if (orders != null && orders.Value > default(decimal))
            {
                result = orders.Value;
                PluginContext.Log.Debug($"Found change {orders}");
            }
            else
            {
                try
                {
                    // No payment of that type leaves the result at zero.
                    var payment = order.Payments.Where(x => x.Type.Id == BradelixBPEProcessor.PaymentType?.Id 
                    ).FirstOrDefault();
                    if (payment != null)
                    {
                        // The cast throws when the additional data is of another type; the catch
                        // below turns that into the current result.
                        var paymentItemAdditionalData = (ExternalPaymentItemAdditionalData)payment.AdditionalData;
                        if (paymentItemAdditionalData.CustomData != null)
                        {
                            var vouchers = JsonConvert.DeserializeObject<List<VoucherContext>>(paymentItemAdditionalData.CustomData);
                            if (vouchers != null && vouchers.Count > 0)
                                result = vouchers.Sum(x => x.Value);
                        }
                        foreach (var e in order.Items)
                        {
                            if (e is IOrderProductItem item)
                            {
                                if (item.Product.Id == GetAdditionalDishToMealVoucher().Id && !item.Deleted)
                                {
                                    result -= item.ResultSum;
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return result;
        }

    }
}
