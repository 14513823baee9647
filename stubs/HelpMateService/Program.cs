// Stand-in for the HelpMate web service: hosts Service1 at the address in App.config until Enter.
using System;
using System.ServiceModel;

namespace HelpMateService
{
    class Program
    {
        static void Main()
        {
            using (ServiceHost host = new ServiceHost(typeof(Service1)))
            {
                host.Open();
                Console.WriteLine("HelpMate service stand-in listening at " + host.Description.Endpoints[0].Address + "; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
