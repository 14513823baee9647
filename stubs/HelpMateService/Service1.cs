// Stand-in for the HelpMate web service: the contract that HelpMate's WSHelpMate client calls,
// answering getdatanew with the connection string named HelpMate in this program's App.config.
using System.Configuration;
using System.ServiceModel;

namespace HelpMateService
{
    [ServiceContract(Name = "IService1", Namespace = "http://tempuri.org/")]
    public interface IService1
    {
        [OperationContract]
        string getdatanew();
    }

    public class Service1 : IService1
    {
        public string getdatanew()
        {
            return ConfigurationManager.ConnectionStrings["HelpMate"].ConnectionString;
        }
    }
}
