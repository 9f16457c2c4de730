/*
 * Exposes four HTTP GET endpoints that relay each request over a local socket and turn the reply
 * into an XML result object. Every method follows the same path: it joins the result type's header
 * and the query values with tabs, logs the request, and hands the line to a new SocketTransaction.
 * It then splits the tab-separated reply and accepts it only if it has exactly five fields that
 * start with the same header. A failure code from the transaction, or any exception, becomes the
 * result's ResponseCode, and a second event log entry records the raw reply, the result fields and
 * a message for that code.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.ServiceModel.Web;

    public class MLWebAPI : IMLWebAPI
    {
        /// <summary>
        /// The tab separates fields in outgoing lines, and its first character is the split
        /// character for replies, so a query value that contains a tab shifts every later field.
        /// </summary>
        const string _separator = "\t";

        [WebGet(
            UriTemplate = "Output?LayoutFile={LayoutFile}&Type={Type}&Data={Data}&Param={Param}&PrinterDriver={PrinterDriver}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public OutputResult Output(string LayoutFile, string Type, string Data, string Param, string PrinterDriver)
        {
            // For example, LayoutFile "a", Type "1", Data "x", Param null and PrinterDriver "p"
            // give "<header>\ta\t1\tx\t\tp", because string.Join writes a null element as empty.
            string requestMessage = string.Join(_separator, OutputResult.Header, LayoutFile, Type, Data, Param, PrinterDriver);
            LogWebAPI.WriteEntry(
                string.Format(
                EventLogString.OutputRequestReceived, requestMessage, OutputResult.Header, LayoutFile, Type, Data, Param, PrinterDriver),
                EventLogEntryType.Information);
            string responseMessage = string.Empty;
            OutputResult result = new OutputResult();
            Exception innerException = null;

            try
            {
                // A failure in the SocketTransaction constructor, such as an unreadable timeout
                // setting, is thrown inside this try and so is reported as AnyError.
                int responseCode = new SocketTransaction().Transaction(requestMessage, out responseMessage, out innerException);

                if (responseCode == TransactionResult.Success)
                {
                    string[] replyMessage = responseMessage.Split(_separator[0]);
                    // Reply fields are the header, response code, ID, record count and a fifth
                    // field that this method ignores; any other field count or header throws, and
                    // the catch reports it as AnyError.
                    if (replyMessage.Length == 5 && replyMessage[0] == OutputResult.Header)
                    {
                        result.ResponseCode = replyMessage[1];
                        result.ID = replyMessage[2];
                        result.RecordCount = replyMessage[3];
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                else
                {
                    // The transaction's own failure code is passed through as the response code,
                    // and ID and record count are set to zero.
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                    result.ID = 0.ToString(CultureInfo.InvariantCulture);
                    result.RecordCount = 0.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                result.ID = 0.ToString(CultureInfo.InvariantCulture);
                result.RecordCount = 0.ToString(CultureInfo.InvariantCulture);
                // The caught exception replaces whatever the transaction reported, so the logged
                // message describes this failure.
                innerException = ex;
            }

            // The entry type comes from the final response code instead of being fixed as for the
            // request entry; responseMessage is the unframed reply, and it is blank when nothing
            // was received.
            LogWebAPI.WriteEntry(
                string.Format(
                    EventLogString.OutputResponseSend,
                    responseMessage,
                    OutputResult.Header,
                    result.ID,
                    result.RecordCount,
                    result.ResponseCode,
                    TransactionResult.GetMessage(result.ResponseCode, new object[] { innerException })),
                TransactionResult.GetLogEntryType(result.ResponseCode));

            return result;
        }

        [WebGet(
            UriTemplate = "GetStatus?ID={ID}&RecordNo={RecordNo}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public GetStatusResult GetStatus(string ID, string RecordNo)
        {
            string requestMessage = string.Join(_separator, GetStatusResult.Header, ID, RecordNo);
            LogWebAPI.WriteEntry(
                string.Format(
                EventLogString.GetStatusRequestReceived, requestMessage, GetStatusResult.Header, ID, RecordNo),
                EventLogEntryType.Information);
            string responseMessage = string.Empty;
            // The result is seeded with the request's ID and RecordNo, so those values are echoed
            // back when the transaction fails, while Output sets its fields to zero.
            GetStatusResult result = new GetStatusResult(ID, RecordNo);
            Exception innerException = null;

            try
            {
                int responseCode = new SocketTransaction().Transaction(requestMessage, out responseMessage, out innerException);

                if (responseCode == TransactionResult.Success)
                {
                    string[] replyMessage = responseMessage.Split(_separator[0]);
                    if (replyMessage.Length == 5 && replyMessage[0] == GetStatusResult.Header)
                    {
                        result.ResponseCode = replyMessage[1];
                        result.ID = replyMessage[2];
                        // Here the fourth reply field becomes RecordNo, and the fifth is ignored.
                        result.RecordNo = replyMessage[3];
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                else
                {
                    // On failure only the code changes; ID and RecordNo keep the request values.
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                innerException = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(
                    EventLogString.GetStatusResponseSend,
                    responseMessage,
                    GetStatusResult.Header,
                    result.ID,
                    result.RecordNo,
                    result.ResponseCode,
                    TransactionResult.GetMessage(result.ResponseCode, new object[] { innerException })),
                TransactionResult.GetLogEntryType(result.ResponseCode));

            return result;
        }

        [WebGet(
            UriTemplate = "MakeCommand?LayoutFile={LayoutFile}&Type={Type}&Data={Data}&Param={Param}&CommandType={CommandType}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public MakeCommandResult MakeCommand(string LayoutFile, string Type, string Data, string Param, string CommandType)
        {
            string requestMessage = string.Join(_separator, MakeCommandResult.Header, LayoutFile, Type, Data, Param, CommandType);
            LogWebAPI.WriteEntry(
                string.Format(
                EventLogString.MakeCommandRequestReceived, requestMessage, MakeCommandResult.Header, LayoutFile, Type, Data, Param, CommandType),
                EventLogEntryType.Information);
            string logMessage = string.Empty;
            string responseMessage = string.Empty;
            MakeCommandResult result = new MakeCommandResult();
            Exception innerException = null;

            // A CommandType equal to BinaryMessage in any letter case skips the socket call
            // entirely; the result carries the BinaryCommand code with ID and record count set to
            // zero.
            if (!string.IsNullOrEmpty(CommandType) &&
                CommandType.ToUpper(CultureInfo.InvariantCulture) == MakeCommandResult.BinaryMessage)
            {
                result.ResponseCode = TransactionResult.BinaryCommand.ToString(CultureInfo.InvariantCulture);
                result.ID = 0.ToString(CultureInfo.InvariantCulture);
                result.RecordCount = 0.ToString(CultureInfo.InvariantCulture);
                // The log text comes straight from the resource string because there is no
                // transaction result to describe, and responseMessage stays empty in the response
                // entry.
                logMessage = TransactionResultString._051_MessageBinaryCommand;
            }
            else
            {
                try
                {
                    int responseCode = new SocketTransaction().Transaction(requestMessage, out responseMessage, out innerException);

                    if (responseCode == TransactionResult.Success)
                    {
                        string[] replyMessage = responseMessage.Split(_separator[0]);
                        if (replyMessage.Length == 5 && replyMessage[0] == MakeCommandResult.Header)
                        {
                            result.ResponseCode = replyMessage[1];
                            result.ID = replyMessage[2];
                            result.RecordCount = replyMessage[3];
                        }
                        else
                        {
                            throw new FormatException();
                        }
                    }
                    else
                    {
                        result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                        result.ID = 0.ToString(CultureInfo.InvariantCulture);
                        result.RecordCount = 0.ToString(CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception ex)
                {
                    result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                    result.ID = 0.ToString(CultureInfo.InvariantCulture);
                    result.RecordCount = 0.ToString(CultureInfo.InvariantCulture);
                    innerException = ex;
                }
                // The message is built from the final code and any exception, so codes passed
                // through from the transaction and codes set in the catch both get a message.
                logMessage = TransactionResult.GetMessage(result.ResponseCode, new object[] { innerException });
            }

            LogWebAPI.WriteEntry(
                string.Format(
                EventLogString.MakeCommandResponseSend,
                responseMessage,
                MakeCommandResult.Header,
                result.ID,
                result.RecordCount,
                result.ResponseCode,
                logMessage),
                TransactionResult.GetLogEntryType(result.ResponseCode));

            return result;
        }

        [WebGet(
            UriTemplate = "GetCommand?ID={ID}&RecordNo={RecordNo}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public GetCommandResult GetCommand(string ID, string RecordNo)
        {
            string requestMessage = string.Join(_separator, GetCommandResult.Header, ID, RecordNo);
            LogWebAPI.WriteEntry(
                string.Format(
                EventLogString.GetCommandRequestReceived, requestMessage, GetCommandResult.Header, ID, RecordNo),
                EventLogEntryType.Information);
            string responseMessage = string.Empty;
            // As in GetStatus, the request's ID and RecordNo stay in the result when the
            // transaction fails.
            GetCommandResult result = new GetCommandResult(ID, RecordNo);
            Exception innerException = null;

            try
            {
                int responseCode = new SocketTransaction().Transaction(requestMessage, out responseMessage, out innerException);

                if (responseCode == TransactionResult.Success)
                {
                    string[] replyMessage = responseMessage.Split(_separator[0]);
                    if (replyMessage.Length == 5 && replyMessage[0] == GetCommandResult.Header)
                    {
                        result.ResponseCode = replyMessage[1];
                        result.ID = replyMessage[2];
                        result.RecordNo = replyMessage[3];
                        // Only GetCommand uses the fifth reply field, and it returns that field as
                        // the command.
                        result.Command = replyMessage[4];
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                else
                {
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                innerException = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(
                    EventLogString.GetCommandResponseSend,
                    responseMessage,
                    GetCommandResult.Header,
                    result.ID,
                    result.RecordNo,
                    result.ResponseCode,
                    TransactionResult.GetMessage(result.ResponseCode, new object[] { innerException })),
                TransactionResult.GetLogEntryType(result.ResponseCode));

            return result;
        }
    }
}
