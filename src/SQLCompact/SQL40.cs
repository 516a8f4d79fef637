/*
 * Registers an SQL Server Compact provider row in the loaded system.data provider table, and
 * redirects storage paths for a 32-bit process on 64-bit Windows to SysWOW64, creating the
 * folders.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;

using Brarovo.Front.Api;

namespace SQLCompact
{
	internal class SQL40
	{
		public static void Initialize()
		{
			try
			{
				const string name           = "Microsoft SQL Server Compact Data Provider 4.0";
				const string invariantName  = "System.Data.SqlServerCe.3.5";
				const string description    = ".NET Framework Data Provider for Microsoft SQL Server Compact";
				const string assemblyName   = "System.Data.SqlServerCe.SqlCeProviderFactory, System.Data.SqlServerCe, Version=4.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
				var          dsc            = ConfigurationManager.GetSection("system.data") as DataSet;
				if (dsc != null && dsc.Tables.Count > 0)
				{
					DataTable dt = dsc.Tables[0];
					foreach (DataRow dr in dt.Rows)
					{
						// The break after removal stops enumerating the changed collection, so
						// only the first matching row is removed.
						if ((dr["InvariantName"] as string) == invariantName)
						{
							dt.Rows.Remove(dr);
							break;
						}
					}

					dt.Rows.Add(name, description, invariantName, assemblyName);
				}
				PluginContext.Log.Info(name + " connected");
			}
			catch (ConstraintException)
			{
				PluginContext.Log.Info("Microsoft SQL Server Compact Data Provider 4.0 not connected");
			}
		}

		public static string EnsureStoragePath(string storagePath)
		{
			if (!Environment.Is64BitOperatingSystem || Environment.Is64BitProcess)
				return storagePath;

			// Any segment equal to system32 in any letter case becomes SysWOW64, so
			// C:\Windows\System32\db splits into C:, Windows, SysWOW64 and db.
			string[] parts = storagePath.Split(Path.DirectorySeparatorChar)
			                                .Select(s => s.ToLower() == "system32" ? "SysWOW64" : s)
			                                .ToArray();
			if (!parts.Contains("SysWOW64"))
				return storagePath;

			string createdPath = String.Empty;
			bool   first       = true;
			foreach (string item in parts)
			{
				// The first segment is taken as a drive such as C: and gets a separator at index
				// 2, so Combine builds the rooted C:\Windows rather than the drive-relative
				// C:Windows.
				createdPath = Path.Combine(createdPath, first ? item.Insert(2, Path.DirectorySeparatorChar.ToString()) : item);
				if (first)
					first = false;
				if (!Directory.Exists(createdPath))
				{
					PluginContext.Log.InfoFormat("Creating '{0}'", createdPath);
					Directory.CreateDirectory(createdPath);
				}
			}
			return String.Join(Path.DirectorySeparatorChar.ToString(), parts);
		}
	}
}
