using System;
using System.Linq;
using System.ServiceModel;
using HelpMate;
using Xunit;

public class HelpMateTests
{
    // Mono's WCF looks a contract named in the configuration up in every loaded assembly, which
    // fails on the WPF programs' types; this finds the two contracts without that.
    static System.Reflection.Assembly FindContract(object sender, ResolveEventArgs e)
    {
        return new[] { typeof(dataClass).Assembly, typeof(HelpMateService.Service1).Assembly }.FirstOrDefault(assembly => assembly.GetType(e.Name) != null);
    }

    [Fact]
    public void WithoutTheDatabaseEveryCallReportsItsError()
    {
        AppDomain.CurrentDomain.TypeResolve += FindContract;
        using (ServiceHost host = new ServiceHost(typeof(HelpMateService.Service1)))
        {
            host.Open();
            dataClass dclass = new dataClass();

            Assert.Equal("Connection Error", dclass.Openconnect());
            Assert.Equal("error", dclass.InsertCallRequest(new string[9]));
            Assert.Null(dclass.getIssue());
            string msg = "";
            Assert.Empty(dclass.checkUserActivation("", "", ref msg).Tables);
        }
    }
}
