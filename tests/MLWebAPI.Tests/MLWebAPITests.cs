/*
 * Tests the MLWebAPI service over HTTP against the MLWatch program or a raw socket on localhost
 * port 1024. ServiceFixture starts the service once and retries each call until it answers. Both
 * test classes share the "MLWebAPI" collection, so xUnit runs them one after another. CallTests
 * get a live MLWatch process for their class, while ErrorTests find port 1024 free, or bind it
 * themselves to send scripted replies.
 */
namespace TELRIVIA.MLV5.MLWebAPI.Tests
{
    using System;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using Xunit;

    // Starts the service as its Program does, once for all the tests.
    public class ServiceFixture
    {
        public ServiceFixture()
        {
            // Background, so the thread running the service's Main doesn't keep the test process
            // alive after the tests end.
            new Thread(() => Program.Main()) { IsBackground = true }.Start();
        }

        public static XElement Call(string query)
        {
            // Up to 50 WebExceptions are absorbed with a 100 ms sleep each, roughly five seconds
            // for the service to start listening. The 51st failure propagates to the test.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    // PreserveWhitespace keeps whitespace-only element text, such as the
                    // single-space Command that GetCommandAnswersTheRecordsCommand expects.
                    return XElement.Parse(new WebClient().DownloadString("http://localhost:8080/MLWebAPI/" + query), LoadOptions.PreserveWhitespace);
                }
                catch (WebException) when (tries < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }

    // Starts the MLWatch stand-in on port 1024 for the tests of one class.
    public class MLWatchFixture : IDisposable
    {
        readonly Process _process = Process.Start(
            new ProcessStartInfo("mono", typeof(MLWatch.Program).Assembly.Location) { UseShellExecute = false, RedirectStandardOutput = true });

        public MLWatchFixture()
        {
            // The stand-in prints its address once it listens.
            _process.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Killing the process and waiting for its exit frees port 1024 before ErrorTests run,
            // which need it closed or bind it themselves.
            _process.Kill();
            _process.WaitForExit();
        }
    }

    [CollectionDefinition("MLWebAPI")]
    public class MLWebAPICollection : ICollectionFixture<ServiceFixture>
    {
    }

    [Collection("MLWebAPI")]
    public class CallTests : IClassFixture<MLWatchFixture>
    {
        static XElement Output(string data)
        {
            return ServiceFixture.Call("Output?LayoutFile=a.mllay&Type=0&Data=" + Uri.EscapeDataString(data) + "&Param=&PrinterDriver=P1");
        }

        static XElement MakeCommand(string data)
        {
            return ServiceFixture.Call("MakeCommand?LayoutFile=a.mllay&Type=0&Data=" + Uri.EscapeDataString(data) + "&Param=&CommandType=C1");
        }

        [Fact]
        public void OutputAnswersTheJobsIDAndRecordCount()
        {
            // MLWatch splits Data on line breaks, so "one\ntwo" gives two records. The ID is its
            // job count after adding, which starts at 1, so it is never 0.
            XElement result = Output("one\ntwo");
            Assert.Equal("OutputResult", result.Name.LocalName);
            Assert.Equal("0", (string)result.Element("ResponseCode"));
            Assert.NotEqual("0", (string)result.Element("ID"));
            Assert.Equal("2", (string)result.Element("RecordCount"));
        }

        [Fact]
        public void GetStatusAnswersForAnOutputRecord()
        {
            string id = (string)Output("one\ntwo").Element("ID");
            foreach (string recordNo in new[] { "1", "2" })
            {
                // MLWatch accepts GS for any job it holds, as long as RecordNo is between 1 and
                // the job's record count.
                XElement result = ServiceFixture.Call("GetStatus?ID=" + id + "&RecordNo=" + recordNo);
                Assert.Equal("0", (string)result.Element("ResponseCode"));
                Assert.Equal(id, (string)result.Element("ID"));
                Assert.Equal(recordNo, (string)result.Element("RecordNo"));
            }
        }

        [Fact]
        public void MakeCommandAnswersTheJobsIDAndRecordCount()
        {
            XElement result = MakeCommand("first\nsecond\nthird");
            Assert.Equal("MakeCommandResult", result.Name.LocalName);
            Assert.Equal("0", (string)result.Element("ResponseCode"));
            Assert.NotEqual("0", (string)result.Element("ID"));
            Assert.Equal("3", (string)result.Element("RecordCount"));
        }

        [Theory]
        [InlineData(1, "first")]
        [InlineData(2, " ")]
        public void GetCommandAnswersTheRecordsCommand(int recordNo, string command)
        {
            // The job's records are "first", "" and "third". MLWatch answers record 2 with an
            // empty command, and the test expects a single space from the service.
            string id = (string)MakeCommand("first\n\nthird").Element("ID");
            XElement result = ServiceFixture.Call("GetCommand?ID=" + id + "&RecordNo=" + recordNo);
            Assert.Equal("0", (string)result.Element("ResponseCode"));
            Assert.Equal(id, (string)result.Element("ID"));
            Assert.Equal(command, (string)result.Element("Command"));
        }
    }

    [Collection("MLWebAPI")]
    public class ErrorTests
    {
        [Fact]
        public void MakeCommandC0AnswersBinaryCommandWithoutMLWatch()
        {
            XElement result = ServiceFixture.Call("MakeCommand?LayoutFile=a.mllay&Type=0&Data=x&Param=&CommandType=c0");
            Assert.Equal("51", (string)result.Element("ResponseCode"));
        }

        [Fact]
        public void NoMLWatchAnswersConnectError()
        {
            // No MLWatch listens on 1024 here, because CallTests' class fixture has already killed
            // its process.
            XElement result = ServiceFixture.Call("GetStatus?ID=1&RecordNo=1");
            Assert.Equal("100", (string)result.Element("ResponseCode"));
        }

        [Theory]
        [InlineData("\x02GS\t0\t1\t1\t\x03", "105")]
        [InlineData("\x02OP\t0\t1\t1\x03", "105")]
        [InlineData("", "103")]
        public void WrongReplyAnswersItsError(string reply, string responseCode)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 1024);
            listener.Start();
            // Accepts a single connection, reads up to the ETX byte that ends the service's
            // request, then writes the scripted reply and closes.
            listener.BeginAcceptTcpClient(ar =>
            {
                using (TcpClient client = listener.EndAcceptTcpClient(ar))
                {
                    NetworkStream stream = client.GetStream();
                    while (stream.ReadByte() != 0x03)
                    {
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }, null);
            try
            {
                Task<XElement> call = Task.Run(() => ServiceFixture.Call("Output?LayoutFile=a.mllay&Type=0&Data=x&Param=&PrinterDriver=P1"));
                // The 30-second bound keeps a hung service call from stalling the run.
                Assert.True(call.Wait(30000), "no answer");
                Assert.Equal(responseCode, (string)call.Result.Element("ResponseCode"));
            }
            finally
            {
                // Stopping the listener in finally frees port 1024 for the next InlineData case,
                // even when an assertion fails.
                listener.Stop();
            }
        }
    }
}
