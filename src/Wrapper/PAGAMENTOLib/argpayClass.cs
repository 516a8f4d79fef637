/*
 * Binds the Iargpay contract to a COM component. Constructing argpayClass asks COM to create the
 * component registered under the class Guid, and the runtime then forwards each extern method to
 * that object. No method has a managed body. The runtime passes ints by value and strings as
 * BSTRs, and copies ref strings back into the caller's variables when the call returns. Each
 * method also has a DispId naming it for late-bound IDispatch calls. If the component is not
 * registered on the machine, construction throws a COMException instead of yielding an object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib
{
	/// <summary>
	/// ComImport makes this type a wrapper around an external object rather than a managed
	/// implementation, and new argpayClass() passes the Guid to CoCreateInstance as the class
	/// identifier. FCanCreate marks the class as creatable. ClassInterfaceType.None means no extra
	/// class interface is generated, so members are reached through the implemented interfaces or
	/// by DispId.
	/// </summary>
	[Guid("6F14EC5C-B289-4B3D-8351-44F0899062F7")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class argpayClass : Iargpay, argpay
	{
		/// <summary>
		/// Each member pairs extern with MethodImplOptions.InternalCall and MethodCodeType.Runtime,
		/// so the runtime supplies the body as a call into the COM object. DispIds rise with
		/// declaration order but are not dense: 2, 15, 21, 22 and 24 go to no member here, so a
		/// DispId cannot be worked out from a member's position.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Chiusura(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		/// <summary>
		/// Riallineamento carries DispId 3. Suppose the caller's variable holds "" before the call:
		/// after it returns, the variable holds whatever BSTR the component wrote, and the earlier
		/// value is gone.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Riallineamento([MarshalAs(UnmanagedType.BStr)] ref string szOut);

		/// <summary>
		/// The int arrives as the method's return value. A failing HRESULT from the component is
		/// not returned here; the runtime raises it as an exception, a COMException unless the
		/// HRESULT maps to a specific .NET exception. Callers therefore need both a check of the
		/// int and a catch.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Pagamento(int nOperazione, int importo, int tmo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		/// <summary>
		/// Parameter order must stay identical to Iargpay.Storno, including tmo before importo. The
		/// class implements the interface implicitly, so a mismatch in only one place fails to
		/// compile. A change made in both places quietly changes what the component receives in
		/// each position.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Storno(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		/// <summary>
		/// nOperazione is the only input and the int is the only output.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Conferma(int nOperazione);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaTotaliHost(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaTotaliHost2(int nOperazione, int totCassa, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string szOut, [MarshalAs(UnmanagedType.BStr)] ref string ABI);

		/// <summary>
		/// Here IdOperazione comes last, after PINcounter, codiceRicarica, importo and
		/// szErrorMessage. ConfermaPIN, AnnullaPIN and EnquiryPIN take IdOperazione first, so the
		/// same value changes position between these calls.
		/// </summary>
		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaPIN(int PINcounter, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, int importo, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string IdOperazione);

		/// <summary>
		/// ConfermaPIN, AnnullaPIN and EnquiryPIN share this exact signature. The DispId and method
		/// name are all that separate them, and an argument list written for one compiles for the
		/// others.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfermaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GetAbi([MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoAbi([MarshalAs(UnmanagedType.BStr)] ref string ABI, [MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaTotaliABI(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string ABI, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		/// <summary>
		/// Attivazione is DispId 14 and GiftCardLoading below is 16. Unlike GiftCardActivation,
		/// this method takes its EAN code by ref, so callers need a variable for EANCode as well as
		/// for the outputs.
		/// </summary>
		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Attivazione(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string EANCode, [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		/// <summary>
		/// The runtime copies CodiceEAN into a BSTR for the call and copies nothing back. The three
		/// ref strings are written back into the caller's variables after the call.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardLoading(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardRedeem(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardCancellation(int amount, [MarshalAs(UnmanagedType.BStr)] string TXREF, [MarshalAs(UnmanagedType.BStr)] string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CardDeactivation([MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

		/// <summary>
		/// CardInfo is only read here. GiftCardLoading, GiftCardRedeem and GiftCardActivation take
		/// CardInfo by ref and may rewrite the caller's copy.
		/// </summary>
		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardBalance([MarshalAs(UnmanagedType.BStr)] string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

		[DispId(23)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardActivation(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

		/// <summary>
		/// ConfermaSSB and AnnulloSSB below have identical signatures: TransactionID by value, then
		/// MsgOut and ErrorMessage by ref. Passing a TransactionID to the wrong one compiles.
		/// </summary>
		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfermaSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int AnnulloSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int AnnullaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int EnquiryPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

		/// <summary>
		/// PagamentoPlus inserts a ref transaction_identifier before cMsg, so cMsg moves from
		/// fourth position in Pagamento to fifth here. importo still precedes tmo, and StornoPlus
		/// keeps Storno's order of tmo before importo.
		/// </summary>
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoPlus(int nOperazione, int importo, int tmo, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int StornoPlus(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		[DispId(31)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoDTP(int importo, [MarshalAs(UnmanagedType.BStr)] ref string TransID, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string Description, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		/// <summary>
		/// CheckAvailablityBP, CommitTransactionBP and ReverseTransactionBP share one signature:
		/// Progressive, then four ref strings. Each of the three calls can rewrite IdCassa,
		/// CouponCode and TransactionCode as well as MsgOut.
		/// </summary>
		[DispId(32)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CheckAvailablityBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CommitTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(34)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ReverseTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa, [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(35)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(36)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfirmBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(37)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RePrintBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(38)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoBP([MarshalAs(UnmanagedType.BStr)] ref string IdCaassa, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// GetTotalBP takes its three inputs by value, so the caller's variables cannot change. The
		/// date strings are passed as text, not DateTime, and their layout is whatever the
		/// component accepts.
		/// </summary>
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GetTotalBP([MarshalAs(UnmanagedType.BStr)] string IdCassa, [MarshalAs(UnmanagedType.BStr)] string StartDate, [MarshalAs(UnmanagedType.BStr)] string EndDate, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// Refund has no timeout and takes amount after nOperazione. transaction_identifier is ref,
		/// so the value supplied can be replaced by the component's reply.
		/// </summary>
		[DispId(40)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int Refund(int nOperazione, int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(41)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera, [MarshalAs(UnmanagedType.BStr)] ref string Punti, int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(42)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ReverseRedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera, [MarshalAs(UnmanagedType.BStr)] ref string Punti, int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(43)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoRP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// PagamentoTCP has no tmo. PosPort, an int, sits between the ref strings PosIP and
		/// transaction_identifier.
		/// </summary>
		[DispId(44)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoTCP(int nOperazione, int importo, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		[DispId(45)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int StornoTCP(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		[DispId(46)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ChiusuraTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		[DispId(47)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RichiestaTotaliHostTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

		/// <summary>
		/// PosIP is passed by ref even here, and C# accepts only an assignable variable for a ref
		/// argument. A string literal therefore cannot be passed as PosIP; callers copy it into a
		/// local first.
		/// </summary>
		[DispId(48)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfermaTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort);

		[DispId(49)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiStampaScontrino([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		/// <summary>
		/// Three leading ints are positional: importo, importoScontabile, tipoPagamento. Swapping
		/// importo and importoScontabile compiles and swaps what the component receives.
		/// </summary>
		[DispId(50)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoConad(int importo, int importoScontabile, int tipoPagamento, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// OpenTicketBC and CloseTicketBC share a signature. The first parameter is spelled
		/// progrssive on CloseTicketBC, so C# named arguments must use that exact spelling there.
		/// </summary>
		[DispId(51)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int OpenTicketBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(52)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CloseTicketBC(int progrssive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(53)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ValidationBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(54)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int VoidBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino, [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string NUMOP, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(55)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoBC([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// One int comes first and eight ref strings follow, ending with MsgOut. Every one of them
		/// can be rewritten by the call, so callers need eight distinct variables.
		/// </summary>
		[DispId(56)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ValidationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Coupon_codes, [MarshalAs(UnmanagedType.BStr)] ref string NFC_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Wallet_ID, [MarshalAs(UnmanagedType.BStr)] ref string POS_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Cashier_code, [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number, [MarshalAs(UnmanagedType.BStr)] ref string Loyal_Card, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(57)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoVAL([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(58)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int NotificationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number, [MarshalAs(UnmanagedType.BStr)] ref string RequestNumber, [MarshalAs(UnmanagedType.BStr)] ref string Node_XML, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// PaymentBPE (59) and VoidBPE (71) have identical signatures, so only the name and DispId
		/// decide which operation runs.
		/// </summary>
		[DispId(59)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PaymentBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(60)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiStampaScontrinoBPE([MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(61)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int DematerializzazioneBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(62)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ReverseTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// C# named arguments must match declared names exactly: input_paramter here, but
		/// input_parameter on DematerializzazioneBP and ReverseTransactionDBP.
		/// </summary>
		[DispId(63)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int CommitTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_paramter, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(64)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoDBP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(65)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int BalanceBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(66)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ChiusuraBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(67)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int TotaliBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(68)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(69)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int StornoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// DisAttivazione mirrors Attivazione but has no flagModeCheck. Its last parameter is named
		/// szErrorMsg rather than szErrorMessage.
		/// </summary>
		[DispId(70)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int DisAttivazione(int importo, [MarshalAs(UnmanagedType.BStr)] ref string EANCode, [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino, [MarshalAs(UnmanagedType.BStr)] ref string szErrorMsg);

		[DispId(71)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int VoidBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(72)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int RiallineamentoDBP_V2([MarshalAs(UnmanagedType.BStr)] ref string RUPP, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(73)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int NotificationSSA(int OpType, [MarshalAs(UnmanagedType.BStr)] ref string MsgSSA, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(74)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int VerificaUtenza(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

		/// <summary>
		/// VerficaUtenzaBarCode adds CodiceGLN, by value, right after CodiceSIA. Its error output
		/// is named ErroreMessage, which named arguments must match.
		/// </summary>
		[DispId(75)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int VerficaUtenzaBarCode(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA, [MarshalAs(UnmanagedType.BStr)] string CodiceGLN, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErroreMessage, [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

		[DispId(76)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfermaPagamentoBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		[DispId(77)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int AnulloTransazioneBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] ref string MessageOut);

		/// <summary>
		/// GiftCardBlock has exactly the same signature as GiftCardActivation (DispId 23), so a
		/// call written for one compiles against the other.
		/// </summary>
		[DispId(78)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GiftCardBlock(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

		/// <summary>
		/// PagamentoADV's first int is named OpType, while StornoADV and PagamentoADVGetResult name
		/// theirs PayType. Positionally it is the same first int.
		/// </summary>
		[DispId(79)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoADV(int OpType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(80)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int StornoADV(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string TransID, [MarshalAs(UnmanagedType.BStr)] ref string IdQrCode, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(81)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int VerificaBollettino([MarshalAs(UnmanagedType.BStr)] ref string IDUtenza, [MarshalAs(UnmanagedType.BStr)] ref string ImportoBollettino, [MarshalAs(UnmanagedType.BStr)] ref string NumBolletino, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(82)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfermaBollettino([MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// beginCustomerCardReading and pagamentoPA start with a lowercase letter, and C# resolves
		/// member names case-sensitively. Only szOut is written back.
		/// </summary>
		[DispId(83)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int beginCustomerCardReading([MarshalAs(UnmanagedType.BStr)] string MagTrackReadMap, [MarshalAs(UnmanagedType.BStr)] string LenTrackData, [MarshalAs(UnmanagedType.BStr)] string MifareReadMap, [MarshalAs(UnmanagedType.BStr)] string MifareCardKey, int ReturnResult, int tmo, [MarshalAs(UnmanagedType.BStr)] string EndPointApi, [MarshalAs(UnmanagedType.BStr)] string RFU1, [MarshalAs(UnmanagedType.BStr)] string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

		[DispId(84)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PaymentCeliachia(int amount, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptNumber, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string ListEan, [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(85)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int StornoCeliachia([MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

		[DispId(86)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoADVGetResult(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(87)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int pagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string InputType, [MarshalAs(UnmanagedType.BStr)] ref string XcodeValue, [MarshalAs(UnmanagedType.BStr)] ref string CodiceAvviso, [MarshalAs(UnmanagedType.BStr)] ref string CodiceEnte, [MarshalAs(UnmanagedType.BStr)] ref string targa, int amount, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		[DispId(88)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int ConfirmpagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string IdTransaction, [MarshalAs(UnmanagedType.BStr)] ref string PaymentSource, [MarshalAs(UnmanagedType.BStr)] ref string PaymentReceipt, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// GetLastResponse gives back text in szOut and ErrorMessage and can also rewrite the
		/// caller's RFU variable.
		/// </summary>
		[DispId(89)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GetLastResponse([MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string szOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

		[DispId(90)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int GetProductList(int Type, [MarshalAs(UnmanagedType.BStr)] string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

		/// <summary>
		/// PagamentoBPD has the highest DispId here, 91.
		/// </summary>
		[DispId(91)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern int PagamentoBPD(int amount, [MarshalAs(UnmanagedType.BStr)] ref string CardID, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);
	}
}
