/*
 * Declares the COM interface of an external payment component so that .NET code can call it
 * through a runtime-callable wrapper. There is no managed implementation. Each method is a stub
 * that the runtime supplies: the CLR converts the arguments to BSTRs and ints, calls the COM
 * method, copies every ref string back into the caller's variable, and returns the int result. The
 * interface is dual and declares no InterfaceType, so early-bound calls go through the vtable in
 * declaration order, while IDispatch callers use the DispIds. Both the order and the ids must
 * therefore match the component. The interface holds no state of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib
{
    /// <summary>
    /// The Guid is the interface IID, and QueryInterface on the COM object must succeed for it.
    /// ComImport means instances only come from casting a COM object to this type, never from a
    /// managed class. FDual with FDispatchable allows both vtable and IDispatch calls. Because
    /// vtable slots follow declaration order, inserting, removing or reordering members shifts
    /// every slot after the change, and early-bound calls then reach the wrong native method.
    /// </summary>
    [Guid("9B706B8B-DE98-4C19-91FB-AD974184AAFE")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface Iargpay
    {
        /// <summary>
        /// No member sets PreserveSig, so the int is the COM method's retval and a failing HRESULT
        /// raises COMException instead of returning. Each ref string goes in as a BSTR, and
        /// whatever the component leaves in that slot comes back in the same variable. Callers
        /// therefore read their outputs from the variables they passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        int Chiusura(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

        /// <summary>
        /// The only argument is an output string, so nothing identifies the operation besides the
        /// call itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        int Riallineamento([MarshalAs(UnmanagedType.BStr)] ref string szOut);

        /// <summary>
        /// Here importo comes before tmo, but Storno and StornoPlus put tmo first. Both are int, so
        /// a swap still compiles. All amounts are 32-bit, so anything above 2,147,483,647 cannot be
        /// sent. An unchecked cast such as (int)2147483648L wraps to -2147483648 and reaches the
        /// component as a negative amount.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        int Pagamento(int nOperazione, int importo, int tmo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// The order is tmo, then importo. Storno(op, 30, 500, ref msg) sends tmo 30 and importo
        /// 500. If the same values are written in Pagamento's order, the component gets tmo 500 and
        /// importo 30.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        int Storno(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// There is no output string, so the outcome comes only from the returned int or from a
        /// COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        int Conferma(int nOperazione);

        /// <summary>
        /// Compared with the variant below, this call has no totCassa and no ABI argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        int RichiestaTotaliHost(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

        /// <summary>
        /// totCassa comes before ChiusuraSessione, and ABI is ref and placed after szOut.
        /// RichiestaTotaliABI puts ABI before szOut, so arguments cannot be moved between the two
        /// positionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        int RichiestaTotaliHost2(int nOperazione, int totCassa, int ChiusuraSessione,
            [MarshalAs(UnmanagedType.BStr)] ref string szOut, [MarshalAs(UnmanagedType.BStr)] ref string ABI);

        /// <summary>
        /// IdOperazione is the last parameter and is ref, so whatever the component writes there
        /// can be read after the call. ConfermaPIN, AnnullaPIN and EnquiryPIN take IdOperazione
        /// first, so their argument lists differ in order from this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        int RichiestaPIN(int PINcounter, [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, int importo,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string IdOperazione);

        /// <summary>
        /// ConfermaPIN, AnnullaPIN and EnquiryPIN have identical parameter lists. Calling the wrong
        /// one compiles without complaint, and only the member chosen, with its slot and DispId
        /// (10, 27 or 28), tells them apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        int ConfermaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo,
            [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN,
            [MarshalAs(UnmanagedType.BStr)] ref string szScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

        /// <summary>
        /// The ABI value comes back in szOutChar, not in a parameter named ABI.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        int GetAbi([MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

        /// <summary>
        /// ABI is ref here too, so the caller's variable can be rewritten by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        int RiallineamentoAbi([MarshalAs(UnmanagedType.BStr)] ref string ABI,
            [MarshalAs(UnmanagedType.BStr)] ref string szOutChar);

        /// <summary>
        /// Here ABI precedes szOut. In RichiestaTotaliHost2 it follows szOut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        int RichiestaTotaliABI(int nOperazione, int ChiusuraSessione, [MarshalAs(UnmanagedType.BStr)] ref string ABI,
            [MarshalAs(UnmanagedType.BStr)] ref string szOut);

        /// <summary>
        /// EANCode is ref here, but the gift-card calls take CodiceEAN by value. A by-value string
        /// is only sent, and any change the component makes to it is not copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        int Attivazione(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string EANCode,
            [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

        /// <summary>
        /// The trailing outputs are CardInfo, ErrorMessage and MsgOut. GiftCardActivation and
        /// GiftCardBlock put MsgOut before ErrorMsg, so positional calls copied between them would
        /// read the message and the error from the wrong variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        int GiftCardLoading(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN,
            [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// CardInfo is ref here, so a card string rewritten by this call is visible afterwards.
        /// GiftCardCancellation and GiftCardBalance take CardInfo by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        int GiftCardRedeem(int amount, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] ref string CardInfo,
            [MarshalAs(UnmanagedType.BStr)] ref string TXID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// TXREF and CardInfo are both by value: the component receives copies, and the caller's
        /// strings are never updated by this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(18)]
        int GiftCardCancellation(int amount, [MarshalAs(UnmanagedType.BStr)] string TXREF,
            [MarshalAs(UnmanagedType.BStr)] string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// The only argument is the output receipt, so no amount or card data passes in through
        /// this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        int CardDeactivation([MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

        /// <summary>
        /// There is no amount here, unlike the other gift-card calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(20)]
        int GiftCardBalance([MarshalAs(UnmanagedType.BStr)] string CardInfo,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptMsg);

        /// <summary>
        /// Same shape as GiftCardBlock, with MsgOut before ErrorMsg.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        int GiftCardActivation(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN,
            [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

        /// <summary>
        /// ConfermaSSB and AnnulloSSB have the same signature, and TransactionID is by value in
        /// both, so only the member name decides which operation runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(25)]
        int ConfermaSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(26)]
        int AnnulloSSB([MarshalAs(UnmanagedType.BStr)] string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

        /// <summary>
        /// Same parameters as ConfermaPIN; see the note there.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(27)]
        int AnnullaPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo,
            [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN,
            [MarshalAs(UnmanagedType.BStr)] ref string szScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(28)]
        int EnquiryPIN([MarshalAs(UnmanagedType.BStr)] ref string IdOperazione, int PINcounter, int importo,
            [MarshalAs(UnmanagedType.BStr)] ref string codiceRicarica, [MarshalAs(UnmanagedType.BStr)] ref string ID_PIN,
            [MarshalAs(UnmanagedType.BStr)] ref string szScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMessage);

        /// <summary>
        /// Same importo-before-tmo order as Pagamento. StornoPlus reverses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(29)]
        int PagamentoPlus(int nOperazione, int importo, int tmo,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// tmo before importo, as in Storno. transaction_identifier is ref, so the caller's
        /// variable may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(30)]
        int StornoPlus(int nOperazione, int tmo, int importo, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// There is no nOperazione or tmo. The amount is the only int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(31)]
        int PagamentoDTP(int importo, [MarshalAs(UnmanagedType.BStr)] ref string TransID,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity, [MarshalAs(UnmanagedType.BStr)] ref string Description,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// CheckAvailablityBP, CommitTransactionBP and ReverseTransactionBP share one signature.
        /// IdCassa, CouponCode and TransactionCode are all ref, so any of them may be rewritten by
        /// whichever of the three is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(32)]
        int CheckAvailablityBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa,
            [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(33)]
        int CommitTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa,
            [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(34)]
        int ReverseTransactionBP(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string IdCassa,
            [MarshalAs(UnmanagedType.BStr)] ref string CouponCode, [MarshalAs(UnmanagedType.BStr)] ref string TransactionCode,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// BillNumber is ref even though it is the request's input, so its value after the call is
        /// whatever the component left in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(35)]
        int RichiestaBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// ConfirmBillPayment and RePrintBillPayment take the same three ref strings in the same
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(36)]
        int ConfirmBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(37)]
        int RePrintBillPayment([MarshalAs(UnmanagedType.BStr)] ref string BillNumber, [MarshalAs(UnmanagedType.BStr)] ref string TXID,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// The cash-desk identifier is the first argument and is ref, as in the BP calls above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(38)]
        int RiallineamentoBP([MarshalAs(UnmanagedType.BStr)] ref string IdCaassa,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// All inputs are by value, and the dates are plain strings. No date type or format is
        /// enforced here, so whatever text is passed reaches the component unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(39)]
        int GetTotalBP([MarshalAs(UnmanagedType.BStr)] string IdCassa, [MarshalAs(UnmanagedType.BStr)] string StartDate,
            [MarshalAs(UnmanagedType.BStr)] string EndDate, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// amount comes before transaction_identifier, and there is no tmo.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(40)]
        int Refund(int nOperazione, int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// RedeemPoints and ReverseRedeemPoints share a signature. Punti is a string while importo
        /// is an int, so each must be converted separately by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(41)]
        int RedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera,
            [MarshalAs(UnmanagedType.BStr)] ref string Punti, int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(42)]
        int ReverseRedeemPoints(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Tessera, [MarshalAs(UnmanagedType.BStr)] ref string Punti,
            int importo, [MarshalAs(UnmanagedType.BStr)] ref string IdTransazione, [MarshalAs(UnmanagedType.BStr)] ref string RFU,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Only an output string, like the other Riallineamento variants.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(43)]
        int RiallineamentoRP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// PosPort is a plain int and nothing is checked here, so a value such as 70000 reaches the
        /// component as given. PosIP is ref, so the component can rewrite the caller's address
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(44)]
        int PagamentoTCP(int nOperazione, int importo, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// Unlike Storno and StornoPlus, there is no amount or tmo argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(45)]
        int StornoTCP(int nOperazione, [MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// PosIP is passed by ref in every TCP call. A caller that reuses one address variable
        /// across calls picks up any change the component writes into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(46)]
        int ChiusuraTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// Same endpoint arguments as ChiusuraTCP, with the result in cMsg.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(47)]
        int RichiestaTotaliHostTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsg);

        /// <summary>
        /// There is no output string; the outcome is the returned int or a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(48)]
        int ConfermaTCP([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort);

        /// <summary>
        /// The reprint targets the terminal named by PosIP and PosPort, and its text comes back in
        /// cMsgOut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(49)]
        int RiStampaScontrino([MarshalAs(UnmanagedType.BStr)] ref string PosIP, int PosPort,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// Quataren takes two amounts, importo and importoScontabile, both int. They share the
        /// 32-bit limit and are easy to swap by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(50)]
        int PagamentoQuataren(int importo, int importoScontabile, int tipoPagamento,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// OpenTicketBC and CloseTicketBC have the same shape. The int parameter name differs, but
        /// parameter names play no part in binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(51)]
        int OpenTicketBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(52)]
        int CloseTicketBC(int progrssive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// The validation call has no NUMOP. The void call below inserts NUMOP before MsgOut, so
        /// the outputs shift one position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(53)]
        int ValidationBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(54)]
        int VoidBuonoChiaroBC(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string CodiceBuono,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceDevice, [MarshalAs(UnmanagedType.BStr)] ref string NUMOP,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Only an output string is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(55)]
        int RiallineamentoBC([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Eight ref strings follow the int, all of the same type. A positional mix-up is invisible
        /// to the compiler, and C# named arguments are the way to keep them straight.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(56)]
        int ValidationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Coupon_codes,
            [MarshalAs(UnmanagedType.BStr)] ref string NFC_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Wallet_ID,
            [MarshalAs(UnmanagedType.BStr)] ref string POS_DATA, [MarshalAs(UnmanagedType.BStr)] ref string Cashier_code,
            [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number, [MarshalAs(UnmanagedType.BStr)] ref string Loyal_Card,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Only an output string is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(57)]
        int RiallineamentoVAL([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Node_XML is an ordinary BSTR. No XML is parsed or checked on this side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(58)]
        int NotificationValassis(int Progressive, [MarshalAs(UnmanagedType.BStr)] ref string Receipt_number,
            [MarshalAs(UnmanagedType.BStr)] ref string RequestNumber, [MarshalAs(UnmanagedType.BStr)] ref string Node_XML,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// PaymentBPE and VoidBPE share one signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(59)]
        int PaymentBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// Only an output string is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(60)]
        int RiStampaScontrinoBPE([MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// The three DBP calls each take one ref input string and one ref output string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(61)]
        int DematerializzazioneBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(62)]
        int ReverseTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_parameter,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(63)]
        int CommitTransactionDBP([MarshalAs(UnmanagedType.BStr)] ref string input_paramter,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// RiallineamentoDBP_V2 adds RUPP before MsgOut and has its own DispId (72), so both forms
        /// stay callable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(64)]
        int RiallineamentoDBP([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// BalanceBPE, ChiusuraBPE and TotaliBPE each pass only MsgOut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(65)]
        int BalanceBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(66)]
        int ChiusuraBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(67)]
        int TotaliBPE([MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// importo is the only int, and CodiceFidelity is ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(68)]
        int PagamentoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// The storno inserts TransactionID between CodiceFidelity and MsgOut, so the output moves
        /// one position compared with the payment call above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(69)]
        int StornoSatisPay(int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity,
            [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// This mirrors Attivazione without flagModeCheck, so Attivazione's argument list cannot be
        /// reused positionally.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(70)]
        int DisAttivazione(int importo, [MarshalAs(UnmanagedType.BStr)] ref string EANCode,
            [MarshalAs(UnmanagedType.BStr)] ref string PanRicarica, [MarshalAs(UnmanagedType.BStr)] ref string szScontrino,
            [MarshalAs(UnmanagedType.BStr)] ref string szErrorMsg);

        /// <summary>
        /// Same signature as PaymentBPE.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(71)]
        int VoidBPE(int amount, [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier,
            [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(72)]
        int RiallineamentoDBP_V2([MarshalAs(UnmanagedType.BStr)] ref string RUPP,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// OpType is a plain int, and no range is checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(73)]
        int NotificationSSA(int OpType, [MarshalAs(UnmanagedType.BStr)] ref string MsgSSA, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// CodiceSIA is by value. IDUtenza, TransactionID, ErrorMessage and Scontrino are ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(74)]
        int VerificaUtenza(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza,
            [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

        /// <summary>
        /// CodiceGLN is inserted by value after CodiceSIA, so every later argument sits one
        /// position further than in VerificaUtenza.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(75)]
        int VerficaUtenzaBarCode(int importo, [MarshalAs(UnmanagedType.BStr)] string CodiceSIA,
            [MarshalAs(UnmanagedType.BStr)] string CodiceGLN, [MarshalAs(UnmanagedType.BStr)] ref string IDUtenza,
            [MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string ErroreMessage,
            [MarshalAs(UnmanagedType.BStr)] ref string Scontrino);

        /// <summary>
        /// TransID and IDUtenza are both by value, and only ErrorMessage comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(76)]
        int ConfermaPagamentoBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] string IDUtenza,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

        /// <summary>
        /// TransID is by value, and only MessageOut comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(77)]
        int AnulloTransazioneBollette([MarshalAs(UnmanagedType.BStr)] string TransID, [MarshalAs(UnmanagedType.BStr)] ref string MessageOut);

        /// <summary>
        /// Same shape as GiftCardActivation, with MsgOut before ErrorMsg.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(78)]
        int GiftCardBlock(int importo, int flagModeCheck, [MarshalAs(UnmanagedType.BStr)] string CodiceEAN,
            [MarshalAs(UnmanagedType.BStr)] ref string CardInfo, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMsg);

        /// <summary>
        /// The first int is OpType here, while StornoADV and PagamentoADVGetResult start with
        /// PayType. All three are plain ints, so the values are not checked against each other on
        /// this side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(79)]
        int PagamentoADV(int OpType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string RFU2,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// TransID and IdQrCode sit between CodiceFidelity and RFU1, so the output is the seventh
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(80)]
        int StornoADV(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string CodiceFidelity,
            [MarshalAs(UnmanagedType.BStr)] ref string TransID, [MarshalAs(UnmanagedType.BStr)] ref string IdQrCode,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU1, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// ImportoBollettino is a string, not an int as amounts are elsewhere, so no 32-bit limit
        /// or conversion applies on this side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(81)]
        int VerificaBollettino([MarshalAs(UnmanagedType.BStr)] ref string IDUtenza,
            [MarshalAs(UnmanagedType.BStr)] ref string ImportoBollettino, [MarshalAs(UnmanagedType.BStr)] ref string NumBolletino,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Both arguments are ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(82)]
        int ConfermaBollettino([MarshalAs(UnmanagedType.BStr)] ref string TransactionCode, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Nine inputs are by value, and only szOut comes back. ReturnResult and tmo are adjacent
        /// ints and easy to swap by position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(83)]
        int beginCustomerCardReading([MarshalAs(UnmanagedType.BStr)] string MagTrackReadMap,
            [MarshalAs(UnmanagedType.BStr)] string LenTrackData, [MarshalAs(UnmanagedType.BStr)] string MifareReadMap,
            [MarshalAs(UnmanagedType.BStr)] string MifareCardKey, int ReturnResult, int tmo,
            [MarshalAs(UnmanagedType.BStr)] string EndPointApi, [MarshalAs(UnmanagedType.BStr)] string RFU1,
            [MarshalAs(UnmanagedType.BStr)] string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string szOut);

        /// <summary>
        /// ListEan is a single string, so any list must be packed into one BSTR by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(84)]
        int PaymentCeliachia(int amount, [MarshalAs(UnmanagedType.BStr)] ref string ReceiptNumber,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string ListEan,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// TransactionID is ref here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(85)]
        int StornoCeliachia([MarshalAs(UnmanagedType.BStr)] ref string TransactionID, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);

        /// <summary>
        /// This starts with PayType and importo, like StornoADV. TransactionID comes after RFU1 and
        /// RFU2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(86)]
        int PagamentoADVGetResult(int PayType, int importo, [MarshalAs(UnmanagedType.BStr)] ref string RFU1,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string TransactionID,
            [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// amount is the only int and sits between targa and RFU1, so positional calls must leave
        /// it at the sixth position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(87)]
        int pagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string InputType, [MarshalAs(UnmanagedType.BStr)] ref string XcodeValue,
            [MarshalAs(UnmanagedType.BStr)] ref string CodiceAvviso, [MarshalAs(UnmanagedType.BStr)] ref string CodiceEnte,
            [MarshalAs(UnmanagedType.BStr)] ref string targa, int amount, [MarshalAs(UnmanagedType.BStr)] ref string RFU1,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// All six arguments are ref strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(88)]
        int ConfirmpagamentoPA([MarshalAs(UnmanagedType.BStr)] ref string IdTransaction, [MarshalAs(UnmanagedType.BStr)] ref string PaymentSource,
            [MarshalAs(UnmanagedType.BStr)] ref string PaymentReceipt, [MarshalAs(UnmanagedType.BStr)] ref string RFU1,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// Three ref strings: RFU, szOut and ErrorMessage.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(89)]
        int GetLastResponse([MarshalAs(UnmanagedType.BStr)] ref string RFU, [MarshalAs(UnmanagedType.BStr)] ref string szOut,
            [MarshalAs(UnmanagedType.BStr)] ref string ErrorMessage);

        /// <summary>
        /// RFU is by value here but ref in most other members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(90)]
        int GetProductList(int Type, [MarshalAs(UnmanagedType.BStr)] string RFU, [MarshalAs(UnmanagedType.BStr)] ref string MsgOut);

        /// <summary>
        /// amount comes first, followed by five ref strings, the last of which is cMsgOut.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(91)]
        int PagamentoBPD(int amount, [MarshalAs(UnmanagedType.BStr)] ref string CardID,
            [MarshalAs(UnmanagedType.BStr)] ref string transaction_identifier, [MarshalAs(UnmanagedType.BStr)] ref string RFU1,
            [MarshalAs(UnmanagedType.BStr)] ref string RFU2, [MarshalAs(UnmanagedType.BStr)] ref string cMsgOut);
    }
}
