// Stands in for the point-of-sale host itself: builds the in-memory services, installs them into
// PluginContext and keeps what the plugin did, for the example program and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using Brarovo.Front.Api.Data.Organization;

namespace Brarovo.Front.Api.StandIn;

public sealed class Host : IOperationService, IPluginIntegrationService, INotificationService
{
    public Host(string dataStorageDirectory)
    {
        DataStorageDirectory = dataStorageDirectory;
        PluginContext.Log = Log;
        PluginContext.Operations = this;
        PluginContext.Notifications = this;
        PluginContext.Integration = this;
    }

    public string DataStorageDirectory { get; }
    public Log Log { get; } = new Log();
    public Restaurant Restaurant { get; } = new Restaurant();
    public TerminalSettings TerminalSettings { get; } = new TerminalSettings();

    public string GetDataStorageDirectoryPath() => DataStorageDirectory;
    public IRestaurant GetHostRestaurant() => Restaurant;
    public IHostTerminalSettings GetHostTerminalSettings() => TerminalSettings;
}

public sealed class Log : ILog
{
    public List<(string Level, string Text)> Lines { get; } = new List<(string, string)>();

    public void Info(string message) => Lines.Add(("INFO", message));
    public void InfoFormat(string format, params object[] args) => Info(string.Format(format, args));
    public void Warn(string message) => Lines.Add(("WARN", message));
    public void Error(string message) => Lines.Add(("ERROR", message));
    public void Error(string message, Exception exception) => Error(message + ": " + exception);
}

public sealed class Restaurant : IRestaurant
{
    public string Name { get; set; } = "";
    public string CompanyName { get; set; } = "";
    public string Address { get; set; } = "";
    public CurrencySettings Currency { get; } = new CurrencySettings();
    ICurrencySettings IRestaurant.Currency => Currency;
}

public sealed class CurrencySettings : ICurrencySettings
{
    public NumberFormatInfo FormatInfo { get; set; } = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
}

public sealed class TerminalSettings : IHostTerminalSettings
{
    public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;
    public CultureInfo UICulture { get; set; } = CultureInfo.InvariantCulture;
}
