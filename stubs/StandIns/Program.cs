// Stand-in for the suite's host service (and, on its own port, for the Cityworks REST service), for
// testing the library where neither can be had. It is not the host: it serves IAlmeTroHost on
// net.tcp://127.0.0.1:8101/AlmeTro with the binding AlmeTroHostProxy uses, built on this library,
// and holds its state in memory.
//
//     mono StandIns.exe LOG_FOLDER CITYWORKS_PORT
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using TalraRio.Entities.AlmeTroHost;
using TalraRio.Entities.Cityworks;

namespace TalraRio.StandIns
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            binding.SendTimeout = new TimeSpan(0, 20, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 20, 0);

            ServiceHost host = new ServiceHost(new HostService(args[0]));
            host.AddServiceEndpoint(typeof(IAlmeTroHost), binding, "net.tcp://127.0.0.1:8101/AlmeTro");
            host.Open();
            Console.WriteLine("Host service stand-in on net.tcp://127.0.0.1:8101/AlmeTro");

            string cityworksAddress = string.Format("http://127.0.0.1:{0}/Services/AMS/", args[1]);
            WebServiceHost cityworks = new WebServiceHost(new CityworksService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cityworks-data.json")));
            cityworks.AddServiceEndpoint(typeof(ICityworksServer), new WebHttpBinding(), cityworksAddress);
            cityworks.Open();
            Console.WriteLine("Cityworks stand-in on " + cityworksAddress);

            Thread.Sleep(Timeout.Infinite);
        }
    }
}
