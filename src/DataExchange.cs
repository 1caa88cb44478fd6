using System;
using System.ServiceModel;
using Torleren.TorlerenSCADA.Reports.Tracing;
namespace JaldeMex.Historian.CwsDataAccess
{
	/// <summary>
	/// PerCall gives every request its own instance, so the constructor builds a fresh
	/// ServiceImplementation and tracer for each call, and WCF disposes the instance when the call
	/// ends. Single concurrency plus PerCall means no instance state is shared between threads.
	/// With UseSynchronizationContext false, calls run on WCF's own threads and are not sent back
	/// to a host synchronization context.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode=ConcurrencyMode.Single, UseSynchronizationContext=false)]
    public class DataExchange : DataExchangeInterface, IDisposable
    {
        /// <summary>
        /// This instance owns the implementation: Dispose releases whatever object is held here
        /// when the instance is disposed, even one passed in through the constructor.
        /// </summary>
        private ServiceImplementation _serviceImplementation = null;
        private Torleren.TorlerenSCADA.Reports.Tracing.Tracer _tracer = null;
        // Set the registry section
        private string RegistrySectionEWS = "EWS";
       
        #region Constructors Start 
        /// <summary> 
        /// Default constructor for the Data Access Service 
        /// </summary> 
        public DataExchange()
        {
            // Initialize Web Service implementation
            _serviceImplementation = new ServiceImplementation();

            // Initialize tracer 
            _tracer = new Tracer(this.GetType());
            // The tracer reads its settings from the "EWS" registry section, so every DataExchange
            // instance logs under the same configuration.
            _tracer.RegistrySection = RegistrySectionEWS;
        }

        /// <summary> 
        /// Constructor for the Data Access Service 
        /// </summary> 
        /// <param name="service">Service implementation object which contains the actual implementation 
        /// of web service methods.</param> 
        public DataExchange(ServiceImplementation service)
        {
            // A null implementation is refused here so that the service methods can call it
            // without checking. The property setter below does not keep this rule.
            if (service == null)
                throw new ArgumentNullException("service");

            // Use the given service implementation 
            _serviceImplementation = service;
            // The tracer is set up the same way as in the default constructor, so logging behaves
            // the same whichever constructor WCF or a host uses.
            _tracer = new Tracer(this.GetType());
            _tracer.RegistrySection = RegistrySectionEWS;
        }
        #endregion

        #region Properties Start 
        /// <summary> 
        /// CWS service implementation property 
        /// </summary> 
        public ServiceImplementation CwsServiceImplementation
        {
            get
            {
                return _serviceImplementation;
            }
            // Setting a new implementation does not dispose the old one. Only the object held at
            // disposal time is released.
            set
            {
                _serviceImplementation = value;
            }
        }
        #endregion

        #region Public Methods
        
        #region GetWebServiceInformation
        /// <summary> 
        /// Web Service Call: GetWebServiceInformation 
        /// Returns a list of information about this web service 
        /// </summary> 
        /// <param name="request">GetWebServiceInformationRequest</param> 
        /// <returns>GetWebServiceInformationResponse</returns> 
        public GetWebServiceInformationResponse1 GetWebServiceInformation(GetWebServiceInformationRequest1 request)
        {
            // WebServiceInformation is called on the type, not on this instance's implementation.
            // The answer therefore does not depend on which implementation was injected, and this
            // call has no fault mapping.
            GetWebServiceInformationResponse1 GetWebServiceInformationResponse1 = null;
            //Create a response object
            GetWebServiceInformationResponse1 = new GetWebServiceInformationResponse1();

            // Get the web service information
            GetWebServiceInformationResponse1.GetWebServiceInformationResponse = ServiceImplementation.WebServiceInformation();

            return GetWebServiceInformationResponse1;
        }
        #endregion

        #region GetContainerItems
        /// <summary> 
        /// Web Service Call: GetContainerItems 
        /// Retrieve a list of containers contained within each of the requested IDs 
        /// </summary> 
        /// <param name="request">GetContainerItemsRequest</param> 
        /// <returns>GetContainerItemsResponse</returns> 
        public GetContainerItemsResponse1 GetContainerItems(GetContainerItemsRequest1 request)
        {
            GetContainerItemsResponse _wsResponse = null;

            string MethodName = "GetContainerItems";

            // Only InvalidOperationException and TimeoutException are turned into service faults
            // here. Any other exception leaves this method unchanged and is not logged by this
            // class.
            try
            {
                // Call the implementation of container items 
                _wsResponse = _serviceImplementation.ReadContainerItems(request);
            }
            catch (InvalidOperationException iex)
            {
                // The full exception text, with its stack trace, goes only to the trace log. The
                // fault sent to the client carries only the message.
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.TimeoutException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, ex.Message);
            }
            // This line is reached only when the implementation returned without throwing. The
            // inner response is wrapped as returned, even when it is null.
            return new GetContainerItemsResponse1(_wsResponse);
        }
    #endregion

        #region GetHistorianContainerItems
        /// <summary> 
        /// Web Service Call: GetHistorianContainerItems 
        /// Retrieve a list of containers contained within each of the requested IDs 
        /// </summary> 
        /// <param name="request">GetHistorianContainerItemsRequest</param> 
        /// <returns>GetHistorianContainerItemsResponse</returns> 
        public GetHistorianContainerItemsResponse1 GetHistorianContainerItems(GetHistorianContainerItemsRequest1 request)
        {
            GetHistorianContainerItemsResponse _wsResponse = null;

            string MethodName = "GetHistorianContainerItems";

            // This uses the same two-exception mapping as GetContainerItems. Log entries are
            // written under the name held in MethodName.
            try
            {
                // Call the implementation of container items 
                _wsResponse = _serviceImplementation.ReadHistorianContainerItems(request);
            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.TimeoutException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, ex.Message);
            }
            return new GetHistorianContainerItemsResponse1(_wsResponse);
        }
        #endregion
        
        #region GetItems
        /// <summary> 
        /// Web Service Call: GetItems
        /// Not supported; always fails with an invalid operation fault 
        /// </summary> 
        /// <param name="request">GetItemsRequest</param> 
        /// <returns>GetItemsResponse</returns>  
        public GetItemsResponse1 GetItems(GetItemsRequest1 request)
        {
            // Reading items is refused for every request, and the request is never looked at. The
            // fault carries an empty message.
            throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, String.Empty);
        }

        #endregion

        #region GetItemHistorian
        /// <summary> 
        /// Web Service Call: GetItemsHistorian
        /// Retrieve a list of items contained within each of the requested IDs 
        /// </summary> 
        /// <param name="request">GetItemsHistorianRequest</param> 
        /// <returns>GetItemsHistorianResponse</returns>  
        public GetItemsHistorianResponse1 GetItemsHistorian(GetItemsHistorianRequest1 request)
        {
            GetItemsHistorianResponse _wsResponse = null;
            // There is no try block here, so exceptions from GetItemsHistorian reach WCF without
            // being logged or turned into a service fault.
            _wsResponse = _serviceImplementation.GetItemsHistorian(request);
            return new GetItemsHistorianResponse1(_wsResponse);
        }
        #endregion

        #region GetValues
        /// <summary> 
        /// Web Service Call: GetValues
        /// Not supported; always fails with an invalid operation fault 
        /// </summary> 
        /// <param name="request">GetValuesRequest</param> 
        /// <returns>GetValuesResponse</returns>  
        public GetValuesResponse1 GetValues(GetValuesRequest1 request)
        {
            // Live values are never read. Every call fails with an invalid operation fault that
            // has an empty message.
            throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, String.Empty);
          }
        #endregion

        #region SetValues
        /// <summary> 
        /// Web Service Call: SetValues 
        /// Not supported; always fails with an invalid operation fault 
        /// </summary> 
        /// <param name="request">SetValuesRequest</param> 
        /// <returns>SetValuesResponse</returns>  
        public SetValuesResponse1 SetValues(SetValuesRequest1 request)
        {
            // Writing values is refused in the same way, and nothing in the request is applied.
            throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, String.Empty);
         }
        #endregion

        #region GetHistory
        /// <summary> 
        /// Web Service Call: GetHistory
        /// Retrieve the history of the requested items 
        /// </summary> 
        /// <param name="request">GetHistoryRequest</param> 
        /// <returns>GetHistoryResponse</returns>  
        public GetHistoryResponse1 GetHistory(GetHistoryRequest1 request)
        {
            GetHistoryResponse _wsResponse = null;

            string MethodName = "GetHistory";
            
           // The history calls map five exception types to faults. MissingFieldException becomes
           // InvalidId, UnauthorizedAccessException becomes PermissionDenied,
           // InvalidTimeZoneException becomes InvalidTime, and the other two keep their kind. The
           // three history methods share this mapping, so a change to one should be copied to the
           // others.
           try
           {
              // Call the execution method
              _wsResponse = _serviceImplementation.GetHistory(request);
           }
           catch (InvalidOperationException iex)
           {
               _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
               throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
           }
           catch (System.MissingFieldException ex)
           {
               // A MissingFieldException from the implementation is reported to the client as an
               // invalid ID, not as a missing field.
               _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
               throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidId, ex.Message);
           }
           catch (UnauthorizedAccessException uex)
           {
               _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, uex.ToString(), TraceLevelEnum.Error);
               throw ServiceImplementation.GetCustomException(CwsExceptionType.PermissionDeniedException, uex.Message);
           }
           catch (System.TimeoutException tex)
           {
               _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tex.ToString(), TraceLevelEnum.Error);
               throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, tex.Message);
           }
           catch (InvalidTimeZoneException tzex)
           {
               // Time zone failures are reported as an invalid time fault.
               _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tzex.ToString(), TraceLevelEnum.Error);
               throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidTime, tzex.Message);
           }
            return new GetHistoryResponse1(_wsResponse);
        }
        #endregion

        #region GetAlarmHistory
        /// <summary> 
        /// Web Service Call: getAlarmHistory
        /// Retrieve the alarm history of the requested items 
        /// </summary> 
        /// <param name="request">GetAlarmHistoryRequest</param> 
        /// <returns>GetAlarmHistoryResponse</returns> 
        public GetAlarmHistoryResponse1 GetAlarmHistory(GetAlarmHistoryRequest1 request)
        {
            GetAlarmHistoryResponse _wsResponse = null;

            string MethodName = "GetAlarmHistory";

            // This is the same five-way mapping as GetHistory.
            try
            {
                // Call the execution method
                _wsResponse = _serviceImplementation.GetAlarmHistory(request);
            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.MissingFieldException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidId, ex.Message);
            }
            catch (UnauthorizedAccessException uex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, uex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.PermissionDeniedException, uex.Message);
            }
            catch (System.TimeoutException tex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, tex.Message);
            }
            catch (InvalidTimeZoneException tzex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tzex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidTime, tzex.Message);
            }
            return new GetAlarmHistoryResponse1(_wsResponse);
        }
        #endregion

        #region GetAggregatedHistory
        /// <summary> 
        /// Web Service Call: getAggregatedHistory
        /// Retrieves the history of requested items based on aggregate type
        /// </summary> 
        /// <param name="request">GetAggregatedHistoryRequest</param> 
        /// <returns>GetAggregatedHistoryResponse</returns> 
        public GetAggregatedHistoryResponse1 GetAggregatedHistory(GetAggregatedHistoryRequest1 request)
        {
            GetAggregatedHistoryResponse _wsResponse = null;

            string MethodName = "GetAggregatedHistory";

            // This is the same five-way mapping as GetHistory.
            try
            {
                // Call the execution method
                _wsResponse = _serviceImplementation.GetAggregatedHistory(request);
            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.MissingFieldException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidId, ex.Message);
            }
            catch (UnauthorizedAccessException uex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, uex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.PermissionDeniedException, uex.Message);
            }
            catch (System.TimeoutException tex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, tex.Message);
            }
            catch (InvalidTimeZoneException tzex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, tzex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidTime, tzex.Message);
            }
            return new GetAggregatedHistoryResponse1(_wsResponse);
        }
        #endregion

        #region GetAlarmEvents
        /// <summary> 
        /// Web Service Call: GetAlarmEvents
        /// Get the alarm events that are newer than the valid request time with an ID greater than the latest received event id and that passes the filter criteria
        /// </summary> 
        /// <param name="request">GetAlarmEventsRequest</param> 
        /// <returns>GetAlarmEventsResponse</returns>  
        public GetAlarmEventsResponse1 GetAlarmEvents(GetAlarmEventsRequest1 request)
        {
            GetAlarmEventsResponse _wsResponse = null;

            string MethodName = "GetAlarmEvents";

            // Unlike GetUpdatedAlarmEvents, a null request is not refused here. It is replaced
            // with an empty request, so the implementation always receives a non-null inner
            // request and uses its own defaults for an empty filter.
            if (request == null)
            {
                request = new GetAlarmEventsRequest1();
                request.GetAlarmEventsRequest = new GetAlarmEventsRequest();
            }

            try
            {
                // Call the implementation of alarm events 
                _wsResponse = _serviceImplementation.ReadAlarmEvents(request.GetAlarmEventsRequest);
            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.TimeoutException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, ex.Message);
            }
            return new GetAlarmEventsResponse1(_wsResponse);
        }
        #endregion

        #region GetUpdatedAlarmEvents
        /// <summary> 
        /// Web Service Call: GetUpdatedAlarmEvents
        /// Get the alarms that are updated since the valid requested time. 
        /// An alarm is said to be updated if the alarm is acknowledged from a inactive alarm state
        /// </summary> 
        /// <param name="request">GetUpdatedAlarmEventsRequest</param> 
        /// <returns>GetUpdatedAlarmEventsResponse</returns>  
        public GetUpdatedAlarmEventsResponse1 GetUpdatedAlarmEvents(GetUpdatedAlarmEventsRequest1 request)
        {
            GetUpdatedAlarmEventsResponse _wsResponse;

            string MethodName = "GetUpdatedAlarmEvents";

            // A null request fails at once with a RequestObjectNull fault, before the
            // implementation is called, and the failure is not logged. A non-null wrapper may
            // still carry a null inner request, which is passed on as it is.
            if (request == null)
                throw ServiceImplementation.GetCustomException(CwsExceptionType.RequestObjectNull, null);

            try
            {
                // Call the implementation of updated alarm events 
                _wsResponse = _serviceImplementation.ReadUpdatedAlarmEvent(request.GetUpdatedAlarmEventsRequest);
            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.TimeoutException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, ex.Message);
            }
            return new GetUpdatedAlarmEventsResponse1(_wsResponse);
        }
        #endregion

        #region AcknowledgeAlarmEvents
        /// <summary> 
        /// Web Service Call: AcknowledgeAlarmEvents
        /// Not supported; always fails with an invalid operation fault 
        /// </summary> 
        /// <param name="request">AcknowledgeAlarmEventsRequest</param> 
        /// <returns>AcknowledgeAlarmEventsResponse</returns> 
        public AcknowledgeAlarmEventsResponse1 AcknowledgeAlarmEvents(AcknowledgeAlarmEventsRequest1 request)
        {
            // Acknowledging alarms is refused for every request, so alarm state is never changed
            // through this service.
            throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, String.Empty);
        }
        #endregion

        #region GetAlarmEventTypes
        /// <summary> 
        /// Web Service Call: GetAlarmEventTypes
        /// Gets the various types of alarms 
        /// </summary> 
        /// <param name="request">GetAlarmEventTypesRequest</param> 
        /// <returns>GetAlarmEventTypesResponse</returns>  
        public GetAlarmEventTypesResponse1 GetAlarmEventTypes(GetAlarmEventTypesRequest1 request)
        {
            GetAlarmEventTypesResponse _wsResponse = null;

            string MethodName = "GetAlarmEventTypes";

            try
            {
                // The request is not passed on, so every caller gets the same list of alarm types.
                _wsResponse = _serviceImplementation.ReadAlarmEventTypes();

            }
            catch (InvalidOperationException iex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, iex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.InvalidOperationException, iex.Message);
            }
            catch (System.TimeoutException ex)
            {
                _tracer.LogEvent(MethodName, (int)ENUM_TRACE_CONSTANTS.UEE, ex.ToString(), TraceLevelEnum.Error);
                throw ServiceImplementation.GetCustomException(CwsExceptionType.TimeoutException, ex.Message);
            }
            return new GetAlarmEventTypesResponse1(_wsResponse);
        }
        #endregion
        #region IDisposable
        /// <summary> 
        /// Implementation of the disposable interface 
        /// Dispose on Service Close
        /// </summary> 
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed implementation is released, and only on an explicit Dispose. The
            // class holds no unmanaged resources that would need the finalizer path.
            if (disposing)
            {
                // The implementation can be null if it was cleared through the property setter.
                if (_serviceImplementation != null)
                {
                    _serviceImplementation.Dispose();
                }

            }
        }

        /// <summary> 
        /// Implementation of the disposable interface 
        /// Dispose on Service Close
        /// </summary> 
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because all cleanup has already run. Calling Dispose
            // again disposes the implementation a second time, so it must tolerate repeated calls.
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion
    }
}
