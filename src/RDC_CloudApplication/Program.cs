/*
 * Runs CoreAPI as a self-hosted WCF web service, at the address in the first argument or a
 * localhost default on port 8080.
 */
using System;
using System.ServiceModel.Web;
using System.Threading;

namespace Remote_Device_Controller_CloudApp
{
    public class Program
    {
        /* Hosts CoreAPI at the given address, as IIS did */
        public static WebServiceHost Start(string address)
        {
            WebServiceHost host = new WebServiceHost(typeof(CoreAPI), new Uri(address));
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://localhost:8080/";
            Start(address);
            Console.WriteLine("RDC Cloud API listening at " + address);
            // Sleeping forever keeps the process, and so the open host, alive.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
