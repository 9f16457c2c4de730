/*
 * Defines the response codes the service produces itself and maps a response code string to a log
 * message and an event log entry type. Code 0 means success, and MLWebAPI and SocketTransaction
 * raise 51 and 100 to 105. Any other number gets a generic MLWatch error message.
 */
using TELRIVIA.MLV5.MLWebAPI;
using System.Globalization;
using System.Diagnostics;

namespace TELRIVIA.MLV6.MLWebAPI
{
    public static class TransactionResult
    {
        public const int Success=0;
        public const int BinaryCommand = 51; // 印字文字列にバイナリーコマンドが指定されている
        public const int ConnectError = 100; // MLWatch への接続に失敗
        public const int SendError = 101; // MLWatch への送信に失敗
        public const int SendTimeout = 102; // MLWatch への送信がタイムアウト
        public const int ReceiveError = 103; // MLWatch からの受信にエラー
        public const int ReceiveTimeout = 104; // MLWatch からの受信がタイムアウト
        public const int AnyError = 105; // 処理に失敗

        /// <summary>
        /// Parses the code and picks a message. Only SendError, SendTimeout and AnyError pass
        /// messageParams into their format strings, so exception text appears only for 101, 102 and
        /// 105. BinaryCommand (51) has no case and gets the generic text, and a non-numeric code
        /// returns an empty string.
        /// </summary>
        public static string GetMessage(string responseCode, object[] messageParams)
        {
            try
            {
                switch (int.Parse(responseCode, CultureInfo.InvariantCulture))
                {
                    case Success:
                        return TransactionResultString._000_Success;

                    case ConnectError:
                        return TransactionResultString._100_MessageConnectError;

                    case SendError:
                        return ResultMessageWithException(TransactionResultString._101_MessageSendError, messageParams);

                    case SendTimeout:
                        return ResultMessageWithException(TransactionResultString._102_MessageSendTimeout, messageParams);

                    case ReceiveError:
                        return TransactionResultString._103_MessageReceiveError;

                    case ReceiveTimeout:
                        return TransactionResultString._104_MessageReceiveTimeout;

                    case AnyError:
                        return ResultMessageWithException(TransactionResultString._105_MessageAnyError, messageParams);
                    default:
                        return TransactionResultString._MLWatchError;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only a code that parses to 0 logs as Information. Every other code, including 51 and
        /// non-numeric text, logs as Warning.
        /// </summary>
        public static EventLogEntryType GetLogEntryType(string responseCode)
        {
            try
            {
                return (int.Parse(responseCode, CultureInfo.InvariantCulture) == Success) ?
                        EventLogEntryType.Information
                        :
                        EventLogEntryType.Warning;
            }
            catch
            {
                return EventLogEntryType.Warning;
            }
        }

        private static string ResultMessageWithException(string format, object[] messagePrams)
        {
			return string.Format(format, messagePrams);
        }
    }
}
