// Stands in for the host's organization data: restaurant, its currency and the terminal settings.
using System.Globalization;

namespace Brarovo.Front.Api.Data.Organization;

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
