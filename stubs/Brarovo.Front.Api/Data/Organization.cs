// Stands in for the host's organization data: restaurant, its currency, the terminal settings, points
// of sale and printers.
using System.Globalization;

namespace Brarovo.Front.Api.Data.Organization
{
    public interface IRestaurant
    {
        string Name { get; }
        string CompanyName { get; }
        string Address { get; }
        ICurrencySettings Currency { get; }
    }

    public interface ICurrencySettings
    {
        NumberFormatInfo FormatInfo { get; }
    }

    public interface IHostTerminalSettings
    {
        CultureInfo Culture { get; }
        CultureInfo UICulture { get; }
    }

    public interface IPointOfSale
    {
    }
}

namespace Brarovo.Front.Api.Data.Organization.Sections
{
    public interface IPrinterQueueRef
    {
    }
}
