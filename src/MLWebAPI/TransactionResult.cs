/*
 * Defines numeric result codes and turns a response code, held as a string, into a message text
 * and an event log severity. GetMessage parses the code and picks a string from
 * TransactionResultString, filling placeholders from messageParams only for send errors, send
 * timeouts and the generic error. GetLogEntryType maps code 0 to Information and every other case,
 * including unparsable input, to Warning.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System.Diagnostics;
    using System.Globalization;

    public static class TransactionResult
    {
        // ML2000、リモートフォーマットコマンド、ファイル管理コマンド等の結果コードとは独立して MLWatch の結果コードを定義する。
        // 送信出来る結果は 3 桁以下にする。
        public const int Success = 0;

        /// <summary>
        /// バイナリコマンドを受付けました。
        /// </summary>
        public const int BinaryCommand = 51;

        /// <summary>
        /// 送信先への接続に失敗しました。
        /// </summary>
        public const int ConnectError = 100;

        /// <summary>
        /// 送信先への送信に失敗しました。
        /// </summary>
        public const int SendError = 101;

        /// <summary>
        /// 送信先への送信がタイムアウトしました。
        /// </summary>
        public const int SendTimeout = 102;

        /// <summary>
        /// 送信先からの受信に失敗しました。
        /// </summary>
        public const int ReceiveError = 103;

        /// <summary>
        /// 送信先からの受信がタイムアウトしました。
        /// </summary>
        public const int ReceiveTimeout = 104;

        /// <summary>
        /// console.exe と ML2000.exe が起動されていない場合等の MLWatch 側の問題です。
        /// </summary>
        public const int AnyError = 105;

        /// <summary>
        /// Returns an empty string when responseCode is null or not an integer, because int.Parse
        /// throws and the catch replaces the message. It is also empty when formatting throws, for
        /// example when the text has more placeholders than messageParams holds, or when
        /// messageParams is null for codes 101, 102 and 105.
        /// </summary>
        public static string GetMessage(string responseCode, object[] messageParams)
        {
            int code;
            string message;
            try
            {
                // Invariant culture keeps parsing independent of the server locale, so "101"
                // always parses to 101.
                code = int.Parse(responseCode, CultureInfo.InvariantCulture);

                switch (code)
                {
                    case Success:
                        message = TransactionResultString._000_Success;
                        break;
                    case ConnectError:
                        message = TransactionResultString._100_MessageConnectError;
                        break;
                    case SendError:
                        message = ResultMessageWithException(TransactionResultString._101_MessageSendError, messageParams);
                        break;
                    case SendTimeout:
                        message = ResultMessageWithException(TransactionResultString._102_MessageSendTimeout, messageParams);
                        break;
                    case ReceiveError:
                        message = TransactionResultString._103_MessageReceiveError;
                        break;
                    case ReceiveTimeout:
                        message = TransactionResultString._104_MessageReceiveTimeout;
                        break;
                    case AnyError:
                        message = ResultMessageWithException(TransactionResultString._105_MessageAnyError, messageParams);
                        break;
                    // Any other parsed number falls here and gets the generic MLWatch error text,
                    // including 51 (BinaryCommand), which has no case of its own.
                    default:
                        message = TransactionResultString._MLWatchError;
                        break;
                }
            }
            catch
            {
                message = string.Empty;
            }

            return message;
        }

        public static EventLogEntryType GetLogEntryType(string responseCode)
        {
            try
            {
                int code = int.Parse(responseCode, CultureInfo.InvariantCulture);
                // Only a value of zero gives Information: "0" and "000" both parse to 0, while
                // "101" gives Warning.
                return code == Success ? EventLogEntryType.Information : EventLogEntryType.Warning;
            }
            catch
            {
                return EventLogEntryType.Warning;
            }
        }

        /// <summary>
        /// messagePrams becomes the format argument array, so {0}, {1} and so on in the text are
        /// replaced in array order.
        /// </summary>
        private static string ResultMessageWithException(string format, object[] messagePrams)
        {
            return string.Format(format, messagePrams);
        }
    }
}
