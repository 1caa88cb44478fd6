/*
 * Declares the SOAP contract of the data exchange service: fourteen operations, each taking one
 * request message contract declared below and returning one response message contract. Every
 * wrapper has IsWrapped set to false, so its body member, when it has one, is the only child of
 * the SOAP body and is named after the field. A wrapper with no body member gives an empty body.
 * Program hosts DataExchange on this contract over SOAP 1.2 with Basic credentials, which
 * CustomUserNameValidator checks. The payload classes the wrappers carry are in
 * DataExchangeTypes.cs.
 */
namespace JaldeMex.Historian.CwsDataAccess
{
    using System.ServiceModel;

    /// <summary>
    /// The data exchange service contract that DataExchange implements
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/common/dataexchange/2011/05")]
    public interface DataExchangeInterface
    {
        /// <summary>
        /// No Action is given, so WCF builds each operation's SOAP action from the contract
        /// namespace, the interface name and the method name. Renaming the interface or a method
        /// therefore changes the actions that clients must send.
        /// </summary>
        [OperationContract]
        GetWebServiceInformationResponse1 GetWebServiceInformation(GetWebServiceInformationRequest1 request);

        /// <summary>
        /// GetContainerItems and GetHistorianContainerItems take payloads of the same shape, a
        /// string array named GetContainerItemsIds. They are distinct types, though, so each
        /// request has its own body element name.
        /// </summary>
        [OperationContract]
        GetContainerItemsResponse1 GetContainerItems(GetContainerItemsRequest1 request);

        [OperationContract]
        GetHistorianContainerItemsResponse1 GetHistorianContainerItems(GetHistorianContainerItemsRequest1 request);

        [OperationContract]
        GetItemsResponse1 GetItems(GetItemsRequest1 request);

        [OperationContract]
        GetItemsHistorianResponse1 GetItemsHistorian(GetItemsHistorianRequest1 request);

        [OperationContract]
        GetValuesResponse1 GetValues(GetValuesRequest1 request);

        [OperationContract]
        SetValuesResponse1 SetValues(SetValuesRequest1 request);

        [OperationContract]
        GetHistoryResponse1 GetHistory(GetHistoryRequest1 request);

        [OperationContract]
        GetAlarmHistoryResponse1 GetAlarmHistory(GetAlarmHistoryRequest1 request);

        [OperationContract]
        GetAggregatedHistoryResponse1 GetAggregatedHistory(GetAggregatedHistoryRequest1 request);

        [OperationContract]
        GetAlarmEventsResponse1 GetAlarmEvents(GetAlarmEventsRequest1 request);

        [OperationContract]
        GetUpdatedAlarmEventsResponse1 GetUpdatedAlarmEvents(GetUpdatedAlarmEventsRequest1 request);

        [OperationContract]
        AcknowledgeAlarmEventsResponse1 AcknowledgeAlarmEvents(AcknowledgeAlarmEventsRequest1 request);

        [OperationContract]
        GetAlarmEventTypesResponse1 GetAlarmEventTypes(GetAlarmEventTypesRequest1 request);
    }

    /// <summary>
    /// There is no body member, so a GetWebServiceInformation request carries only the envelope and
    /// headers, and nothing is read from its body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetWebServiceInformationRequest1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class GetWebServiceInformationResponse1
    {
        /// <summary>
        /// The field name becomes the element name inside the SOAP body, so renaming the field
        /// changes the wire format that clients expect.
        /// </summary>
        [MessageBodyMember]
        public GetWebServiceInformationResponse GetWebServiceInformationResponse;
    }

    [MessageContract(IsWrapped = false)]
    public class GetContainerItemsRequest1
    {
        /// <summary>
        /// Filled from the body element of the same name. If a client leaves that element out, the
        /// field stays null, so the operation receives a wrapper with no payload object.
        /// </summary>
        [MessageBodyMember]
        public GetContainerItemsRequest GetContainerItemsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetContainerItemsResponse1
    {
        [MessageBodyMember]
        public GetContainerItemsResponse GetContainerItemsResponse;

        /// <summary>
        /// Declared because the one-argument constructor below removes the parameterless
        /// constructor that C# would otherwise supply. This keeps the wrapper creatable with no
        /// arguments, as in the request wrappers.
        /// </summary>
        public GetContainerItemsResponse1()
        {
        }

        public GetContainerItemsResponse1(GetContainerItemsResponse GetContainerItemsResponse)
        {
            // "this." is needed because the parameter has the same name as the field and would
            // otherwise hide it, which would make the assignment a no-op.
            this.GetContainerItemsResponse = GetContainerItemsResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistorianContainerItemsRequest1
    {
        /// <summary>
        /// Same single-payload pattern as GetContainerItemsRequest1, but the body element is named
        /// GetHistorianContainerItemsRequest.
        /// </summary>
        [MessageBodyMember]
        public GetHistorianContainerItemsRequest GetHistorianContainerItemsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistorianContainerItemsResponse1
    {
        [MessageBodyMember]
        public GetHistorianContainerItemsResponse GetHistorianContainerItemsResponse;

        public GetHistorianContainerItemsResponse1()
        {
        }

        /// <summary>
        /// Stores the given reference itself. Later changes to that object, before the reply is
        /// written, show up in what is sent.
        /// </summary>
        public GetHistorianContainerItemsResponse1(GetHistorianContainerItemsResponse GetHistorianContainerItemsResponse)
        {
            this.GetHistorianContainerItemsResponse = GetHistorianContainerItemsResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsRequest1
    {
        [MessageBodyMember]
        public GetItemsRequest GetItemsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsResponse1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsHistorianRequest1
    {
        /// <summary>
        /// The payload type has the same GetItemsIds array as GetItemsRequest, but the element name
        /// here is GetItemsHistorianRequest.
        /// </summary>
        [MessageBodyMember]
        public GetItemsHistorianRequest GetItemsHistorianRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetItemsHistorianResponse1
    {
        [MessageBodyMember]
        public GetItemsHistorianResponse GetItemsHistorianResponse;

        public GetItemsHistorianResponse1()
        {
        }

        public GetItemsHistorianResponse1(GetItemsHistorianResponse GetItemsHistorianResponse)
        {
            this.GetItemsHistorianResponse = GetItemsHistorianResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetValuesRequest1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class GetValuesResponse1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SetValuesRequest1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SetValuesResponse1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoryRequest1
    {
        /// <summary>
        /// The payload holds an id with a MoreDataRef parameter and a time filter. Either part may
        /// arrive null if the client omits it.
        /// </summary>
        [MessageBodyMember]
        public GetHistoryRequest GetHistoryRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetHistoryResponse1
    {
        [MessageBodyMember]
        public GetHistoryResponse GetHistoryResponse;

        public GetHistoryResponse1()
        {
        }

        public GetHistoryResponse1(GetHistoryResponse GetHistoryResponse)
        {
            this.GetHistoryResponse = GetHistoryResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmHistoryRequest1
    {
        /// <summary>
        /// Alarm history uses its own payload type, even though its parameter and filter have the
        /// same fields as those of GetHistoryRequest.
        /// </summary>
        [MessageBodyMember]
        public GetAlarmHistoryRequest GetAlarmHistoryRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmHistoryResponse1
    {
        [MessageBodyMember]
        public GetAlarmHistoryResponse GetAlarmHistoryResponse;

        public GetAlarmHistoryResponse1()
        {
        }

        public GetAlarmHistoryResponse1(GetAlarmHistoryResponse GetAlarmHistoryResponse)
        {
            this.GetAlarmHistoryResponse = GetAlarmHistoryResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAggregatedHistoryRequest1
    {
        /// <summary>
        /// The only request here whose filter adds a field, samplePeriod, to the TimeFrom and
        /// TimeTo pair.
        /// </summary>
        [MessageBodyMember]
        public GetAggregatedHistoryRequest GetAggregatedHistoryRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetAggregatedHistoryResponse1
    {
        [MessageBodyMember]
        public GetAggregatedHistoryResponse GetAggregatedHistoryResponse;

        public GetAggregatedHistoryResponse1()
        {
        }

        public GetAggregatedHistoryResponse1(GetAggregatedHistoryResponse GetAggregatedHistoryResponse)
        {
            this.GetAggregatedHistoryResponse = GetAggregatedHistoryResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventsRequest1
    {
        /// <summary>
        /// The payload carries a priority and type filter plus a MoreDataRef parameter, with no id.
        /// </summary>
        [MessageBodyMember]
        public GetAlarmEventsRequest GetAlarmEventsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventsResponse1
    {
        [MessageBodyMember]
        public GetAlarmEventsResponse GetAlarmEventsResponse;

        public GetAlarmEventsResponse1()
        {
        }

        public GetAlarmEventsResponse1(GetAlarmEventsResponse GetAlarmEventsResponse)
        {
            this.GetAlarmEventsResponse = GetAlarmEventsResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class GetUpdatedAlarmEventsRequest1
    {
        /// <summary>
        /// Like GetAlarmEventsRequest1, but its parameter also holds a LastUpdate string.
        /// </summary>
        [MessageBodyMember]
        public GetUpdatedAlarmEventsRequest GetUpdatedAlarmEventsRequest;
    }

    [MessageContract(IsWrapped = false)]
    public class GetUpdatedAlarmEventsResponse1
    {
        [MessageBodyMember]
        public GetUpdatedAlarmEventsResponse GetUpdatedAlarmEventsResponse;

        public GetUpdatedAlarmEventsResponse1()
        {
        }

        public GetUpdatedAlarmEventsResponse1(GetUpdatedAlarmEventsResponse GetUpdatedAlarmEventsResponse)
        {
            this.GetUpdatedAlarmEventsResponse = GetUpdatedAlarmEventsResponse;
        }
    }

    [MessageContract(IsWrapped = false)]
    public class AcknowledgeAlarmEventsRequest1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class AcknowledgeAlarmEventsResponse1
    {
    }

    /// <summary>
    /// Like GetWebServiceInformationRequest1, this has no body member, so GetAlarmEventTypes takes
    /// no input from the body.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventTypesRequest1
    {
    }

    [MessageContract(IsWrapped = false)]
    public class GetAlarmEventTypesResponse1
    {
        /// <summary>
        /// The reply carries only the string array of GetAlarmEventTypesResponse. The wrapper adds
        /// nothing around it.
        /// </summary>
        [MessageBodyMember]
        public GetAlarmEventTypesResponse GetAlarmEventTypesResponse;

        public GetAlarmEventTypesResponse1()
        {
        }

        public GetAlarmEventTypesResponse1(GetAlarmEventTypesResponse GetAlarmEventTypesResponse)
        {
            this.GetAlarmEventTypesResponse = GetAlarmEventTypesResponse;
        }
    }
}
