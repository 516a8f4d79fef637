/*
 * Provides shared helpers for debug and error logging that tag each entry with the calling member,
 * file name and line. It also submits edit sessions with plugin credentials, parses integer
 * strings into currency amounts or ints, and turns text lines into a receipt document. Debug
 * output is written only when the DebugMode setting is on, and it goes out at Info level. Error
 * always logs. SubmitChanges gets credentials through GetCredentials on every call, so an
 * authentication failure surfaces there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Xml.Linq;
using Newtonsoft.Json;
using Brarovo.Front.Api.Data.Cheques;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;

namespace Brarovo.Front.Api.SoltaRel.Helpers;
#region General

internal static class Extensions
{
    #region Logs

	/// <summary>
	/// Serializes any object to JSON and wraps it in start and end markers. Reference loops are
	/// ignored, so cyclic object graphs do not throw. The caller attributes fill in the calling
	/// member, the line and the full source path, of which only the file name is printed.
	/// </summary>
	internal static void Debug(this ILog log,
                                object data, [CallerMemberName] string className = "",
                                [CallerLineNumber] long lineNumber = 0,
                                [CallerFilePath] string filename = "")
    {
        if (Properties.Settings.Default.DebugMode)
        {
            string dataText = JsonConvert.SerializeObject(data, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            
            log.Info($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n========[  DEBUG Started ]========\n" +
                        $"{dataText}\n" +
                        $"========[ DEBUG Finished ]========");
        }
    }
    
    internal static void Error(this ILog log,
                               object data,
                               [CallerMemberName] string className = "",
                               [CallerLineNumber] long lineNumber = 0,
                               [CallerFilePath] string filename = "")
    {
        // Uses default serializer settings, unlike the Debug overload, and logs whether or not
        // DebugMode is on.
        string dataText = JsonConvert.SerializeObject(data);
        log.Error($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n" +
                    $"{dataText}");
    }
    
    /// <summary>
    /// This text overload writes the string as it is, with the same caller prefix and markers, and
    /// only when DebugMode is on.
    /// </summary>
    internal static void Debug(this ILog log,
                               string text, [CallerMemberName] string className = "",
                               [CallerLineNumber] long lineNumber = 0,
                               [CallerFilePath] string filename = "")
    {
        if (Properties.Settings.Default.DebugMode)
            log.Info($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n" +
                        $"========[  DEBUG Started ]========\n" +
                        $"{text}\n" +
                        $"========[ DEBUG Finished]========");
    }

    #endregion

    internal static ICredentials GetCredentials(this IOperationService operationService)
    {
        if (operationService == null)
            throw new ArgumentNullException("operationService");

        try
        {
            // Authenticates with a PIN literal. An AuthenticationException is logged as a warning
            // and rethrown with its original stack, so the caller still sees the failure.
            return operationService.AuthenticateByPin("YOUR_PLUGIN_PIN");
        }
        catch (AuthenticationException)
        {
            PluginContext.Log.Warn("Can't authenticate plugin user.");
            throw;
        }
    }

    internal static ISubmittedEntities SubmitChanges(this IOperationService os, IEditSession session)
    {
        if (os == null)
            throw new ArgumentNullException(nameof(os));

        if (session == null)
            throw new ArgumentNullException(nameof(session));

        // Credentials are fetched anew for each submit. A failed authentication throws here,
        // before the session is passed on.
        var credentials = os.GetCredentials();
        return os.SubmitChanges(session, credentials);
    }
    
    /// <summary>
    /// Treats the string as an integer amount in the smallest unit of the host restaurant's
    /// currency and divides it by 10 to the power of that currency's decimal digits. With 2 digits,
    /// "1250" becomes 1250 / 100 = 12.50. Null, empty or "12.5" give null, because only integer
    /// text is accepted.
    /// </summary>
    internal static decimal? ToDecimal(this string str)
    {
        ICurrencySettings currencySettings = PluginContext.Operations.GetHostRestaurant().Currency;
        decimal? result = null;
        int ratio = (int)Math.Pow(10.0, currencySettings.FormatInfo.NumberDecimalDigits);
        if (Decimal.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out decimal value))
            result = decimal.Round(value / ratio, currencySettings.FormatInfo.NumberDecimalDigits, MidpointRounding.ToEven);
        return result;
    }

    internal static int? ToInt(this string str)
    {
        int? result = null;
        // Returns null rather than throwing for null, non-numeric or out-of-range text.
        if (int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
            result = value;
        return result;
    }
    
    
    /// <summary>
    /// Wraps the lines in a doc element holding one center block, with one child per input line in
    /// input order.
    /// </summary>
    internal static ReceiptSlip SplitToPrint(this List<string> values)
    {
        XElement xDoc = new XElement("doc",
                                            new XElement("center",
                                                            GetEl(values)
                                                        )
                                        );
        return new ReceiptSlip { Doc = xDoc };
    }

    private static IEnumerable<XElement> GetEl(List<string> values)
    {
        foreach (string item in values)
        {
            // A line that is empty or all whitespace becomes an np element with no text. Every
            // other line is kept unchanged, whitespace included, inside an f0 element.
            if (item.TrimEnd().Length > 0)
            {
                yield return new XElement("f0", item);
            }
            else
            {
                yield return new XElement("np");
            }
        }
    }
}

#endregion
