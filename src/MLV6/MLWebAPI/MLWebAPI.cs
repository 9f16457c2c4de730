/*
 * Exposes the four service operations over HTTP GET and passes each one to MLWatch as a single
 * tab-separated text message over a local socket. Every operation takes the same path. It joins a
 * two-letter header with the query values, logs the request and runs one SocketTransaction. It
 * then splits the reply, copies its fields into a result object, and logs the reply with a message
 * and entry type that TransactionResult picks from the response code. Transport failures return
 * the transport code, while malformed replies and exceptions become AnyError (105). Only
 * MakeCommand can answer without contacting MLWatch.
 */
using TELRIVIA.MLV5.MLWebAPI;
using System;
using System.Linq;
using System.ServiceModel.Web;
using System.Globalization;
using System.Diagnostics;

namespace TELRIVIA.MLV6.MLWebAPI
{
    public class MLWebAPI :IMLWebAPI
    {
        //「;」を使うと「;;」とエスケープしファイル名に「;」がつながってしまうため「TAB」を間に入れる。
        private const string _separator = "\t";

        [WebGet(
            UriTemplate = "Output?LayoutFile={LayoutFile}&Type={Type}&Data={Data}&Param={Param}&PrinterDriver={PrinterDriver}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public OutputResult Output(
            string LayoutFile,
            string Type,
            string Data,
            string Param,
            string PrinterDriver
            )
        {
            // A null argument becomes an empty field, so the message always has six fields with OP
            // first.
            string cmdMessage = string.Join(_separator, OutputResult.Header, LayoutFile, Type, Data, Param, PrinterDriver);

            LogWebAPI.WriteEntry(string.Format(EventLogString.OutputRequestReceived, cmdMessage, OutputResult.Header, LayoutFile, Type, Data, Param, PrinterDriver), EventLogEntryType.Information);

            string respMessage = string.Empty;
            OutputResult result = new OutputResult();
            Exception innerExceptionObject = null;

            try
            {
                // A new SocketTransaction is built on every call, so the settings file and app
                // settings are read again each time. A bad setting throws here and ends in the
                // catch below as AnyError.
                int responseCode = new SocketTransaction().Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    // The reply must have exactly five fields and repeat the header. For example,
                    // "OP\t0\t12\t3\t" splits into OP, 0, 12, 3 and an empty field, giving code 0,
                    // ID 12 and record count 3. The fifth field is not used here.
                    if ((param.Length == 5) && (param[0] == OutputResult.Header))
                    {
                        result.ResponseCode = param[1];
                        result.ID = param[2];
                        result.RecordCount = param[3];
                    }
                    else
                    {
                        // This is thrown into the enclosing catch, so a malformed reply is
                        // reported as AnyError with this exception in the log.
                        throw new FormatException();
                    }
                }
                else
                {
                    // The transport code (one of 100 to 105) becomes the response code, and ID and
                    // record count are reset to "0".
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                    result.ID = "0";
                    result.RecordCount = "0";
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the FormatException above, becomes AnyError (105). The
                // exception object is kept so that GetMessage can put it into the log text.
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                result.ID = "0";
                result.RecordCount = "0";
                innerExceptionObject = ex;
            }

            // The log shows respMessage as received: the text between STX and ETX on success,
            // possibly empty or unframed on failure. The entry type is Information only for code
            // 0.
            LogWebAPI.WriteEntry(
                string.Format(EventLogString.OutputResponseSend, respMessage, OutputResult.Header, result.ID, result.RecordCount, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
                TransactionResult.GetLogEntryType(result.ResponseCode)
            );

            return result;
        }

        [WebGet(
            UriTemplate = "GetStatus?ID={ID}&RecordNo={RecordNo}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public GetStatusResult GetStatus(
            string ID,
            string RecordNo
            )
        {
            string cmdMessage = string.Join(_separator, GetStatusResult.Header, ID, RecordNo);

            LogWebAPI.WriteEntry(string.Format(EventLogString.GetStatusRequestReceived, cmdMessage, GetStatusResult.Header, ID, RecordNo), EventLogEntryType.Information);

            string respMessage = string.Empty;
            // The result starts with the request's ID and RecordNo, so on any failure only
            // ResponseCode changes and the caller gets back what it asked for.
            GetStatusResult result = new GetStatusResult(ID, RecordNo);

            Exception innerExceptionObject = null;

            try
            {
                int responseCode = new SocketTransaction().Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    // This uses the same five-field rule as Output. The fifth field is ignored,
                    // and the fourth is read as a record number rather than a count.
                    if ((param.Length == 5) && (param[0] == GetStatusResult.Header))
                    {
                        result.ResponseCode = param[1];
                        result.ID = param[2];
                        result.RecordNo = param[3];
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                else
                {
                    // Unlike Output, ID and RecordNo keep the request values here.
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                innerExceptionObject = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.GetStatusResponseSend, respMessage, GetStatusResult.Header, result.ID, result.RecordNo, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
                TransactionResult.GetLogEntryType(result.ResponseCode)
            );

            return result;
        }

        [WebGet(
            UriTemplate = "MakeCommand?LayoutFile={LayoutFile}&Type={Type}&Data={Data}&Param={Param}&CommandType={CommandType}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public MakeCommandResult MakeCommand(
            string LayoutFile,
            string Type,
            string Data,
            string Param,
            string CommandType
            )
        {
            string cmdMessage = string.Join(_separator, MakeCommandResult.Header, LayoutFile, Type, Data, Param, CommandType);

            LogWebAPI.WriteEntry(string.Format(EventLogString.MakeCommandRequestReceived, cmdMessage, MakeCommandResult.Header, LayoutFile, Type, Data, Param, CommandType), EventLogEntryType.Information);

            string respMessage = string.Empty;
            // The log message is set in both branches, because GetMessage has no case for
            // BinaryCommand (51) and would return the generic MLWatch error text.
            string logMessage = string.Empty;
            MakeCommandResult result = new MakeCommandResult();

            Exception innerExceptionObject = null;

            // The check ignores case, so "c0" and "C0" both return BinaryCommand (51) at once,
            // with no socket call and an empty respMessage in the log. A null or empty CommandType
            // goes to MLWatch as usual.
            if (!string.IsNullOrEmpty(CommandType) && (CommandType.ToUpper(CultureInfo.InvariantCulture) == MakeCommandResult.BinaryMessage))
            {
                result.ResponseCode = TransactionResult.BinaryCommand.ToString(CultureInfo.InvariantCulture);
                result.ID = "0";
                result.RecordCount = "0";
                logMessage = TransactionResultString._051_MessageBinaryCommand;
            }
            else
            {
                try
                {
                    int responseCode = new SocketTransaction().Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                    if (responseCode == TransactionResult.Success)
                    {
                        string[] param = respMessage.Split(_separator.ToCharArray());
                        // This uses the same five-field rule as Output, with the header MC.
                        if ((param.Length == 5) && (param[0] == MakeCommandResult.Header))
                        {
                            result.ResponseCode = param[1];
                            result.ID = param[2];
                            result.RecordCount = param[3];
                        }
                        else
                        {
                            throw new FormatException();
                        }
                    }
                    else
                    {
                        result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                        result.ID = "0";
                        result.RecordCount = "0";
                    }
                }
                catch (Exception ex)
                {
                    result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                    result.ID = "0";
                    result.RecordCount = "0";
                    innerExceptionObject = ex;
                }

                // Only the socket branch takes its text from GetMessage, which puts the exception
                // into the messages for codes 101, 102 and 105.
                logMessage = TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject });
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.MakeCommandResponseSend, respMessage, MakeCommandResult.Header, result.ID, result.RecordCount, result.ResponseCode, logMessage),
                TransactionResult.GetLogEntryType(result.ResponseCode)
            );

            return result;
        }

        [WebGet(
            UriTemplate = "GetCommand?ID={ID}&RecordNo={RecordNo}",
            RequestFormat = WebMessageFormat.Xml,
            ResponseFormat = WebMessageFormat.Xml)]
        public GetCommandResult GetCommand(
            string ID,
            string RecordNo
            )
        {
            string cmdMessage = string.Join(_separator, GetCommandResult.Header, ID, RecordNo);

            LogWebAPI.WriteEntry(string.Format(EventLogString.GetCommandRequestReceived, cmdMessage, GetCommandResult.Header, ID, RecordNo), EventLogEntryType.Information);

            string respMessage = string.Empty;
            // As in GetStatus, ID and RecordNo start as the request values and keep them on any
            // failure. Command starts as a single space.
            GetCommandResult result = new GetCommandResult(ID, RecordNo);

            Exception innerExceptionObject = null;

            try
            {
                int responseCode = new SocketTransaction().Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    // All five fields are used here. The fifth is the command text, which the
                    // Command setter turns into a single space if it is empty.
                    if ((param.Length == 5) && (param[0] == GetCommandResult.Header))
                    {
                        result.ResponseCode = param[1];
                        result.ID = param[2];
                        result.RecordNo = param[3];
                        result.Command = param[4];
                    }
                    else
                    {
                        throw new FormatException();
                    }
                }
                else
                {
                    // Only the code changes; Command stays a single space.
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = TransactionResult.AnyError.ToString(CultureInfo.InvariantCulture);
                innerExceptionObject = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.GetCommandResponseSend, respMessage, GetCommandResult.Header, result.ID, result.RecordNo, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
                TransactionResult.GetLogEntryType(result.ResponseCode)
            );

            return result;
        }
    }
}
