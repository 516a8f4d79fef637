namespace Brarovo.Front.Api.SoltaRel.Properties;
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.10.0.0")]
internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
{
	private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

	public static Settings Default
	{
		get
		{
			return defaultInstance;
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("True")]
	public bool DebugMode
	{
		get
		{
			return ((bool)(this["DebugMode"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("120")]
	public int ShopCode
	{
		get
		{
			return ((int)(this["ShopCode"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("YOUR_RUPP")]
	public string RUPP
	{
		get
		{
			return ((string)(this["RUPP"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("1")]
	public int CashCounter
	{
		get
		{
			return ((int)(this["CashCounter"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("999999999")]
	public string ProductNumber
	{
		get
		{
			return ((string)(this["ProductNumber"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("365")]
	public int CleanDbDays
	{
		get
		{
			return ((int)(this["CleanDbDays"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("1978")]
	public string DebugBradelix
	{
		get
		{
			return ((string)(this["DebugBradelix"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("Bradelix Discount")]
	public string BradelixDiscount
	{
		get
		{
			return ((string)(this["BradelixDiscount"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("9")]
	public short DateBeforeAt
	{
		get
		{
			return ((short)(this["DateBeforeAt"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema" +
		"\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  <string>After using mealvoucher" +
		"</string>\r\n  <string>you have left a {{LeftSum}} EUR</string>\r\n  <string>You ca" +
		"n use this amount in our</string>\r\n  <string>restaurant no later than {{DateBe" +
		"fore}}</string>\r\n  <string>{{QRCode}}</string>\r\n</ArrayOfString>")]
	public global::System.Collections.Specialized.StringCollection ClientCheque
	{
		get
		{
			return ((global::System.Collections.Specialized.StringCollection)(this["ClientCheque"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("True")]
	public bool EnableBeforeDoPrint
	{
		get
		{
			return ((bool)(this["EnableBeforeDoPrint"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("True")]
	public bool EnablePrintQRCode
	{
		get
		{
			return ((bool)(this["EnablePrintQRCode"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("0")]
	public int PrinterType
	{
		get
		{
			return ((int)(this["PrinterType"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("False")]
	public bool ShowInNonFiscal
	{
		get
		{
			return ((bool)(this["ShowInNonFiscal"]));
		}
	}

	[global::System.Configuration.ApplicationScopedSettingAttribute()]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Configuration.DefaultSettingValueAttribute("12344321")]
	public string PluginUserPin
	{
		get
		{
			return ((string)(this["PluginUserPin"]));
		}
	}
}
