/*
 * Serves a data-exchange web service over the historian's configuration, time-series and alarm
 * stores, turning each request object into a response object or a FaultException. Each public read
 * gets the cached user from _customUserNameValidator and resolves IDs against that user's
 * published attribute tree. It then reads samples through _timeSeries or _alarmAccessLayer and
 * converts them with the private record builders. Large results are paged: a reply that stops
 * early carries a MoreDataRef string written by a build...MoreDataRef method, and the next call
 * decodes it with the matching validate...MoreDataRef method before reading, so each pair of
 * formats must change together. Faults come from GetCustomException, while per-ID problems in the
 * item and container calls become ErrorResultType entries instead of ending the call.
 */
namespace JaldeMex.Historian.CwsDataAccess
{
    using Citect.Historian.HistorianAccessLayer;
    using Citect.Historian.HistorianAccessLayer.Configuration;
    using Citect.Historian.HistorianAccessLayer.Data;
    using Citect.Historian.Utilities;
    using Citect.Historian.ServiceCore.DataStore;
    using Citect.Historian.Tracing;
    using JaldeMex.Historian.CwsDataAccess.Properties;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using Torleren.TorlerenSCADA.Reports.Tracing;

    /// <summary>
    /// This is a class Exposes Data Exchange Services
    /// </summary>
    public class ServiceImplementation : IDisposable
    {
        #region Constants

        // low limit for alarm types priority
        private const int LowAlarmPriority = 0;

        // high limit for alarm types priority
        private const int HighAlarmPriority = 1000;

        // string representation of variable data source type as folder
        private const string CwsFolder = "folder";

        // string representation of writable for Variable (always 0 that is not writable)
        private const string Writeable = "0";

        // number of hours which would be subtracted from current time when No timeFrom is specified in Filter
        private const int DefaultDuration = 2;

        /// <summary>
        /// Sample period in minutes that GetAggregatedHistory uses when the request's samplePeriod
        /// is missing, is not a number, or is zero or negative.
        /// </summary>
        private const int DefaultSamplePeriod = 1;
        #endregion

        #region Private variable

        // DataType dictionary to hold, CWS DataType against V4 DataType
        private readonly Dictionary<HistorianDataType, string> _cwsDataTypes;

        // CustomUserNameValidator object holds User Information
        private readonly CustomUserNameValidator _customUserNameValidator;

        // Alarm AccessLayer object use to access Alarm Data
        private readonly Alarm _alarmAccessLayer;

        // TimeSeries AccessLayer object used to read History samples.
        private readonly TimeSeries _timeSeries;

        /// <summary>
        /// Records per page for ReadAlarmEvents, ReadUpdatedAlarmEvent, GetHistory and
        /// GetAlarmHistory. It is fixed after construction and also decides when a MoreDataRef is
        /// issued.
        /// </summary>
        private readonly int _responseSize;

        /// <summary>
        /// Intervals per page for GetAggregatedHistory, read from the AggregatedMoreDataRefSize app
        /// setting. It is 300 when that setting is missing or not a number.
        /// </summary>
        private readonly int _aggregatedResponseSize;

        /// <summary>
        /// Timeout handed to TimeSeries.ReadAggregated. It is not readonly because
        /// GetAggregatedHistory reloads it from the ReadAggregatedSQLTimeout app setting on every
        /// call and falls back to 3 when the setting does not parse.
        /// </summary>
        private int _getAggregatedSQLTimeout;

        // DataType dictionary to hold, CWS DataType against Citect DataType
        private readonly Dictionary<CitectDataType, string> _cwsCitectDataTypes;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor to initialize fields
        /// </summary>
        public ServiceImplementation()
            : this(new Alarm(), new CustomUserNameValidator(), new TimeSeries())
        {
        }

        /// <summary>
        /// Constructor with Alarm field initializer
        /// </summary>
        /// <param name="alarm">alarm object</param>
        public ServiceImplementation(Alarm alarm)
            : this(alarm, new CustomUserNameValidator(), new TimeSeries())
        {
        }

        /// <summary>
        /// Constructor with CustomUserNameValidator field initializer
        /// </summary>
        /// <param name="customUserNameValidator">object customUser</param>
        public ServiceImplementation(CustomUserNameValidator customUserNameValidator)
            : this(new Alarm(), customUserNameValidator, new TimeSeries())
        {
        }

        /// <summary>
        /// Registry section name. It is given to the tracer in the constructor and passed as the
        /// last argument of TimeSeries.ReadWithRecordLimits in GetHistory.
        /// </summary>
        private string RegistrySectionEWS = "EWS";
                
        /// <summary>
        /// App-settings key that GetAggregatedHistory reads to refresh _getAggregatedSQLTimeout
        /// before each aggregated read.
        /// </summary>
        private string ReadAggregatedKeyName = "ReadAggregatedSQLTimeout";
        #endregion

        /// <summary>
        /// Constructor with field initializers whom copy reference of argument to object field
        /// </summary>
        /// <param name="alarm">alarm object</param>
        /// <param name="customUser">customUser instance</param>
        /// <param name="timeSeries">timeSeries object</param>
        /// <exception cref="System.ArgumentNullException">All params are Mendatory</exception>
        public ServiceImplementation(Alarm alarm, CustomUserNameValidator customUser, TimeSeries timeSeries)
        {
            // Every dependency is checked before any field is set, so a null argument throws
            // before the instance holds anything. The three shorter constructors all chain here,
            // so these checks and the setup below run for every instance.
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }

            if (customUser == null)
            {
                throw new ArgumentNullException("customUser");
            }

            if (timeSeries == null)
            {
                throw new ArgumentNullException("timeSeries");
            }

            // The dictionary must exist before InitializeCwsCitectDataTypes runs, because that
            // method adds entries to this field rather than creating it. Swapping the two steps
            // would throw a NullReferenceException at construction.
            this._cwsCitectDataTypes = new Dictionary<CitectDataType, string>();
            this._alarmAccessLayer = alarm;
            this._customUserNameValidator = customUser;
            // The historian-type map is returned by a static factory, while the other map is
            // filled in place by an instance method. Both are fixed after construction and only
            // read afterwards.
            this._cwsDataTypes = InitializeCwsDataTypes();
            InitializeCwsCitectDataTypes();
            _timeSeries = timeSeries;
            // Every LogEvent call in this class goes through this tracer, and each one reports a
            // fault as a warning before the fault is thrown or turned into an error entry.
            _tracer = new Tracer(this.GetType());
            _tracer.RegistrySection = RegistrySectionEWS;

            // Page size for alarm events, raw history and alarm history. A missing or non-numeric
            // "MoreDataRefSize" app setting falls back to 1000; a parsed value is used as is, with no
            // range check here.
            if (!Int32.TryParse(ConfigurationManager.AppSettings["MoreDataRefSize"], out _responseSize))
            {
                _responseSize = 1000;
            }

            // Same TryParse pattern as the page size above, with its own default of 300 intervals
            // per aggregated page and no range check on a parsed value.
            if (!Int32.TryParse(ConfigurationManager.AppSettings["AggregatedMoreDataRefSize"], out _aggregatedResponseSize))
            {
                _aggregatedResponseSize = 300;
            }
        }
        #region Static Methods

        /// <summary>
        /// This returns a FaultException instance with respect to exception type
        /// </summary>
        /// <param name="exceptionType">Type of Exception</param>
        /// <param name="message">Reason for Exception</param>
        /// <returns>Returns a customed exception</returns>
        public static FaultException GetCustomException(CwsExceptionType exceptionType, string message)
        {
            // Maps a CwsExceptionType to a sender-side FaultException whose code nests a per-type
            // subcode, such as INVALID_TIME, under SCWS. The reason text follows one of three
            // rules. InvalidOperationException, InvalidPriority, InvalidType and InvalidTime use
            // message when it is non-empty and the resource text otherwise. InvalidDataFormat,
            // ErrorLoadingPublishedAttribute and LicenseExpireException use message as given. The
            // remaining listed types use the resource text and ignore message. A type not listed
            // in the switch leaves the result null.
            FaultException faultException = null;
            FaultReasonText faultReasonText = null;
            switch (exceptionType)
            {
                // The history calls map HistorianStoreException and FormatException here with the
                // exception's message, so the store's own text reaches the client under
                // OPERATION_NOT_SUPPORTED.
                case CwsExceptionType.InvalidOperationException:
                    if (String.IsNullOrEmpty(message))
                    {
                        faultReasonText = new FaultReasonText(Resource.OperationNotSupported, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                new FaultReason(faultReasonText),
                                FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("OPERATION_NOT_SUPPORTED"))));
                    }
                    else
                    {
                        faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                new FaultReason(faultReasonText),
                                FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("OPERATION_NOT_SUPPORTED"))));
                    }

                    break;
                // The message argument is ignored in this case. ReadContainerItems and GetHistory
                // pass the configuration store's message, but the client sees only
                // Resource.PermissionDenied, and the original text survives only in the trace.
                case CwsExceptionType.PermissionDeniedException:
                    faultReasonText = new FaultReasonText(Resource.PermissionDenied, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("PERMISSION_DENIED"))));
                    break;
                case CwsExceptionType.TimeoutException:
                    faultReasonText = new FaultReasonText(Resource.TimeOut, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("TIMEOUT"))));
                    break;
                // Priority faults from the validators pass an empty message, so the client gets
                // Resource.InvalidPriority; a caller-supplied text would replace it.
                case CwsExceptionType.InvalidPriority:
                    if (String.IsNullOrEmpty(message))
                    {
                        faultReasonText = new FaultReasonText(Resource.InvalidPriority, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_PRIORITY"))));
                    }
                    else
                    {
                        faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_PRIORITY"))));
                    }

                    break;
                case CwsExceptionType.InvalidType:
                    if (String.IsNullOrEmpty(message))
                    {
                        faultReasonText = new FaultReasonText(Resource.InvalidType, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_TYPE"))));
                    }
                    else
                    {
                        faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_TYPE"))));
                    }

                    break;
                case CwsExceptionType.InvalidReference:
                    faultReasonText = new FaultReasonText(Resource.InvalidReference, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_REFERENCE"))));
                    break;
                // Message is ignored here too. Every per-ID error in GetItems and
                // GetItemsHistorian that comes through the not-found or argument catches therefore
                // reads Resource.InvalidIDParameter, whatever exception produced it.
                case CwsExceptionType.InvalidId:
                    faultReasonText = new FaultReasonText(Resource.InvalidIDParameter, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_ID"))));
                    break;
                case CwsExceptionType.InvalidTime:
                    if (String.IsNullOrEmpty(message))
                    {
                        faultReasonText = new FaultReasonText(Resource.InvalidTime, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_TIME"))));
                    }
                    else
                    {
                        faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                        faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_TIME"))));
                    }

                    break;
                // Also ignores message. ReadContainerItems uses this code, not INVALID_ID, for
                // container IDs the configuration store cannot find.
                case CwsExceptionType.MissingIdList:
                    faultReasonText = new FaultReasonText(Resource.MissingIDList, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("MISSING_ID_LIST"))));
                    break;
                case CwsExceptionType.InvalidUserName:
                    faultReasonText = new FaultReasonText(Resource.InvalidUser, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_USERNAME"))));
                    break;
                case CwsExceptionType.InvalidPassword:
                    faultReasonText = new FaultReasonText(Resource.InvalidPassword, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_PASSWORD"))));
                    break;
                case CwsExceptionType.RequestObjectNull:
                    faultReasonText = new FaultReasonText(Resource.RequestObjectNull, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("REQUEST_OBJECT_NULL"))));
                    break;
                // Uses message exactly as given, so an empty message yields an empty reason.
                // BuildContainerItem and BuildHistorianContainerItem pass a formatted
                // Resource.InvalidDataFormat string naming the container ID.
                case CwsExceptionType.InvalidDataFormat:
                    faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("INVALID_DATAFORMAT"))));
                    break;
                case CwsExceptionType.ErrorLoadingPublishedAttribute:
                    faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("ERROR_LOADING_PUBLISHED_ATTRIBUTE"))));
                    break;
                // Carries the license exception's own message. GetHistory, GetAggregatedHistory
                // and GetAlarmHistory map LicenseExpireException here.
                case CwsExceptionType.LicenseExpireException:
                    faultReasonText = new FaultReasonText(message, System.Globalization.CultureInfo.InvariantCulture);
                    faultException = new FaultException(
                                    new FaultReason(faultReasonText),
                                    FaultCode.CreateSenderFaultCode(new FaultCode("SCWS", new FaultCode("LICENSE_EXPIRED"))));
                    break;
            }

            // Callers that build ErrorResultType entries test this result for null and then use an
            // empty message.
            return faultException;
        }

        /// <summary>
        /// This method returns GetWebServiceInformation type object which contains unused and used name space and major minor version
        /// </summary>
        /// <returns> GetWebServiceInformationResponse</returns>
        public static GetWebServiceInformationResponse WebServiceInformation()
        {
            // Builds a fixed capability reply: the listed operation names as supported operations,
            // plus a namespace and version 1.1. Nothing depends on configuration, the user or
            // instance state, which is why the method is static.
            GetWebServiceInformationResponse response = new GetWebServiceInformationResponse();
            string[] methodNames = new string[] 
            {
                "GetWebServiceInformation", 
                "GetContainerItems", 
                "GetHistory", 
                "GetAggregatedHistory", 
                "GetAlarmEventTypes", 
                "GetAlarmEvents", 
                "GetUpdatedAlarmEvents"
            };

            // The names are literal strings, not taken from the methods of this class, so adding
            // or renaming an operation needs a matching edit to this array.
            response.GetWebServiceInformationSupportedOperations = methodNames;
            GetWebServiceInformationResponseGetWebServiceInformationVersion versionInfo = new GetWebServiceInformationResponseGetWebServiceInformationVersion();
            versionInfo.UsedNameSpace = "http://www.vendor.example/common/dataexchange/2011/05";
            versionInfo.MajorVersion = "1";
            versionInfo.MinorVersion = "1";
            response.GetWebServiceInformationVersion = versionInfo;
            
            return response;
        }

        #endregion

        /// <summary>
        /// Web Call interface method for getting ALarm Event Types attribute details from HistorianAlarmType for the user configured
        /// Here we get all ConditionType configured for the user
        /// </summary>
        /// <returns>Returns GetAlarmEventTypesResponse  which is Data Exchange Object type
        /// </returns>
        public virtual GetAlarmEventTypesResponse ReadAlarmEventTypes()
        {

            // Just call AccessLayer objects method which do all TypeConversion and returns
            // back us result
            string[] alarmTypes = this._alarmAccessLayer.ReadAlarmTypes();
            // The list returned here also serves as the whitelist in validateAlarmEventsRequest
            // and validateUpdatedAlarmEventsRequest. It is the default filter when a request names
            // no types, so each of those requests asks the access layer for it at least once.
            return new GetAlarmEventTypesResponse { GetAlarmEventTypesTypes = alarmTypes };

        }

        #region Added For Web Service Tracing

        /// <summary>
        /// Set once in the fullest constructor. The public methods use it to log each fault before
        /// it is thrown or stored as an error entry.
        /// </summary>
        private Tracer _tracer;
        #endregion

        /// <summary>
        /// Web Call interface method for getting Alarms and its attribute details from Alarm DataStore for the user configured 
        /// and the value range for priority ,type of alarm with maximum sample argument
        /// Here we get all AlarmSample History  configured for the user based on the request
        /// </summary>
        /// <param name="request">GetAlarmEventTypesRequest which is Data Exchange Object Type</param>
        /// <returns>Returns GetAlarmEventsResponse  which is Data ExchangeObject type
        /// </returns>
        public virtual GetAlarmEventsResponse ReadAlarmEvents(GetAlarmEventsRequest request)
        {
            // Mandatory defaults
            int priorityFrom, priorityTo;
            // Returns the current alarm events the cached user may see, filtered by priority range
            // and alarm type, in pages of _responseSize. validateAlarmEventsRequest normalizes the
            // request, and ReadFilteredAlarms is called with a start of 0. Each sample is matched
            // to the user's published alarm attributes by data source and name, and only samples
            // whose state number is 1 or 2 become events. The full list is rebuilt on every call,
            // and a page is cut from it by the record offset that MoreDataRef carries.
            string[] alarmTypes;


            // this will iterate and send alarmEvent response
            int recordNumber = 0;
            string state;
            const string MethodName = "ReadAlarmEvents";

            // 1) Validating request object
            request = this.validateAlarmEventsRequest(request);

           
            // Built before the checks below so the status fields can be set at the end. The events
            // array stays unset when nothing matches.
            GetAlarmEventsResponse alarmEventsResponse = new GetAlarmEventsResponse();

            // 2) Checking for valid priority and setting priorities
            if (!(int.TryParse(request.GetAlarmEventsFilter.PriorityFrom, out priorityFrom) && int.TryParse(request.GetAlarmEventsFilter.PriorityTo, out priorityTo)))
            {
                // Reached when either bound fails to parse. The validator keeps the bounds as
                // strings, so they are parsed again here into the int bounds used by the filter
                // loop.
                FaultException exception = GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);

                #region Added For Web Service Tracing
                // Each fault in this method is logged as a warning with the method name before it
                // is thrown, so the trace records rejected requests as well as server errors.
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // 3) If Request object contatin moreDataRef
            if (request.GetAlarmEventsParameter != null && !string.IsNullOrEmpty(request.GetAlarmEventsParameter.MoreDataRef))
            {
                // Validating moreDataRef parameter
                if (!int.TryParse(request.GetAlarmEventsParameter.MoreDataRef, out recordNumber))
                {
                    // By now a continuation reference must be a plain integer offset, because
                    // validateAlarmEventsRequest has replaced the request with the decoded one,
                    // whose MoreDataRef holds only the trailing record number. For example, a
                    // reference ending in ',2000' leaves '2000' here, and paging resumes at the
                    // 2001st matching event.
                    FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                    #region Added For Web Service Tracing
                    _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                    #endregion

                    throw exception;
                }
            }

            // Get All TypesNames to read specific type samples
            alarmTypes = request.GetAlarmEventsFilter.Types;

            // Get Object User for current user
            // Same Object is used to read Alarm samples of  particular user
            User user = this._customUserNameValidator.CachedUser();

            // Object contain RootNode with all AttributeFolder and InnerAttributeFolder as per user configration
            // thus helping to know which samples to Read

            
            AttributeFolder myUserAttributeFolder = user.RetrievePublishedAttributes("*", DataFormat.HistorianAlarm);

            // Collects every matching event before paging. Only the page window taken further down
            // is sent, so later pages repeat the same reading and filtering work.
            List<AlarmEventsType> alarmEventTypesList = new List<AlarmEventsType>();

            // 4) Get all Alarm samples using history alarm rules
            Dictionary<string, long> alarmNameToSourceIDMap;
            // minSourceID tracks the smallest source ID among the events actually kept. It becomes
            // LastUpdate read as DateTime ticks, so it starts at long.MaxValue and is only ever
            // lowered.
            long currentSourceID; long minSourceID = long.MaxValue;
            // A start of 0 asks for alarms without a lower time bound, while ReadUpdatedAlarmEvent
            // passes LastUpdate ticks. The out map gives each alarm's source ID under the key
            // 'DataSourceName/Name'.
            AlarmSample[] alarmSamples = this._alarmAccessLayer.ReadFilteredAlarms(0, alarmTypes, out alarmNameToSourceIDMap);

            // Iterating all Samples
            foreach (AlarmSample alarmSample in alarmSamples)
            {
                // Get all attributes whose DataSourceName and AttributeName matches Sample
                IEnumerable<Citect.Historian.HistorianAccessLayer.Configuration.Attribute> filteredUserAttributes = myUserAttributeFolder.Attributes.Where<Citect.Historian.HistorianAccessLayer.Configuration.Attribute>(attribute => attribute.DataSource.Equals(alarmSample.DataSourceName) && (attribute.Name.Equals(alarmSample.Name)));
                // The state number comes from GetStateNumber, computed once per sample. Only 1
                // (enabled, not OFF, unacknowledged) and 2 (enabled, not OFF, acknowledged) pass,
                // so disabled samples and samples in the OFF state are left out.
                state = GetStateNumber(alarmSample);
                if (state.Equals("1") || state.Equals("2"))
                {

                    // attribute may be Aggregated alarm , need attention
                    foreach (Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute in filteredUserAttributes)
                    {
                        Dictionary<string, string> properties;


                        // Properties are read per attribute, because several published attributes
                        // can match one sample and each carries its own Priority.
                        properties = attribute.RetrieveProperties();

                        // Creating EventAlarmsParameter Object and setting its members from hash we built from Attribute Type
                        AlarmEventsType AlarmEvent = new AlarmEventsType();
                        // Uses the same 'DataSourceName/Name' key form that ReadFilteredAlarms
                        // used to fill the map. The value is compared against minSourceID only if
                        // the event survives the filters below.
                        currentSourceID = alarmNameToSourceIDMap[alarmSample.DataSourceName + "/" + alarmSample.Name];
                        // Buidling AlarmParameter with Some static part and adding dynamic node information
                        AlarmEvent.ID = Resource.AlarmItem + Resource.TopMostRootNodeName + '/' + attribute.FullPath;

                        // AlarmParameter son weel as hierarachy explained before has SourceID for Alarms
                        AlarmEvent.SourceID = Resource.AlarmItem + Resource.TopMostRootNodeName + '/' + attribute.FullPath;
                        // SourceName is the sample's own name, while ID and SourceID above share
                        // one path string built from the attribute's FullPath under the top root
                        // node.
                        AlarmEvent.SourceName = alarmSample.Name;
                        AlarmEvent.Message = alarmSample.Description;
                        
                        // retrieving Priority from the Hash sudo code , (hash[priority])
                        if (properties.ContainsKey("Priority"))
                        {
                            // Priorit is given in range 0 to 1000
                            int priority = 0;

                            // if Priority is not configured then
                            if (String.IsNullOrEmpty(properties["Priority"]))
                            {
                                // Default is 0
                                properties["Priority"] = "0";
                            }

                            // Priority from Sample is a string so we should convert it to Int
                            if (!(int.TryParse(properties["Priority"], out priority) && priority >= priorityFrom && priority <= priorityTo))
                            {
                                // if priority does not fall in that range the we donot have to show that sample nad go to next sample
                                continue;
                            }

                            // The text kept is the property value that passed the check. With
                            // priorityFrom 100 and priorityTo 500, '250' is kept, while '700' and
                            // 'abc' skip the event; an empty value was rewritten to '0' above and
                            // is skipped as well.
                            AlarmEvent.Priority = properties["Priority"];
                        }
                        else
                        {
                            // Default Priority is : 0
                            AlarmEvent.Priority = "0";

                            // if required priority given is greater than Default one 
                            if (priorityFrom > 0)
                            {
                                // Without a Priority property the event counts as priority 0, so
                                // any lower bound above 0 excludes it, while the default range of
                                // 0 to 1000 keeps it.
                                continue;
                            }
                        }

                        // Get state of alarm event
                        AlarmEvent.State = state;

                        // Setting TypeName from Sample to Parameter
                        if (alarmTypes.Contains(alarmSample.Type))
                        {
                            // The type filter runs after the priority filter. The sample's type
                            // must be one of the requested or default types, otherwise the event
                            // built above is discarded.
                            AlarmEvent.Type = alarmSample.Type;
                            AlarmEvent.TimeStampOccurrence = alarmSample.TimeStamp;
                            AlarmEvent.TimeStampTransition = alarmSample.TimeStamp;
                            
                            // default value
                            AlarmEvent.Acknowledgeable = "0";
                            // Only kept events lower minSourceID, so LastUpdate reflects the
                            // returned set, not every sample read.
                            if (minSourceID > currentSourceID)
                            {
                                minSourceID = currentSourceID;
                            }
                            alarmEventTypesList.Add(AlarmEvent);
                        }
                    }
                }
            }

           

            // The status starts as 'no more data, no refresh needed', and only the first paging
            // branch below can set MoreDataAvailable.
            alarmEventsResponse.GetAlarmEventsResponseStatus = new AlarmResponseStatusType();
            alarmEventsResponse.GetAlarmEventsResponseStatus.MoreDataAvailable = false;
            alarmEventsResponse.GetAlarmEventsResponseStatus.NeedsRefresh = false;

            // With _responseSize 1000 and 2500 events, offset 0 returns events 0 to 999 with a
            // reference ending in 1000, and offset 1000 returns 1000 to 1999 with 2000. Offset
            // 2000 returns the last 500 and no reference, because 2500 is not greater than 3000. A
            // list of 500 events fails this test and goes to the else branch, which returns
            // everything from the offset.
            if (alarmEventTypesList.Count >= _responseSize && alarmEventTypesList.Count > recordNumber)
            {

                // Selecting and taking value and setting as Response Member
                IEnumerable<AlarmEventsType> moreEvents = alarmEventTypesList.Skip(recordNumber).Take(_responseSize);
                // recordNumber now points past this page. It is the value written at the end of
                // the next reference.
                recordNumber += _responseSize;


                // Restricitng response size to the configured number of records
                if (alarmEventTypesList.Count > recordNumber)
                {
                    alarmEventsResponse.GetAlarmEventsResponseStatus.MoreDataAvailable = true;
                    // LastUpdate is the smallest kept source ID read as DateTime ticks and
                    // formatted with the current culture's default pattern.
                    alarmEventsResponse.GetAlarmEventsResponseStatus.LastUpdate = new DateTime(minSourceID).ToString();
                    // The reference re-encodes the priority bounds and the types actually used,
                    // defaults included, so the next call can rebuild the whole filter from the
                    // reference alone.
                    alarmEventsResponse.GetAlarmEventsResponseStatus.MoreDataRef = buildAlarmEventsMoreDataRef(request, recordNumber);
                }

                alarmEventsResponse.GetAlarmEventsAlarmEvents = moreEvents.ToArray();
            }
            else if (alarmEventTypesList.Count < recordNumber + _responseSize && alarmEventTypesList.Count > 0)
            {
                // This is the final or only page, so no MoreDataRef is set. An offset beyond the
                // list gives an empty array rather than null, and an empty list matches neither
                // branch, so the events array stays unset.
                alarmEventsResponse.GetAlarmEventsResponseStatus.LastUpdate = new DateTime(minSourceID).ToString();
                IEnumerable<AlarmEventsType> moreEvents = alarmEventTypesList.Skip(recordNumber);
                alarmEventsResponse.GetAlarmEventsAlarmEvents = moreEvents.ToArray();
            }

            return alarmEventsResponse;
        }

        /// <summary>
        /// Web Call interface method for getting Alarms and its attribute details from AlarmDataStore for the user configured
        /// and the value range for priority ,type of alarm with maximum sample argument
        /// Here we get all AlarmSample History  configured for the user based on the request and the updated events from last request
        /// If request is null Throws RequestObjectNull Exception
        /// </summary>
        /// <param name="request">GetUpdatedAlarmEventsRequest which is Data Exchange Object Type</param>
        /// <returns>GetUpdatedAlarmEventsResponse which is Data Exchange Object type
        /// </returns>

        public virtual GetUpdatedAlarmEventsResponse ReadUpdatedAlarmEvent(GetUpdatedAlarmEventsRequest request)
        {
            // Mandatory defaults
            int priorityFrom, priorityTo, recordNumber = 0;
            // Same shape as ReadAlarmEvents, with three differences: only samples from LastUpdate
            // onward are read, a null request is refused, and no state filter applies, so events
            // with every state number are returned. The continuation reference also carries
            // LastUpdate, and paging follows the same offset rules.
            string[] alarmTypes;
            DateTime lastUpdate;



            GetUpdatedAlarmEventsResponse response = new GetUpdatedAlarmEventsResponse();
            const string MethodName = "GetUpdatedAlarmEvents";


            // 1) Validating request object
            request = this.validateUpdatedAlarmEventsRequest(request);
            // Parsed only after validation, so when a MoreDataRef was sent this is the LastUpdate
            // decoded from the reference, not the one in the request body. The invariant culture
            // matches the check inside validateUpdatedAlarmEventsRequest.
            lastUpdate = DateTime.Parse(request.GetUpdatedAlarmEventsParameter.LastUpdate, System.Globalization.CultureInfo.InvariantCulture);


            // 2) Checking for valid priority and setting priorities
            if (!(int.TryParse(request.GetUpdatedAlarmEventsFilter.PriorityFrom, out priorityFrom) && int.TryParse(request.GetUpdatedAlarmEventsFilter.PriorityTo, out priorityTo)))
            {
                // Same bound parse as in ReadAlarmEvents, giving the int bounds for the filter
                // loop below.
                FaultException exception = GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // 3) If Request object contatin moreDataRef
            if (!string.IsNullOrEmpty(request.GetUpdatedAlarmEventsParameter.MoreDataRef))
            {
                // Validating moreDataRef parameter
                if (!int.TryParse(request.GetUpdatedAlarmEventsParameter.MoreDataRef, out recordNumber))
                {

                    // As in ReadAlarmEvents, the validator has already cut the reference down to
                    // its trailing record number, so anything else here is an invalid reference.
                    FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                    #region Added For Web Service Tracing
                    _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                    #endregion

                    throw exception;
                }
            }

            // The types come from the validated request with defaults filled in. They drive both
            // the store read and the per-event check below.
            alarmTypes = request.GetUpdatedAlarmEventsFilter.Types;
            User user = this._customUserNameValidator.CachedUser();

            // get special folder with all attributes for given user
            AttributeFolder myUserAttributeFolder = user.RetrievePublishedAttributes("*", DataFormat.HistorianAlarm);

            



            List<AlarmEventsType> updatedAlarmEventsList = new List<AlarmEventsType>();
            IEnumerable<AlarmEventsType > moreEvents;

            // Smallest source ID among the kept events. It starts at long.MaxValue and is reported
            // as LastUpdate ticks.
            long sourceID = long.MaxValue;

            // 4) Get all Alarm samples using Alarm access
            Dictionary<string, long> alarmNameToSourceIDMap;
            // Passes the ticks of lastUpdate where ReadAlarmEvents passes 0. That argument is the
            // only difference in how the two methods read their samples.
            AlarmSample[] alarmUpdatedSamples = this._alarmAccessLayer.ReadFilteredAlarms(lastUpdate.Ticks, alarmTypes, out alarmNameToSourceIDMap);

            // Iterating all Samples
            foreach (AlarmSample alarmSample in alarmUpdatedSamples)
            {
                // Get all attributes whose DataSourceName and AttributeName matches Sample
                IEnumerable<Citect.Historian.HistorianAccessLayer.Configuration.Attribute> filteredUserAttributes = myUserAttributeFolder.Attributes.Where<Citect.Historian.HistorianAccessLayer.Configuration.Attribute>(attribute => attribute.DataSource == alarmSample.DataSourceName && attribute.Name == alarmSample.Name);

                // attribute may be Aggregated alarm , need attention
                foreach (Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute in filteredUserAttributes)
                {
                    Dictionary<string, string> properties;

                    properties = attribute.RetrieveProperties();

                    // Creating EventAlarmsParameter Object and setting its members from hash we built from Attribute Type
                    AlarmEventsType alarmEvent = new AlarmEventsType();
                    // The key format must match what ReadFilteredAlarms put in the map: data
                    // source name, a slash, then alarm name.
                    long currentSourceID = alarmNameToSourceIDMap[alarmSample.DataSourceName + "/" + alarmSample.Name];

                    // Buidling AlarmParameter with Some static part and adding dynamic node information
                    alarmEvent.ID = Resource.AlarmItem + Resource.TopMostRootNodeName + '/' + attribute.FullPath;

                    // AlarmParameter as well as hierarachy explained before has SourceID for Alarms
                    alarmEvent.SourceID = Resource.AlarmItem + Resource.TopMostRootNodeName + '/' + attribute.FullPath;
                    alarmEvent.SourceName = alarmSample.Name;
                    alarmEvent.Message = alarmSample.Description;

                    // retrieving Priority from the Hash sudo code , (hash[priority])
                    if (properties.ContainsKey("Priority"))
                    {
                        // Priorit is given in range 0 to 1000
                        int priority = 0;


                        // if Priority is not configured then
                        if (string.IsNullOrEmpty(properties["Priority"]))
                        {
                            // Default is 0
                            properties["Priority"] = "0";
                        }

                        // Priority from Sample is a string so we should convert it to Int
                        if (!(int.TryParse(properties["Priority"], out priority) && priority >= priorityFrom && priority <= priorityTo))
                        {
                            
                            continue;
                        }

                        // Same priority rules as ReadAlarmEvents: an empty value becomes '0', and
                        // an unparsable or out-of-range value skips the event.
                        alarmEvent.Priority = properties["Priority"];
                    }
                    else
                    {

                        // Default
                        alarmEvent.Priority = "0";
                        // Events with no Priority property count as 0 and are dropped whenever the
                        // lower bound is above 0.
                        if (priorityFrom > 0)
                        {
                            continue;
                        }
                    }

                    // retrieving State from method
                    alarmEvent.State = GetStateNumber(alarmSample);                    
                    // Checks the request's Types array directly. alarmTypes holds the same
                    // validated array, so both tests see the same list.
                    if (request.GetUpdatedAlarmEventsFilter.Types.Contains(alarmSample.Type))
                    {
                        alarmEvent.Type = alarmSample.Type;
                        alarmEvent.TimeStampOccurrence = alarmSample.TimeStamp;
                        alarmEvent.TimeStampTransition = alarmSample.TimeStamp;
                        alarmEvent.Acknowledgeable = "0";
                        if (sourceID > currentSourceID)
                        {
                            sourceID = currentSourceID;
                        }
                        updatedAlarmEventsList.Add(alarmEvent);
                    }
                }
            }

            response.GetUpdatedAlarmEventsResponseStatus = new AlarmResponseStatusType();
            response.GetUpdatedAlarmEventsResponseStatus.MoreDataAvailable = false;
            response.GetUpdatedAlarmEventsResponseStatus.NeedsRefresh = false;

            // refreshing response status
            if (updatedAlarmEventsList.Count >= _responseSize && updatedAlarmEventsList.Count > recordNumber)
                {
                    // take only the configured number of records
                    moreEvents = updatedAlarmEventsList.Skip(recordNumber).Take(_responseSize);

                    // Same paging arithmetic as ReadAlarmEvents. With 1000 per page and 1500
                    // events, offset 0 returns 1000 events and a reference ending in 1000; offset
                    // 1000 returns the last 500, and since 1500 is not greater than 2000 no
                    // reference follows.
                    recordNumber = recordNumber + _responseSize;

                    if (updatedAlarmEventsList.Count > recordNumber)
                    {
                        response.GetUpdatedAlarmEventsResponseStatus.MoreDataAvailable = true;
                        response.GetUpdatedAlarmEventsResponseStatus.LastUpdate = new DateTime(sourceID).ToString();
                        // The reference includes LastUpdate as sent or decoded, so later pages
                        // keep the same starting time even though the samples are read again on
                        // each call.
                        response.GetUpdatedAlarmEventsResponseStatus.MoreDataRef = buildUpdatedAlarmEventsMoreDataRef(request, recordNumber);
                    }

                    response.GetUpdatedAlarmEventsAlarmEvents = moreEvents.ToArray();
                }
                else if ((updatedAlarmEventsList.Count < recordNumber + _responseSize) && updatedAlarmEventsList.Count > 0)
                {
                    // Last or only page: everything from the offset, with LastUpdate set but no
                    // reference.
                    response.GetUpdatedAlarmEventsResponseStatus.LastUpdate = new DateTime(sourceID).ToString();
                    moreEvents = updatedAlarmEventsList.Skip(recordNumber);

                    response.GetUpdatedAlarmEventsAlarmEvents = moreEvents.ToArray();
                }
            

            return response;
        }

        /// <summary>
        /// Web Call interface method for getting details about child container item from hierarchy meaning item which is not leave
        /// container item have ContainerItems (child container items)
        /// This method validates the ContainerItem passed in argument 
        /// </summary>
        /// <param name="request">type GetContainerItemsRequest Data_Exchange Object</param>
        /// <returns> GetContainerItemsResponse Data_Exchange Object</returns>

        public GetContainerItemsResponse ReadContainerItems(GetContainerItemsRequest1 request)
        {
            // Resolves each requested container ID against the cached user's published tree and
            // returns one folder item per ID, holding its alarm and history leaves and its direct
            // subfolders. IDs that are missing or denied become ErrorResultType entries, and the
            // rest are still returned. Any other configuration-store failure ends the call with a
            // permission-denied fault.
            const string MethodName = "ReadContainerItems";
            List<ContainerItemType> containerItems = new List<ContainerItemType>();
            List<ErrorResultType> errorResults = new List<ErrorResultType>();
            GetContainerItemsResponse containerItemsResponse = new GetContainerItemsResponse();
            // A null request, inner request or ID array is reported as RequestObjectNull, while an
            // empty array is reported separately as MissingIdList.
            if (request == null || request.GetContainerItemsRequest == null || request.GetContainerItemsRequest.GetContainerItemsIds==null)
            {
                FaultException exception = GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            if (request.GetContainerItemsRequest.GetContainerItemsIds.Count() <= 0)
            {
                FaultException exception = GetCustomException(CwsExceptionType.MissingIdList, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // iterate through whole list and if any Id equals null then we  normalize the Id by placing top most root name                                
            for (int count = 0; count <= request.GetContainerItemsRequest.GetContainerItemsIds.Length - 1; count++)
            {
                // Null or empty IDs are rewritten in the request's own array, so each is looked up
                // as the root node and echoed back with the root node name as its Id.
                if (String.IsNullOrEmpty(request.GetContainerItemsRequest.GetContainerItemsIds[count]))
                {
                    // replacing null with TopMostRootName , the very first Id
                    request.GetContainerItemsRequest.GetContainerItemsIds[count] = Resource.TopMostRootNodeName;
                }
            }

            try
            {
                // Fetched inside the outer try, so a ConfigurationStoreException raised here is
                // mapped the same way as one escaping the loop.
                User user = this._customUserNameValidator.CachedUser();
                foreach (string inputString in request.GetContainerItemsRequest.GetContainerItemsIds)
                {
                    try
                    {
                        AttributeFolder eachAttributeFolder = user.RetrievePublishedMultiAttributesForWebService(inputString);

                        // BuildContainerItem fills Items. The Id, Name, Description and Type are
                        // set here afterwards, with Id echoing the ID as requested rather than a
                        // normalized path.
                        ContainerItemType containerItem = BuildContainerItem(eachAttributeFolder, inputString);
                        containerItem.Id = inputString;
                        containerItem.Name = eachAttributeFolder.Name;
                        containerItem.Description = eachAttributeFolder.Description;
                        // Every container returned here is typed with CwsFolder, whatever its
                        // contents.
                        containerItem.Type = CwsFolder;
                        containerItems.Add(containerItem);
                    }
                    catch (ConfigurationStoreElementNotFoundException exception)
                    {
                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion
                       
                        // The MissingIdList case ignores the message argument, so the client sees
                        // Resource.MissingIDList for an unknown ID, while the store's message goes
                        // only to the trace.
                        FaultException faultException = GetCustomException(CwsExceptionType.MissingIdList, exception.Message);
                        
                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = inputString, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);
                    }
                    catch (ConfigurationStorePermissionDeniedException exception)
                    {
                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        // Permission is checked per ID, so one denied folder does not hide the
                        // others. Its error entry carries Resource.PermissionDenied.
                        FaultException faultException = GetCustomException(CwsExceptionType.PermissionDeniedException, exception.Message);
                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = inputString, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);                        
                    }
                }
            }
            catch (ConfigurationStoreException exception)
            {                
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                // Failures not caught per ID end the whole call and discard items already built. A
                // FaultException from BuildContainerItem for an unknown data format is not caught
                // here at all and also ends the call.
                throw GetCustomException(CwsExceptionType.PermissionDeniedException, exception.Message);
            }

            containerItemsResponse.GetContainerItemsItems = containerItems.ToArray();

            // The error list is sent only when non-empty, so a fully successful reply leaves the
            // error-results field null.
            if (errorResults.Count > 0)
            {
                containerItemsResponse.GetContainerItemsErrorResults = errorResults.ToArray();
            }

            return containerItemsResponse;
        }

        /// <summary>
        /// Web Call interface method for getting details about child container item from hierarchy meaning item which is not leave
        /// container item have ContainerItems (child container items)
        /// This method validates the ContainerItem passed in argument 
        /// </summary>
        /// <param name="request">type GetHistorianContainerItemsRequest Data_Exchange Object</param>
        /// <returns> GetHistorianContainerItemsResponse Data_Exchange Object</returns>

        public GetHistorianContainerItemsResponse ReadHistorianContainerItems(GetHistorianContainerItemsRequest1 request)
        {
            // Same request checks, ID normalization and per-ID error handling as
            // ReadContainerItems. Each folder is built with BuildHistorianContainerItem instead,
            // so its leaves also carry TagItem and EquipmentPath.
            const string MethodName = "ReadHistorianContainerItems";
            List<ContainerItemHistorianType> containerItems = new List<ContainerItemHistorianType>();
            List<ErrorResultType> errorResults = new List<ErrorResultType>();
            GetHistorianContainerItemsResponse containerItemsResponse = new GetHistorianContainerItemsResponse();
            if (request == null || request.GetHistorianContainerItemsRequest == null || request.GetHistorianContainerItemsRequest.GetContainerItemsIds == null)
            {
                FaultException exception = GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            if (request.GetHistorianContainerItemsRequest.GetContainerItemsIds.Count() <= 0)
            {
                FaultException exception = GetCustomException(CwsExceptionType.MissingIdList, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // iterate through whole list and if any Id equals null then we  normalize the Id by placing top most root name                                
            for (int count = 0; count <= request.GetHistorianContainerItemsRequest.GetContainerItemsIds.Length - 1; count++)
            {
                // As in ReadContainerItems, null or empty IDs are replaced in place by the root
                // node name before any lookup.
                if (String.IsNullOrEmpty(request.GetHistorianContainerItemsRequest.GetContainerItemsIds[count]))
                {
                    // replacing null with TopMostRootName , the very first Id
                    request.GetHistorianContainerItemsRequest.GetContainerItemsIds[count] = Resource.TopMostRootNodeName;
                }
            }

            try
            {
                User user = this._customUserNameValidator.CachedUser();
                foreach (string inputString in request.GetHistorianContainerItemsRequest.GetContainerItemsIds)
                {
                    try
                    {
                        AttributeFolder eachAttributeFolder = user.RetrievePublishedMultiAttributesForWebService(inputString);

                        ContainerItemHistorianType containerItem = BuildHistorianContainerItem(eachAttributeFolder, inputString);
                        containerItem.Id = inputString;
                        containerItem.Name = eachAttributeFolder.Name;
                        containerItem.Description = eachAttributeFolder.Description;
                        containerItem.Type = CwsFolder;
                        containerItems.Add(containerItem);
                    }
                    catch (ConfigurationStoreElementNotFoundException exception)
                    {
                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        // The MissingIdList case ignores this message; only the trace keeps the
                        // store's text.
                        FaultException faultException = GetCustomException(CwsExceptionType.MissingIdList, exception.Message);

                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = inputString, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);
                    }
                    catch (ConfigurationStorePermissionDeniedException exception)
                    {
                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        FaultException faultException = GetCustomException(CwsExceptionType.PermissionDeniedException, exception.Message);
                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = inputString, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);
                    }
                }
            }
            catch (ConfigurationStoreException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                // Aborts the call as ReadContainerItems does, so results built for earlier IDs are
                // dropped.
                throw GetCustomException(CwsExceptionType.PermissionDeniedException, exception.Message);
            }

            containerItemsResponse.GetContainerHistorianItems= containerItems.ToArray();

            if (errorResults.Count > 0)
            {
                // Left null when every ID resolved.
                containerItemsResponse.GetContainerItemsHistorianErrorResults = errorResults.ToArray();
            }

            return containerItemsResponse;
        }

        /// <summary>
        /// Web Method used to get List of Item details from ContainerItem of all types BuildItem method
        /// This method validates the Item type passed in argument 
        /// </summary>
        /// <param name="request">type GetItemsRequest Data_Exchange object
        /// </param>
        /// <returns>GetItemsResponse Data_Exchage Object </returns>
        public GetItemsResponse GetItems(GetItemsRequest1 request)
        {
            // Looks up each ID as a leaf path and returns flat lists of alarm, history and value
            // items, pairing every alarm or history item with a value item of the same path. A
            // null request and an empty ID list both yield MissingIdList. Bad or unknown IDs are
            // reported per ID in ErrorResults, and the remaining IDs are still served.
            if (request == null || request.GetItemsRequest == null || request.GetItemsRequest.GetItemsIds == null)
            {
                throw GetCustomException(CwsExceptionType.MissingIdList, String.Empty);
            }

            if (request.GetItemsRequest.GetItemsIds.Length == 0)
            {
                throw GetCustomException(CwsExceptionType.MissingIdList, String.Empty);
            }

            List<AlarmItemType> alarmItems = new List<AlarmItemType>();
            List<HistoryItemType> historyItems = new List<HistoryItemType>();
            List<ValueItemType> valueItems = new List<ValueItemType>();
            List<ErrorResultType> errorResults = new List<ErrorResultType>();

            // The user is read outside the try blocks, so a failure here is not turned into a
            // fault by this method.
            User user = this._customUserNameValidator.CachedUser();
            foreach (string input in request.GetItemsRequest.GetItemsIds)
            {
                try
                {
                    // First check whether the Id is valid or not by match it with pattern
                    if (!ValidateInputID(input, String.Empty))
                    {
                        // Thrown so the not-found catch below handles it: a badly prefixed ID
                        // becomes an InvalidId error entry, just like an unknown one.
                        throw new ConfigurationStoreElementNotFoundException();
                    }


                    // Drops the prefix up to the first slash, so 'HistoryItem_Published
                    // Information/Plant/Tag1' becomes 'Plant/Tag1'. With no slash, IndexOf returns
                    // -1, the start index becomes 0 and the whole ID is kept.
                    string tempInput = String.IsNullOrEmpty(input) ? input : input.Substring(input.IndexOf('/') + 1);

                    // fetching attributes from the path
                    Citect.Historian.HistorianAccessLayer.Configuration.Attribute[] attributes = user.RetrievePublishedAttributesFromPath(tempInput);


                    // If fetched attributes from ConfigurationStore is 0 means no such Attribute are there
                    if (attributes.Count() == 0)
                    {
                        // An ID that passes the prefix check but matches nothing yields one
                        // InvalidId entry, and the loop below then does nothing.
                        FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);
                    }


                    // iterate among retrived attributes described above
                    for (int count = 0; count < attributes.Count(); count++)
                    {
                        /*Added For Splitting on basis of data type & on basis of Data Format*/
                        String type;
                        // The type code is looked up in one of two maps, chosen by the attribute's
                        // source data source. Each map has its own string entry for unknown codes.
                        if (attributes[count].SourceDataSourceID == (int)DataSourceType.Citect)
                        {
                            #region Citect Data Type
                            CitectDataType dataType = (CitectDataType)attributes[count].DataTypeId;
                            if (!_cwsCitectDataTypes.ContainsKey(dataType))
                            {
                                // Unknown codes are reported as the map's string type instead of
                                // failing the ID.
                                type = _cwsCitectDataTypes[CitectDataType.ds_string];
                            }
                            else
                            {
                                type = _cwsCitectDataTypes[dataType];
                            }
                            #endregion
                        }
                        else
                        {
                            #region Historian Data Type
                            // Attributes from any other source use _cwsDataTypes; for example, a
                            // code equal to HistorianDataType.ds_Float maps to 'double'.
                            HistorianDataType dataType = (HistorianDataType)attributes[count].DataTypeId;
                            if (!_cwsDataTypes.ContainsKey(dataType))
                            {
                                type = _cwsDataTypes[HistorianDataType.ds_String];
                            }
                            else
                            {
                                type = _cwsDataTypes[dataType];
                            }
                            #endregion
                        }

                        // Alarm and history attributes each add two entries, the item and its
                        // value item, both built from tempInput under the top root node. Any other
                        // format adds an error entry for the ID, and the loop moves on to the next
                        // attribute.
                        switch (attributes[count].DataFormat)
                        {
                            case DataFormat.HistorianAlarm:
                                // The alarm item's State is left empty here, whereas
                                // BuildContainerItem sets '4' for alarm leaves.
                                AlarmItemType alarmItem = new AlarmItemType
                                {
                                    Id = Resource.AlarmItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Description = attributes[count].Description,
                                    Name = attributes[count].Name,
                                    State = string.Empty,
                                    ValueItemId = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput
                                };

                                alarmItems.Add(alarmItem);

                                // The value item's Id equals the alarm item's ValueItemId, which
                                // is how a client links the two.
                                ValueItemType alarmTagItem = new ValueItemType
                                {
                                    Id = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Type = type,
                                    Name = attributes[count].Name,
                                    Unit = string.Empty,
                                    Writeable = Writeable,
                                    State = string.Empty,
                                    Description = attributes[count].Description,
                                };

                                valueItems.Add(alarmTagItem);
                                break;
                            case DataFormat.HistorianData:
                                // The history item's Type is the mapped type name, and its
                                // ValueItemId points to the value item added right after it.
                                HistoryItemType historyItem = new HistoryItemType
                                {
                                    Description = attributes[count].Description,
                                    Id = Resource.HistoryItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Name = attributes[count].Name,
                                    Unit = string.Empty,
                                    ValueItemId = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Type = type
                                };

                                historyItems.Add(historyItem);

                                ValueItemType historyTagItem = new ValueItemType
                                {
                                    Id = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Type = type,
                                    Name = attributes[count].Name,
                                    Unit = string.Empty,
                                    Writeable = Writeable,
                                    State = string.Empty,
                                    Description = attributes[count].Description
                                };

                                valueItems.Add(historyTagItem);
                                break;

                            default:
                                // The error text embeds the full ID as sent, prefix included.
                                string errorMessage = string.Format(
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        Resource.InvalidDataFormat,
                                        new object[] { input });

                                FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, errorMessage);
                                ErrorResultType recorderErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                                errorResults.Add(recorderErrorResult);
                                break;
                        }
                    }
                }
                catch (ConfigurationStoreElementNotFoundException exception)
                {
                    // Covers both genuine store misses and IDs rejected by ValidateInputID. The
                    // InvalidId case discards this message, so both read the same.
                    FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, exception.Message);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ArgumentException exception)
                {
                    // An ArgumentException from the path lookup is treated as a bad ID for this
                    // entry, not as a failure of the call.
                    FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, exception.Message);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ConfigurationStorePermissionDeniedException)
                {
                    // Denied IDs are reported one by one while the others still resolve.
                    FaultException faultException = GetCustomException(CwsExceptionType.PermissionDeniedException, String.Empty);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ConfigurationStoreException exception)
                {
                    // Any other configuration-store failure aborts the call with
                    // ERROR_LOADING_PUBLISHED_ATTRIBUTE carrying the store's message, and items
                    // already collected are dropped.
                    throw GetCustomException(CwsExceptionType.ErrorLoadingPublishedAttribute, exception.Message);
                }
            }

            GetItemsResponse response = new GetItemsResponse();

            // All three item arrays are sent even when empty, while ErrorResults is set only when
            // something failed.
            response.GetItemsItems = new ArrayOfItemType();
            response.GetItemsItems.AlarmItems = alarmItems.ToArray();
            response.GetItemsItems.ValueItems = valueItems.ToArray();
            response.GetItemsItems.HistoryItems = historyItems.ToArray();

            if (errorResults.Count > 0)
            {
                response.GetItemsErrorResults = errorResults.ToArray();
            }

            return response;
        }

        /// <summary>
        /// webcall Method which return List of HistorianItemtype , used to get all items related to history        
        /// including child items
        /// </summary>
        /// <param name="request">type GetItemsHistorianRequest Dataexchange type object</param>
        /// <returns> GetItemsHistorianResponse Dataexchange type object</returns>
        
        public GetItemsHistorianResponse GetItemsHistorian(GetItemsHistorianRequest1 request)
        {
            // Historian variant of GetItems. Only history-data attributes produce items, each
            // carrying its custom filter fields and Item property, and an attribute whose
            // historian data type is not mapped ends the whole call with an InvalidType fault. A
            // null request is reported as RequestObjectNull, while an empty ID list passes and
            // returns empty arrays.
            if (request == null || request.GetItemsHistorianRequest == null || request.GetItemsHistorianRequest.GetItemsIds == null)
            {
                throw GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);
            }

            List<HistorianHistoryItemType> historyItems = new List<HistorianHistoryItemType>();
            List<HistorianValueItemType> historyValueItems = new List<HistorianValueItemType>();
            List<ErrorResultType> errorResults = new List<ErrorResultType>();

            User user = this._customUserNameValidator.CachedUser();
            foreach (string input in request.GetItemsHistorianRequest.GetItemsIds)
            {
                try
                {
                    // First check whether the Id is valid or not by match it with pattern
                    if (!ValidateInputID(input, ""))
                    {
                        // As in GetItems, a failed prefix check goes through the not-found catch,
                        // so the ID gets an InvalidId entry.
                        throw new ConfigurationStoreElementNotFoundException();
                    }
                    

                    // Same prefix removal as GetItems: everything after the first slash is the
                    // configuration path.
                    string tempInput = String.IsNullOrEmpty(input) ? input : input.Substring(input.IndexOf('/') + 1);

                    // fetching attributes from the path
                    Citect.Historian.HistorianAccessLayer.Configuration.Attribute[] attributes = user.RetrievePublishedAttributesFromPath(tempInput);


                    // If fetched attributes from ConfigurationStore is 0 means no such Attribute are there
                    if (attributes.Count() == 0)
                    {
                        FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                        ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                        errorResults.Add(foundCustomErrorResult);
                    }


                    // iterate among retrived attributes described above
                    for (int count = 0; count < attributes.Count(); count++)
                    {
                        // This variant reads every attribute's code through the historian map,
                        // whatever its source, and has no string fallback.
                        HistorianDataType dataType = (HistorianDataType)attributes[count].DataTypeId;

                        if (!_cwsDataTypes.ContainsKey(dataType))
                        {
                            // This FaultException is not one of the caught types, so it escapes
                            // the loop and the method, and no partial response is returned.
                            throw GetCustomException(CwsExceptionType.InvalidType, Resource.InvalidDataType);
                        }

                        switch (attributes[count].DataFormat)
                        {
                            case DataFormat.HistorianData:
                                HistorianHistoryItemType historyItem = new HistorianHistoryItemType
                                {
                                    Description = attributes[count].Description,
                                    Id = Resource.HistoryItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Name = attributes[count].Name,
                                    Unit = string.Empty,
                                    HistorianValueItemId = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Type = _cwsDataTypes[dataType]
                                };

                                // Properties are read once and shared by the history item and its
                                // value item, so both carry the same custom filters and TagItem.
                                Dictionary<string, string> properties = attributes[count].RetrieveProperties();
                                // A one-element array: a single CustomFilterTypes holds all eight
                                // custom filter fields.
                                historyItem.CustomField = new CustomFilterTypes[1];
                                historyItem.CustomField[0] = addCustomFiltersToProperties(properties);

                                // TagItem stays unset when the attribute has no Item property.
                                if (properties.ContainsKey("Item"))
                                {
                                    historyItem.TagItem = properties["Item"];
                                }

                                historyItems.Add(historyItem);

                                HistorianValueItemType historyTagItem = new HistorianValueItemType
                                {
                                    Id = Resource.ValueItem + Resource.TopMostRootNodeName + '/' + tempInput,
                                    Type = _cwsDataTypes[dataType],
                                    Name = attributes[count].Name,
                                    Unit = string.Empty,
                                    Writeable = Writeable,
                                    State = string.Empty,
                                    Description = attributes[count].Description
                                };

                                historyTagItem.CustomField = new CustomFilterTypes[1];
                                historyTagItem.CustomField[0] = addCustomFiltersToProperties(properties);

                                if (properties.ContainsKey("Item"))
                                {
                                    historyTagItem.TagItem = properties["Item"];
                                }

                                historyValueItems.Add(historyTagItem);
                                break;

                            default:
                                // Alarm attributes land here too, because this variant handles
                                // only HistorianData. Each one adds an InvalidId entry with a
                                // formatted data-format message.
                                string errorMessage = string.Format(
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        Resource.InvalidDataFormat,
                                        new object[] { input });

                                FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, errorMessage);
                                ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                                errorResults.Add(foundCustomErrorResult);
                                break;
                        }
                    }
                }
                catch (ConfigurationStoreElementNotFoundException exception)
                {
                    FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, exception.Message);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ArgumentException exception)
                {
                    FaultException faultException = GetCustomException(CwsExceptionType.InvalidId, exception.Message);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ConfigurationStorePermissionDeniedException)
                {
                    FaultException faultException = GetCustomException(CwsExceptionType.PermissionDeniedException, String.Empty);
                    ErrorResultType foundCustomErrorResult = new ErrorResultType() { Id = input, Message = (faultException != null ? faultException.Reason.ToString() : string.Empty) };
                    errorResults.Add(foundCustomErrorResult);
                }
                catch (ConfigurationStoreException exception)
                {
                    // Same abort rule as GetItems, ending the call with
                    // ERROR_LOADING_PUBLISHED_ATTRIBUTE.
                    throw GetCustomException(CwsExceptionType.ErrorLoadingPublishedAttribute, exception.Message);
                } 
            }
            GetItemsHistorianResponse response = new GetItemsHistorianResponse();
            response.GetItemsHistorianItems = new ArrayOfHistorianItemType();
            response.GetItemsHistorianItems.HistorianValueItems = historyValueItems.ToArray();
            response.GetItemsHistorianItems.HistorianHistoryItems = historyItems.ToArray();
            // Unlike GetItems, ErrorResults is set even when it is empty.
            response.GetItemsErrorResults = errorResults.ToArray();

            return response;
        }

        /// <summary>
        /// WebMethod which is used to get history records between TimeFrom and TimeTo
        /// Argumetn can be respectively from and to when max number
        /// if more than the configured number of records
        /// </summary>
        /// <param name="request">type GetHistoryRequest which contain parameters useful to get history between date range </param>
        /// <returns>GetHistoryResponse type of Dataexchange object which contatin HistoryRecordType parameter
        /// which contains list of HistoryRecordType</returns>
        
        public GetHistoryResponse GetHistory(GetHistoryRequest1 request)
        {
            // Reads raw samples of one historian data attribute over a time window and returns
            // them in pages of _responseSize. The first call counts every sample in the window and
            // reads records 1 to _responseSize. A follow-up call decodes MoreDataRef into the
            // window, the next offset and the total, then reads the next record range. Store and
            // configuration exceptions are mapped to faults, while FaultExceptions raised inside
            // the try are none of the caught types and pass through unchanged.
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute[] attributes;
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute = null;
            Sample[] vsamples;


            // time from and time to
            DateTime timeFrom;
            DateTime timeTo;
            long firstRecord, lastRecord;
            // Offset of the first record on this page: 0 on the first call, and the number carried
            // in MoreDataRef afterwards.
            int recordNumber = 0;
            // Total number of samples in the window. It is counted on the first call and carried
            // in MoreDataRef on later ones, so later pages do not count again.
            int sampleCount;

            const string MethodName = "GetHistory";
            // Fetched before the request checks, so it runs even for a request rejected below.
            User user = this._customUserNameValidator.CachedUser();

            // checking request type is null or not 
            if (request == null || request.GetHistoryRequest == null || request.GetHistoryRequest.GetHistoryParameter==null)
            {
                FaultException exception = GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // checking Id is Empty or not
            if (String.IsNullOrEmpty(request.GetHistoryRequest.GetHistoryParameter.Id))
            {
                FaultException exception = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            if (!String.IsNullOrEmpty(request.GetHistoryRequest.GetHistoryParameter.MoreDataRef))
            {
                // validateGetHistoryMoreDataRef returns a new inner request: the Id is kept, the
                // filter is rebuilt from the reference's time fields, and MoreDataRef is cut down
                // to 'offset,total'. Any filter the client sent along with a reference is
                // replaced.
                request.GetHistoryRequest = validateGetHistoryMoreDataRef(request.GetHistoryRequest);
            }

            try
            {
                    // First check whether the Id is valid or not by match it with pattern
                    string inputId = request.GetHistoryRequest.GetHistoryParameter.Id;
                    // Only IDs whose first segment is 'HistoryItem_Published Information',
                    // 'Published Information' or empty are accepted.
                    if (!ValidateInputID(inputId, "HistoryItem"))
                    {
                        throw new ConfigurationStoreElementNotFoundException();
                    }
                    

                    // Prefix removal as in GetItems: everything after the first slash is the path.
                    string id = String.IsNullOrEmpty(inputId) ? inputId : inputId.Substring(inputId.IndexOf('/') + 1);

                    // fetching attributes from the path
                    attributes = user.RetrievePublishedAttributesFromPath(id);
                    
                    // iterate among retrived attributes described above
                    for (int i = 0; i < attributes.Count(); i++)
                    {
                        // checking wheter the DataFormat is HistorianData or not
                        if (attributes[i].DataFormat == DataFormat.HistorianData && attributes[i].DataSourceType.Equals(DataSourceType.Historian))
                        {
                            // If the path yields several matches, the last one wins. Only
                            // historian-sourced data attributes qualify, so alarm attributes and
                            // other sources leave attribute null.
                            attribute = attributes[i];
                        }
                    }

            if (attribute == null)
                   {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                   }

                    
            	// checking whether filter object is null or not
              if (request.GetHistoryRequest.GetHistoryFilter != null)
              {
                  // time from 
                  timeFrom = request.GetHistoryRequest.GetHistoryFilter.TimeFrom;
                  // An unset TimeTo arrives as DateTime.MinValue and means 'now'. TimeFrom is
                  // taken as sent, so an unset TimeFrom means the start of the DateTime range, not
                  // two hours ago.
                  if (! (request.GetHistoryRequest.GetHistoryFilter.TimeTo.Equals(DateTime.MinValue)) )
                    {
                        timeTo = request.GetHistoryRequest.GetHistoryFilter.TimeTo;
                    }
                    else
                    {
                        // Local server time, as in the two-hour default below;
                        // GetAggregatedHistory caps against UTC instead.
                        timeTo = DateTime.Now;
                    }
              }
              else
              {
                // default from time is now - #hours specified default is 2HR
                timeFrom = DateTime.Now.Subtract(new TimeSpan(DefaultDuration, 0, 0));
                timeTo = DateTime.Now;
              }

              // The continuation reference is built from the filter, so the filter carries the window
              // used here, defaults included, to the next page.
              request.GetHistoryRequest.GetHistoryFilter = new GetHistoryRequestGetHistoryFilter();
              request.GetHistoryRequest.GetHistoryFilter.TimeFrom = timeFrom;
              request.GetHistoryRequest.GetHistoryFilter.TimeTo = timeTo;

              // Checked after the defaults are applied, so a TimeFrom later than now with no
              // TimeTo also fails here.
              if (timeFrom > timeTo)
              {
                  FaultException exception = GetCustomException(CwsExceptionType.InvalidTime, String.Empty);

                  #region Added For Web Service Tracing
                  _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                  #endregion

                  throw exception;
              }

              if (!String.IsNullOrEmpty(request.GetHistoryRequest.GetHistoryParameter.MoreDataRef))
                {

                    // After validation the reference is 'offset,total', and the part before the
                    // comma becomes recordNumber; for '1000,2500' that gives 1000.
                    if (!int.TryParse(request.GetHistoryRequest.GetHistoryParameter.MoreDataRef.Substring(0,request.GetHistoryRequest.GetHistoryParameter.MoreDataRef.IndexOf(",")), out recordNumber))
                    {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                    }
                }

                // default values
                if (String.IsNullOrEmpty(request.GetHistoryRequest.GetHistoryParameter.MoreDataRef))
                {
                    // First page: records 1 through _responseSize are read, and sampleCount comes
                    // from a full read of the window, of which only the length is used.
                    firstRecord = 1;
                    lastRecord = this._responseSize; 
                    sampleCount = this._timeSeries.Read(attribute.DataSource, attribute.Source, timeFrom, timeTo, 0, null).Length;
                    
                }
                else 
                {
                    // Later page: with offset 1000 and a page size of 1000, records 1001 to 2000
                    // are read, and the total comes from the reference instead of a fresh count.
                    firstRecord = recordNumber + 1;
                    lastRecord = recordNumber + this._responseSize;
                    // A total that does not parse leaves sampleCount at 0, and the response then
                    // carries no records.
                    int.TryParse(request.GetHistoryRequest.GetHistoryParameter.MoreDataRef.Substring((request.GetHistoryRequest.GetHistoryParameter.MoreDataRef.IndexOf(",") + 1)), out sampleCount);
                }

                // Reads only this page's record range, with the registry section name as the last
                // argument.
                vsamples = this._timeSeries.ReadWithRecordLimits(attribute.DataSource, attribute.Source, timeFrom, timeTo, firstRecord, lastRecord, RegistrySectionEWS);
            }
            catch (ConfigurationStorePermissionDeniedException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                // The permission-denied case drops the store's message; only the trace keeps it.
                throw GetCustomException(CwsExceptionType.PermissionDeniedException, exception.Message);
            }
            catch (ArgumentException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                // An ArgumentException from the path lookup or from parsing the reference is
                // reported as an invalid ID.
                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (ConfigurationStoreElementNotFoundException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion
                
                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (HistorianStoreException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion
                
                // Store failures reach the client as OPERATION_NOT_SUPPORTED carrying the store's
                // message.
                throw GetCustomException(CwsExceptionType.InvalidOperationException, exception.Message);
            }
            catch (LicenseExpireException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.LicenseExpireException, exception.Message);
            }

            GetHistoryResponse response = new GetHistoryResponse();

            // getting history response status and setting defaults
            response.GetHistoryResponseStatus = new HistoryResponseStatusType();
            response.GetHistoryResponseStatus.MoreDataAvailable = false;
            // TimeFrom and TimeTo echo the window actually used, defaults included.
            response.GetHistoryResponseStatus.TimeFrom = timeFrom;
            response.GetHistoryResponseStatus.TimeTo = timeTo;

            // if we have something for this response
            if (sampleCount > 0 && recordNumber < sampleCount)
            {
                // Records are returned only while the offset is below the total. An offset that
                // has reached the total gives a reply with status only.
                response.GetHistoryHistoryRecords = new HistoryRecordsType();
                response.GetHistoryHistoryRecords.ValueItemId = attribute.Source;
                response.GetHistoryHistoryRecords.Unit = string.Empty;
                // The value type is the .NET type name of the first sample on this page, for
                // example 'Double' for double values.
                response.GetHistoryHistoryRecords.Type = ((VariableSample)vsamples[0]).Type.Name;

                // is sample count is less than set in cofing then we do display all records
                if (sampleCount <= _responseSize)
                {
                    response.GetHistoryResponseStatus.MoreDataAvailable = false;
                    // A total that fits in one page means the single read above already holds
                    // everything.
                    response.GetHistoryHistoryRecords.List = GetHistoryRecordTypeSamples(vsamples);
                }
                else
                {
                    // checking on basis of number of records to be fetched
                    int sampleCountNeeded = ((sampleCount - recordNumber) < _responseSize) ? (sampleCount - recordNumber) : _responseSize;
                    // With a total of 2500 and a page of 1000, offset 0 needs 1000 and 2500 >
                    // 1000, so more data follows with offset 1000; offset 1000 then gives offset
                    // 2000. At offset 2000 only 500 are needed, 2500 is not greater than 2500, and
                    // this is the last page.
                    if (sampleCount > recordNumber + sampleCountNeeded)
                    {
                        response.GetHistoryResponseStatus.MoreDataAvailable = true;
                        recordNumber += sampleCountNeeded;
                        // The reference holds four comma-separated fields: window start and end
                        // from the rebuilt filter, the new offset, and the unchanged total.
                        response.GetHistoryResponseStatus.MoreDataRef = buildGetHistoryMoreDataRef(request.GetHistoryRequest, recordNumber, sampleCount);
                        response.GetHistoryHistoryRecords.List = GetHistoryRecordTypeSamples(vsamples);
                    }
                    else
                    {
                        response.GetHistoryHistoryRecords.List = GetHistoryRecordTypeSamples(vsamples);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// This web service method is used to get various aggregated data, In this meothod we use HistorianAccesslayer 
        /// for various intervals and user specific to get data
        /// </summary>
        /// <param name="request">GetAggregatedHistoryRequest Data Exchange type object</param>
        /// <returns> GetAggregatedHistoryResponse Data Exchange type object</returns>

        public GetAggregatedHistoryResponse GetAggregatedHistory(GetAggregatedHistoryRequest1 request)
        {
            // Returns aggregated intervals for one historian data attribute, each sampleps minutes
            // long, in pages of _aggregatedResponseSize intervals. The window comes from the
            // filter: TimeTo is cut to the whole minute and capped at the current UTC minute, and
            // the period is clamped to the window. The interval count is the whole window minutes
            // divided by the period, and each page is read by shifting the start by offset times
            // period.
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute[] attributes;
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute myAttribute = null;
            TagAggregationResult[] tagAggregationResult;
            DateTime timeFrom, timeTo; CitectDataType dataType;
            DateTime myTimeFrom = DateTime.MinValue;
            DateTime myTimeTo = DateTime.Now;
            // numberOfRecord is the total interval count for the window. sampleCount is the offset
            // of the first interval on this page, which stays 0 unless a reference was sent.
            int numberOfRecord = 0; string samplePeriod;
            int sampleps; int sampleCount = 0;
            const string MethodName = "GetAggregatedHistory";
            // Fetched before the request checks, as in GetHistory.
            User user = this._customUserNameValidator.CachedUser();
            // checking request type is null or not 
            if (request == null || request.GetAggregatedHistoryRequest == null || request.GetAggregatedHistoryRequest.GetHistoryParameter== null)
            {
                FaultException exception = GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }
            // checking Id is Empty or not
            if (String.IsNullOrEmpty(request.GetAggregatedHistoryRequest.GetHistoryParameter.Id))
            {
                FaultException exception = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            if (!String.IsNullOrEmpty(request.GetAggregatedHistoryRequest.GetHistoryParameter.MoreDataRef))
            {
                // validateGetAggregatedHistoryMoreDataRef rebuilds the filter from the reference's
                // time fields, keeps the client's samplePeriod, and leaves MoreDataRef as the
                // offset alone.
                request.GetAggregatedHistoryRequest = validateGetAggregatedHistoryMoreDataRef(request.GetAggregatedHistoryRequest);
            }

            try
            {                
                    // First check whether the Id is valid or not by match it with pattern
                    string tempInputString = request.GetAggregatedHistoryRequest.GetHistoryParameter.Id;
                    if (!ValidateInputID(tempInputString, "HistoryItem"))
                    {
                        throw new ConfigurationStoreElementNotFoundException();
                    }
                    

                    string input = String.IsNullOrEmpty(tempInputString) ? tempInputString : tempInputString.Substring(tempInputString.IndexOf('/') + 1);

                    // fetching attributes from the path
                    attributes = user.RetrievePublishedAttributesFromPath(input);

                    // iterate among retrived attributes described above
                    for (int i = 0; i < attributes.Count(); i++)
                    {
                        // checking wheter the DataFormat is HistorianData or not
                        if (attributes[i].DataFormat == DataFormat.HistorianData && attributes[i].DataSourceType.Equals(DataSourceType.Historian))
                        {

                            // Only historian-sourced data attributes qualify; if several match,
                            // the last one wins.
                            myAttribute = attributes[i];
                        }
                    }

                    if (myAttribute == null)
                    {
                        // Thrown directly as a fault, so none of the catches below apply and
                        // nothing is traced for it.
                        throw GetCustomException(CwsExceptionType.InvalidId, String.Empty);
                    }

                    // The type code is used as a _cwsCitectDataTypes key, and the mapped name
                    // becomes the Type of every returned interval.
                    dataType = (CitectDataType)myAttribute.DataTypeId;

                    // Unlike GetHistory, no defaults are applied here: both times are used as
                    // sent.
                    timeFrom = request.GetAggregatedHistoryRequest.GetHistoryFilter.TimeFrom;
                    timeTo = request.GetAggregatedHistoryRequest.GetHistoryFilter.TimeTo;

                    if (timeFrom > timeTo)
                    {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidTime, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                    }

                    samplePeriod = request.GetAggregatedHistoryRequest.GetHistoryFilter.samplePeriod;

                    if (!int.TryParse(samplePeriod, out sampleps) || sampleps <= 0)
                    {

                        // A missing, non-numeric, zero or negative period becomes one minute.
                        sampleps = DefaultSamplePeriod;
                    }

                    // Seconds and smaller parts are dropped from TimeTo, so 12:30:45 becomes
                    // 12:30:00.
                    timeTo = new DateTime(timeTo.Year, timeTo.Month, timeTo.Day, timeTo.Hour, timeTo.Minute, 0);

                    DateTime UTCTime = DateTime.UtcNow;


                    // TimeTo is compared with UTC now and capped at the current UTC minute, so a
                    // window ending in the future stops at the present.
                    if (timeTo > DateTime.UtcNow)
                    {
                        timeTo = new DateTime(UTCTime.Year, UTCTime.Month, UTCTime.Day, UTCTime.Hour, UTCTime.Minute, 0);

                    }

                    // A period as long as the window or longer shrinks to the window, so a
                    // 3-minute window with a 10-minute period gives one 3-minute interval.
                    if (sampleps >= (timeTo - timeFrom).TotalMinutes)
                    {
                        sampleps = (int)(timeTo - timeFrom).TotalMinutes;

                    }

                    // A window under one minute makes the clamp above produce 0, which is rejected
                    // as an invalid time.
                    if (sampleps <= 0)
                    {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidTime, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                    }

                    if (!String.IsNullOrEmpty(request.GetAggregatedHistoryRequest.GetHistoryParameter.MoreDataRef))
                    {
                        // checking paramentr is parsed ot numberOfRecord from MoreDataRef 
                        if (!int.TryParse(request.GetAggregatedHistoryRequest.GetHistoryParameter.MoreDataRef, out sampleCount))
                        {
                            FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                            #region Added For Web Service Tracing
                            _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                            #endregion

                            throw exception;
                        }

                    }

                    // The cast applies before the division: a window of 152.5 minutes with a
                    // 5-minute period gives 152 / 5 = 30 intervals.
                    numberOfRecord = (int)(timeTo - timeFrom).TotalMinutes / sampleps;

                    // The offset must lie between 0 and the interval count, inclusive.
                    if (sampleCount < 0 || sampleCount > numberOfRecord)
                    {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                    }
                    
                    // The page starts offset × period minutes after TimeFrom and spans at most
                    // _aggregatedResponseSize periods. With a 1-minute period, 600 intervals and
                    // 300 per page, offset 0 reads minutes 0 to 300, and offset 300 reads minutes
                    // 300 to 600.
                    myTimeFrom = request.GetAggregatedHistoryRequest.GetHistoryFilter.TimeFrom.AddMinutes(sampleCount * sampleps);
                    myTimeTo = myTimeFrom.AddMinutes(((numberOfRecord - sampleCount) < _aggregatedResponseSize ? (numberOfRecord - sampleCount) : _aggregatedResponseSize) * sampleps);
                    
                    // Reread from the app settings on every call; 3 is used when the value is
                    // missing or not a number.
                    if (!int.TryParse(ConfigurationManager.AppSettings[ReadAggregatedKeyName], out _getAggregatedSQLTimeout))
                    {
                        _getAggregatedSQLTimeout = 3;
                    }

                    // A single interval is read over the whole window rather than over the
                    // computed page range.
                    if (numberOfRecord == 1)
                    {
                        tagAggregationResult = this._timeSeries.ReadAggregated(myAttribute.DataSource, myAttribute.Source, timeFrom, timeTo, sampleps.ToString(), _getAggregatedSQLTimeout);
                    }
                    else
                    {
                        tagAggregationResult = this._timeSeries.ReadAggregated(myAttribute.DataSource, myAttribute.Source, myTimeFrom, myTimeTo, sampleps.ToString(), _getAggregatedSQLTimeout);
                    }
                }
            catch (ArgumentException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (ConfigurationStoreElementNotFoundException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (HistorianStoreException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidOperationException, exception.Message);
            }
            catch (System.FormatException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                // FormatException from inside the try is reported as OPERATION_NOT_SUPPORTED with
                // its message.
                throw GetCustomException(CwsExceptionType.InvalidOperationException, exception.Message);
            }
            catch (LicenseExpireException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.LicenseExpireException, exception.Message);
            }

            // Records and status are created up front, so a zero interval count still yields both
            // objects, with MoreDataAvailable false.
            GetAggregatedHistoryResponse response = new GetAggregatedHistoryResponse();
            response.GetAggregatedHistoryHistoryRecords = new AggregatedHistoryRecordsType();
            response.GetHistoryResponseStatus = new HistoryResponseStatusType();

            if (numberOfRecord > 0)
            {
                response.GetAggregatedHistoryHistoryRecords.ValueItemId = myAttribute.Source;
                // When the remaining intervals fit in one page, the whole read result is returned.
                if ((numberOfRecord - sampleCount) <= _aggregatedResponseSize)
                {
                    response.GetHistoryResponseStatus.MoreDataAvailable = false;
                    response.GetAggregatedHistoryHistoryRecords.List = GetAggregatedHistoryRecordTypeSamples(tagAggregationResult, this._cwsCitectDataTypes[dataType]);
                }
                else
                {
                    // checking on basis of number of records to be fetched
                    int lowerIndex = 0;
                    // Otherwise the first recordCount results of this page's read are copied.
                    // Since the remainder exceeds the page size here, recordCount equals
                    // _aggregatedResponseSize.
                    int recordCount = ((numberOfRecord - sampleCount) < _aggregatedResponseSize) ? (numberOfRecord - sampleCount) : _aggregatedResponseSize;
                    TagAggregationResult[] results = new TagAggregationResult[recordCount];
                    for (int count = 0; count < recordCount; count++)
                    {
                        if (count < numberOfRecord)
                        {
                            results[lowerIndex++] = tagAggregationResult[count];
                        }
                    }

                    // With 600 intervals and 300 per page, offset 0 sets a reference offset of
                    // 300. The call at offset 300 then has a remainder of 300 and takes the
                    // single-page branch above.
                    if (numberOfRecord > sampleCount + recordCount)
                    {
                        response.GetHistoryResponseStatus.MoreDataAvailable = true;
                        sampleCount += recordCount;
                        // The reference carries the window, the new offset and the interval count,
                        // but the next call reads back only the window and the offset.
                        response.GetHistoryResponseStatus.MoreDataRef = buildGetAggregatedHistoryMoreDataRef(request.GetAggregatedHistoryRequest, sampleCount, numberOfRecord);
                        response.GetAggregatedHistoryHistoryRecords.List = GetAggregatedHistoryRecordTypeSamples(results, this._cwsCitectDataTypes[dataType]);
                    }
                    else
                    {
                        response.GetHistoryResponseStatus.MoreDataAvailable = false;
                        response.GetAggregatedHistoryHistoryRecords.List = GetAggregatedHistoryRecordTypeSamples(results, this._cwsCitectDataTypes[dataType]);
                    }
                }
            }


            return response;
        }

        /// <summary>
        /// Returns the alarm history of one historian alarm attribute over a time window, paged
        /// like GetHistory. The first call counts matching alarm samples through the alarm access
        /// layer and reads records 1 to _responseSize, and later calls decode window, offset and
        /// total from MoreDataRef. GetAlarmHistoryRecordTypeSamples builds the records from the
        /// samples plus the attribute's Area, Category, Comment and Desc properties.
        /// </summary>
        public GetAlarmHistoryResponse GetAlarmHistory(GetAlarmHistoryRequest1 request)
        {
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute[] attributes;
            Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute = null;
            Sample[] asamples;


            // time from and time to
            DateTime timeFrom;
            DateTime timeTo;
            long firstRecord, lastRecord;
            int recordNumber = 0;
            int sampleCount;

            const string MethodName = "GetAlarmHistory";
            User user = this._customUserNameValidator.CachedUser();
            // Read once per call from the resolved attribute and shared by every record on the
            // page.
            Dictionary<string, string> properties;

            // checking request type is null or not 
            if (request == null || request.GetAlarmHistoryRequest == null || request.GetAlarmHistoryRequest.GetAlarmHistoryParameter == null)
            {
                FaultException exception = GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            // checking Id is Empty or not
            if (String.IsNullOrEmpty(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.Id))
            {
                FaultException exception = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw exception;
            }

            if (!String.IsNullOrEmpty(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef))
            {
                request.GetAlarmHistoryRequest = validateGetAlarmHistoryMoreDataRef(request.GetAlarmHistoryRequest);
            }

            try
            {
                // First check whether the Id is valid or not by match it with pattern
                string inp = request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.Id;
                // Alarm history accepts a first segment of 'AlarmItem_Published Information',
                // 'Published Information' or nothing.
                if (!ValidateInputID(inp, "AlarmItem"))
                {
                    throw new ConfigurationStoreElementNotFoundException();
                }
                

                string id = String.IsNullOrEmpty(inp) ? inp : inp.Substring(inp.IndexOf('/') + 1);

                // fetching attributes from the path
                attributes = user.RetrievePublishedAttributesFromPath(id);

                // iterate among retrived attributes described above
                for (int i = 0; i < attributes.Count(); i++)
                {
                    // checking wheter the DataFormat is HistorianAlarm or not
                    if (attributes[i].DataFormat == DataFormat.HistorianAlarm && attributes[i].DataSourceType.Equals(DataSourceType.Historian))
                    {
                        // Only historian-sourced alarm attributes qualify, and the last one found
                        // wins.
                        attribute = attributes[i];
                    }
                }

                if (attribute == null)
                {
                    FaultException exception = GetCustomException(CwsExceptionType.InvalidId, String.Empty);

                    #region Added For Web Service Tracing
                    _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                    #endregion

                    throw exception;
                }

                // get all properties dictionary from particular attribute
                properties = attribute.RetrieveProperties();

                // checking whether filter object is null or not
                if (request.GetAlarmHistoryRequest.GetAlarmHistoryFilter != null)
                {
                    // time from 
                    timeFrom = request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeFrom;
                    // Same defaults as GetHistory: an unset TimeTo means now, and no filter at all
                    // means the last two hours in local time.
                    if (!(request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeTo.Equals(DateTime.MinValue)))
                    {
                        timeTo = request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeTo;
                    }
                    else
                    {
                        timeTo = DateTime.Now;
                    }
                }
                else
                {
                    // default from time is now - #hours specified default is 2HR
                    timeFrom = DateTime.Now.Subtract(new TimeSpan(DefaultDuration, 0, 0));
                    timeTo = DateTime.Now;
                }

                // The continuation reference is built from the filter, so the filter carries the window
                // used here, defaults included, to the next page.
                request.GetAlarmHistoryRequest.GetAlarmHistoryFilter = new GetAlarmHistoryRequestGetAlarmHistoryFilter();
                request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeFrom = timeFrom;
                request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeTo = timeTo;

                if (timeFrom > timeTo)
                {
                    FaultException exception = GetCustomException(CwsExceptionType.InvalidTime, String.Empty);

                    #region Added For Web Service Tracing
                    _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                    #endregion

                    throw exception;
                }

                if (!String.IsNullOrEmpty(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef))
                {

                    // After validation the reference is 'offset,total', and the part before the
                    // comma is the offset.
                    if (!int.TryParse(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef.Substring(0, request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef.IndexOf(",")), out recordNumber))
                    {
                        FaultException exception = GetCustomException(CwsExceptionType.InvalidReference, String.Empty);

                        #region Added For Web Service Tracing
                        _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                        #endregion

                        throw exception;
                    }
                }

                // default values
                if (String.IsNullOrEmpty(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef))
                {
                    firstRecord = 1;
                    lastRecord = this._responseSize;                    
                    // Counted by the attribute's Name, whereas GetHistory reads by its Source
                    // field.
                    sampleCount = this._alarmAccessLayer.ReadAlarmSamplesCount(attribute.DataSource, attribute.Name, timeFrom, timeTo); 
                }
                else
                {
                    firstRecord = recordNumber + 1;
                    lastRecord = recordNumber + this._responseSize;
                    // The total comes from the reference. A value that fails to parse leaves 0,
                    // and then no records are returned.
                    int.TryParse(request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef.Substring((request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef.IndexOf(",") + 1)), out sampleCount);
                }

                // Reads only this page's record range, with null as the last argument where
                // GetHistory passes the registry section.
                asamples = this._alarmAccessLayer.ReadWithRecordLimits(attribute.DataSource, attribute.Name, timeFrom, timeTo, firstRecord, lastRecord, null);
            }
            catch (ArgumentException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (ConfigurationStoreElementNotFoundException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidId, exception.Message);
            }
            catch (HistorianStoreException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidOperationException, exception.Message);
            }
            catch (System.FormatException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.InvalidOperationException, exception.Message);
            }
            catch (LicenseExpireException exception)
            {
                #region Added For Web Service Tracing
                _tracer.LogEvent(MethodName, (int)EventIdEnum.ErrorLoggingLevel, exception.ToString(), TraceLevelEnum.Warning);
                #endregion

                throw GetCustomException(CwsExceptionType.LicenseExpireException, exception.Message);
            }

            GetAlarmHistoryResponse response = new GetAlarmHistoryResponse();

            // getting history response status and setting defaults
            response.GetAlarmHistoryResponseStatus = new AlarmHistoryResponseStatusType();
            response.GetAlarmHistoryResponseStatus.MoreDataAvailable = false;
            response.GetAlarmHistoryResponseStatus.TimeFrom = timeFrom;
            response.GetAlarmHistoryResponseStatus.TimeTo = timeTo;

            // if we have something for this response
            if (sampleCount > 0 && recordNumber < sampleCount)
            {
                // Records are produced only while the offset is below the total.
                response.GetAlarmHistoryHistoryRecords = new AlarmHistoryRecordsType();


                // is sample count is less than set in cofing then we do display all records
                if (sampleCount <= _responseSize)
                {
                    response.GetAlarmHistoryResponseStatus.MoreDataAvailable = false;
                    response.GetAlarmHistoryHistoryRecords.List = GetAlarmHistoryRecordTypeSamples(asamples, properties);
                }
                else
                {
                    // checking on basis of number of records to be fetched
                    int sampleCountNeeded = ((sampleCount - recordNumber) < _responseSize) ? (sampleCount - recordNumber) : _responseSize;
                    // Same last-page test as GetHistory: with a total of 1200 and a page of 1000,
                    // offset 0 sets more data at offset 1000, and offset 1000 needs only 200,
                    // which ends paging.
                    if (sampleCount > recordNumber + sampleCountNeeded)
                    {
                        response.GetAlarmHistoryResponseStatus.MoreDataAvailable = true;
                        recordNumber += sampleCountNeeded;
                        response.GetAlarmHistoryResponseStatus.MoreDataRef = buildGetAlarmHistoryMoreDataRef(request.GetAlarmHistoryRequest, recordNumber, sampleCount);
                        response.GetAlarmHistoryHistoryRecords.List = GetAlarmHistoryRecordTypeSamples(asamples, properties);
                    }
                    else
                    {
                        response.GetAlarmHistoryHistoryRecords.List = GetAlarmHistoryRecordTypeSamples(asamples, properties);
                    }
                }
            }
            return response;
        }
        #region Private Methods

        /// <summary>
        /// this method returns having mapping of type to Strings 
        /// </summary>
        /// <returns>
        /// Return HisoryDictionary of HistorianDataType And string
        /// </returns>
        private static Dictionary<HistorianDataType, string> InitializeCwsDataTypes()
        {
            // Maps historian type codes to the value-type names sent to clients, and several codes
            // share a name: ds_Short, ds_Integer and DIGITAL all become 'integer'. GetItems falls
            // back to the ds_String entry for unknown codes, while GetItemsHistorian rejects them.
            return new Dictionary<HistorianDataType, string>
            {
                { HistorianDataType.ds_Byte, "long" }, 
                { HistorianDataType.ds_Short, "integer" }, 
                { HistorianDataType.ds_Integer, "integer" }, 
                { HistorianDataType.ds_Boolean, "boolean" }, 
                { HistorianDataType.ds_Float, "double" }, 
                { HistorianDataType.DIGITAL, "integer" }, 
                { HistorianDataType.ds_String, "string" }, 
                { HistorianDataType.ANALOG, "double" }, 
                { HistorianDataType.ds_datetime, "datetime" }, 
                { HistorianDataType.ds_minutesecond, "datetime" }, 
                { HistorianDataType.ds_hourminute, "datetime" }, 
                { HistorianDataType.ds_time, "double" }, 
                { HistorianDataType.ds_unsignedint, "string" }, 
                { HistorianDataType.STRING, "string" } 
            };
        }

        private void InitializeCwsCitectDataTypes()
        {
            // Fills the dictionary the constructor created, and Add throws on a duplicate key, so
            // each code may appear once. BuildContainerItem, BuildHistorianContainerItem and
            // GetItems fall back to the ds_string entry, so that key must stay present.
            this._cwsCitectDataTypes.Add(CitectDataType.ds_byte, "long");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_unsigned, "integer");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_longlong, "byte");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_realbool, "boolean");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_realFloat, "double");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_real, "unsignedInt");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_string, "string");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_integer, "long");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_signed, "string");
            this._cwsCitectDataTypes.Add(CitectDataType.ds_words, "string");
        }

        /// <summary>
        /// this class returns bool variable for for validating inputId
        /// </summary>
        /// <param name="input"> string input id  which need to validate against pattern</param>
        /// <param name="type">specifys which type of Id</param>
        /// <returns>Returns Bool </returns>
        private static bool ValidateInputID(string input, string type)
        {
            // Accepts an ID by its first slash-separated segment only; the rest of the path is
            // checked later by the configuration lookup. Each named type allows an empty prefix,
            // 'Published Information' and its own prefix, the empty type allows both item
            // prefixes, and any other type value rejects everything.
            bool valid = false;
            if (String.IsNullOrEmpty(input))
            {
                return false;
            }

            // '/Plant/Tag1' gives an empty prefix and is accepted, while 'Plant/Tag1' gives prefix
            // 'Plant' and is rejected. An ID with no slash is its own prefix.
            string[] words = input.Split(new char[] { '/' });
            string prefix = words[0];

            switch (type)
            {
                case "AlarmItem":
                    // The comparisons are exact and case-sensitive, so 'published information'
                    // does not match.
                    if (String.IsNullOrEmpty(prefix) || prefix.Equals("AlarmItem_Published Information") || prefix.Equals("Published Information"))
                    {
                        valid = true;
                    }

                    break;
                case "HistoryItem":
                    if (String.IsNullOrEmpty(prefix) || prefix.Equals("HistoryItem_Published Information") || prefix.Equals("Published Information"))
                    {
                        valid = true;
                    }

                    break;
                case "":
                    if (String.IsNullOrEmpty(prefix) || prefix.Equals("AlarmItem_Published Information") || prefix.Equals("HistoryItem_Published Information") || prefix.Equals("Published Information"))
                    {
                        valid = true;
                    }

                    break;
            }

            return valid;
        }

        /// <summary>
        /// returns an Array of AlermHistory with respect to Sample and properties
        /// </summary>
        /// <param name="samples">all the sample having to convert to alarmHistory records</param>
        /// <param name="attributeProperties">having attributes for same alarm sample</param>
        /// <returns> AlermHistoryRecordType array</returns>
        private static AlarmHistoryRecordType[] GetAlarmHistoryRecordTypeSamples(Sample[] samples, Dictionary<string, string> attributeProperties)
        {
            // Turns one page of alarm samples into history records. Each enabled sample starts a
            // record, and following samples with the same SubconditionId are folded into it by
            // advancing count, so they produce no records of their own. A record gets AckTimeStamp
            // from the first acknowledged sample seen, OnTimeStamp when its starting sample is
            // unacknowledged, and OffTimeStamp from the next sample of another subcondition.
            List<AlarmHistoryRecordType> alarmHistoryRecords = new List<AlarmHistoryRecordType>();
            
            // pre initialzed properties which will be used common for all alarms for a particular alarm
            string area = string.Empty;
            string category = string.Empty;
            string comment = string.Empty;
            string description = string.Empty;

            // The four property values are the same for every record, so they are looked up once;
            // a missing key gives an empty string.
            if (attributeProperties.ContainsKey("Area"))
            {
                area = attributeProperties["Area"];
            }
            
            if (attributeProperties.ContainsKey("Category"))
            {
                category = attributeProperties["Category"];
            }
            
            if (attributeProperties.ContainsKey("Comment"))
            {
                comment = attributeProperties["Comment"];
            }
 
            if (attributeProperties.ContainsKey("Desc"))
            {
                description = attributeProperties["Desc"];
            }

            for (int count = 0; count < samples.Length; count++)
            {
                AlarmSample current;
                // Every sample is cast to AlarmSample, so the array must hold alarm samples only.
                current = (AlarmSample)samples[count];

                // Disabled samples never start a record.
                if (current.Enabled)
                {
                    AlarmSample nextSample = null;
                    AlarmHistoryRecordType alarmHistoryRecord = new AlarmHistoryRecordType();
                    alarmHistoryRecord.State = current.State;
                    alarmHistoryRecord.Description = description;
                    alarmHistoryRecord.Comment = comment;
                    alarmHistoryRecord.Area = area;
                    alarmHistoryRecord.Category = category;
                    // An acknowledged starting sample fills AckTimeStamp and leaves OnTimeStamp
                    // unset, and an unacknowledged one fills OnTimeStamp.
                    if (current.Acknowledged)
                    {
                        alarmHistoryRecord.AckTimeStamp = current.TimeStamp;
                    }
                    else
                    {
                        alarmHistoryRecord.OnTimeStamp = current.TimeStamp;
                    }

                    // if count +1 within range then check for next alarmsamples Onstamp and OFFstamp
                    if (count + 1 < samples.Length)
                    {
                        // The look-ahead runs only when another sample exists, so the last sample
                        // of a page gets no OffTimeStamp.
                        nextSample = (AlarmSample)samples[count + 1];

                        // if the alarm is not an aggregated alarm then proceed
                        while (current.SubconditionId == nextSample.SubconditionId)
                        {
                            // if sample is not enabled then check for the next sample
                            if (!nextSample.Enabled)
                            {
                                // checking whether the index is within the limit if not then break while from the begining
                                if ((count + 1) >= samples.Length)
                                {
                                    // Each branch checks the bound before reading samples[count +
                                    // 1], which keeps the look-ahead inside the array.
                                    break;
                                }

                                nextSample = (AlarmSample)samples[count + 1];
                                count++;

                                // else check for acknowledgment
                            }
                            else if (nextSample.Acknowledged)
                            {
                                // here we initialze the ackStamp for later use
                                if (alarmHistoryRecord.AckTimeStamp == DateTime.MinValue)
                                {
                                    // Only the first acknowledgment is kept; later acknowledged
                                    // samples do not overwrite it.
                                    alarmHistoryRecord.AckTimeStamp = nextSample.TimeStamp;
                                }

                                // checking whether the index is within the limit if not then break while from the begining
                                if ((count + 1) >= samples.Length)
                                {
                                    break;
                                }

                                nextSample = (AlarmSample)samples[count + 1];

                                // if next sample state is same then the alarm is NOT an individual alarm or not the end of subcondition
                                if (nextSample.State == current.State)
                                {
                                    // count advances only when the next sample keeps the same
                                    // state, so that sample is consumed here instead of starting
                                    // its own record.
                                    count++;
                                }
                            }
                            else
                            {
                                // checking whether the index is within the limit if not then break while from the begining
                                if ((count + 1) >= samples.Length)
                                {
                                    break;
                                }

                                nextSample = (AlarmSample)samples[count + 1];
                                if (current.SubconditionId == nextSample.SubconditionId)
                                {
                                    count++;
                                }
                            }
                        }

                        // setting the off stamp
                        if (current.SubconditionId != nextSample.SubconditionId)
                        {
                            // The first sample of a different subcondition marks the end, and its
                            // time becomes OffTimeStamp. When the loop ends at the array bound
                            // instead, no OffTimeStamp is set.
                            alarmHistoryRecord.OffTimeStamp = nextSample.TimeStamp;
                        }
                    }

                    alarmHistoryRecords.Add(alarmHistoryRecord);
                }
            }

            return alarmHistoryRecords.ToArray();
        }

        /// <summary>
        /// Returns an Array of History with Sample data and type
        /// </summary>
        /// <param name="samples">sample to be converted to History</param>
        /// <returns>HistoryRecordType array</returns>
        private static HistoryRecordType[] GetHistoryRecordTypeSamples(Sample[] samples)
        {
            // Creating list to store samples
            List<HistoryRecordType> historyRecordTypes = new List<HistoryRecordType>();


            // iterating through array
            for (int i = 0; i < samples.Length; i++)
            {
                // casting the sample to variablesample to get special Variable sample param  
                VariableSample variableSample = (VariableSample)samples[i];

                // Converts each sample into a record holding its timestamp, a state from
                // GetHistoryItemState and a text value. Every sample is cast to VariableSample.
                HistoryRecordType historyRecordType = new HistoryRecordType();

                // Add only one time
                historyRecordTypes.Add(historyRecordType);

                // Conversion of sample parameter to historyRecordType param
                historyRecordType.TimeStamp = variableSample.TimeStamp;
                // The state comes from the fixed value table in GetHistoryItemState.
                historyRecordType.State = GetHistoryItemState(variableSample.QualityFlags);
                if (variableSample.Type == typeof(double))
                {
                    // Invariant formatting keeps 3.5 as '3.5' even on servers whose culture writes
                    // '3,5'.
                    historyRecordType.Value = ((double)variableSample.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (variableSample.Type == typeof(bool))
                {
                    // Booleans become 'True' or 'False'.
                    historyRecordType.Value = ((bool)variableSample.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (variableSample.Type == typeof(string))
                {
                    historyRecordType.Value = ((string)variableSample.Value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (String.IsNullOrEmpty(variableSample.Type.ToString()) || variableSample.Type == typeof(DBNull))
                {
                    // Only DBNull or an empty type name give an explicit empty string; values of
                    // any other unlisted type leave Value unset.
                    historyRecordType.Value = string.Empty;
                }
            }

            return historyRecordTypes.ToArray();
        }

        /// <summary>
        /// Returns an Array of History with Sample data and type
        /// </summary>
        /// <param name="samples">sample to be converted to AggregatedHistoryRecordType</param>
        /// <param name="sampleType">type of sample</param>
        /// <returns>Array of AggregatedHistoryRecordType</returns>
        private static AggregatedHistoryRecordType[] GetAggregatedHistoryRecordTypeSamples(TagAggregationResult[] samples, string sampleType)
        {
            // Creating list to store samples
            List<AggregatedHistoryRecordType> historyRecordTypes = new List<AggregatedHistoryRecordType>();


            // iterating through array
            for (int i = 0; i < samples.Length; i++)
            {
                // Copies each aggregation result into a record, normalizes each numeric text and
                // stamps every record with the single sampleType passed in.
                TagAggregationResult aggregationResult = samples[i];

                AggregatedHistoryRecordType historyRecordType = new AggregatedHistoryRecordType();
                // Add only one time
                historyRecordTypes.Add(historyRecordType);

                // Conversion of sample parameter to historyRecordType param
                historyRecordType.IntervalStart = aggregationResult.IntervalStart;
                historyRecordType.IntervalEnd = aggregationResult.IntervalEnd;

                double tempDouble;

                // Each statistic is parsed with the current culture and rewritten invariantly, so
                // '12.50' becomes '12.5'. Text that does not parse is passed through unchanged.
                historyRecordType.MinValue = double.TryParse(aggregationResult.MinValue, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.MinValue;
                historyRecordType.MaxValue = double.TryParse(aggregationResult.MaxValue, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.MaxValue;
                historyRecordType.Average = double.TryParse(aggregationResult.Average, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.Average;
                historyRecordType.FirstValue = double.TryParse(aggregationResult.FirstValue, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.FirstValue;
                historyRecordType.LastValue = double.TryParse(aggregationResult.LastValue, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.LastValue;
                historyRecordType.StandardDeviation = double.TryParse(aggregationResult.StandardDeviation, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.StandardDeviation;
                historyRecordType.Variance = double.TryParse(aggregationResult.Variance, out tempDouble) ? tempDouble.ToString(System.Globalization.CultureInfo.InvariantCulture) : aggregationResult.Variance;
                historyRecordType.Type = sampleType;
                historyRecordType.GoodSamplesCount = aggregationResult.GoodSamplesCount;
            }

            return historyRecordTypes.ToArray();
        }

        /// <summary>
        /// Gets the set of quality flags on the sample and
        /// returns the Quality flags  describing the overall quality of the
        /// sample.
        /// </summary>
        /// <param name="flag">QualityFlag</param>
        /// <returns>string which is OverAllQuality Flag in String format</returns>
        private static string GetHistoryItemState(QualityFlags flag)
        {
            // Maps the integer value of a QualityFlags set to the state digit sent to clients,
            // using an explicit list of values; any value not listed yields '0'.
            string returnFlag = "0";

            // The switch compares whole values, not individual bits, so supporting a further flag
            // combination means adding its exact value here.
            switch ((int)flag)
            {
                case 192:
                    returnFlag = "0";
                    break;
                case 216:
                    returnFlag = "2";
                    break;

                case 8:
                    returnFlag = "3";
                    break;


                case 64:
                case 68:
                case 80:
                case 84:
                case 88:
                    returnFlag = "1";
                    break;
                case 0:
                case 4:
                case 12:
                case 16:
                case 20:
                case 24:
                case 28:
                case 256:
                case 540:
                case 768:
                case 1052:
                case 1792:
                case 2048:
                    returnFlag = "4";
                    break;
            }

            return returnFlag;
        }

        /// <summary>
        /// This method validated the request received from client before it is processed to get GetAlarmEventsResponse
        /// </summary>
        /// <param name="request">GetAlarmEventsRequest type object</param>
        /// <returns> return GetAlarmEventsRequest Object Which is validated against default values</returns>
        /// It checks before creatuion of response object i.e checks whether the request fields are null or not and throws
        /// and creates errors.
        private GetAlarmEventsRequest validateAlarmEventsRequest(GetAlarmEventsRequest request)
        {
            // Normalizes a GetAlarmEventsRequest. A null request or filter becomes empty, missing
            // priority bounds become 0 and 1000, the bounds must parse and satisfy 0 ≤ from ≤ to ≤
            // 1000, missing types become every known type, and every type must be known. A
            // non-empty MoreDataRef then replaces the request with one decoded from the reference.
            List<string> validTypes = null;

            if (request == null)
            {
                // A null request is accepted and means all events with the default filters,
                // whereas the updated-events call rejects null.
                request = new GetAlarmEventsRequest();
            }

            if (request.GetAlarmEventsFilter == null)
            {
                request.GetAlarmEventsFilter = new GetAlarmEventsRequestGetAlarmEventsFilter();
            }

            if (String.IsNullOrEmpty(request.GetAlarmEventsFilter.PriorityFrom))
            {
                request.GetAlarmEventsFilter.PriorityFrom = LowAlarmPriority.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (String.IsNullOrEmpty(request.GetAlarmEventsFilter.PriorityTo))
            {
                request.GetAlarmEventsFilter.PriorityTo = HighAlarmPriority.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            int priorityFrom, priorityTo;
            if (!(int.TryParse(request.GetAlarmEventsFilter.PriorityFrom, out priorityFrom) && int.TryParse(request.GetAlarmEventsFilter.PriorityTo, out priorityTo)))
            {
                throw GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);
            }

            // For example, 500 to 100, -1 to 10 and 0 to 1001 are all rejected.
            if (priorityFrom > priorityTo || priorityFrom < LowAlarmPriority || priorityFrom > HighAlarmPriority || priorityTo < LowAlarmPriority || priorityTo > HighAlarmPriority)
            {
                throw GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);
            }

            if (request.GetAlarmEventsFilter.Types == null || request.GetAlarmEventsFilter.Types.Length <= 0)
            {
                // ReadAlarmEventTypes is called again below for the whitelist, so the access layer
                // is asked twice when no types are given.
                GetAlarmEventTypesResponse types = ReadAlarmEventTypes();

                request.GetAlarmEventsFilter.Types = types.GetAlarmEventTypesTypes;
            }

            validTypes = new List<string>(this.ReadAlarmEventTypes().GetAlarmEventTypesTypes);

            // One unknown type rejects the whole request with InvalidType.
            if (request.GetAlarmEventsFilter.Types.Any(alarmType => !validTypes.Contains(alarmType)))
            {
                throw GetCustomException(CwsExceptionType.InvalidType, string.Empty);
            }

            int recordNumber;
            if (request.GetAlarmEventsParameter != null && !String.IsNullOrEmpty(request.GetAlarmEventsParameter.MoreDataRef))
            {
                // From here on, the values decoded from the reference replace the request checked
                // above, priorities and types included.
                request = validateAlarmEventsMoreDataRef(request.GetAlarmEventsParameter.MoreDataRef);

                recordNumber = 0;
                // The decoded MoreDataRef is only the trailing record number, which must parse as
                // an integer.
                if (!int.TryParse(request.GetAlarmEventsParameter.MoreDataRef, out recordNumber))
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }
            }

            return request;
        }

        /// <summary>
        /// This method return GetAlarmEventsRequest object valid to avoid errors against MoreDataRef and 
        /// attribte null checks 
        /// </summary>
        /// <param name="moreDataRef">string type which store way toget more records</param>
        /// <returns>GetAlarmEventsRequest valid against MoreDataRef</returns>

        private static GetAlarmEventsRequest validateAlarmEventsMoreDataRef(string moreDataRef)
        {
            // Decodes 'from,to,type1,...,typeN,record' as written by buildAlarmEventsMoreDataRef.
            // '0,1000,High,Low,2000' splits into five parts: priorities 0 and 1000, types High and
            // Low, and record 2000. Fewer than four parts would mean no type and is rejected.
            string[] parameters = moreDataRef.Split(new char[] { ',' });
            GetAlarmEventsRequest request = new GetAlarmEventsRequest();

            if (parameters.Length >= 4)
            {
                try
                {
                    request.GetAlarmEventsFilter = new GetAlarmEventsRequestGetAlarmEventsFilter();
                    request.GetAlarmEventsParameter = new GetAlarmEventsRequestGetAlarmEventsParameter();
                    request.GetAlarmEventsFilter.PriorityFrom = parameters[0];
                    request.GetAlarmEventsFilter.PriorityTo = parameters[1];
                    // Types are the parts between the two priorities and the final record number,
                    // so there are length minus three of them.
                    string[] types = new string[parameters.Length - 3];
                    for (int count = 0; count < parameters.Length - 3; count++)
                    {
                        types[count] = parameters[count + 2];
                    }

                    request.GetAlarmEventsFilter.Types = types;
                    // MoreDataRef is left holding only the record number, which the callers then
                    // parse.
                    request.GetAlarmEventsParameter.MoreDataRef = parameters[parameters.Length - 1];
                }
                catch (IndexOutOfRangeException exception)
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, exception.Message);
                }
            }
            else
            {
                throw GetCustomException(CwsExceptionType.InvalidReference, string.Empty);
            }

            return request;
        }

        /// <summary>
        /// This methods return string responsible to build MoreDataRef through the
        /// recordNumber from which we are currently iterating and MoreDataRef equals
        /// PriorityFrom, PriorityTo, types List , 
        /// </summary>
        /// <param name="request">GetAlarmEventsRequest type responsible to build MoreDataRef</param>
        /// <param name="recordNumber">which record to be used for building 0 + responseCount which can be configured </param>
        /// <returns> string moreDataRef</returns>
        private static string buildAlarmEventsMoreDataRef(GetAlarmEventsRequest request, int recordNumber)
        {
            // Writes the layout that validateAlarmEventsMoreDataRef reads: both priorities, each
            // type followed by a comma, then the record number. Bounds 0 and 1000, types High and
            // Low, and record 1000 give '0,1000,High,Low,1000'.
            StringBuilder moreDataRef = new StringBuilder();
            moreDataRef.Append(request.GetAlarmEventsFilter.PriorityFrom + ",");
            moreDataRef.Append(request.GetAlarmEventsFilter.PriorityTo + ",");
            foreach (var type in request.GetAlarmEventsFilter.Types)
            {
                moreDataRef.Append(type + ",");
            }

            moreDataRef.Append(recordNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return moreDataRef.ToString();
        }

        /// <summary>
        /// This method validates the GetUpdateAlarmEventRequest 
        /// also it build UpdateAlarmEvents parameters
        /// </summary>
        /// <param name="request">Our request which contain all doreAlarmEvents parameters</param>
        /// <returns>return new request which is valid against our constraints.</returns>
        private GetUpdatedAlarmEventsRequest validateUpdatedAlarmEventsRequest(GetUpdatedAlarmEventsRequest request)
        {
            // Normalizes a GetUpdatedAlarmEventsRequest with the same priority and type rules as
            // validateAlarmEventsRequest. Here a null request is refused, and LastUpdate must be
            // present and parse as a date in the invariant culture. A non-empty MoreDataRef then
            // replaces the request with one decoded from the reference.
            List<string> validTypes = null;
            GetAlarmEventTypesResponse alarmTypes = null;
            if (request == null)
            {
                throw GetCustomException(CwsExceptionType.RequestObjectNull, String.Empty);
            }


            if (String.IsNullOrEmpty(request.GetUpdatedAlarmEventsParameter.LastUpdate))
            {

                // A missing LastUpdate is an InvalidTime fault, because updated events have no
                // default starting time.
                throw GetCustomException(CwsExceptionType.InvalidTime, String.Empty);
            }
            else
            {
                try
                {
                    // Parsed here only to validate it; ReadUpdatedAlarmEvent parses it again to
                    // get the start time.
                    DateTime.Parse(request.GetUpdatedAlarmEventsParameter.LastUpdate, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException exception)
                {
                    throw GetCustomException(CwsExceptionType.InvalidTime, exception.Message);
                }
            }

            if (request.GetUpdatedAlarmEventsFilter == null)
            {
                request.GetUpdatedAlarmEventsFilter = new GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsFilter();
            }

            // filling not provided attribute defaults
            if (String.IsNullOrEmpty(request.GetUpdatedAlarmEventsFilter.PriorityFrom))
            {
                request.GetUpdatedAlarmEventsFilter.PriorityFrom = LowAlarmPriority.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (String.IsNullOrEmpty(request.GetUpdatedAlarmEventsFilter.PriorityTo))
            {
                request.GetUpdatedAlarmEventsFilter.PriorityTo = HighAlarmPriority.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Back to front parse and assignment
            int priorityFrom, priorityTo;
            if (!(int.TryParse(request.GetUpdatedAlarmEventsFilter.PriorityFrom, out priorityFrom) && int.TryParse(request.GetUpdatedAlarmEventsFilter.PriorityTo, out priorityTo)))
            {
                throw GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);
            }

            // Bounding number checks of valid priority values
            if (priorityFrom > priorityTo || priorityFrom < LowAlarmPriority || priorityFrom > HighAlarmPriority || priorityTo < LowAlarmPriority || priorityTo > HighAlarmPriority)
            {
                throw GetCustomException(CwsExceptionType.InvalidPriority, String.Empty);
            }

            // Read once and used both as the default type list and as the whitelist.
            alarmTypes = this.ReadAlarmEventTypes();

            // filling with default from the list of all alarms
            if (request.GetUpdatedAlarmEventsFilter.Types == null || request.GetUpdatedAlarmEventsFilter.Types.Length <= 0)
            {
                request.GetUpdatedAlarmEventsFilter.Types = alarmTypes.GetAlarmEventTypesTypes;
            }

            // Avoiding creation of HashSet of string
            validTypes = new List<string>();
            validTypes.AddRange(alarmTypes.GetAlarmEventTypesTypes);
            foreach (var type in request.GetUpdatedAlarmEventsFilter.Types)
            {
                if (!validTypes.Contains(type))
                {
                    throw GetCustomException(CwsExceptionType.InvalidType, String.Empty);
                }
            }

            int recordNumber;
            if (request.GetUpdatedAlarmEventsParameter != null && !String.IsNullOrEmpty(request.GetUpdatedAlarmEventsParameter.MoreDataRef))
            {
                // The decoded request carries the priorities, LastUpdate and types from the
                // reference, replacing those checked above.
                request = validateUpdatedAlarmEventsMoreDataRef(request);
                recordNumber = 0;

                if (!int.TryParse(request.GetUpdatedAlarmEventsParameter.MoreDataRef, out recordNumber))
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }
            }

            return request;
        }
        
        /// <summary>
        /// This method  modify the request validated by validateUpdatedAlarmEventRequest
        /// using the parameter from oldRequest
        /// </summary>
        /// <param name="oldRequest">request with oldAlarmEvents parameters</param>
        /// <returns>returns the new request to which we are redirectedto</returns>
        private static GetUpdatedAlarmEventsRequest validateUpdatedAlarmEventsMoreDataRef(GetUpdatedAlarmEventsRequest oldRequest)
        {
            // Decodes 'from,to,lastUpdate,type1,...,typeN,record' as written by
            // buildUpdatedAlarmEventsMoreDataRef. Four parts are enough and give an empty type
            // list, while five parts give one type. LastUpdate is first copied from the old
            // request and then overwritten with the value from the reference.
            string[] parameters = oldRequest.GetUpdatedAlarmEventsParameter.MoreDataRef.Split(new char[] { ',' });
            GetUpdatedAlarmEventsRequest request = new GetUpdatedAlarmEventsRequest();
            request.GetUpdatedAlarmEventsParameter = new GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsParameter();
            request.GetUpdatedAlarmEventsParameter.LastUpdate = oldRequest.GetUpdatedAlarmEventsParameter.LastUpdate;
            if (parameters.Length >= 4)
            {
                try
                {
                    request.GetUpdatedAlarmEventsFilter = new GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsFilter();
                    request.GetUpdatedAlarmEventsFilter.PriorityFrom = parameters[0];
                    request.GetUpdatedAlarmEventsFilter.PriorityTo = parameters[1];
                    request.GetUpdatedAlarmEventsParameter.LastUpdate = parameters[2];
                    // Types sit between LastUpdate and the record number, so there are length
                    // minus four of them.
                    string[] types = new string[parameters.Length - 4];
                    for (int count = 0; count < parameters.Length - 4; count++)
                    {
                        types[count] = parameters[count + 3];
                    }

                    request.GetUpdatedAlarmEventsFilter.Types = types;
                    request.GetUpdatedAlarmEventsParameter.MoreDataRef = parameters[parameters.Length - 1];
                }
                catch (IndexOutOfRangeException exception)
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, exception.Message);
                }
            }
            else
            {
                throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
            }

            return request;
        }
      
        /// <summary>
        /// This method returns string moreDataRef which job is to avoid rebuild
        /// of GetAlarmEventsResponse we can just check the recordNumber and get data
        /// </summary>
        /// <param name="request">GetUpdatedAlarmEventsRequest contains all request data and paramtesrs</param>
        /// <param name="recordNumber">which record are we currently iterating</param>
        /// <returns> string modeDataRef built upton request and record</returns>
        private static string buildUpdatedAlarmEventsMoreDataRef(GetUpdatedAlarmEventsRequest request, int recordNumber)
        {
            // Same layout as buildAlarmEventsMoreDataRef, with LastUpdate inserted as the third
            // field, copied as the string it arrived as.
            StringBuilder moreDataRef = new StringBuilder();
            moreDataRef.Append(request.GetUpdatedAlarmEventsFilter.PriorityFrom + ",");
            moreDataRef.Append(request.GetUpdatedAlarmEventsFilter.PriorityTo + ",");
            moreDataRef.Append(request.GetUpdatedAlarmEventsParameter.LastUpdate + ",");
            foreach (var type in request.GetUpdatedAlarmEventsFilter.Types)
            {
                moreDataRef.Append(type + ",");
            }

            moreDataRef.Append(recordNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return moreDataRef.ToString();
        }

        /// <summary>
        /// This method is used as message to generate the state notifier for the sample is 
        /// overall state of a particular Alarm
        /// </summary>
        /// <param name="sample">sample whosem State is visiblie</param>
        /// <returns>string whichis number inddicating the richt number State</returns>
        private static string GetStateNumber(AlarmSample sample)
        {
            // Derives the state digit from Enabled, Acknowledged and whether State equals 'OFF'.
            // Disabled gives '4'; enabled and not OFF gives '1' when unacknowledged or '2' when
            // acknowledged; enabled, OFF and unacknowledged gives '3'; enabled, OFF and
            // acknowledged keeps the initial '0'. The conditions do not overlap, so their order
            // does not change the result.
            string stateNumber = "0";
            if (!sample.Enabled)
            {
                stateNumber = "4";
            }

            // 'OFF' is compared exactly and case-sensitively.
            if (!sample.State.Equals("OFF") && !sample.Acknowledged && sample.Enabled)
            {
                stateNumber = "1";
            }

            if (!sample.State.Equals("OFF") && sample.Acknowledged && sample.Enabled)
            {
                stateNumber = "2";
            }

            if (sample.State.Equals("OFF") && !sample.Acknowledged && sample.Enabled)
            {
                stateNumber = "3";
            }

            return stateNumber;
        }

        /// <summary>
        /// Builds container item which can have nested contains with hierarchial view
        /// </summary>
        /// <param name="eachAttributeFolder">attributeFolder at a time which represents node in tree</param>
        /// <param name="inputString">input randomly set </param>
        /// <returns>container ITem iom response</returns>
        private ContainerItemType BuildContainerItem(AttributeFolder eachAttributeFolder, string inputString)
        {
            // Builds the Items part of one container: an alarm or history leaf for each attribute
            // of the folder and a simple folder entry for each subfolder. Leaf IDs append the
            // attribute name to the ID as requested, while subfolder IDs are built from the
            // folder's Name instead.
            ContainerItemType containerItem = new ContainerItemType();

            ContainerItemTypeItems containerItemTypeItems = new ContainerItemTypeItems();

            // Creating list of type AlarmItemType, HistoryItemType
            List<AlarmItemType> alarmItems = new List<AlarmItemType>();
            List<HistoryItemType> historyItems = new List<HistoryItemType>();

            // Iterate for every attribute (its a childNode if p node is present)
            string type;
            CitectDataType citectDataType;
            foreach (Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute in eachAttributeFolder.Attributes)
            {
                // Every attribute's type code is read through _cwsCitectDataTypes, and unknown
                // codes become that map's string type; only history leaves use the result.
                citectDataType = (CitectDataType)attribute.DataTypeId;
                if (!this._cwsCitectDataTypes.ContainsKey(citectDataType))
                {
                    type = _cwsCitectDataTypes[CitectDataType.ds_string];
                }
                else
                {
                    type = _cwsCitectDataTypes[citectDataType];
                }


                switch (attribute.DataFormat)
                {
                    case DataFormat.HistorianAlarm:
                        // Alarm leaves carry State '4' and an empty ValueItemId, and they have no
                        // value type.
                        AlarmItemType alarmItemType = new AlarmItemType
                        {
                            Id = inputString + '/' + attribute.Name,
                            Name = attribute.Name,
                            Description = attribute.Description,
                            State = "4",
                            ValueItemId = string.Empty
                        };
                        alarmItems.Add(alarmItemType);
                        break;
                    case DataFormat.HistorianData:
                        HistoryItemType historyItemType = new HistoryItemType
                        {
                            Id = inputString + '/' + attribute.Name,
                            Name = attribute.Name,
                            Description = attribute.Description,
                            Type = type,
                            ValueItemId = string.Empty,
                            Unit = string.Empty
                        };
                        historyItems.Add(historyItemType);
                        break;
                    default:
                        // An attribute of any other data format throws a FaultException from
                        // inside the caller's loop. ReadContainerItems does not catch it, so the
                        // whole call fails rather than just this ID.
                        throw GetCustomException(
                                CwsExceptionType.InvalidDataFormat,
                                string.Format(
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        Resource.InvalidDataFormat,
                                        new object[] { inputString }));
                }
            }

            // Subfolder IDs join the folder's Name and the subfolder's Name, so folder 'Plant'
            // with child 'Pumps' gives 'Plant/Pumps', whatever ID was requested.
            containerItemTypeItems.ContainerItems = eachAttributeFolder.AttributeFolders.Select(attributeFolder => new { attributeFolder, subFolderId = eachAttributeFolder.Name + "/" + attributeFolder.Name }).Select(r => new ContainerItemSimpleType { Id = r.subFolderId, Name = r.attributeFolder.Name, Description = r.attributeFolder.Description, Type = CwsFolder }).ToArray();

            containerItemTypeItems.AlarmItems = alarmItems.ToArray();
            containerItemTypeItems.HistoryItems = historyItems.ToArray();

            containerItem.Items = containerItemTypeItems;
            return containerItem;
        }

        /// <summary>
        /// This method is ame as BuildContainerItem except here we fill the
        /// Historian AlarmItem as well as historian History item instead of history
        /// items and AlarmItgtem
        /// </summary>
        /// <param name="eachAttributeFolder">AttributeFolder root</param>
        /// <param name="inputString">random string given by webCall for identifcation</param>
        /// <returns>HistorianContainer</returns>
        private ContainerItemHistorianType BuildHistorianContainerItem(AttributeFolder eachAttributeFolder, string inputString)
        {
            // Same walk as BuildContainerItem, but it produces historian leaf types that also
            // carry the attribute's TagItem and EquipmentPath; alarm leaves here have no
            // ValueItemId assigned.
            ContainerItemHistorianType containerItem = new ContainerItemHistorianType();

            ContainerItemHistorianTypeItems containerItemTypeItems = new ContainerItemHistorianTypeItems();

            // Creating list of type AlarmItemType, HistoryItemType
            List<HistorianAlarmItemType> alarmItems = new List<HistorianAlarmItemType>();
            List<HistorianHistoryItemType> historyItems = new List<HistorianHistoryItemType>();

            // Iterate for every attribute (its a childNode if p node is present)
            string type;
            CitectDataType citectDataType;
            foreach (Citect.Historian.HistorianAccessLayer.Configuration.Attribute attribute in eachAttributeFolder.Attributes)
            {
                citectDataType = (CitectDataType)attribute.DataTypeId;
                if (!this._cwsCitectDataTypes.ContainsKey(citectDataType))
                {
                    type = _cwsCitectDataTypes[CitectDataType.ds_string];
                }
                else
                {
                    type = _cwsCitectDataTypes[citectDataType];
                }


                switch (attribute.DataFormat)
                {
                    case DataFormat.HistorianAlarm:
                        HistorianAlarmItemType alarmItemType = new HistorianAlarmItemType
                        {
                            Id = inputString + '/' + attribute.Name,
                            Name = attribute.Name,
                            Description = attribute.Description,
                            State = "4",
                            Item = attribute.TagItem,
                            EquipmentPath = attribute.EquipmentPath
                        };
                        alarmItems.Add(alarmItemType);
                        break;
                    case DataFormat.HistorianData:
                        HistorianHistoryItemType historyItemType = new HistorianHistoryItemType
                        {
                            Id = inputString + '/' + attribute.Name,
                            Name = attribute.Name,
                            Description = attribute.Description,
                            Type = type,
                            HistorianValueItemId = string.Empty,
                            Unit = string.Empty,
                            TagItem = attribute.TagItem,
                            EquipmentPath = attribute.EquipmentPath
                        };
                        historyItems.Add(historyItemType);
                        break;
                    default:
                        // As in BuildContainerItem, an unhandled data format ends the caller's
                        // whole request.
                        throw GetCustomException(
                                CwsExceptionType.InvalidDataFormat,
                                string.Format(
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        Resource.InvalidDataFormat,
                                        new object[] { inputString }));
                }
            }

            // Subfolder entries are built exactly as in BuildContainerItem.
            containerItemTypeItems.ContainerItems = eachAttributeFolder.AttributeFolders.Select(attributeFolder => new { attributeFolder, subFolderId = eachAttributeFolder.Name + "/" + attributeFolder.Name }).Select(r => new ContainerItemSimpleType { Id = r.subFolderId, Name = r.attributeFolder.Name, Description = r.attributeFolder.Description, Type = CwsFolder }).ToArray();

            containerItemTypeItems.HistorianAlarmItems = alarmItems.ToArray();
            containerItemTypeItems.HistorianHistoryItems = historyItems.ToArray();

            containerItem.Items = containerItemTypeItems;
            return containerItem;
        }

        /// <summary>
        /// This method returns customFilterType object with 8 customFields as per CWS schema(DataExchange v1.0)
        /// </summary>
        /// <param name="propertyDictionary"> For all the properties like custom_Filtsers are set </param>
        /// <returns>CustomFilterTypes object</returns>
        private CustomFilterTypes addCustomFiltersToProperties(Dictionary<string, string> propertyDictionary)
        {
            // Copies the properties Custom_Filter1 to Custom_Filter8 into one CustomFilterTypes. A
            // missing key leaves that field unset, and other keys are ignored.
            CustomFilterTypes customField = new CustomFilterTypes();  
            
            if(propertyDictionary.ContainsKey("Custom_Filter1"))
            {
                customField.CustomFilter1 = propertyDictionary["Custom_Filter1"];
            }                

            if(propertyDictionary.ContainsKey("Custom_Filter2"))
            {
                customField.CustomFilter2 = propertyDictionary["Custom_Filter2"];
            }                

            if(propertyDictionary.ContainsKey("Custom_Filter3"))
            {
                customField.CustomFilter3 = propertyDictionary["Custom_Filter3"];
            }
            
            if(propertyDictionary.ContainsKey("Custom_Filter4"))
            {
                customField.CustomFilter4 = propertyDictionary["Custom_Filter4"];
            }

            if(propertyDictionary.ContainsKey("Custom_Filter5"))
            {
                customField.CustomFilter5 = propertyDictionary["Custom_Filter5"];
            }

            if(propertyDictionary.ContainsKey("Custom_Filter6"))
            {
                customField.CustomFilter6 = propertyDictionary["Custom_Filter6"];
            }

            if(propertyDictionary.ContainsKey("Custom_Filter7"))
            {
                customField.CustomFilter7 = propertyDictionary["Custom_Filter7"];
            }
            if(propertyDictionary.ContainsKey("Custom_Filter8"))
            {
                customField.CustomFilter8 = propertyDictionary["Custom_Filter8"];
            }

            return customField;
        }

        /// <summary>
        /// This method returns the string which has all the data used to get the next and previous
        /// data from database server. Pass this MoreDataRef   to GetHistoryRequest
        /// remeber that TimeTo must be mentioned before you recover the history records
        /// u can track record won by maintaining MoreDataRef at client end.
        /// </summary>
        /// <param name="request">GetHistoryRequest type on which  we construct MoreDataRef</param>
        /// <param name="recordId">based on this much recordId we are currently aware of winch record </param>
        /// <param name="totalCount">oatal count of records which told u that how many records u un currently have</param>
        /// <returns>MoreDataRef string type which would be later parsed for situation reacoveryu</returns>
        private static string buildGetHistoryMoreDataRef(GetHistoryRequest request, int recordId, long totalCount)
        {
            // declaring Morredata ref
            string moreDataRef;

            // organizing moreDatRef
            DateTime timeFrom = request.GetHistoryFilter.TimeFrom;
            // Writes 'from,to,offset,total', the four fields validateGetHistoryMoreDataRef
            // expects. The dates are written with DateTime.ToString and read back with
            // DateTime.TryParse, both in the current culture, so both calls must run under the
            // same culture; offset and total are invariant integers.
            moreDataRef = timeFrom.ToString()+ ",";
            moreDataRef = moreDataRef + request.GetHistoryFilter.TimeTo.ToString() + ",";
            moreDataRef = moreDataRef + recordId.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            moreDataRef = moreDataRef + totalCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return moreDataRef;
        }

        /// <summary>
        /// This method also have same funcionality as abaove method
        /// </summary>
        /// <param name="request">GetAlarmHistoryRequest</param>
        /// <param name="recordId">based on this much recordId we are currently aware of winch record </param>
        /// <param name="totalCount">oatal count of records which told u that how many records u un currently have</param>
        /// <returns>string MoreDtaRef</returns>
        private static string buildGetAlarmHistoryMoreDataRef(GetAlarmHistoryRequest request, int recordId, long totalCount)
        {
            // declaring Morredata ref
            string moreDataRef;

            // organizing moreDatRef
            DateTime timeFrom = request.GetAlarmHistoryFilter.TimeFrom;
            // Same four fields for alarm history, read back by validateGetAlarmHistoryMoreDataRef.
            moreDataRef = timeFrom.ToString() + ",";
            moreDataRef = moreDataRef + request.GetAlarmHistoryFilter.TimeTo.ToString() + ",";
            moreDataRef = moreDataRef + recordId.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            moreDataRef = moreDataRef + totalCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return moreDataRef;
        }

        /// <summary>
        /// This method also have same funcionality as abaove method
        /// </summary>
        /// <param name="request">GetAggregatedHistoryRequest</param>
        /// <param name="recordId">based on this much recordId we are currently aware of winch record </param>
        /// <param name="totalCount">oatal count of records which told u that how many records u un currently have</param>
        /// <returns>build string for particular get history request agregated</returns>
        private static string buildGetAggregatedHistoryMoreDataRef(GetAggregatedHistoryRequest request, int recordId, long totalCount)
        {
            // declaring Morredata ref
            string moreDataRef;

            // organizing moreDatRef
            DateTime timeFrom = request.GetHistoryFilter.TimeFrom;
            // Same four fields; validateGetAggregatedHistoryMoreDataRef reads back the dates and
            // the offset and ignores the total.
            moreDataRef = timeFrom.ToString() + ",";
            moreDataRef = moreDataRef + request.GetHistoryFilter.TimeTo.ToString() + ",";
            moreDataRef = moreDataRef + recordId.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
            moreDataRef = moreDataRef + totalCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return moreDataRef;
        }

        /// <summary>
        /// This method decodes the MoreDataRef string to build MOreData 
        /// if base is given much work is not required
        /// </summary>
        /// <param name="oldRequest">GetHistoryRequest which has moreDataRef which needs to be modified</param>
        /// <returns>new request which has valid moredataref </returns>
        private static GetHistoryRequest validateGetHistoryMoreDataRef(GetHistoryRequest oldRequest)
        {
            // Rebuilds the inner history request from 'from,to,offset,total'. The Id is kept,
            // empty dates default to two hours ago and now, unparsable or reversed dates give
            // InvalidReference, and MoreDataRef becomes 'offset,total' for GetHistory to split.
            // Exactly four fields are required.
            string[] parameters = oldRequest.GetHistoryParameter.MoreDataRef.Split(new char[] { ',' });
            GetHistoryRequest request = new GetHistoryRequest();
            request.GetHistoryParameter = new GetHistoryRequestGetHistoryParameter();
            request.GetHistoryParameter.Id = oldRequest.GetHistoryParameter.Id;

            if (parameters.Length == 4)
            {
                request.GetHistoryFilter = new GetHistoryRequestGetHistoryFilter();

                DateTime timeFrom;
                if (String.IsNullOrEmpty(parameters[0]))
                {
                    request.GetHistoryFilter.TimeFrom = DateTime.Now.Subtract(new TimeSpan(DefaultDuration, 0, 0));
                }
                else if (DateTime.TryParse(parameters[0], out timeFrom))
                {
                    request.GetHistoryFilter.TimeFrom = timeFrom;
                }
                else
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                DateTime timeTo;
                if (String.IsNullOrEmpty(parameters[1]))
                {
                    request.GetHistoryFilter.TimeTo = DateTime.Now;
                }
                else if (DateTime.TryParse(parameters[1], out timeTo))
                {
                    request.GetHistoryFilter.TimeTo = timeTo;
                }
                else
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                if (request.GetHistoryFilter.TimeFrom > request.GetHistoryFilter.TimeTo)
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                // The offset and total are not checked here; GetHistory parses them.
                request.GetHistoryParameter.MoreDataRef = parameters[2] + ",";
                request.GetHistoryParameter.MoreDataRef += parameters[3];
            }
            else
            {
                throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
            }

            return request;
        }

        /// <summary>
        /// This method returns new request if the request got by GetAggregatedHistory is
        /// invalid like moreDataRef , TimeStamp etc
        /// </summary>
        /// <param name="oldRequest">This is old request which contatin invlaid mores etc</param>
        /// <returns> New REquest built from Old</returns>
        private static GetAggregatedHistoryRequest validateGetAggregatedHistoryMoreDataRef(GetAggregatedHistoryRequest oldRequest)
        {
            // Rebuilds the aggregated request from the four reference fields, keeping the Id and
            // the client's samplePeriod. An empty start becomes DateTime.MinValue and an empty end
            // becomes now. Unlike the other two decoders, this one does not check the date order;
            // GetAggregatedHistory checks it itself.
            string[] parameters = oldRequest.GetHistoryParameter.MoreDataRef.Split(new char[] { ',' });
            GetAggregatedHistoryRequest request = new GetAggregatedHistoryRequest();
            request.GetHistoryParameter = new GetAggregatedHistoryRequestGetHistoryParameter();
            request.GetHistoryParameter.Id = oldRequest.GetHistoryParameter.Id;

            if (parameters.Length == 4)
            {
                request.GetHistoryFilter = new GetAggregatedHistoryRequestGetHistoryFilter();
                // The period is not in the reference, so the client must resend the same
                // samplePeriod for the page offsets to line up with the first call.
                request.GetHistoryFilter.samplePeriod = oldRequest.GetHistoryFilter.samplePeriod;

                if (String.IsNullOrEmpty(parameters[0]))
                {
                    request.GetHistoryFilter.TimeFrom = DateTime.MinValue;
                }
                else
                {
                    DateTime timeFrom;
                    if (DateTime.TryParse(parameters[0], out timeFrom))
                    {
                        request.GetHistoryFilter.TimeFrom = timeFrom;
                    }
                    else
                    {
                        throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                    }
                }

                if (String.IsNullOrEmpty(parameters[1]))
                {
                    request.GetHistoryFilter.TimeTo = DateTime.Now;
                }
                else
                {
                    DateTime timeTo;
                    if (DateTime.TryParse(parameters[1], out timeTo))
                    {
                        request.GetHistoryFilter.TimeTo = timeTo;
                    }
                    else
                    {
                        throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                    }
                }

                // Only the offset is kept; GetAggregatedHistory recomputes the total in the fourth
                // field from the window and the period.
                request.GetHistoryParameter.MoreDataRef = parameters[2];
            }
            else
            {
                throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
            }

            return request;
        }        


        /// <summary>
        /// This method returns new request if the request got by GetAlarmHistory is
        /// invalid like moreDataRef , TimeStamp etc
        /// </summary>
        /// <param name="oldRequest">This is old request which contatin invlaid mores etc</param>
        /// <returns> New REquest built from Old</returns>
        private static GetAlarmHistoryRequest validateGetAlarmHistoryMoreDataRef(GetAlarmHistoryRequest oldRequest)
        {
            // Same decoding as validateGetHistoryMoreDataRef, applied to the alarm history
            // request: four fields, two-hours-ago and now defaults for empty dates, an order
            // check, and MoreDataRef left as 'offset,total'.
            string[] parameters = oldRequest.GetAlarmHistoryParameter.MoreDataRef.Split(new char[] { ',' });
            GetAlarmHistoryRequest request = new GetAlarmHistoryRequest();
            request.GetAlarmHistoryParameter = new GetAlarmHistoryRequestGetAlarmHistoryParameter();
            request.GetAlarmHistoryParameter.Id = oldRequest.GetAlarmHistoryParameter.Id;

            if (parameters.Length == 4)
            {
                request.GetAlarmHistoryFilter = new GetAlarmHistoryRequestGetAlarmHistoryFilter();

                DateTime timeFrom;
                if (String.IsNullOrEmpty(parameters[0]))
                {
                    request.GetAlarmHistoryFilter.TimeFrom = DateTime.Now.Subtract(new TimeSpan(DefaultDuration, 0, 0));
                }
                else if (DateTime.TryParse(parameters[0], out timeFrom))
                {
                    request.GetAlarmHistoryFilter.TimeFrom = timeFrom;
                }
                else
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                DateTime timeTo;
                if (String.IsNullOrEmpty(parameters[1]))
                {
                    request.GetAlarmHistoryFilter.TimeTo = DateTime.Now;
                }
                else if (DateTime.TryParse(parameters[1], out timeTo))
                {
                    request.GetAlarmHistoryFilter.TimeTo = timeTo;
                }
                else
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                if (request.GetAlarmHistoryFilter.TimeFrom > request.GetAlarmHistoryFilter.TimeTo)
                {
                    throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
                }

                request.GetAlarmHistoryParameter.MoreDataRef = parameters[2] + ",";
                request.GetAlarmHistoryParameter.MoreDataRef += parameters[3];
            }
            else
            {
                throw GetCustomException(CwsExceptionType.InvalidReference, String.Empty);
            }

            return request;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the resources held by this instance
        /// </summary>
        /// <param name="disposing">true when called from Dispose</param>
        
        protected virtual void Dispose(bool disposing)
        {
            // Only the time-series reader is disposed; the alarm access layer and the validator
            // passed in are left alone.
            if (disposing)
            {
                // Dispose of timeSeries member object
                if (this._timeSeries != null)
                {
                    this._timeSeries.Dispose();
                }
            }
        }

        /// <summary>
        /// Called from client explicitly to call dispose
        /// </summary>
        public void Dispose()
        {            
            Dispose(true);

            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
