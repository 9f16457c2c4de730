/*
 * Hosts the MLWebAPI service as a WCF web endpoint on local port 8080 and keeps the process
 * running.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.ServiceModel.Web;
    using System.Threading;

    public class Program
    {
        public static void Main()
        {
            WebServiceHost host = new WebServiceHost(typeof(MLWebAPI), new Uri("http://localhost:8080/MLWebAPI/"));
            host.Open();
            Console.WriteLine("MLWebAPI: {0}", host.BaseAddresses[0]);
            // Blocks the main thread forever, because the host only serves requests while the
            // process stays alive.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
