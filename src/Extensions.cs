/*
 * Extension helpers for a plugin that log, submit edits, parse strings and build receipt XML. The
 * logging methods tag each message with the calling member, file name and line number, and the
 * Debug overloads write only while the DebugMode setting is on. SubmitChanges first signs in with
 * the configured plugin PIN and then submits the session with those credentials. ToDecimal reads
 * an integer count of minor currency units and scales it by the host restaurant's currency decimal
 * digits.
 */
using System;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using System.Security.Authentication;
using Brarovo.Front.Api.Data.Cheques;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Brarovo.Front.Api.SoltaRel.Properties;

namespace Brarovo.Front.Api.SoltaRel {
    static class Extensions {
        public static void Debug(this ILog log, object data, 
            [CallerMemberName] string className = "", 
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "") {
            if (Settings.Default.DebugMode) {
                // Ignoring reference loops lets object graphs with back-references serialize
                // without throwing; the repeated object is simply left out of the JSON.
                var json = JsonConvert.SerializeObject(data, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                log.Info($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n========[  DEBUG Started ]========\n{json}\n========[ DEBUG Finished ]========");
            }
        }

        public static void Error(this ILog log, object data, 
            [CallerMemberName] string className = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "") {
            var json = JsonConvert.SerializeObject(data);
            log.Error($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n{json}");
        }

        /// <summary>
        /// String arguments bind to this overload rather than the object one, so text is logged
        /// as-is instead of being JSON-quoted.
        /// </summary>
        public static void Debug(this ILog log, string text,            
            [CallerMemberName] string className = "",
            [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = ""
            ) {
            if (Settings.Default.DebugMode) {
                log.Info($"{className} (file:{Path.GetFileName(filename)} , line {lineNumber}) ::\n========[  DEBUG Started ]========\n{text}\n========[ DEBUG Finished]========");
            }
        }

        public static ICredentials GetCredentials(this IOperationService operationService) {
            if (operationService == null) {
                throw new ArgumentNullException(nameof(operationService));
            }
            try {
                // Every edit submitted through SubmitChanges runs as the user the PluginUserPin
                // setting signs in as.
                return operationService.AuthenticateByPin(Settings.Default.PluginUserPin);
            } catch (AuthenticationException) {
                // The warning is logged, and then the same AuthenticationException is rethrown
                // with its stack intact.
                PluginContext.Log.Warn("Can't authenticate plugin user.");
                throw;
            }
        }

        public static ISubmittedEntities SubmitChanges(this IOperationService os, IEditSession session) {
            if (os == null) {
                throw new ArgumentNullException(nameof(os));
            }
            if (session == null) {
                throw new ArgumentNullException(nameof(session));
            }
            // Credentials are fetched on every call, so each submit does a fresh PIN sign-in.
            return os.SubmitChanges(session, os.GetCredentials());
        }

        public static decimal? ToDecimal(this string str) {
            var currencySettings = PluginContext.Operations.GetHostRestaurant().Currency;
            decimal? result = null;
            // With 2 decimal digits the divider is 100, so "1234" becomes 12.34. "12.34" fails the
            // Integer style and gives null, as does a null string.
            var divider = (int)(Math.Pow(10, currencySettings.FormatInfo.NumberDecimalDigits));
            if (decimal.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out var val))
                result = decimal.Round(val / divider, currencySettings.FormatInfo.NumberDecimalDigits, MidpointRounding.ToEven);
            return result;
        }

        public static string Format(this string format, params object[] args) => string.Format(format, args);

        /// <summary>
        /// Surrounding whitespace and a leading sign are accepted; empty, non-integer or
        /// out-of-range input gives null.
        /// </summary>
        public static int? ToInt(this string str) {
            int? result = null;
            if (int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out var val))
                result = val;
            return result;
        }

        /// <summary>
        /// Lines that are blank after trimming trailing whitespace become empty "np" elements.
        /// Other lines become "f0" elements that keep their untrimmed text.
        /// </summary>
        private static IEnumerable<XElement> GetEl(List<string> values) {            
            foreach (var val in values) {
                if (val.TrimEnd().Length > 0)
                    yield return new XElement("f0", val);
                else
                    yield return new XElement("np");
            }
        }

        static public ReceiptSlip SplitToPrint(this List<string> values, int chunkSize = 32) {
            // The XElement constructor enumerates GetEl right away, so all lines are placed in
            // order inside a single centred block.
            var result = new ReceiptSlip {
                Doc = new XElement("doc",
                    new XElement("center",
                        GetEl(values)))
            };
            return result;
        }
    }
}        
