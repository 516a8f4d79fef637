// Stands in for the host's user interface: the view manager's dialogs, the receipt printer, and the
// chooser extension that shows any list through a text selector.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Cheques;
using Brarovo.Front.Api.Data.View;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.UI
{
    public interface IViewManager
    {
        /// <summary>Index of the chosen text, or -1 when the chooser was closed.</summary>
        int ShowChooserPopup(string title, IReadOnlyList<string> items);
        InputDialogResult ShowExtendedKeyboardDialog(string title, string initialText);
        void ShowOkPopup(string title, string message);
        void ShowClosePopup(string title, string message);
        void ShowErrorPopup(string message);
        void ChangeProgressBarMessage(string message);
    }

    public interface IReceiptPrinter
    {
        void Print(ReceiptSlip slip);
    }
}

namespace Brarovo.Front.Api.Extensions
{
    public static class ViewManagerExtensions
    {
        /// <summary>The chosen item, or default when the chooser was closed.</summary>
        public static T ShowChooserPopup<T>(this IViewManager viewManager, string title, IReadOnlyList<T> items, Func<T, string> text)
        {
            var index = viewManager.ShowChooserPopup(title, items.Select(text).ToList());
            return index < 0 ? default : items[index];
        }
    }
}
