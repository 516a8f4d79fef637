using System;
using System.IO;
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
}
