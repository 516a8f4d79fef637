/*
 * Declares the contract for a COM payment component. Each member is one operation on that
 * component: amounts, counters and timeouts go in as ints by value, and text is exchanged as BSTR
 * strings. A ref string is two-way, so the caller puts request text in a variable, makes the call,
 * and reads the same variable for the component's reply. A by-value string carries input only.
 * Each member returns an int. argpayClass implements this contract and gives each member a DispId,
 * so member names and parameter lists here and there must stay identical.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib
{
	/// <summary>
	/// The flags mark the interface as dual and automation-compatible, so a client can reach a
	/// member through its vtable slot or late-bound by DispId through IDispatch. FHidden only keeps
	/// the interface out of type-library browsers. The Guid is the identifier used to ask the
	/// component for this interface, so it has to match the component's own registration exactly.
	/// </summary>
	[CompilerGenerated]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
	[Guid("2174D3EC-E583-45AD-A437-CFCB7A6EC028")]
	public interface Iargpay
	{
		/// <summary>
		/// Vtable-bound callers reach each member by its position, so declaration order is part of
		/// the contract. Inserting, removing or reordering a member moves the slot of every member
		/// after it. The ref szOut is read by the component and then replaced with whatever text
		/// the component writes back.
		/// </summary>
		int Chiusura(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		int Riallineamento([MarshalAs(UnmanagedType.BStr)] ref string szOut);

		/// <summary>
		/// Pagamento takes importo before tmo. Storno below takes tmo before importo. Both are
		/// plain ints, so swapping them compiles without complaint. For example, Pagamento(op,
		/// 1250, 30, ref msg) and Storno(op, 30, 1250, ref msg) deliver the same amount and
		/// timeout.
		/// </summary>
		int Pagamento(int nOperazione, int importo, int tmo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int Storno(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		/// <summary>
		/// Conferma is the only member with no string parameter at all, so its int result is the
		/// only thing it hands back.
		/// </summary>
		int Conferma(int nOperazione);

		int RichiestaTotaliHost(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		/// <summary>
		/// Two ref strings, szOut and ABI, let this call change both of the caller's variables.
		/// totCassa and ChiusuraSessione are adjacent ints and can be swapped without a compile
		/// error.
		/// </summary>
		int RichiestaTotaliHost2(int nOperazione, int totCassa, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string szOut, [MarshalAs(UnmanagedType.BStr)] ref string ABI);

		int RichiestaPIN(int PINcounter, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, int importo, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string IdOperazione);

		int ConfermaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		int GetAbi([MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

		int RiallineamentoAbi([MarshalAs(UnmanagedType.BStr)] ref string ABI, [MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

		int RichiestaTotaliABI(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string ABI, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		int Attivazione(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string EANCode, [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		/// <summary>
		/// CodiceEAN is passed by value, so it is input only and the caller never sees changes made
		/// to it. CardInfo, ErrorMessage and MsgOut are ref and can come back changed.
		/// </summary>
		int GiftCardLoading(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int GiftCardRedeem(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// Here TXREF and CardInfo are both by value. GiftCardRedeem above takes CardInfo and TXID
		/// by ref, so a caller may need plain variables for that call but can pass expressions
		/// here.
		/// </summary>
		int GiftCardCancellation(int amount, [MarshalAs(UnmanagedType.BStr)] string TXREF, [MarshalAs(UnmanagedType.BStr)] string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int CardDeactivation([MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

		int GiftCardBalance([MarshalAs(UnmanagedType.BStr)] string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

		int GiftCardActivation(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

		int ConfermaSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		int AnnulloSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		int AnnullaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		int EnquiryPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		int PagamentoPlus(int nOperazione, int importo, int tmo, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int StornoPlus(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int PagamentoDTP(int importo, [MarshalAs(UnmanagedType.BStr)] ref string TransID, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int CheckAvailablityBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int CommitTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ReverseTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RichiestaBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ConfirmBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RePrintBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RiallineamentoBP([MarshalAs(UnmanagedType.BStr)] ref string IdCaassa, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// IdCassa, StartDate and EndDate are by-value text whose format only the component
		/// interprets. MsgOut is the only parameter through which this call returns text.
		/// </summary>
		int GetTotalBP([MarshalAs(UnmanagedType.BStr)] string IdCassa, [MarshalAs(UnmanagedType.BStr)] string StartDate, [MarshalAs(UnmanagedType.BStr)] string EndDate, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int Refund(int nOperazione, int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		/// <summary>
		/// RedeemPoints and ReverseRedeemPoints have identical signatures, so the same argument
		/// list compiles against either one. The method name is the only thing that separates the
		/// two operations.
		/// </summary>
		int RedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera, [MarshalAs(UnmanagedType.BStr)] ref string Punti, int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ReverseRedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera, [MarshalAs(UnmanagedType.BStr)] ref string Punti, int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RiallineamentoRP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// The TCP variants take the values in PosIP, a ref string, and PosPort, an int, instead of
		/// the nOperazione-and-timeout pattern. PagamentoTCP has no tmo, and StornoTCP takes
		/// neither an amount nor a timeout.
		/// </summary>
		int PagamentoTCP(int nOperazione, int importo, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int StornoTCP(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int ChiusuraTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int RichiestaTotaliHostTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		int ConfermaTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort);

		int RiStampaScontrino([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int PagamentoConad(int importo, int importoScontabile, int tipoPagamento, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int OpenTicketBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int CloseTicketBC(int progrssive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ValidationBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int VoidBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string NUMOP, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RiallineamentoBC([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ValidationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Coupon_codes, [MarshalAs(UnmanagedType.BStr)] ref string NFC_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Wallet_ID, [MarshalAs(UnmanagedType.BStr)] ref string POS_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Cashier_code, [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number, [MarshalAs(UnmanagedType.BStr)] ref string Loyal_Card, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RiallineamentoVAL([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int NotificationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number, [MarshalAs(UnmanagedType.BStr)] ref string RequestNumber, [MarshalAs(UnmanagedType.BStr)] ref string Node_XML, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int PaymentBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int RiStampaScontrinoBPE([MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int DematerializzazioneBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ReverseTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int CommitTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_paramter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int RiallineamentoDBP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int BalanceBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ChiusuraBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int TotaliBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int PagamentoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int StornoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int DisAttivazione(int importo, [MarshalAs(UnmanagedType.BStr)] ref string EANCode, [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMsg);

		int VoidBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int RiallineamentoDBP_V2([MarshalAs(UnmanagedType.BStr)] ref string RUPP, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int NotificationSSA(int OpType, [MarshalAs(UnmanagedType.BStr)] ref string MsgSSA, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int VerificaUtenza(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

		int VerficaUtenzaBarCode(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA, [MarshalAs(UnmanagedType.BStr)] string CodiceGLN, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErroreMessage, [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

		int ConfermaPagamentoBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		int AnulloTransazioneBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] ref string MessageOut);

		int GiftCardBlock(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

		int PagamentoADV(int OpType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int StornoADV(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string TransID, [MarshalAs(UnmanagedType.BStr)] ref string IdQrCode, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int VerificaBollettino([MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string ImportoBollettino, [MarshalAs(UnmanagedType.BStr)] ref string NumBolletino, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ConfermaBollettino([MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// Every parameter except szOut is by value, so szOut is the single channel for returned
		/// text. ReturnResult and tmo are two adjacent ints between groups of strings, which makes
		/// argument position the only guard against swapping them.
		/// </summary>
		int beginCustomerCardReading([MarshalAs(UnmanagedType.BStr)] string MagTrackReadMap, [MarshalAs(UnmanagedType.BStr)] string LenTrackData, [MarshalAs(UnmanagedType.BStr)] string MifareReadMap, [MarshalAs(UnmanagedType.BStr)] string MifareCardKey, int ReturnResult, int tmo, [MarshalAs(UnmanagedType.BStr)] string EndPointApi, [MarshalAs(UnmanagedType.BStr)] string RFU1, [MarshalAs(UnmanagedType.BStr)] string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		int PaymentCeliachia(int amount, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptNumber, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string ListEan, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int StornoCeliachia([MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		int PagamentoADVGetResult(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// The only int, amount, sits sixth among eight ref strings. The strings around it, such as
		/// targa and RFU1, are interchangeable to the compiler, so a misordered call still builds.
		/// </summary>
		int pagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string InputType, [MarshalAs(UnmanagedType.BStr)] ref string XcodeValue, [MarshalAs(UnmanagedType.BStr)] ref string CodiceAvviso, [MarshalAs(UnmanagedType.BStr)] ref string CodiceEnte, [MarshalAs(UnmanagedType.BStr)] ref string targa, int amount, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		int ConfirmpagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string IdTransaction, [MarshalAs(UnmanagedType.BStr)] ref string PaymentSource, [MarshalAs(UnmanagedType.BStr)] ref string PaymentReceipt, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// All three parameters are ref, including RFU, so callers must supply an assignable
		/// variable even for RFU.
		/// </summary>
		int GetLastResponse([MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string szOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		int GetProductList(int Type, [MarshalAs(UnmanagedType.BStr)] string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// PagamentoBPD is the last declared member and so owns the final vtable slot. A new member
		/// matching the component goes after it, with a matching extern added to argpayClass.
		/// </summary>
		int PagamentoBPD(int amount, [MarshalAs(UnmanagedType.BStr)] ref string CardID, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);
	}
}
