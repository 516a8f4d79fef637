/*
 * Drives a payment terminal through the argpay interface and turns its text replies into typed
 * result objects. Each terminal call returns an int code plus a reply string through a ref
 * argument; the wrapper logs both and hands them to a result class whose constructor splits the
 * string by position. Card amounts are sent as whole cents via (int)(100 * sum), which truncates,
 * so 12.345 becomes 1234. PayVoucher and RefundVoucher embed the shared counter's current value in
 * their request and advance it only after a successful reply, and ResetCounterVoucher resets it
 * when the terminal confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.SoltaRel.Helpers;
using Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib;
using Brarovo.Front.Api.SoltaRel.Properties;
using System.Diagnostics;
using Brarovo.Front.Api.Data.Cheques;

namespace Brarovo.Front.Api.SoltaRel.Wrapper
{
    public class ArgWrapper
    {
        /// <summary>
        /// One terminal object per wrapper, used by every call.
        /// </summary>
        private readonly argpay pinpad;

        public ArgWrapper()
        {
            pinpad = new argpayClass();
        }

        /// <summary>
        /// The reply parsed by PayResult needs at least six semicolon-separated fields, and
        /// Enum.Parse throws if the third is not an EnumTransactionResult name or number.
        /// </summary>
        public PayResult Pay(decimal sum)
        {
            var result = string.Empty;
            var ret = pinpad.Pagamento(0, (int)(100 * sum), 0, ref result);
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}", ret, result));

            return new PayResult(result, ret);
        }

        public ReturnPaymentResult ReturnPayment(decimal sum)
        {
            var result = string.Empty;
            var ret = pinpad.Storno(0, 0, (int)(100 * sum), ref result);
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}",ret,result));
            return new ReturnPaymentResult(result,ret);
        }

        /// <summary>
        /// The reply can hold several blocks; ReturnBalanceResult cuts it into one BalanceResult
        /// per block.
        /// </summary>
        public ReturnBalanceResult GetBalance()
        {
            var result = string.Empty;
            var ret = pinpad.RichiestaTotaliHost(0, 0, ref result);
           
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}", ret, result));
            return new ReturnBalanceResult(result,ret);
        }

        /// <summary>
        /// Parses the Chiusura reply with the same block format as GetBalance.
        /// </summary>
        public ReturnBalanceResult Reconciliation()
        {
            var result = string.Empty;
            var ret = pinpad.Chiusura(0, ref result);
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}",ret,result));
            return new ReturnBalanceResult(result, ret);
        }

        /// <summary>
        /// Reads the counter but does not advance it here; ChangeCounter advances it only when ret
        /// is 1 and the reply says OK, so a failed attempt reuses the same PROG number on the next
        /// try.
        /// </summary>
        public VoucherResult PayVoucher(string couponCode, int orderNumber )
        {
            var result = string.Empty;
            var currentCounter = PluginHelpers.BradelixCounter?.GetLast();
            // PROG is the counter value, and COD_DEV ends with it zero-padded to five digits after
            // a literal 00 and the shop code: counter 42 gives 00042. When
            // PluginHelpers.BradelixCounter is null, currentCounter is null and both PROG and that
            // tail come out empty.
            var request =
                $"COUP_CODE={couponCode}-PROG={currentCounter}-CASSA={Settings.Default.RUPP}-COD_DEV=00{Settings.Default.ShopCode}{currentCounter:00000}-COD_SCON={orderNumber}-RFU_1=-RFU_2=-";
            PluginContext.Log.Debug(request);

            int ret;
            // When the DebugBradelix setting equals this fixed string the terminal is skipped and
            // a successful reply is built locally, with a random value from 250 to 999 in the
            // field VoucherResult reads as Value.
            if (Settings.Default.DebugBradelix == "1978")
            {
                ret = 1;
                var rnd = new Random().Next(250, 1000);
                var date = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                result = $"OK-000-BUONO VALIDATO CON SUCCESSO-{couponCode}-{rnd}-BRADELIX-{date}-0-202--";
            }
            else
            {
                ret = pinpad.DematerializzazioneBP(ref request, ref result);
            }
            
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}", ret, result));

            // isPayVoucher true makes VoucherResult fill IssuerDesc from RFU1. The reply's fields
            // are positional on '-', so a dash inside the coupon code or description would shift
            // every later field.
            var output = new VoucherResult(result, ret, true);

            ChangeCounter(output, ret);

            return output;
        }

        /// <summary>
        /// Reverses a validated coupon by its transaction id; like PayVoucher it sends the current
        /// counter as PROG and advances it only on a successful reply.
        /// </summary>
        public VoucherResult RefundVoucher(string couponCode,string transId,  int orderNumber)
        {
            var result = string.Empty;
            var currentCounter = PluginHelpers.BradelixCounter?.GetLast();
            // Unlike PayVoucher, COD_DEV here is built from the shop code and the CashCounter
            // setting with the 00000 format, not from the counter.
            var request =
                $"COUP_CODE={couponCode}-PROG={currentCounter}-CASSA={Settings.Default.RUPP}-COD_DEV={Settings.Default.ShopCode:00000}{Settings.Default.CashCounter:00000}-COD_SCON={orderNumber}-TRAN_ID={transId}-RFU_1=-RFU_2=-";
            PluginContext.Log.Debug(request);

            int ret;
            if (Settings.Default.DebugBradelix == "1978")
            {
                ret = 1;
                var date = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // The canned refund reply has an empty coupon field and 700 as Value.
                result = $"OK-000-BUONO STORNATO CON SUCCESSO--700-BRADELIX-{date}-0-202--";
            }
            else
            {

                ret = pinpad.ReverseTransactionDBP(ref request, ref result);
            }
          
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}", ret, result));

            var output = new VoucherResult(result, ret);

            ChangeCounter(output, ret);

            return output;
        }

        /// <summary>
        /// Sends RiallineamentoDBP_V2 with the RUPP setting and, only when ret is 1 and the reply
        /// is OK, resets the local counter so its current value becomes 1.
        /// </summary>
        public VoucherResult ResetCounterVoucher()
        {
            var result = string.Empty;
            // Copied into a local because the call takes it by ref; whatever the terminal writes
            // back stays in rupp and never reaches Settings.
            var rupp = Settings.Default.RUPP;
            var ret = pinpad.RiallineamentoDBP_V2(ref rupp, ref result);
            PluginContext.Log.Debug(string.Format("Result code: {0}\nResult string : {1}", ret, result));
            var output = new VoucherResult(result, ret);

            if (ret == 1 && output.TransactionResult == EnumTransactionResult.OK)
            {
                PluginHelpers.BradelixCounter?.ResetCounter();
            }
            
            return output;
        }

        /// <summary>
        /// Shared by PayVoucher and RefundVoucher: both the int return code and the parsed result
        /// must signal success before the counter moves.
        /// </summary>
        private void ChangeCounter(VoucherResult voucherResult, int ret)
        {

            if (ret == 1 && voucherResult != null && voucherResult.TransactionResult == EnumTransactionResult.OK)
            {
                PluginHelpers.BradelixCounter?.Increase();
            }
        }
        
        
        /// <summary>
        /// The request carries the transaction id after a fixed prefix and a '|'. C# evaluates
        /// arguments left to right, so PaymentBPE runs before result and request are read for the
        /// second and third arguments, and EVoucherResult receives the values the call wrote back;
        /// its TransactionId is the request as it stands after the call.
        /// </summary>
        public EVoucherResult PaymentBPE(decimal sum, Guid transactionId)
        {
            var result = string.Empty;

            var request = $"talrodex|{transactionId}";
            
            PluginContext.Log.Debug(request);
            return new EVoucherResult(pinpad.PaymentBPE((int)(sum * 100), ref request, ref result), result,
                request);
        }
        
        
        /// <summary>
        /// transactionId is passed by ref, so the id stored in EVoucherVoidResult is whatever
        /// VoidBPE leaves in it.
        /// </summary>
        public EVoucherVoidResult StornoBPE(decimal sum, string transactionId)
        {
            var result = string.Empty;
            
            PluginContext.Log.Debug(transactionId);

            return new EVoucherVoidResult(pinpad.VoidBPE((int)(sum * 100), ref transactionId, ref result),
                result, transactionId);
        }

        /// <summary>
        /// This and the three following methods discard both the return code and the reply string,
        /// so callers get no sign of the outcome.
        /// </summary>
        public void BalanceBPE()
        {
            var result = string.Empty;
            pinpad.BalanceBPE(ref result);
        }

        public void ChiusuraBPE()
        {
            var result = string.Empty;
            pinpad.ChiusuraBPE(ref result);
        }

        public void TotaliBPE()
        {
            var result = string.Empty;
            pinpad.TotaliBPE(ref result);
        }

        public void RistampaScontrinoBPE()
        {
            var result = string.Empty;
            pinpad.RiStampaScontrinoBPE(ref result);
        }
        
    }

    public class EVoucherResult
    {
        public int ReturnValue { get; set; }
        public int Count { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string TransactionId { get; set; }
        public string ResultCode { get; set; }
        public string ResultDescription { get; set; }
        public string BuonoUsed { get; set; }
        public decimal Value { get; set; }
        public string IssuerCode { get; set; }
        public EnumIssuerCode IssuerDescription { get; set; }
        public string PAN { get; set; }
        public ReceiptSlip ReceiptSlip { get; set; }

        public EVoucherResult()
        {
        }

        /// <summary>
        /// fields[0] is both parsed to TransactionResult and kept as ResultCode; Enum.Parse throws
        /// ArgumentException when it or fields[3] is not a name or number of its enum. fields[2]
        /// goes to PluginHelpers twice, once for Count and once for Value, and fields[4] is not
        /// read.
        /// </summary>
        public EVoucherResult(int ret, string resultString, string transactionId)
        {
            ReturnValue = ret;
            var fields = resultString.Split(';');
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[0]);
            TransactionId = transactionId;
            ResultCode = fields[0];
            ResultDescription = fields[1];
            BuonoUsed = fields[2];
            Count = PluginHelpers.GetEVoucherCount(fields[2]);
            Value = PluginHelpers.GetEVoucherAmount(fields[2]);
            IssuerCode = fields[3];
            IssuerDescription = (EnumIssuerCode)Enum.Parse(typeof(EnumIssuerCode), fields[3]);
            // The receipt in fields[5] has one line per '\n'; a line starting with PAN: in any
            // letter case yields the PAN, so 'pan: 1234' gives '1234'. When none matches, PAN
            // stays null.
            var splitResult = fields[5].Split(new[] { "\n" }, StringSplitOptions.None);
            var pan = splitResult.FirstOrDefault(x => x.ToUpper().StartsWith("PAN:"));
            if (pan != null)
                PAN = pan.ToUpper().Replace("PAN:", "").Trim();
            ReceiptSlip = splitResult.ToList().SplitToPrint();
        }
    }
    
    public class EVoucherVoidResult
    {
        public int ReturnValue { get; set; }
        public int Count { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string TransactionId { get; set; }
        public string ResultCode { get; set; }
        public string ResultDescription { get; set; }
        public decimal Value { get; set; }
        public string IssuerCode { get; set; }
        public EnumIssuerCode IssuerDescription { get; set; }
        public ReceiptSlip ReceiptSlip { get; set; }

        public EVoucherVoidResult()
        {
        }

        /// <summary>
        /// Same layout as EVoucherResult, except fields[2] is not kept as text and no PAN is
        /// extracted.
        /// </summary>
        public EVoucherVoidResult(int ret, string resultString, string transactionId)
        {
            ReturnValue = ret;
            var fields = resultString.Split(';');
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[0]);
            TransactionId = transactionId;
            ResultCode = fields[0];
            ResultDescription = fields[1];
            Count = PluginHelpers.GetEVoucherCount(fields[2]);
            Value = PluginHelpers.GetEVoucherAmount(fields[2]);
            IssuerCode = fields[3];
            IssuerDescription = (EnumIssuerCode)Enum.Parse(typeof(EnumIssuerCode), fields[3]);
            ReceiptSlip = fields[5].Split(new[] { "\n" }, StringSplitOptions.None).ToList().SplitToPrint();
        }
    }

    public class VoucherResult
    {
        public int ReturnValue { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string ResultCode { get; set; }
        public string ResultDescription { get; set; }
        public string CodeLine { get; set; }
        public decimal? Value { get; set; }
        public string TipoBuono { get; set; }
        public string TransactionId { get; set; }
        public string RequireCommit { get; set; }
        public string RFU1 { get; set; }
        public string RFU2 { get; set; }
        public string IssuerDesc { get; set; }
        
        /// <summary>
        /// Splits the reply on '-' and needs at least ten fields, otherwise an
        /// IndexOutOfRangeException is thrown; later fields are ignored. In the canned pay reply,
        /// 'OK' becomes TransactionResult, the random number in fields[4] becomes Value and '202'
        /// in fields[8] becomes RFU1.
        /// </summary>
        public VoucherResult(string resultString, int ret, bool isPayVoucher = false)
        {
            ReturnValue = ret;
            var fields = resultString.Split('-');
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[0]);
            ResultCode = fields[1];
            ResultDescription = fields[2];
            CodeLine = fields[3];
            Value = fields[4].ToDecimal();
            TipoBuono = fields[5];
            TransactionId = fields[6];
            RequireCommit = fields[7];
            RFU1 = fields[8];
            // IssuerDesc is filled only for PayVoucher replies and stays null for refunds and
            // resets.
            if (isPayVoucher)
                IssuerDesc = PluginHelpers.GetIssuerDescByCode(RFU1);
            RFU2 = fields[9];
        }
    }

    public class BalanceResult
    {
        public string TerminalID { get; set; }
        public string ABI { get; set; }
        public int Amount { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string Description { get; set; }
        public ReceiptSlip ReceiptSlip { get; set; }

        /// <summary>
        /// The first line holds TerminalID;ABI;Amount;result;description and the remaining lines
        /// form the receipt. That line is removed from the caller's own list, so the list passed in
        /// is shorter afterwards; a null from ToInt gives an Amount of 0.
        /// </summary>
        public BalanceResult(List<string> list)
        {
            var fields = list[0].Split(';').ToList();

            TerminalID = fields[0];
            ABI = fields[1];
            Amount = fields[2].ToInt().GetValueOrDefault();
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[3]);
            Description = fields[4];
            list.Remove(list[0]);
            ReceiptSlip = list.SplitToPrint();
        }
    }

    public class ReturnBalanceResult
    {
        public int ReturnValue { get; set; }
        public List<BalanceResult> BalanceResultList { get; set; }


        public ReturnBalanceResult(string resultString, int returnValue)
        {
            ReturnValue = returnValue;
            BalanceResultList = new List<BalanceResult>();

            // Everything up to and including the first ';' is dropped. Splitting on '\n' and '\r'
            // as separate characters turns each \r\n into an empty string between two lines, which
            // counts as an empty line below.
            var lines = resultString.Substring(resultString.IndexOf(';')+1).Split('\n','\r').ToList();
            var list = new List<string>();
            var emptyLines = 0;
            // emptyLines counts empty lines since the last block and is not reset by text lines;
            // the second one closes the block and is itself dropped. Example: A, '', B, '' yields
            // one BalanceResult from [A, '', B]. Lines still in list when the loop ends are not
            // turned into a result.
            foreach (var line in lines)
            {
                if (string.IsNullOrEmpty(line) && emptyLines==1)
                {
                    emptyLines = 0;
                    // Each block starts a new list, so every BalanceResult gets only its own lines.
                    BalanceResultList.Add(new BalanceResult(list));
                    list = new List<string>();
                }
                else
                {
                    if(string.IsNullOrEmpty(line))
                      emptyLines++;
                    list.Add(line);

                }
            }
        }
    }

    public class ReturnPaymentResult
    {
        public int ReturnValue { get; set; }
        public string TerminalID { get; set; }
        public int Amount { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string Description { get; set; }
        public string AcquirerCode { get; set; }
        public string EmptyField { get; set; }
        public ReceiptSlip ReceiptSlip { get; set; }
        public string PAN { get; set; }


        /// <summary>
        /// The PAN sits in field 5 on OK and in field 6 otherwise, so a non-OK reply needs at least
        /// seven fields. Any 'PAN' text is cut from that field after upper-casing, so 'Pan 1234'
        /// gives '1234', and the receipt is everything after the last ';'.
        /// </summary>
        public ReturnPaymentResult(string resultString, int ret)
        {
            ReturnValue = ret;
            var fields = resultString.Split(';');
            TerminalID = fields[0];
            Amount = fields[1].ToInt().GetValueOrDefault();
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[2]);
            Description = fields[3];
            AcquirerCode = fields[4];
            EmptyField = fields[5];
            var pan = TransactionResult == EnumTransactionResult.OK ? fields[5] : fields[6];
            if (pan.ToUpper().StartsWith("PAN"))
                PAN = pan.ToUpper().Replace("PAN", "").Trim();
            // Splitting on \r and \n separately leaves an empty entry for each \r\n pair, which is
            // passed on to SplitToPrint.
            var receiptString = resultString.Substring(resultString.LastIndexOf(';')+1);
            ReceiptSlip = receiptString.Split(new []{ "\r","\n"} , StringSplitOptions.None).ToList().SplitToPrint();
        }
    }

    public class PayResult
    {
        public int ReturnValue { get; set; }
        public string TerminalID { get; set; }
        public int Amount { get; set; }
        public EnumTransactionResult TransactionResult { get; set; }
        public string Description { get; set; }
        public string AcquirerCode { get; set; }
        public string PAN { get; set; }
        public ReceiptSlip ReceiptSlip { get; set; }

        /// <summary>
        /// Same layout as ReturnPaymentResult, but the PAN is always read from field 5, whatever
        /// the result.
        /// </summary>
        public PayResult(string resultString, int ret)
        {
            ReturnValue = ret;
            var fields = resultString.Split(';');
            TerminalID = fields[0];
            Amount = fields[1].ToInt().GetValueOrDefault();
            TransactionResult = (EnumTransactionResult)Enum.Parse(typeof(EnumTransactionResult), fields[2]);
            Description = fields[3];
            AcquirerCode = fields[4];
            var pan = fields[5];
            if (pan.ToUpper().StartsWith("PAN"))
                PAN = pan.ToUpper().Replace("PAN", "").Trim();
            var receiptString = resultString.Substring(resultString.LastIndexOf(';') + 1);
            ReceiptSlip = receiptString.Split(new[] { "\r", "\n" }, StringSplitOptions.None).ToList().SplitToPrint();
        }
    }

    public class VoucherContext
    {
        public Guid? GuestId { get; set; }
        public string EmitentCode { get; set; }
        public decimal Value { get; set; }
        public int Count { get; set; }
        public string TransactionId { get; set; }
    }
}
