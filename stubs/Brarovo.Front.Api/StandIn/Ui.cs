// Stands in for the host's screens and notifications: a view manager answering from a queue, the
// payment data context, and the notification subjects the host pushes into.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using System.Reactive.Subjects;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Screens;
using Brarovo.Front.Api.Data.View;
using Brarovo.Front.Api.OperationContexts;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.StandIn;

/// <summary>
/// Answers dialogs from Answers, in order: an int index for a chooser (-1 closes it), an
/// InputDialogResult (or null) for the keyboard. With no answer left, the dialog is closed.
/// </summary>
public sealed class ViewManager : IViewManager
{
    public Queue<object> Answers { get; } = new Queue<object>();
    /// <summary>Everything shown: Kind is "Chooser", "Keyboard", "Ok", "Close", "Error" or "Progress".</summary>
    public List<(string Kind, string Title, string Text)> Shown { get; } = new List<(string, string, string)>();

    public int ShowChooserPopup(string title, IReadOnlyList<string> items)
    {
        Shown.Add(("Chooser", title, string.Join("\n", items)));
        return Answers.Count > 0 ? (int)Answers.Dequeue() : -1;
    }

    public InputDialogResult ShowExtendedKeyboardDialog(string title, string initialText)
    {
        Shown.Add(("Keyboard", title, initialText));
        return Answers.Count > 0 ? (InputDialogResult)Answers.Dequeue() : null;
    }

    public void ShowOkPopup(string title, string message) => Shown.Add(("Ok", title, message));
    public void ShowClosePopup(string title, string message) => Shown.Add(("Close", title, message));
    public void ShowErrorPopup(string message) => Shown.Add(("Error", "", message));
    public void ChangeProgressBarMessage(string message) => Shown.Add(("Progress", "", message));
}

public sealed class PaymentDataContext : IPaymentDataContext
{
    public string CustomData { get; set; }
    public (string Info, string AdditionalInfo) InfoForReports { get; set; }

    public string GetCustomData() => CustomData;
    public void SetCustomData(string customData) => CustomData = customData;
    public void SetInfoForReports(string info, string additionalInfo) => InfoForReports = (info, additionalInfo);
}

public sealed class OrderEditScreen : IOrderEditScreen
{
}

public sealed class Notifications : INotificationService
{
    public Subject<(IOrder Order, IPointOfSale PointOfSale, IOperationService OperationService, IViewManager ViewManager,
        INavigatingToPaymentScreenOperationContext Context)> NavigatingToPaymentScreen { get; } = new();
    public Subject<EntityChangedEventArgs<IOrder>> OrderChanged { get; } = new();
    public Subject<(CultureInfo Culture, CultureInfo UICulture)> CurrentCultureChanged { get; } = new();
    public Subject<Unit> CafeSessionOpening { get; } = new();
    public Subject<IScreen> ScreenChanged { get; } = new();
    public Subject<(IOrder Order, IOperationService OperationService)> BeforeDoCheque { get; } = new();
    /// <summary>Handle(arg) asks the plugin's handlers; true when one took the barcode.</summary>
    public HandlerChain<(string Barcode, IOrder Order, IOperationService OperationService, IViewManager ViewManager)> OrderEditBarcodeScanned { get; } = new();

    IObservable<(IOrder Order, IPointOfSale PointOfSale, IOperationService OperationService, IViewManager ViewManager,
        INavigatingToPaymentScreenOperationContext Context)> INotificationService.NavigatingToPaymentScreen => NavigatingToPaymentScreen;
    IObservable<EntityChangedEventArgs<IOrder>> INotificationService.OrderChanged => OrderChanged;
    IObservable<(CultureInfo Culture, CultureInfo UICulture)> INotificationService.CurrentCultureChanged => CurrentCultureChanged;
    IObservable<Unit> INotificationService.CafeSessionOpening => CafeSessionOpening;
    IObservable<IScreen> INotificationService.ScreenChanged => ScreenChanged;
    IObservable<(IOrder Order, IOperationService OperationService)> INotificationService.BeforeDoCheque => BeforeDoCheque;
}
