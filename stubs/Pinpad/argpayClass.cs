// Stands in for the terminal driver's COM class argpayClass (src/Wrapper/PAGAMENTOLib/argpayClass.cs),
// which cannot be created where the OS is not Windows. The calls ArgWrapper makes are answered from
// their input in the reply layouts that ArgWrapper's result classes parse; every call returns 1 (the
// terminal answered) and the reply says OK or KO. Every other member throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib;

public class argpayClass : Iargpay, argpay
{
    private const string TerminalId = "00000001";
    private const string Acquirer = "00001";
    private const string Pan = "************0001";
    // An electronic voucher card holds vouchers of this face value in cents, from this issuer code.
    private const int EVoucherCents = 800;
    private const string EVoucherIssuer = "102";

    // Approved amounts in cents since the last closing: card payments, card refunds, electronic vouchers.
    private readonly List<int> payments = new(), refunds = new(), eVouchers = new();
    private string lastEVoucherReply;

    public int Pagamento(int nOperazione, int importo, int tmo, ref string cMsg) => Answer(out cMsg, Card("PAGAMENTO", importo, payments));

    public int Storno(int nOperazione, int tmo, int importo, ref string cMsg) => Answer(out cMsg, Card("STORNO", importo, refunds));

    public int RichiestaTotaliHost(int nOperazione, int ChiusuraSessione, ref string szOut) => Answer(out szOut, Totals("TOTALI"));

    public int Chiusura(int nOperazione, ref string szOut)
    {
        szOut = Totals("CHIUSURA");
        payments.Clear();
        refunds.Clear();
        return 1;
    }

    public int PaymentBPE(int amount, ref string transaction_identifier, ref string cMsgOut) =>
        Answer(out cMsgOut, lastEVoucherReply = EVoucher("PAGAMENTO BPE", amount, transaction_identifier, 1));

    public int VoidBPE(int amount, ref string transaction_identifier, ref string cMsgOut) =>
        Answer(out cMsgOut, lastEVoucherReply = EVoucher("STORNO BPE", amount, transaction_identifier, -1));

    public int RiStampaScontrinoBPE(ref string cMsgOut) => Answer(out cMsgOut, lastEVoucherReply ?? "KO;NESSUNO SCONTRINO");

    public int BalanceBPE(ref string MsgOut) => Answer(out MsgOut, $"OK;SALDO BPE;{eVouchers.Count}|{eVouchers.Sum()}");

    public int TotaliBPE(ref string MsgOut) => Answer(out MsgOut, $"OK;TOTALI BPE;{eVouchers.Count}|{eVouchers.Sum()}");

    public int ChiusuraBPE(ref string MsgOut)
    {
        MsgOut = $"OK;CHIUSURA BPE;{eVouchers.Count}|{eVouchers.Sum()}";
        eVouchers.Clear();
        return 1;
    }

    // A paper voucher's code tells its issuer (first three digits) and its face value in cents (last
    // four digits); a face value of zero, or no digits there, is refused.
    public int DematerializzazioneBP(ref string input_parameter, ref string MsgOut)
    {
        var request = Fields(input_parameter);
        return Answer(out MsgOut, PaperVoucher(request["COUP_CODE"], request["COD_DEV"]));
    }

    public int ReverseTransactionDBP(ref string input_parameter, ref string MsgOut)
    {
        var request = Fields(input_parameter);
        return Answer(out MsgOut, PaperVoucher(request["COUP_CODE"], request["TRAN_ID"]));
    }

    // Realigning the voucher sequence needs the point-of-sale's RUPP code.
    public int RiallineamentoDBP_V2(ref string RUPP, ref string MsgOut) =>
        Answer(out MsgOut, Voucher(!string.IsNullOrEmpty(RUPP), "", 0, RUPP, ""));

    private static int Answer(out string reply, string text)
    {
        reply = text;
        return 1;
    }

    // TerminalID;amount;result;description;acquirer;PAN;receipt lines. A zero amount is declined and
    // shows no PAN.
    private static string Card(string operation, int cents, List<int> totals)
    {
        var ok = cents > 0;
        if (ok) totals.Add(cents);
        var receipt = string.Join("\n", operation, "TERMINALE " + TerminalId, "IMPORTO " + Money(cents), Outcome(ok));
        return $"{TerminalId};{cents};{(ok ? "OK" : "KO")};{Outcome(ok)};{Acquirer};{(ok ? "PAN " + Pan : "")};{receipt}";
    }

    // The terminal id and ';', then per kind a header line "TerminalID;ABI;amount;result;description",
    // the slip lines and two empty lines that close the block.
    private string Totals(string operation) => TerminalId + ";" + string.Join("\n",
        new[] { ("PAGAMENTI", payments), ("STORNI", refunds) }.SelectMany(kind => new[]
        {
            $"{TerminalId};{Acquirer};{kind.Item2.Sum()};OK;{operation} {kind.Item1}",
            $"{operation} {kind.Item1}", "TERMINALE " + TerminalId, $"NUMERO {kind.Item2.Count}",
            "IMPORTO " + Money(kind.Item2.Sum()), "", ""
        }));

    // Result;description;"issuer|count|face value";issuer;amount asked;receipt lines. As many
    // vouchers are taken as cover the amount, so a zero amount is declined.
    private string EVoucher(string operation, int amount, string transactionId, int sign)
    {
        var count = Math.Max(0, (amount + EVoucherCents - 1) / EVoucherCents);
        if (count > 0) eVouchers.Add(sign * count * EVoucherCents);
        var receipt = string.Join("\n", operation, "TERMINALE " + TerminalId, "PAN: " + Pan, "ID " + transactionId,
            $"BUONI {count} X {Money(EVoucherCents)}", "IMPORTO " + Money(count * EVoucherCents), Outcome(count > 0));
        return $"{(count > 0 ? "OK" : "KO")};{Outcome(count > 0)};{EVoucherIssuer}|{count}|{EVoucherCents};{EVoucherIssuer};{amount};{receipt}";
    }

    private static string PaperVoucher(string coupon, string transactionId)
    {
        int.TryParse(coupon.Substring(Math.Max(0, coupon.Length - 4)), out var cents);
        return Voucher(cents > 0, coupon, cents, transactionId, coupon.Substring(0, Math.Min(3, coupon.Length)));
    }

    // Result-code-description-coupon-value-voucher type-transaction id-commit-issuer-(empty).
    private static string Voucher(bool ok, string coupon, int cents, string transactionId, string issuer) =>
        $"{(ok ? "OK-000" : "KO-005")}-{Outcome(ok)}-{coupon}-{cents}-CARTACEO-{transactionId}-0-{issuer}-";

    // "KEY=value-KEY=value-...", as ArgWrapper builds its voucher requests.
    private static Dictionary<string, string> Fields(string request) =>
        request.Split('-').Select(field => field.Split('=')).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);

    private static string Outcome(bool ok) => ok ? "TRANSAZIONE ESEGUITA" : "TRANSAZIONE NEGATA";

    private static string Money(int cents) => (cents / 100m).ToString("0.00", CultureInfo.InvariantCulture);

    public int Riallineamento(ref string szOut) => throw new NotSupportedException();
    public int Conferma(int nOperazione) => throw new NotSupportedException();
    public int RichiestaTotaliHost2(int nOperazione, int totCassa, int ChiusuraSessione, ref string szOut, ref string ABI) => throw new NotSupportedException();
    public int RichiestaPIN(int PINcounter, ref string codiceRicarica, int importo, ref string szErrorMessage, ref string IdOperazione) => throw new NotSupportedException();
    public int ConfermaPIN(ref string IdOperazione, int PINcounter, int importo, ref string codiceRicarica, ref string ID_PIN, ref string szScontrino, ref string szErrorMessage) => throw new NotSupportedException();
    public int GetAbi(ref string szOutChar) => throw new NotSupportedException();
    public int RiallineamentoAbi(ref string ABI, ref string szOutChar) => throw new NotSupportedException();
    public int RichiestaTotaliABI(int nOperazione, int ChiusuraSessione, ref string ABI, ref string szOut) => throw new NotSupportedException();
    public int Attivazione(int importo, int flagModeCheck, ref string EANCode, ref string PanRicarica, ref string szScontrino, ref string szErrorMessage) => throw new NotSupportedException();
    public int GiftCardLoading(int amount, int flagModeCheck, string CodiceEAN, ref string CardInfo, ref string ErrorMessage, ref string MsgOut) => throw new NotSupportedException();
    public int GiftCardRedeem(int amount, int flagModeCheck, ref string CardInfo, ref string TXID, ref string ErrorMessage, ref string MsgOut) => throw new NotSupportedException();
    public int GiftCardCancellation(int amount, string TXREF, string CardInfo, ref string ErrorMessage, ref string MsgOut) => throw new NotSupportedException();
    public int CardDeactivation(ref string ReceiptMsg) => throw new NotSupportedException();
    public int GiftCardBalance(string CardInfo, ref string ErrorMessage, ref string ReceiptMsg) => throw new NotSupportedException();
    public int GiftCardActivation(int importo, int flagModeCheck, string CodiceEAN, ref string CardInfo, ref string MsgOut, ref string ErrorMsg) => throw new NotSupportedException();
    public int ConfermaSSB(string TransactionID, ref string MsgOut, ref string ErrorMessage) => throw new NotSupportedException();
    public int AnnulloSSB(string TransactionID, ref string MsgOut, ref string ErrorMessage) => throw new NotSupportedException();
    public int AnnullaPIN(ref string IdOperazione, int PINcounter, int importo, ref string codiceRicarica, ref string ID_PIN, ref string szScontrino, ref string szErrorMessage) => throw new NotSupportedException();
    public int EnquiryPIN(ref string IdOperazione, int PINcounter, int importo, ref string codiceRicarica, ref string ID_PIN, ref string szScontrino, ref string szErrorMessage) => throw new NotSupportedException();
    public int PagamentoPlus(int nOperazione, int importo, int tmo, ref string transaction_identifier, ref string cMsg) => throw new NotSupportedException();
    public int StornoPlus(int nOperazione, int tmo, int importo, ref string transaction_identifier, ref string cMsg) => throw new NotSupportedException();
    public int PagamentoDTP(int importo, ref string TransID, ref string CodiceFidelity, ref string Description, ref string cMsg) => throw new NotSupportedException();
    public int CheckAvailablityBP(int Progressive, ref string IdCassa, ref string CouponCode, ref string TransactionCode, ref string MsgOut) => throw new NotSupportedException();
    public int CommitTransactionBP(int Progressive, ref string IdCassa, ref string CouponCode, ref string TransactionCode, ref string MsgOut) => throw new NotSupportedException();
    public int ReverseTransactionBP(int Progressive, ref string IdCassa, ref string CouponCode, ref string TransactionCode, ref string MsgOut) => throw new NotSupportedException();
    public int RichiestaBillPayment(ref string BillNumber, ref string MsgOut) => throw new NotSupportedException();
    public int ConfirmBillPayment(ref string BillNumber, ref string TXID, ref string MsgOut) => throw new NotSupportedException();
    public int RePrintBillPayment(ref string BillNumber, ref string TXID, ref string MsgOut) => throw new NotSupportedException();
    public int RiallineamentoBP(ref string IdCaassa, ref string MsgOut) => throw new NotSupportedException();
    public int GetTotalBP(string IdCassa, string StartDate, string EndDate, ref string MsgOut) => throw new NotSupportedException();
    public int Refund(int nOperazione, int amount, ref string transaction_identifier, ref string cMsgOut) => throw new NotSupportedException();
    public int RedeemPoints(int Progressive, ref string Tessera, ref string Punti, int importo, ref string IdTransazione, ref string RFU, ref string MsgOut) => throw new NotSupportedException();
    public int ReverseRedeemPoints(int Progressive, ref string Tessera, ref string Punti, int importo, ref string IdTransazione, ref string RFU, ref string MsgOut) => throw new NotSupportedException();
    public int RiallineamentoRP(ref string MsgOut) => throw new NotSupportedException();
    public int PagamentoTCP(int nOperazione, int importo, ref string PosIP, int PosPort, ref string transaction_identifier, ref string cMsg) => throw new NotSupportedException();
    public int StornoTCP(int nOperazione, ref string PosIP, int PosPort, ref string transaction_identifier, ref string cMsg) => throw new NotSupportedException();
    public int ChiusuraTCP(ref string PosIP, int PosPort, ref string cMsg) => throw new NotSupportedException();
    public int RichiestaTotaliHostTCP(ref string PosIP, int PosPort, ref string cMsg) => throw new NotSupportedException();
    public int ConfermaTCP(ref string PosIP, int PosPort) => throw new NotSupportedException();
    public int RiStampaScontrino(ref string PosIP, int PosPort, ref string cMsgOut) => throw new NotSupportedException();
    public int PagamentoConad(int importo, int importoScontabile, int tipoPagamento, ref string transaction_identifier, ref string RFU, ref string MsgOut) => throw new NotSupportedException();
    public int OpenTicketBC(int Progressive, ref string CodiceScontrino, ref string CodiceDevice, ref string MsgOut) => throw new NotSupportedException();
    public int CloseTicketBC(int progrssive, ref string CodiceScontrino, ref string CodiceDevice, ref string MsgOut) => throw new NotSupportedException();
    public int ValidationBuonoChiaroBC(int Progressive, ref string CodiceBuono, ref string CodiceScontrino, ref string CodiceDevice, ref string MsgOut) => throw new NotSupportedException();
    public int VoidBuonoChiaroBC(int Progressive, ref string CodiceBuono, ref string CodiceScontrino, ref string CodiceDevice, ref string NUMOP, ref string MsgOut) => throw new NotSupportedException();
    public int RiallineamentoBC(ref string MsgOut) => throw new NotSupportedException();
    public int ValidationValassis(int Progressive, ref string Coupon_codes, ref string NFC_DATA, ref string Wallet_ID, ref string POS_DATA, ref string Cashier_code, ref string Receipt_number, ref string Loyal_Card, ref string MsgOut) => throw new NotSupportedException();
    public int RiallineamentoVAL(ref string MsgOut) => throw new NotSupportedException();
    public int NotificationValassis(int Progressive, ref string Receipt_number, ref string RequestNumber, ref string Node_XML, ref string MsgOut) => throw new NotSupportedException();
    public int CommitTransactionDBP(ref string input_paramter, ref string MsgOut) => throw new NotSupportedException();
    public int RiallineamentoDBP(ref string MsgOut) => throw new NotSupportedException();
    public int PagamentoSatisPay(int importo, ref string CodiceFidelity, ref string MsgOut) => throw new NotSupportedException();
    public int StornoSatisPay(int importo, ref string CodiceFidelity, ref string TransactionID, ref string MsgOut) => throw new NotSupportedException();
    public int DisAttivazione(int importo, ref string EANCode, ref string PanRicarica, ref string szScontrino, ref string szErrorMsg) => throw new NotSupportedException();
    public int NotificationSSA(int OpType, ref string MsgSSA, ref string MsgOut) => throw new NotSupportedException();
    public int VerificaUtenza(int importo, string CodiceSIA, ref string IDUtenza, ref string TransactionID, ref string ErrorMessage, ref string Scontrino) => throw new NotSupportedException();
    public int VerficaUtenzaBarCode(int importo, string CodiceSIA, string CodiceGLN, ref string IDUtenza, ref string TransactionID, ref string ErroreMessage, ref string Scontrino) => throw new NotSupportedException();
    public int ConfermaPagamentoBollette(string TransID, string IDUtenza, ref string ErrorMessage) => throw new NotSupportedException();
    public int AnulloTransazioneBollette(string TransID, ref string MessageOut) => throw new NotSupportedException();
    public int GiftCardBlock(int importo, int flagModeCheck, string CodiceEAN, ref string CardInfo, ref string MsgOut, ref string ErrorMsg) => throw new NotSupportedException();
    public int PagamentoADV(int OpType, int importo, ref string CodiceFidelity, ref string RFU1, ref string RFU2, ref string MsgOut) => throw new NotSupportedException();
    public int StornoADV(int PayType, int importo, ref string CodiceFidelity, ref string TransID, ref string IdQrCode, ref string RFU1, ref string MsgOut) => throw new NotSupportedException();
    public int VerificaBollettino(ref string IDUtenza, ref string ImportoBollettino, ref string NumBolletino, ref string MsgOut) => throw new NotSupportedException();
    public int ConfermaBollettino(ref string TransactionCode, ref string MsgOut) => throw new NotSupportedException();
    public int beginCustomerCardReading(string MagTrackReadMap, string LenTrackData, string MifareReadMap, string MifareCardKey, int ReturnResult, int tmo, string EndPointApi, string RFU1, string RFU2, ref string szOut) => throw new NotSupportedException();
    public int PaymentCeliachia(int amount, ref string ReceiptNumber, ref string transaction_identifier, ref string ListEan, ref string RFU, ref string cMsgOut) => throw new NotSupportedException();
    public int StornoCeliachia(ref string TransactionID, ref string cMsgOut) => throw new NotSupportedException();
    public int PagamentoADVGetResult(int PayType, int importo, ref string RFU1, ref string RFU2, ref string TransactionID, ref string MsgOut) => throw new NotSupportedException();
    public int pagamentoPA(ref string InputType, ref string XcodeValue, ref string CodiceAvviso, ref string CodiceEnte, ref string targa, int amount, ref string RFU1, ref string RFU2, ref string MsgOut) => throw new NotSupportedException();
    public int ConfirmpagamentoPA(ref string IdTransaction, ref string PaymentSource, ref string PaymentReceipt, ref string RFU1, ref string RFU2, ref string MsgOut) => throw new NotSupportedException();
    public int GetLastResponse(ref string RFU, ref string szOut, ref string ErrorMessage) => throw new NotSupportedException();
    public int GetProductList(int Type, string RFU, ref string MsgOut) => throw new NotSupportedException();
    public int PagamentoBPD(int amount, ref string CardID, ref string transaction_identifier, ref string RFU1, ref string RFU2, ref string cMsgOut) => throw new NotSupportedException();
}
