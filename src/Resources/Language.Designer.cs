namespace Brarovo.Front.Api.SoltaRel.Resources;
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Language
{
	private static global::System.Resources.ResourceManager resourceMan;
	private static global::System.Globalization.CultureInfo resourceCulture;

	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	internal Language()
	{
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if ((resourceMan == null))
			{
				global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brarovo.Front.Api.SoltaRel.Resources.Language", typeof(Language).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Globalization.CultureInfo Culture
	{
		get
		{
			return resourceCulture;
		}
		set
		{
			resourceCulture = value;
		}
	}

	internal static string AddButtonToPaymentScreen_RunStornoOperation
	{
		get
		{
			return ResourceManager.GetString("AddButtonToPaymentScreen_RunStornoOperation", resourceCulture);
		}
	}

	internal static string AddButtonToPaymentScreen_TotalSum
	{
		get
		{
			return ResourceManager.GetString("AddButtonToPaymentScreen_TotalSum", resourceCulture);
		}
	}

	internal static string AddButtonToPaymentScreen_VoucherAddedSuccessful
	{
		get
		{
			return ResourceManager.GetString("AddButtonToPaymentScreen_VoucherAddedSuccessful", resourceCulture);
		}
	}

	internal static string AddButtonToPaymentScreen_VoucherNotEntered
	{
		get
		{
			return ResourceManager.GetString("AddButtonToPaymentScreen_VoucherNotEntered", resourceCulture);
		}
	}

	internal static string AddButtonToPaymentScreen_WrongChoice
	{
		get
		{
			return ResourceManager.GetString("AddButtonToPaymentScreen_WrongChoice", resourceCulture);
		}
	}

	internal static string AmountCantBeNull
	{
		get
		{
			return ResourceManager.GetString("AmountCantBeNull", resourceCulture);
		}
	}

	internal static string AnswerCode
	{
		get
		{
			return ResourceManager.GetString("AnswerCode", resourceCulture);
		}
	}

	internal static string BradelixPayment_DiscountNotConfigured
	{
		get
		{
			return ResourceManager.GetString("BradelixPayment_DiscountNotConfigured", resourceCulture);
		}
	}

	internal static string BalanceOperationFailed
	{
		get
		{
			return ResourceManager.GetString("BalanceOperationFailed", resourceCulture);
		}
	}

	internal static string BillPrinting
	{
		get
		{
			return ResourceManager.GetString("BillPrinting", resourceCulture);
		}
	}

	internal static string CheckVoucherBeforePay_VoucherHasBeenAddedEarlier
	{
		get
		{
			return ResourceManager.GetString("CheckVoucherBeforePay_VoucherHasBeenAddedEarlier", resourceCulture);
		}
	}

	internal static string FailedToObtainTransactionInfo
	{
		get
		{
			return ResourceManager.GetString("FailedToObtainTransactionInfo", resourceCulture);
		}
	}

	internal static string GetBalance
	{
		get
		{
			return ResourceManager.GetString("GetBalance", resourceCulture);
		}
	}

	internal static string OperationCantBeCompletedInBillStatus
	{
		get
		{
			return ResourceManager.GetString("OperationCantBeCompletedInBillStatus", resourceCulture);
		}
	}

	internal static string OperationCompletedHostAnswerCodeDescription
	{
		get
		{
			return ResourceManager.GetString("OperationCompletedHostAnswerCodeDescription", resourceCulture);
		}
	}

	internal static string OperationNotCompletedHostAnswerCodeDescription
	{
		get
		{
			return ResourceManager.GetString("OperationNotCompletedHostAnswerCodeDescription", resourceCulture);
		}
	}

	internal static string OperationNotCompletedOnPinpad
	{
		get
		{
			return ResourceManager.GetString("OperationNotCompletedOnPinpad", resourceCulture);
		}
	}

	internal static string OperationNotCompletedOnPinpadNoData
	{
		get
		{
			return ResourceManager.GetString("OperationNotCompletedOnPinpadNoData", resourceCulture);
		}
	}

	internal static string OperationPayByVoucherNotify
	{
		get
		{
			return ResourceManager.GetString("OperationPayByVoucherNotify", resourceCulture);
		}
	}

	internal static string OrderEditBarcodeScannedSubscribe_DiscountAlreadyUsed
	{
		get
		{
			return ResourceManager.GetString("OrderEditBarcodeScannedSubscribe_DiscountAlreadyUsed", resourceCulture);
		}
	}

	internal static string OrderEditBarcodeScannedSubscribe_DiscountHasBeenAdded
	{
		get
		{
			return ResourceManager.GetString("OrderEditBarcodeScannedSubscribe_DiscountHasBeenAdded", resourceCulture);
		}
	}

	internal static string OrderEditBarcodeScannedSubscribe_DiscountNotFound
	{
		get
		{
			return ResourceManager.GetString("OrderEditBarcodeScannedSubscribe_DiscountNotFound", resourceCulture);
		}
	}

	internal static string PaymentCantBeRunningBy
	{
		get
		{
			return ResourceManager.GetString("PaymentCantBeRunningBy", resourceCulture);
		}
	}

	internal static string PayOperationCanTWorkFromPrepayments
	{
		get
		{
			return ResourceManager.GetString("PayOperationCanTWorkFromPrepayments", resourceCulture);
		}
	}

	internal static string PluginMenu_AddVoucher
	{
		get
		{
			return ResourceManager.GetString("PluginMenu_AddVoucher", resourceCulture);
		}
	}

	internal static string PluginMenu_Continue
	{
		get
		{
			return ResourceManager.GetString("PluginMenu_Continue", resourceCulture);
		}
	}

	internal static string PluginMenu_DeleteVoucher
	{
		get
		{
			return ResourceManager.GetString("PluginMenu_DeleteVoucher", resourceCulture);
		}
	}

	internal static string PrintLastTicket
	{
		get
		{
			return ResourceManager.GetString("PrintLastTicket", resourceCulture);
		}
	}

	internal static string Product0WithOpenPriceNotConfiguredDonTForgetCreateThisProductAndWriteIntoConfigurationFile
	{
		get
		{
			return ResourceManager.GetString("Product0WithOpenPriceNotConfiguredDonTForgetCreateThisProductAndWriteIntoConfigurationFile", resourceCulture);
		}
	}

	internal static string PropablyItsNotLastTransaction
	{
		get
		{
			return ResourceManager.GetString("PropablyItsNotLastTransaction", resourceCulture);
		}
	}

	internal static string Reconciliation
	{
		get
		{
			return ResourceManager.GetString("Reconciliation", resourceCulture);
		}
	}

	internal static string RequestToHost
	{
		get
		{
			return ResourceManager.GetString("RequestToHost", resourceCulture);
		}
	}

	internal static string ResetOperationNumber
	{
		get
		{
			return ResourceManager.GetString("ResetOperationNumber", resourceCulture);
		}
	}

	internal static string ReturnAllVouchersInOrder_VoucherRemovedSuccessful
	{
		get
		{
			return ResourceManager.GetString("ReturnAllVouchersInOrder_VoucherRemovedSuccessful", resourceCulture);
		}
	}

	internal static string RunningOperationOnPinpad
	{
		get
		{
			return ResourceManager.GetString("RunningOperationOnPinpad", resourceCulture);
		}
	}

	internal static string SelectMenu
	{
		get
		{
			return ResourceManager.GetString("SelectMenu", resourceCulture);
		}
	}

	internal static string SpecialDishNotConfiguredOperationHalted
	{
		get
		{
			return ResourceManager.GetString("SpecialDishNotConfiguredOperationHalted", resourceCulture);
		}
	}

	internal static string StorningVouchersPleaseWait
	{
		get
		{
			return ResourceManager.GetString("StorningVouchersPleaseWait", resourceCulture);
		}
	}

	internal static string ThisPaymentCantBeDeleteBy
	{
		get
		{
			return ResourceManager.GetString("ThisPaymentCantBeDeleteBy", resourceCulture);
		}
	}
}
