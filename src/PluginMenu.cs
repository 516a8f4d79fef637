/*
 * Defines the entries of two plugin menus, each an integer id paired with a localized caption. The
 * screen menu uses ids 10001 to 10004 and the voucher menu uses 20001 to 20003, all taken from the
 * MenuCard values.
 */
using System.Collections.Generic;
using Brarovo.Front.Api.SoltaRel.Resources;

namespace Brarovo.Front.Api.SoltaRel
{
    internal class PluginMenu
    {
    /// <summary>
    /// The ids of the entries of both menus, under the names the handlers switch on.
    /// </summary>
    public enum MenuCard
    {
        Balance = 10001,
        DailyClosing = 10002,
        ResetCounter = 10003,
        ReprintDiscount = 10004,
        VoucherAdd = 20001,
        VoucherReturn = 20002,
        VoucherSkip = 20003,
    }

    /// <summary>
    /// The MenuCard value cast to int, for example 20002 for VoucherReturn.
    /// </summary>
    public int Id { get; }
    public string Name { get; }

    public PluginMenu(int id, string name)
    {
        Id = id;
        Name = name;
    }

    /// <summary>
    /// Plugin menu.
    /// </summary>
    public static List<PluginMenu> PluginScreenMenu()
    {
        return new List<PluginMenu>
        {
            // Screen
            new PluginMenu((int)MenuCard.Balance, Language.GetBalance),
            new PluginMenu((int)MenuCard.DailyClosing, Language.Reconciliation),
            new PluginMenu((int)MenuCard.ResetCounter, Language.ResetOperationNumber),
            new PluginMenu((int)MenuCard.ReprintDiscount, Language.PrintLastTicket),
        };
    }

    /// <summary>
    /// Builds a new list on every read, so changes a caller makes to it are not kept.
    /// </summary>
    public static List<PluginMenu> VoucherMenuList => new List<PluginMenu>
    {
        new PluginMenu((int)MenuCard.VoucherAdd, Language.PluginMenu_AddVoucher),
        new PluginMenu((int)MenuCard.VoucherReturn, Language.PluginMenu_DeleteVoucher),
        new PluginMenu((int)MenuCard.VoucherSkip, Language.PluginMenu_Continue),
    };
}
}
