// Stands in for the host's plugin services: log, operations, notifications and integration.
using System;
using Brarovo.Front.Api.Data.Organization;

namespace Brarovo.Front.Api;

public interface ILog
{
    void Info(string message);
    void InfoFormat(string format, params object[] args);
    void Warn(string message);
    void Error(string message);
    void Error(string message, Exception exception);
}

public interface IPluginIntegrationService
{
    string GetDataStorageDirectoryPath();
}

public interface IOperationService
{
    IRestaurant GetHostRestaurant();
    IHostTerminalSettings GetHostTerminalSettings();
}

public interface INotificationService
{
}
