using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Brarovo.Front.Api.SoltaRel.Properties;
using Brarovo.Front.Api.StandIn;

namespace Brarovo.Front.Api.SoltaRel.Tests;

/// <summary>
/// The host as the example program sets it up, on one data folder for the whole run: the plugin's
/// storage contexts are process-wide and keep the first folder they are given.
/// </summary>
internal static class TestHost
{
    public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "bradelix-tests-" + Guid.NewGuid().ToString("N"));

    public static Host New(bool withDiscountType = true, bool withOpenPriceDish = true) =>
        Example.Program.SetUpHost(DataFolder, withDiscountType, withOpenPriceDish);

    /// <summary>Runs the action with the plugin setting changed, then puts the setting back.</summary>
    public static void WithSetting(string name, object value, Action action)
    {
        var previous = Settings.Default[name];
        Settings.Default[name] = value;
        try { action(); }
        finally { Settings.Default[name] = previous; }
    }

    /// <summary>The text lines of a printed slip.</summary>
    public static string[] Lines(XElement slip) => slip.Descendants("f0").Select(e => e.Value).ToArray();

    /// <summary>A new order on the host, with a guest and one dish for each price.</summary>
    public static Order NewOrder(this Host host, params decimal[] prices)
    {
        var order = new Order { Number = host.Orders.Count + 1 };
        order.Guests.Add(new Guest());
        foreach (var price in prices)
            order.Items.Add(new OrderProductItem { Product = new Product { Name = "Dish", Price = price }, Price = price });
        host.Orders.Add(order);
        return order;
    }
}
