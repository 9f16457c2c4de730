/*
 * Runs one request-reply exchange with MLWatch over TCP on the local machine. The constructor
 * takes the port and text encoding from MLWatchSettings and the send and receive timeouts from the
 * app settings. Transaction connects, sends the message framed by STX and ETX, and polls until a
 * complete frame arrives. It returns the text between the markers and a TransactionResult code,
 * reports failures through that code and the exception out parameter, and closes the connection on
 * every path.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Configuration;
using System.Globalization;
using System.Threading;

namespace TELRIVIA.MLV6.MLWebAPI
{
    public class SocketTransaction
    {
        private const string STX = "\x02"; // 開始文字
        private const string ETX = "\x03"; // 終了文字
        private string _host;
        private int _port;
        private int _sendTimeout;
        private int _receiveTimeout;
        private Encoding _encode;

        #region コンストラクタ
        public SocketTransaction()
        {
            _host = "localhost";

            #region MLWatch設定ファイルから
            MLWatchSettings mlwatch = new MLWatchSettings();
            _port = mlwatch.Port;
            _encode = Encoding.GetEncoding(mlwatch.Encode);
            #endregion

            #region App.Configから
            AppSettingsReader settings = new AppSettingsReader();
            // Both settings must be integer strings. They are used in milliseconds as socket
            // timeouts and also as the poll wait and the settle-loop limit below. An unknown
            // encoding name or a bad setting makes the constructor throw.
            _sendTimeout = int.Parse((string)settings.GetValue("SendTimeout", typeof(string)), CultureInfo.InvariantCulture);
            _receiveTimeout = int.Parse((string)settings.GetValue("ReceiveTimeout", typeof(string)), CultureInfo.InvariantCulture);
            #endregion
        }
        #endregion

        #region 通信処理
        /// <summary>
        /// 通信処理を行う
        /// </summary>
        /// <param name="cmdMessage">送信データ</param>
        /// <param name="respMessage">受信データ</param>
        /// <returns>結果コード</returns>
        public int Transaction(string cmdMessage, out string respMessage,out Exception innerException)
        {
            TcpClient socket = null;
            NetworkStream stream = null;
            int result = TransactionResult.Success;
            respMessage = null;
            innerException = null;

            try
            {
                //サーバのとの接続
                socket = new TcpClient(_host, _port);
                // The TcpClient constructor already connects, so a refused or unreachable server
                // throws a SocketException, which is handled at the end of the method.
                socket.SendTimeout = _sendTimeout;
                socket.ReceiveTimeout = _receiveTimeout;
                socket.NoDelay = true;

                // When not connected, the code becomes ConnectError, and the receive loop below is
                // skipped because it runs only while the code is Success.
                if (!socket.Connected)
                {
                    result = TransactionResult.ConnectError;
                }
                else
                {
                    #region サーバへの送信
                    try
                    {
                        byte[] buff = _encode.GetBytes(STX + cmdMessage + ETX);

                        stream = socket.GetStream();
                        stream.Write(buff, 0, buff.Length);
                    }
                    catch (SocketException ex)
                    {
                        result = TransactionResult.SendError;
                        innerException = ex;
                    }
                    catch (Exception ex)
                    {
                        // Any exception other than a socket error during the write is reported as
                        // SendTimeout (102).
                        result = TransactionResult.SendTimeout;
                        innerException = ex;
                    }
                    #endregion
                }

                #region サーバからの受信
                byte[] recvBytes = new byte[0];
                bool isReceived = false;

                // This loop also runs only if the send succeeded. Each pass waits for data and
                // ends once a full frame has been cut out.
                while (!isReceived && (result == TransactionResult.Success))
                {
                    // Poll takes microseconds while the timeout is in milliseconds. A
                    // ReceiveTimeout of 5000 therefore waits up to 5,000,000 µs (5 seconds) before
                    // setting ReceiveTimeout (104).
                    if (socket.Client.Poll(_receiveTimeout * 1000, SelectMode.SelectRead))
                    {
                        // 受信データが完全に到着するまで待つ
                        int before = 0;
                        // The loop sleeps 5 ms at a time until Available stops changing between
                        // two samples or the total sleep reaches the receive timeout. For a
                        // timeout of 5000, that is at most 1000 sleeps.
                        int readSleepTime = 5;
                        int readTimes = 0;
                        do
                        {
                            before = socket.Available;
                            Thread.Sleep(readSleepTime);
                            readTimes += readSleepTime;
                        } while ((before != socket.Available) && (readTimes < _receiveTimeout));

                        int nowAvail = socket.Available;

                        // オフセットを現在のバッファサイズにする。連続受信対応
                        int offset = recvBytes.Length;
                        // 受信データがなくなるまで受信
                        do {
                            Array.Resize(ref recvBytes, nowAvail + offset);

                            // A read of zero bytes means the peer closed the connection, so the
                            // code becomes ReceiveError and the loop ends.
                            if (stream.Read(recvBytes, offset, nowAvail) == 0)
                            {
                                result = TransactionResult.ReceiveError;
                                break;
                            }

                            offset += nowAvail;

                        } while (stream.DataAvailable);

                        respMessage = _encode.GetString(recvBytes);

                        int startPos = respMessage.IndexOf(STX);
                        // If there is no STX yet, the outer loop polls again and appends more
                        // bytes, and the whole buffer is decoded again on the next pass.
                        if (startPos >= 0)
                        {
                            // ETX is searched from the start of the text. The frame is accepted
                            // only if ETX comes after STX; otherwise the exchange fails with
                            // ReceiveError.
                            int endPos = respMessage.IndexOf(ETX);
                            if (endPos > startPos)
                            {
                                respMessage = respMessage.Substring(startPos + 1, endPos - startPos - 1);
                                isReceived = true;
                            }
                            else
                            {
                                result = TransactionResult.ReceiveError;
                            }
                        }
                    }
                    else
                    {
                        result = TransactionResult.ReceiveTimeout;
                    }
                }
                #endregion
            }
            catch (SocketException ex)
            {
                // Error codes 10060 and 10061 are reported as ConnectError; any other socket error
                // becomes AnyError.
                if (ex.ErrorCode == 10060 || ex.ErrorCode == 10061)
                    result = TransactionResult.ConnectError;

                else result = TransactionResult.AnyError;
                innerException = ex;
            }
            catch (Exception ex)
            {
                result = TransactionResult.AnyError;
                innerException = ex;
            }
            finally
            {
                // The stream and the client are closed on every path, including early failures
                // where either one may still be null.
                if (stream != null)
                {
                    stream.Close();
                }
                if (socket != null)
                {
                    socket.Close();
                }
            }

            return result;
        }
        #endregion
    }
}
