// Stand-in for MLWatch, the product's print-watch service that drives the printers, which can't be had here.
// It listens on localhost (port from the first argument, else 1024), takes one STX ... ETX message a connection,
// keeps each OP and MC job under a new ID with its Data's lines as records, and answers GS and GC from them.
namespace TELRIVIA.MLV5.MLWatch
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    public class Program
    {
        const char STX = '\x02';
        const char ETX = '\x03';
        static readonly List<string[]> _jobs = new List<string[]>();

        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 1024);
            listener.Start();
            Console.WriteLine("MLWatch stand-in: {0}", listener.LocalEndpoint);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    MemoryStream request = new MemoryStream();
                    int b;
                    while ((b = stream.ReadByte()) >= 0 && b != ETX)
                    {
                        request.WriteByte((byte)b);
                    }
                    string message = Encoding.UTF8.GetString(request.ToArray());
                    byte[] reply = Encoding.UTF8.GetBytes(STX + Answer(message.Substring(message.IndexOf(STX) + 1).Split('\t')) + ETX);
                    stream.Write(reply, 0, reply.Length);
                }
            }
        }

        static string Answer(string[] fields)
        {
            if (fields[0] == "OP" || fields[0] == "MC")
            {
                _jobs.Add(fields);
                return string.Join("\t", fields[0], 0, _jobs.Count, Records(fields).Length, "");
            }
            int id, recordNo = 0;
            string[] job = int.TryParse(fields[1], out id) && id >= 1 && id <= _jobs.Count ? _jobs[id - 1] : null;
            bool found = job != null && (fields[0] == "GS" || job[0] == "MC") &&
                int.TryParse(fields[2], out recordNo) && recordNo >= 1 && recordNo <= Records(job).Length;
            string command = found && fields[0] == "GC" ? Records(job)[recordNo - 1] : "";
            return string.Join("\t", fields[0], found ? 0 : 1, fields[1], fields[2], command);
        }

        static string[] Records(string[] job)
        {
            return job[3].Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        }
    }
}
