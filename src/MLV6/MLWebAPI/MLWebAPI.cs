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
            string cmdMessage = string.Join(_separator, "OP", LayoutFile, Type, Data, Param, PrinterDriver);

            LogWebAPI.WriteEntry(string.Format(EventLogString.OutputRequestReceived, cmdMessage, "OP", LayoutFile, Type, Data, Param, PrinterDriver), EventLogEntryType.Information);

            string respMessage = string.Empty;
            OutputResult result = new OutputResult();
            Exception innerExceptionObject = null;

            try
            {
                SocketTransaction st = new SocketTransaction();
                int responseCode = st.Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == (int)TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    if ((param.Length == 5) && (param[0] == "OP"))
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
                result.ResponseCode = ((int)TransactionResult.AnyError).ToString(CultureInfo.InvariantCulture);
                result.ID = "0";
                result.RecordCount = "0";
                innerExceptionObject = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.OutputResponseSend, respMessage, "OP", result.ID, result.RecordCount, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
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
            string cmdMessage = string.Join(_separator, "GS", ID, RecordNo);

            LogWebAPI.WriteEntry(string.Format(EventLogString.GetStatusRequestReceived, cmdMessage, "GS", ID, RecordNo), EventLogEntryType.Information);

            string respMessage = string.Empty;
            GetStatusResult result = new GetStatusResult(ID, RecordNo);

            Exception innerExceptionObject = null;

            try
            {
                SocketTransaction st = new SocketTransaction();
                int responseCode = st.Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == (int)TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    if ((param.Length == 5) && (param[0] == "GS"))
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
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = ((int)TransactionResult.AnyError).ToString(CultureInfo.InvariantCulture);
                innerExceptionObject = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.GetStatusResponseSend, respMessage, "GS", result.ID, result.RecordNo, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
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
            string cmdMessage = string.Join(_separator, "MC", LayoutFile, Type, Data, Param, CommandType);

            LogWebAPI.WriteEntry(string.Format(EventLogString.MakeCommandRequestReceived, cmdMessage, "MC", LayoutFile, Type, Data, Param, CommandType), EventLogEntryType.Information);

            string respMessage = string.Empty;
            string logMessage = string.Empty;
            MakeCommandResult result = new MakeCommandResult();

            Exception innerExceptionObject = null;

            if (!string.IsNullOrEmpty(CommandType) && (CommandType.ToUpper(CultureInfo.InvariantCulture) == "C0"))
            {
                result.ResponseCode = ((int)TransactionResult.BinaryCommand).ToString(CultureInfo.InvariantCulture);
                result.ID = "0";
                result.RecordCount = "0";
                logMessage = TransactionResultString._051_MessageBinaryCommand;
            }
            else
            {
                try
                {
                    var st = new SocketTransaction();
                    int responseCode = st.Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                    if (responseCode == (int)TransactionResult.Success)
                    {
                        string[] param = respMessage.Split(_separator.ToCharArray());
                        if ((param.Length == 5) && (param[0] == "MC"))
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
                    result.ResponseCode = ((int)TransactionResult.AnyError).ToString(CultureInfo.InvariantCulture);
                    result.ID = "0";
                    result.RecordCount = "0";
                    innerExceptionObject = ex;
                }

                logMessage = TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject });
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.MakeCommandResponseSend, respMessage, "MC", result.ID, result.RecordCount, result.ResponseCode, logMessage),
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
            string cmdMessage = string.Join(_separator, "GC", ID, RecordNo);

            LogWebAPI.WriteEntry(string.Format(EventLogString.GetCommandRequestReceived, cmdMessage, "GC", ID, RecordNo), EventLogEntryType.Information);

            string respMessage = string.Empty;
            GetCommandResult result = new GetCommandResult(ID, RecordNo);

            Exception innerExceptionObject = null;

            try
            {
                var st = new SocketTransaction();
                int responseCode = st.Transaction(cmdMessage, out respMessage, out innerExceptionObject);
                if (responseCode == (int)TransactionResult.Success)
                {
                    string[] param = respMessage.Split(_separator.ToCharArray());
                    if ((param.Length == 5) && (param[0] == "GC"))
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
                    result.ResponseCode = responseCode.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                result.ResponseCode = ((int)TransactionResult.AnyError).ToString(CultureInfo.InvariantCulture);
                innerExceptionObject = ex;
            }

            LogWebAPI.WriteEntry(
                string.Format(EventLogString.GetCommandResponseSend, respMessage, "GC", result.ID, result.RecordNo, result.ResponseCode, TransactionResult.GetMessage(result.ResponseCode, new object[] { innerExceptionObject })),
                TransactionResult.GetLogEntryType(result.ResponseCode)
            );

            return result;
        }
    }
}
