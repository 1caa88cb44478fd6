/*
 * Hosts the service on a free loopback HTTP port, then calls it through a real channel to check
 * that a signed-in user gets alarm event types and history, that a wrong password is refused at
 * the HTTP level and that an unsupported operation comes back as a coded SOAP fault. The host and
 * every client share Program.CreateBinding, so both ends use the same binding.
 */
namespace JaldeMex.Historian.CwsDataAccess.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using JaldeMex.Historian.CwsDataAccess.Host;
    using Xunit;

    public class HostTests
    {
        [Fact]
        public void HostServesSignedInClientsOverSoap12()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped again so the host can
            // bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/DataExchange";
            listener.Stop();

            using (ServiceHost host = Program.CreateHost(address))
            {
                host.Open();
                DataExchangeInterface client = Client(address, "operator", "plant");
                Assert.Equal(new[] { "Analog", "Digital" }, client.GetAlarmEventTypes(new GetAlarmEventTypesRequest1()).GetAlarmEventTypesResponse.GetAlarmEventTypesTypes);

                // The range At(0) to At(1) returns two records, and the second one is stamped
                // At(1), so the end time is included.
                HistoryRecordType[] records = client.GetHistory(DataExchangeTests.History("HistoryItem_" + DataExchangeTests.Pump1 + "/Flow", DataExchangeTests.At(0), DataExchangeTests.At(1))).GetHistoryResponse.GetHistoryHistoryRecords.List;
                Assert.Equal(new[] { "10", "12" }, Array.ConvertAll(records, r => r.Value));
                Assert.Equal(DataExchangeTests.At(1), records[1].TimeStamp);

                // A bad password is refused before any operation runs, so it shows up as an HTTP
                // 401 WebException rather than as a FaultException.
                WebException refused = Assert.Throws<WebException>(() => Client(address, "operator", "wrong").GetAlarmEventTypes(new GetAlarmEventTypesRequest1()));
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);

                FaultException fault = Assert.Throws<FaultException>(() => client.GetValues(new GetValuesRequest1()));
                Assert.Equal("Sender/SCWS/OPERATION_NOT_SUPPORTED", DataExchangeTests.Code(fault));
            }
        }

        /// <summary>
        /// Each call builds a new factory, so different credentials can be used against the same
        /// open host.
        /// </summary>
        private static DataExchangeInterface Client(string address, string userName, string password)
        {
            ChannelFactory<DataExchangeInterface> factory = new ChannelFactory<DataExchangeInterface>(Program.CreateBinding(), new EndpointAddress(address));
            factory.Credentials.UserName.UserName = userName;
            factory.Credentials.UserName.Password = password;
            return factory.CreateChannel();
        }
    }
}
