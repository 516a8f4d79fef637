// Plays the point-of-sale host's part and no more: sets up the host stand-in, creates the plugin,
// prints what the plugin logged and showed, and disposes it.
using System;
using System.Globalization;
using System.IO;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.SoltaRel;
using Brarovo.Front.Api.StandIn;

namespace Example;

public static class Program
{
    /// <summary>
    /// A restaurant in euros on an Italian terminal, with the open-price dish and the discount type
    /// the plugin's settings name, and a payment type for each of its three payment systems.
    /// </summary>
    public static Host SetUpHost(string dataFolder, bool withDiscountType = true, bool withOpenPriceDish = true)
    {
        var host = new Host(dataFolder);
        host.Restaurant.Name = "Trattoria Example";
        host.Restaurant.CompanyName = "Example S.r.l.";
        host.Restaurant.Address = "Via Roma 1, Milano";
        host.Restaurant.Currency.FormatInfo = (NumberFormatInfo)new CultureInfo("it-IT").NumberFormat.Clone();
        host.TerminalSettings.Culture = host.TerminalSettings.UICulture = new CultureInfo("it-IT");
        if (withOpenPriceDish)
            host.Products.Add(new Product { Name = "Voucher change", Number = "999999999", CanSetOpenPrice = true });
        if (withDiscountType)
            host.DiscountTypes.Add(new DiscountType { Name = "Bradelix Discount" });
        foreach (var key in new[] { "BradelixPayment", "BradelixVoucher", "BradelixEVoucher" })
            host.PaymentTypes.Add(new PaymentType { Name = key, Kind = PaymentTypeKind.BonusCard, PaymentSystemKey = key });
        return host;
    }

    public static void Main()
    {
        var dataFolder = Path.Combine(Path.GetTempPath(), "bradelix-example");
        if (Directory.Exists(dataFolder))
            Directory.Delete(dataFolder, true);

        Start("First start: databases created", SetUpHost(dataFolder));
        Start("Second start, no discount type and no open-price dish: databases found",
            SetUpHost(dataFolder, withDiscountType: false, withOpenPriceDish: false));
    }

    private static void Start(string title, Host host)
    {
        Console.WriteLine($"=== {title}");
        using (new BradelixPayment())
        {
            Console.WriteLine($"Thread culture: {CultureInfo.CurrentCulture.Name} / {CultureInfo.CurrentUICulture.Name}");
            Console.WriteLine("Data folder: " + string.Join(", ", Array.ConvertAll(
                Directory.GetFiles(host.DataStorageDirectory), Path.GetFileName)));
            foreach (var (level, text) in host.Log.Lines)
                Console.WriteLine($"log {level}: {text}");
            foreach (var (kind, caption, text) in host.Messages)
                Console.WriteLine($"shown {kind} [{caption}]: {text}");
            Console.WriteLine("Buttons added: " + host.Buttons.Count);
        }
        Console.WriteLine();
    }
}
