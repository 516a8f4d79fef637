/*
 * Registers three payment processors with the host and a payment-screen button for adding and
 * refunding vouchers. It also adds a plugins-menu button for host queries and a set of
 * notification handlers. The constructor sets the thread cultures and creates the local databases.
 * It then builds the static Wrapper and processor instances that every handler reaches, and checks
 * that the configured discount type exists before registering anything. Each registration or
 * subscription returns a disposable, which is collected in subscriptions so that Dispose removes
 * them all together. Voucher and discount state for each order lives in
 * PluginHelpers.OrdersStorage, which the handlers read and update as orders change.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.Attributes;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.SoltaRel.Resources;
using Brarovo.Front.Api.SoltaRel.Sql;
using Brarovo.Front.Api.SoltaRel.Wrapper;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Screens;
using Brarovo.Front.Api.Data.View;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Editors.Stubs;
using Brarovo.Front.Api.Extensions;
using Brarovo.Front.Api.OperationContexts;
using Brarovo.Front.Api.UI;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Organization;

namespace Brarovo.Front.Api.SoltaRel
{
    [PluginLicenseModuleId(21046718)]
    public sealed class BradelixPayment : IFrontPlugin, IDisposable
    {
        /// <summary>
        /// Holds every disposable returned by registrations and subscriptions, so disposing it
        /// detaches the plugin from the host in one call.
        /// </summary>
        private readonly CompositeDisposable subscriptions;

        /// <summary>
        /// These statics are reassigned on each construction and are read by the handlers through
        /// null-conditional access.
        /// </summary>
        internal static ArgWrapper Wrapper;
        internal static BradelixPaymentProcessor bradelixPayment { get; set; }
        internal static BradelixBuoniPastoProcessor bradelixVoucher { get; set; }
        internal static BradelixBPEProcessor bradelixEVoucher { get; set; }

        /// <summary>
        /// Projection that chooser popups use to display each PluginMenu entry by its Name.
        /// </summary>
        readonly Func<PluginMenu, string> menuSelectPluginMenu = item => item.Name;

        public BradelixPayment()
        {
            // Apart from this warning, which is logged and also shown to the user, the debug
            // setting has no other effect in this constructor.
            if (Settings.Default.DebugBradelix == "1978")
            {
                PluginContext.Log.Warn("Started in NON-PINPAD MODE");
                PluginContext.Operations.AddWarningMessage("Started in NON-PINPAD MODE", "BRADELIX");
            }

            // Runs before the localized Language strings below are formatted, so those strings
            // follow the host terminal's UI culture.
            ReinitializeCulture();

            // The storage must be initialized before any handler that reads
            // PluginHelpers.OrdersStorage is subscribed further down.
            SQLCompact.SQL40.Initialize();
            BradelixCounter.CreateDB();
            OrdersStorage.CreateDB();

            subscriptions = new CompositeDisposable();
            Wrapper = new ArgWrapper();
            bradelixPayment = new BradelixPaymentProcessor();
            bradelixVoucher = new BradelixBuoniPastoProcessor();
            bradelixEVoucher = new BradelixBPEProcessor();
            // The voucher processors are registered in this configurable group, while the card
            // processor below is always registered as Fiscal.
            var paymentTypeGroup = Settings.Default.ShowInNonFiscal ? FiscalPaymentTypeGroup.NonFiscal : FiscalPaymentTypeGroup.Fiscal;
            PluginContext.Log.Info($"FiscalPaymentTypeGroup  = ({Settings.Default.ShowInNonFiscal}):: {paymentTypeGroup}");

            try
            {
                // The match on the name is exact and case-sensitive; if several discount types
                // share the configured name, the last one wins.
                PluginHelpers.BradelixDiscount = PluginContext.Operations.GetDiscountTypes()
                    .LastOrDefault(n => n.Name.Equals(Settings.Default.BradelixDiscount));
                // A missing discount throws before any registration, and the
                // PluginSettingsException catch below only logs it, so the plugin loads with
                // nothing registered.
                if (PluginHelpers.BradelixDiscount == null)
                {
                    PluginContext.Operations.AddErrorMessage(
                        string.Format(Language.BradelixPayment_DiscountNotConfigured,
                            Settings.Default.BradelixDiscount), "Bradelix");

                    throw new PluginSettingsException(
                        string.Format(Language.BradelixPayment_DiscountNotConfigured,
                            Settings.Default.BradelixDiscount));
                }

                // Each registration's disposable goes into subscriptions, so a later failure in
                // this block still leaves the earlier registrations to be released by Dispose.
                subscriptions.Add(PluginContext.Operations.RegisterPaymentSystem(bradelixPayment, false,
                    FiscalPaymentTypeGroup.Fiscal));
                PluginContext.Log.Info($"{BradelixPaymentProcessor.name} registred successful.");
                
                subscriptions.Add(PluginContext.Operations.RegisterPaymentSystem(bradelixVoucher, false,
                    paymentTypeGroup));
                PluginContext.Log.Info($"{BradelixBuoniPastoProcessor.name} registred successful.");

                subscriptions.Add(PluginContext.Operations.RegisterPaymentSystem(bradelixEVoucher, false,
                    paymentTypeGroup));
                
                PluginContext.Log.Info($"{BradelixBPEProcessor.name} registred successful.");

                // Item2 of the returned tuple is the disposable that removes the button.
                subscriptions.Add(PluginContext.Operations.AddButtonToPaymentScreen(bradelixVoucher.PaymentSystemName, false, true,
                    x => AddButtonToPaymentScreen(x), PluginHelpers.BradelixIcon).Item2);

                subscriptions.Add(PluginContext.Notifications.NavigatingToPaymentScreen.Subscribe(
                    NavigatingToPaymentScreenSubscribe));

                subscriptions.Add(PluginContext.Notifications.OrderChanged.Subscribe(
                    OrderChangedSubscribe));

                subscriptions.Add(PluginContext.Operations.AddButtonToPluginsMenu(bradelixPayment.PaymentSystemName,
                    AddButtonToPluginsMenu));

                subscriptions.Add(PluginContext.Notifications.CurrentCultureChanged.Subscribe(x => ReinitializeCulture(x.Item1, x.Item2)));

                subscriptions.Add(PluginContext.Notifications.CafeSessionOpening.Subscribe(
                    x => CafeSessionOpening()));

                subscriptions.Add(PluginContext.Notifications.ScreenChanged.Subscribe(ScreenChangedSubscribe));

                subscriptions.Add(PluginContext.Notifications.OrderEditBarcodeScanned.Subscribe(OrderEditBarcodeScannedSubscribe));

                // The BeforeDoCheque handler is subscribed only when this setting is on, and the
                // handler checks the same setting again.
                if (Settings.Default.EnableBeforeDoPrint)
                {
                    subscriptions.Add(PluginContext.Notifications.BeforeDoCheque.Subscribe(x => BeforeDoCheque(x.Item1)));
                }

                PluginContext.Log.Info("Payment system was successfully registered on server.");
            }
            catch (LicenseRestrictionException ex)
            {
                // Only these three exception types are swallowed; any other exception propagates
                // out of the constructor.
                PluginContext.Log.Error(ex.Message);
            }
            catch (PaymentSystemRegistrationException ex)
            {
                PluginContext.Log.Error("Payment system  wasn't registered. Reason: " + ex.Message);
            }
            catch (PluginSettingsException ex)
            {
                PluginContext.Log.Error("Plugin not fully configured. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Called with no arguments, it reads both cultures from the host terminal settings. The
        /// culture-change notification passes both values in, and the fallback applies only when
        /// both are null.
        /// </summary>
        private void ReinitializeCulture(CultureInfo culture = null, CultureInfo uiCulture = null)
        {
            if (culture == null  &&  uiCulture == null)
            {
                IHostTerminalSettings s = PluginContext.Operations.GetHostTerminalSettings();
                culture = s.Culture;
                uiCulture = s.UICulture;
            }
            // The Default* properties make threads created later inherit the same cultures.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
        }

        /// <summary>
        /// Releases every registration and subscription; the static processors and Wrapper keep
        /// their values.
        /// </summary>
        public void Dispose()
        {
            subscriptions?.Dispose();
        }

        #region Plugin Methods

        #region AddButtonToPaymentScreen

        /// <summary>
        /// Item1 is the order, Item2 the operation service and Item3 the view manager. The method
        /// loops on a chooser until the user picks Skip or dismisses it, and then fixes the voucher
        /// payments on the order.
        /// </summary>
        private void AddButtonToPaymentScreen((IOrder, IOperationService, IViewManager,
            (Guid accountId, string accountCcid, bool isAccountChecked, string accountSum)) x)
        {
            // A bill-status order returns here, before the loop, so FixAllPaymentByVoucher is not
            // run for it.
            if (PluginHelpers.CheckBillStatus(x.Item1.Id))
            {
                x.Item3.ShowErrorPopup(Language.OperationCantBeCompletedInBillStatus);
                return;
            }

            var orderCurrency = PluginContext.Operations.GetHostRestaurant().Currency;
            PluginMenu select = null;

            do
            {
                var voucherList = PluginHelpers.OrdersStorage?.GetVouchersByOrderId(x.Item1.Id);
                // The sum is rounded to the currency's decimal digits with banker's rounding; with
                // 2 digits, 12.345 becomes 12.34 and 12.355 becomes 12.36. A null storage or no
                // vouchers gives 0.
                var sumOfVoucherList =  Math.Round(voucherList?.Sum(s => s.Value) ?? decimal.Zero, orderCurrency.FormatInfo.NumberDecimalDigits, MidpointRounding.ToEven);

                // The title shows the running voucher total, formatted with the current culture's
                // currency. A dismissed chooser returns null and ends the outer loop.
                select = x.Item3.ShowChooserPopup($"{bradelixVoucher?.PaymentSystemName}\n{Language.AddButtonToPaymentScreen_TotalSum} {sumOfVoucherList:C}", PluginMenu.VoucherMenuList, menuSelectPluginMenu);
                if (select != null)
                {
                    switch (select.Id)
                    {
                        case (int)PluginMenu.MenuCard.VoucherAdd:
                        {
                            var voucher = string.Empty;

                            // The result type decides where the code comes from: typed text, a
                            // barcode, or card track 2. Any other result leaves voucher empty.
                            var input = x.Item3.ShowExtendedKeyboardDialog(
                                PluginMenu.VoucherMenuList.First(m => m.Id == select.Id).Name,
                                "");

                            switch (input)
                            {
                                case StringInputDialogResult result:
                                    voucher = result.Result;
                                    break;

                                case BarcodeInputDialogResult result:
                                    voucher = result.Barcode;
                                    break;

                                case CardInputDialogResult result:
                                    voucher = result.Track2;
                                    break;
                            }

                            // An empty code shows an error and falls through to the recalculation,
                            // after which the menu is shown again.
                            if (string.IsNullOrEmpty(voucher))
                            {
                                x.Item3.ShowErrorPopup(bradelixVoucher?.PaymentSystemName + "\n" +
                                                       Language.AddButtonToPaymentScreen_VoucherNotEntered);
                            }
                            else
                            {
                                x.Item3.ChangeProgressBarMessage(Language.OperationPayByVoucherNotify);

                                // The voucher is recorded against the order only when both the
                                // pre-check and the host result check pass. A null result,
                                // including a null Wrapper, returns silently to the menu.
                                if (PluginHelpers.CheckVoucherBeforePay(voucher, bradelixVoucher?.PaymentSystemName,
                                        x.Item2))
                                {
                                    var voucherResult = Wrapper?.PayVoucher(voucher, x.Item1.Number);
                                    if (voucherResult != null)
                                    {
                                        if (PluginHelpers.CheckVoucherOperation(voucherResult,
                                                bradelixVoucher?.PaymentSystemName, x.Item2))
                                        {
                                            PluginHelpers.OrdersStorage?.AddVoucherToOrder(x.Item1.Id, voucherResult);
                                            x.Item2.AddNotificationMessage(string.Format(
                                                    Language.AddButtonToPaymentScreen_VoucherAddedSuccessful, voucher),
                                                bradelixVoucher?.PaymentSystemName, TimeSpan.FromSeconds(20));
                                        }
                                    }
                                }
                            }
                        }
                            break;

                        case (int)PluginMenu.MenuCard.VoucherReturn:
                        {
                            int selectVoucher = -1;

                            // The list is re-read on each pass, so it reflects refunds already
                            // made. After a successful refund of the last voucher, the next pass
                            // finds the list empty and takes the delete-all branch.
                            do
                            {
                                voucherList = PluginHelpers.OrdersStorage?.GetVouchersByOrderId(x.Item1.Id);
                                if (voucherList != null && voucherList.Any())
                                {
                                    selectVoucher = x.Item3.ShowChooserPopup(
                                        PluginMenu.VoucherMenuList.First(m => m.Id == select.Id).Name,
                                        voucherList.Select(vch => vch.CodeLine).ToList());

                                    // A cancelled chooser returns a negative index and leaves the
                                    // refund loop without contacting the host.
                                    if (selectVoucher <= -1) break;

                                    x.Item3.ChangeProgressBarMessage(Language.AddButtonToPaymentScreen_RunStornoOperation);
                                    var voucherResult = Wrapper?.RefundVoucher(voucherList[selectVoucher].CodeLine,
                                        voucherList[selectVoucher].TransactionId,
                                        x.Item1.Number);
                                    if (voucherResult != null)
                                    {
                                        if (PluginHelpers.CheckVoucherOperation(voucherResult,
                                                bradelixVoucher?.PaymentSystemName, x.Item2))
                                        {
                                            // The stored code line is copied onto the refund
                                            // result before the delete, so the record passed to
                                            // storage carries the code the voucher was saved with.
                                            voucherResult.CodeLine = voucherList[selectVoucher].CodeLine;
                                            PluginHelpers.OrdersStorage?.DeleteVoucherFromOrder(x.Item1.Id,
                                                voucherResult);
                                            x.Item2.AddNotificationMessage(string.Format(
                                                    Language.ReturnAllVouchersInOrder_VoucherRemovedSuccessful,
                                                    voucherList[selectVoucher].CodeLine),
                                                bradelixVoucher?.PaymentSystemName,
                                                TimeSpan.FromSeconds(20));

                                            // Addons are recalculated after each successful
                                            // refund, and again after the switch.
                                            PluginHelpers.RecalculateAddons(x.Item1.Id, x.Item2);
                                        }
                                    }
                                }
                                else
                                {
                                    // No stored vouchers, or a null storage, removes every payment
                                    // of the voucher payment type from the order and ends the
                                    // refund loop.
                                    PluginHelpers.DeleteAllPaymentByPaymentTypeId(x.Item2, x.Item1.Id, BradelixBuoniPastoProcessor.PaymentType.Id);
                                    break;
                                }

                            } while (selectVoucher < 0 || voucherList.Any());

                            break;
                        }

                        // Skip does nothing inside the switch, but the recalculation below still
                        // runs before the outer loop ends.
                        case (int)PluginMenu.MenuCard.VoucherSkip:

                            break;

                        default:
                            // An unknown choice returns at once, skipping both the recalculation
                            // and FixAllPaymentByVoucher.
                            x.Item3.ShowErrorPopup(bradelixVoucher?.PaymentSystemName + "\n" +
                                                   Language.AddButtonToPaymentScreen_WrongChoice);
                            return;
                    }

                    PluginHelpers.RecalculateAddons(x.Item1.Id, x.Item2);
                }
            } while ((select != null && select.Id != (int) PluginMenu.MenuCard.VoucherSkip));

            // Runs once after the loop ends, whether the user chose Skip or dismissed the chooser.
            PluginHelpers.FixAllPaymentByVoucher(x.Item1.Id, x.Item2,BradelixBuoniPastoProcessor.PaymentType);
        }   

        #endregion


        #region AddButtonToPluginsMenu

        /// <summary>
        /// Item1 is the view manager and Item2 is the receipt printer used for the balance and
        /// closing slips.
        /// </summary>
        private void AddButtonToPluginsMenu((IViewManager, IReceiptPrinter) obj)
        {
            PluginMenu selectPluginMenu = obj.Item1.ShowChooserPopup(Language.SelectMenu,
                PluginMenu.PluginScreenMenu(), menuSelectPluginMenu);

            // A dismissed menu returns before any host request or progress message.
            if (selectPluginMenu == null) return;

            obj.Item1.ChangeProgressBarMessage(Language.RequestToHost);

            ReturnBalanceResult returnBalanceResult = null;
            VoucherResult voucherResult = null;

            switch (selectPluginMenu.Id)
            {
                case (int) PluginMenu.MenuCard.Balance:
                    // Both Balance and DailyClosing produce a ReturnBalanceResult, whose slips are
                    // printed only when ReturnValue is 1.
                    returnBalanceResult = Wrapper?.GetBalance();
                    break;

                case (int) PluginMenu.MenuCard.DailyClosing:
                    returnBalanceResult = Wrapper?.Reconciliation();
                    break;

                case (int) PluginMenu.MenuCard.ResetCounter:
                    voucherResult = Wrapper?.ResetCounterVoucher();
                    break;
                case (int)PluginMenu.MenuCard.ReprintDiscount:
                    // Reprint takes the order id of the last stored discount. A null or empty Guid
                    // exits quietly, and this case returns before the result handling below.
                    var orderId = PluginHelpers.OrdersStorage?.GetLastDiscountFromOrderId();
                    if (orderId == null || orderId == Guid.Empty) return;
                    try
                    {
                        PluginHelpers.PrintDiscountTicket(orderId.Value);
                    }
                    catch (Exception ex)
                    {
                        // Print failures are logged and swallowed, under the same log label used
                        // by BeforeDoCheque.
                        PluginContext.Log.Error("BeforeDoCheque", ex);
                    }
                    return;
                // An unmatched id leaves both results null and ends in the error popup with empty
                // placeholders.
                default:
                    break;
            }


            // A failed Balance or DailyClosing request also lands in the else branch, where
            // voucherResult is null, so the error text is shown with blank code fields.
            if (returnBalanceResult != null && returnBalanceResult.ReturnValue == 1)
            {
                foreach (var balanceResult in returnBalanceResult.BalanceResultList)
                {
                    obj.Item2.Print(balanceResult.ReceiptSlip);
                }
            }
            else
            {
                // Only ResetCounter sets voucherResult; a ReturnValue of 1 shows the host's answer
                // as success.
                if (voucherResult != null && voucherResult.ReturnValue == 1)
                {
                    obj.Item1.ShowOkPopup(bradelixVoucher?.PaymentSystemName,
                        string.Format(Language.OperationCompletedHostAnswerCodeDescription,
                            voucherResult.TransactionResult,
                            voucherResult.ResultCode, voucherResult.ResultDescription));
                    return;
                }

                obj.Item1.ShowErrorPopup(string.Format(Language.OperationNotCompletedHostAnswerCodeDescription,
                    voucherResult?.TransactionResult, voucherResult?.ResultCode,
                    voucherResult?.ResultDescription));
            }
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Prints the discount ticket only for orders in New or Bill status. Exceptions are logged
        /// and not rethrown, so printing errors do not propagate into the notification.
        /// </summary>
        private void BeforeDoCheque(IOrder order)
        {
            if (Settings.Default.EnableBeforeDoPrint &&
                (order.Status == OrderStatus.New ||
                 order.Status == OrderStatus.Bill))
            {
                try
                {
                    PluginHelpers.PrintDiscountTicket(order.Id);
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error("BeforeDoCheque", ex);
                }
            }
        }

        /// <summary>
        /// Clears the per-order voucher and discount storage each time a cafe session opens.
        /// </summary>
        private void CafeSessionOpening()
        {
            PluginHelpers.OrdersStorage?.CleanOrderStorage();
        }

        /// <summary>
        /// Blocks bill-status orders, and recalculates addons only when the order already carries a
        /// payment of the voucher payment type.
        /// </summary>
        private void NavigatingToPaymentScreenSubscribe((IOrder, IPointOfSale, IOperationService, IViewManager,
            INavigatingToPaymentScreenOperationContext) obj)
        {
            if (PluginHelpers.CheckBillStatus(obj.Item1.Id))
            {
                obj.Item4.ShowErrorPopup(Language.OperationCantBeCompletedInBillStatus);
                return;
            }

            if(obj.Item1.Payments.Any(x => x.Type.Id == BradelixBuoniPastoProcessor.PaymentType?.Id))
            {
                PluginHelpers.RecalculateAddons(obj.Item1.Id, obj.Item3);
            }
        }
        /// <summary>
        /// Re-reads the order by id to get its current state. For a New or Bill order that storage
        /// tracks but that no longer has a non-deleted Bradelix discount, the entry is marked
        /// deleted in storage.
        /// </summary>
        private void OrderChangedSubscribe(EntityChangedEventArgs<IOrder> obj)
        {
            var entity = PluginContext.Operations.GetOrderById(obj.Entity.Id);

            if (entity.Status == OrderStatus.New || entity.Status == OrderStatus.Bill)
            {
                var discount = entity.Discounts.FirstOrDefault(d => d.DiscountType.Id == PluginHelpers.BradelixDiscount?.Id && !d.DiscountType.Deleted);

                if (PluginHelpers.OrdersStorage != null &&
                    PluginHelpers.OrdersStorage.GetOrdersToOrder(entity.Id) &&
                    discount == null)
                {
                    PluginHelpers.OrdersStorage.UpdateOrdersDeleteToOrder(entity.Id);
                    PluginContext.Log.Warn(
                        $"Bradelix Discount deleted from order {entity.Number} ({entity.Id})");
                }
            }
        }

        /// <summary>
        /// Handles only barcodes that parse as a Guid, which is the id of a source order in
        /// storage. It returns true only when the discount is applied, and any exception is logged
        /// and returns false.
        /// </summary>
        private bool OrderEditBarcodeScannedSubscribe((string Barcode, IOrder Order, IOperationService OperationService, IViewManager ViewManager) arg)
        {
            var result = false;
            try
            {
                if (Guid.TryParse(arg.Barcode, out var orderToId))
                {
                    // A null storage or an unavailable source order shows the already-used error
                    // and consumes nothing.
                    if (PluginHelpers.OrdersStorage == null ||
                        !PluginHelpers.OrdersStorage.CheckOrdersToOrder(orderToId))
                    {
                        arg.ViewManager.ShowErrorPopup(Language
                            .OrderEditBarcodeScannedSubscribe_DiscountAlreadyUsed);

                        return false;
                    }
                    var discountFromOrder = PluginHelpers.OrdersStorage.GetDiscountByOrderId(orderToId);
                    // Only a stored discount above zero is applied; zero or missing shows the
                    // not-found error.
                    if (discountFromOrder !=null && discountFromOrder.Value > decimal.Zero)
                    {
                        var session = arg.OperationService.CreateEditSession();
                        // Each lookup fetches the order again through the operation service,
                        // rather than relying on the Order passed with the scan.
                        foreach (var discountItem in arg.OperationService.GetOrderById(arg.Order.Id).Discounts)
                        {
                            if (discountItem.DiscountType.Id == PluginHelpers.BradelixDiscount?.Id)
                            {
                                session.DeleteDiscount(discountItem, arg.OperationService.GetOrderById(arg.Order.Id));
                            }
                        }

                        // Because any existing Bradelix discount was deleted above, a stored value
                        // of 5.00 leaves the order with a single 5.00 flexible discount instead of
                        // stacking a second one.
                        session.AddFlexibleSumDiscount(discountFromOrder.Value, PluginHelpers.BradelixDiscount, arg.OperationService.GetOrderById(arg.Order.Id));
                        if (session.HasChanges)
                        {
                            arg.OperationService.SubmitChanges(session);
                        }
                        
                        arg.ViewManager.ShowClosePopup("Bradelix", string.Format(Language.OrderEditBarcodeScannedSubscribe_DiscountHasBeenAdded, PluginHelpers.ToCurrency(discountFromOrder.Value)));
                        // The source order is linked to this order only after the submit and the
                        // popup, so a failed submit leaves storage unchanged.
                        PluginHelpers.OrdersStorage.UpdateOrdersToOrder(orderToId, arg.Order.Id);
                        PluginContext.Log.Warn($"Bradelix Discount added from order {arg.Order.Number} ({arg.Order.Id})");
                        result = true;
                    }
                    else
                    {
                        arg.ViewManager.ShowErrorPopup(Language.OrderEditBarcodeScannedSubscribe_DiscountNotFound);
                    }
                }
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error("OrderEditBarcodeScannedSubscribe", ex);
            }

            return result;
        }
        /// <summary>
        /// On entering the order edit screen, it removes the addons from the current order unless
        /// that order is in bill status. The addons are recalculated again on the payment side.
        /// </summary>
        private void ScreenChangedSubscribe(IScreen screen)
        {
            if (screen is IOrderEditScreen)
            {
                PluginContext.Operations.TryEditCurrentOrder(obj =>
                {
                    if (PluginHelpers.CheckBillStatus(obj.Item1.Id))
                    {
                        obj.Item3.ShowErrorPopup(Language.OperationCantBeCompletedInBillStatus);
                        return;
                    }
                    PluginHelpers.RemoveAddons(obj.Item1.Id, obj.Item2);
                });
            }
        }

        #endregion

        #endregion
    }
}
