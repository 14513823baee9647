namespace HelpMate.WSHelpMate {
    
    
    [System.ServiceModel.ServiceContractAttribute()]
    public interface IService1 {
        
        [System.ServiceModel.OperationContractAttribute()]
        string getdatanew();
    }
    
    public partial class Service1Client : System.ServiceModel.ClientBase<HelpMate.WSHelpMate.IService1>, HelpMate.WSHelpMate.IService1 {
        
        /// <summary>
        /// With no arguments, ClientBase takes the IService1 endpoint from the application's
        /// configuration.
        /// </summary>
        public Service1Client() {
        }
        
        public string getdatanew() {
            return base.Channel.getdatanew();
        }
    }
}
