namespace JaldeMex.Historian.CwsDataAccess.Host
{
    using System;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel.Security;
    using System.Text;

    /// <summary>
    /// Console program that hosts the DataExchange service
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string address = ConfigurationManager.AppSettings["ServiceAddress"];
            using (ServiceHost host = CreateHost(address))
            {
                host.Open();
                Console.WriteLine("DataExchange listens on " + address + "; press Enter to stop.");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// SOAP 1.2 over HTTP with Basic credentials; SOAP 1.2 keeps the fault subcodes
        /// </summary>
        public static Binding CreateBinding()
        {
            return new CustomBinding(
                new TextMessageEncodingBindingElement(MessageVersion.Soap12, Encoding.UTF8),
                new HttpTransportBindingElement { AuthenticationScheme = AuthenticationSchemes.Basic });
        }

        /// <summary>
        /// Builds the service host at address, signing callers in with CustomUserNameValidator
        /// </summary>
        public static ServiceHost CreateHost(string address)
        {
            ServiceHost host = new ServiceHost(typeof(DataExchange), new Uri(address));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(DataExchangeInterface), CreateBinding(), String.Empty);
            host.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new CustomUserNameValidator();
            endpoint.Behaviors.Add(new CredentialsBehavior(host.Credentials));
            host.Description.Behaviors.Add(new FaultBehavior());
            return host;
        }

        /// <summary>
        /// Mono's WCF lacks this: its HTTP channel calls the validator only when the service
        /// credentials are among the binding parameters, and otherwise answers every request 401.
        /// </summary>
        private class CredentialsBehavior : IEndpointBehavior
        {
            private readonly ServiceCredentials _credentials;

            public CredentialsBehavior(ServiceCredentials credentials)
            {
                _credentials = credentials;
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
                bindingParameters.Add(_credentials);
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }

        /// <summary>
        /// Mono's WCF lacks this: without it every fault is replaced by InternalServiceFault, so
        /// this handler sends a FaultException as its own fault message.
        /// </summary>
        private class FaultBehavior : IServiceBehavior, IErrorHandler
        {
            public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
                foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
                {
                    dispatcher.ErrorHandlers.Add(this);
                }
            }

            public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
            }

            public bool HandleError(Exception error)
            {
                return false;
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                FaultException faultException = error as FaultException;
                if (faultException != null)
                {
                    fault = Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action);
                }
            }
        }
    }
}
