// Stands in for the host's static plugin context: the services the host hands to its plugins.
namespace Brarovo.Front.Api;

public static class PluginContext
{
    public static ILog Log { get; internal set; }
    public static IOperationService Operations { get; internal set; }
    public static INotificationService Notifications { get; internal set; }
    public static IPluginIntegrationService Integration { get; internal set; }
}
