/*
 * Sends one framed line to a server on the local host and waits for one framed reply, returning a
 * result code instead of throwing. The constructor reads the port and encoding from
 * MLWatchSettings and the send and receive timeouts in milliseconds from the application settings.
 * Each Transaction call opens its own TCP connection, writes the message wrapped in STX and ETX,
 * collects bytes until a frame appears, and closes the connection on every path. Connect, send and
 * receive failures map to separate TransactionResult codes, and any exception is passed out for
 * logging.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.Configuration;
    using System.Globalization;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    public class SocketTransaction
    {
        const string STX = "\x02";
        const string ETX = "\x03";

        private string _host;
        private int _port;
        private int _sendTimeout;
        private int _receiveTimeout;
        private Encoding _encode;

        public SocketTransaction()
        {
            _host = "localhost";
            MLWatchSettings settings = new MLWatchSettings();
            _port = settings.Port;
            // Encoding.GetEncoding throws for an unknown name, so a bad encoding name in the
            // settings file makes the constructor fail.
            _encode = Encoding.GetEncoding(settings.Encode);

            AppSettingsReader appSettings = new AppSettingsReader();
            // GetValue throws when the key is missing, and int.Parse throws on non-numeric text;
            // either error surfaces from the constructor.
            _sendTimeout = int.Parse(
                (string)appSettings.GetValue("SendTimeout", typeof(string)), CultureInfo.InvariantCulture);
            _receiveTimeout = int.Parse((string)
                appSettings.GetValue("ReceiveTimeout", typeof(string)), CultureInfo.InvariantCulture);
        }

        public int Transaction(string cmdMessage, out string respMessage, out Exception innerException)
        {
            TcpClient client = null;
            NetworkStream stream = null;
            // responseCode starts as Success, and each later step runs only while it is still
            // Success, so the first failure decides the result.
            int responseCode = TransactionResult.Success;
            respMessage = null;
            innerException = null;

            try
            {
                // The constructor connects synchronously; a failed connection raises a
                // SocketException, which the outer catch handles.
                client = new TcpClient(_host, _port);
                client.SendTimeout = _sendTimeout;
                client.ReceiveTimeout = _receiveTimeout;
                client.NoDelay = true;

                if (client.Connected == false)
                {
                    responseCode = TransactionResult.ConnectError;
                }
                else
                {
                    try
                    {
                        byte[] send = _encode.GetBytes(STX + cmdMessage + ETX);
                        stream = client.GetStream();
                        stream.Write(send, 0, send.Length);
                    }
                    catch (SocketException ex)
                    {
                        responseCode = TransactionResult.SendError;
                        innerException = ex;
                    }
                    catch (Exception ex)
                    {
                        // Other errors from the write, such as the IOException that NetworkStream
                        // throws when a write times out, are reported as SendTimeout.
                        responseCode = TransactionResult.SendTimeout;
                        innerException = ex;
                    }
                }

                byte[] receive = new byte[0];
                bool breakFlag = false;
                while (breakFlag == false && responseCode == TransactionResult.Success)
                {
                    // Poll takes microseconds, so the millisecond timeout is multiplied by 1000;
                    // if no readable data arrives in that time, the call ends with ReceiveTimeout.
                    if (client.Client.Poll(_receiveTimeout * 1000, SelectMode.SelectRead))
                    {
                        // Available is sampled every 5 ms until the count stops changing across
                        // one pause or the waited time passes the receive timeout, so a reply that
                        // arrives in pieces can settle before it is read.
                        int available, elapsedTime = 0, checkInterval = 5;
                        do
                        {
                            available = client.Available;
                            Thread.Sleep(checkInterval);
                            elapsedTime += checkInterval;
                        } while (available != client.Available && _receiveTimeout > elapsedTime);

                        int receiveSize = client.Available;
                        int readSize = receive.Length;
                        int numberOfReadBytes = 0;
                        do
                        {
                            // The buffer keeps bytes from earlier passes of the outer loop: for
                            // example, with 10 bytes kept and 20 available, it is resized to 30
                            // and the read starts at offset 10.
                            Array.Resize(ref receive, receiveSize + readSize);

                            numberOfReadBytes = stream.Read(receive, readSize, receiveSize);
                            if (numberOfReadBytes == 0)
                            {
                                // A read of zero bytes means the peer closed the connection.
                                responseCode = TransactionResult.ReceiveError;
                                break;
                            }
                            readSize += receiveSize;
                        } while (stream.DataAvailable);

                        respMessage = _encode.GetString(receive);
                        // Without an STX the loop polls again and appends more bytes; with an STX
                        // but no later ETX, the pass ends with ReceiveError. For "\x02abc\x03",
                        // STX is at 0 and ETX at 4, so Substring(1, 3) gives "abc".
                        int stxIndex = respMessage.IndexOf(STX);
                        if (stxIndex >= 0)
                        {
                            int etxIndex = respMessage.IndexOf(ETX);
                            if (etxIndex > stxIndex)
                            {
                                respMessage = respMessage.Substring(stxIndex + 1, etxIndex - stxIndex - 1);
                                breakFlag = true;
                            }
                            else
                            {
                                responseCode = TransactionResult.ReceiveError;
                            }
                        }
                    }
                    else
                    {
                        responseCode = TransactionResult.ReceiveTimeout;
                    }
                }
            }
            catch (SocketException ex)
            {
                // Two specific socket error codes are reported as ConnectError, and every other
                // socket failure as AnyError.
                responseCode = ex.ErrorCode == 10060 || ex.ErrorCode == 10061 ?
                    TransactionResult.ConnectError : TransactionResult.AnyError;
                innerException = ex;
            }
            catch (Exception ex)
            {
                responseCode = TransactionResult.AnyError;
                innerException = ex;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }

                if (client != null)
                {
                    client.Close();
                }
            }

            return responseCode;
        }
    }
}
