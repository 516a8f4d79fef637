/*
 * Starts the plugin by constructing BradelixPayment inside using blocks on hosts made by TestHost.
 * It then checks what startup leaves behind: culture, database files, payment types, log lines,
 * host messages and buttons. TestHost keeps one data folder for the whole run, so a second start
 * in the same test finds the databases the first one created.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Brarovo.Front.Api.SoltaRel.Tests;

public class StartTests
{
    [Fact]
    public void PluginStartsUpToTheRefusedLicenceAndCreatesItsDatabasesOnlyWhenMissing()
    {
        var host = TestHost.New();
        // The culture is set to invariant first, so the it-IT checks below can only pass if the
        // constructor changes it.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        using (new BradelixPayment())
        {
            Assert.Contains(host.Messages, m => m.Kind == "Warning" && m.Text == "Started in NON-PINPAD MODE");
            Assert.Equal("it-IT", CultureInfo.CurrentCulture.Name);
            Assert.Equal("it-IT", CultureInfo.DefaultThreadCurrentUICulture.Name);
            Assert.True(File.Exists(Path.Combine(TestHost.DataFolder, "counter_007.sdf")));
            Assert.True(File.Exists(Path.Combine(TestHost.DataFolder, "orders_007.sdf")));
            Assert.NotNull(BradelixPayment.bradelixPayment);
            Assert.NotNull(BradelixPayment.bradelixVoucher);
            Assert.NotNull(BradelixPayment.bradelixEVoucher);
            Assert.Equal("Bradelix Discount", PluginHelpers.BradelixDiscount.Name);
            // The licence is refused, so no buttons are registered and the log never reports a
            // successful registration.
            Assert.Contains(host.Log.Lines, l => l.Level == "ERROR" && l.Text.Contains("no licence"));
            Assert.DoesNotContain(host.Log.Lines, l => l.Text.Contains("registred successful"));
            Assert.Empty(host.Buttons);
            Assert.DoesNotContain(host.Messages, m => m.Kind == "Error");
        }

        var again = TestHost.New();
        using (new BradelixPayment())
        {
            Assert.DoesNotContain(again.Log.Lines, l => l.Text.Contains("created successful"));
            // Two of these lines, one per database file, show that both files were opened rather
            // than created again.
            Assert.Equal(2, again.Log.Lines.Count(l => l.Text == "Database found. Connection successful."));
        }
    }

    [Fact]
    public void WithoutDiscountTypeOrOpenPriceDishThePluginSaysSoAndRegistersNothing()
    {
        var host = TestHost.New(withDiscountType: false, withOpenPriceDish: false);
        using (new BradelixPayment())
        {
            Assert.Equal(new[] { "Bradelix Voucher", "Bradelix EVoucher", "Bradelix" },
                host.Messages.Where(m => m.Kind == "Error").Select(m => m.Title));
            Assert.Contains("Bradelix Discount", host.Messages.Last().Text);
            Assert.Contains(host.Log.Lines, l => l.Text.StartsWith("Plugin not fully configured."));
            // The licence line is absent, so startup stops at the configuration check before it
            // reaches the licence step.
            Assert.DoesNotContain(host.Log.Lines, l => l.Text.Contains("no licence"));
            Assert.Empty(host.Buttons);
        }
    }
}
