/*
 * These are plain property bags carried inside the message contracts of DataExchangeInterface;
 * none of them holds any logic. None carries serializer attributes, so under WCF's default
 * serializer each public read-write property becomes an element named exactly like the property,
 * written in alphabetical order, in a namespace built from the CLR namespace. Renaming, even just
 * a change of letter case, therefore changes the wire format. Nested class names join the parent
 * class name with the property name they fill. Most values are strings, so the serializer accepts
 * any text in them; only the DateTime, bool and int members are typed.
 */
namespace JaldeMex.Historian.CwsDataAccess
{
    using System;

    // The request, response and data types that the data exchange operations carry inside their
    // message contracts

    public class GetWebServiceInformationResponse
    {
        /// <summary>
        /// A null array is written as a nil element, not as an empty list, so null and an empty
        /// array look different to clients.
        /// </summary>
        public string[] GetWebServiceInformationSupportedOperations { get; set; }
        public GetWebServiceInformationResponseGetWebServiceInformationVersion GetWebServiceInformationVersion { get; set; }
    }

    public class GetWebServiceInformationResponseGetWebServiceInformationVersion
    {
        /// <summary>
        /// The version fields are strings, so nothing here parses them or compares them as numbers.
        /// </summary>
        public string UsedNameSpace { get; set; }
        public string MajorVersion { get; set; }
        public string MinorVersion { get; set; }
    }

    public class ErrorResultType
    {
        /// <summary>
        /// Used in arrays placed beside the item arrays of the container and item responses, so one
        /// response can carry results and errors together.
        /// </summary>
        public string Id { get; set; }
        public string Message { get; set; }
    }

    public class GetContainerItemsRequest
    {
        public string[] GetContainerItemsIds { get; set; }
    }

    public class GetContainerItemsResponse
    {
        public ContainerItemType[] GetContainerItemsItems { get; set; }
        /// <summary>
        /// The results array and the errors array are independent; either one, or both, may be null
        /// or empty.
        /// </summary>
        public ErrorResultType[] GetContainerItemsErrorResults { get; set; }
    }

    public class ContainerItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// A single object holding three typed arrays, not an array itself. A response can mix
        /// container, alarm and history children under one container.
        /// </summary>
        public ContainerItemTypeItems Items { get; set; }
    }

    public class ContainerItemTypeItems
    {
        /// <summary>
        /// ContainerItemSimpleType has no Items property, so a child container is described flat
        /// and the tree goes only one level deep in each response.
        /// </summary>
        public ContainerItemSimpleType[] ContainerItems { get; set; }
        public AlarmItemType[] AlarmItems { get; set; }
        public HistoryItemType[] HistoryItems { get; set; }
    }

    public class ContainerItemSimpleType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }

    public class GetHistorianContainerItemsRequest
    {
        public string[] GetContainerItemsIds { get; set; }
    }

    public class GetHistorianContainerItemsResponse
    {
        /// <summary>
        /// The element names of this response differ in word order from those of
        /// GetContainerItemsResponse, so clients must match each one exactly as written.
        /// </summary>
        public ContainerItemHistorianType[] GetContainerHistorianItems { get; set; }
        public ErrorResultType[] GetContainerItemsHistorianErrorResults { get; set; }
    }

    public class ContainerItemHistorianType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public ContainerItemHistorianTypeItems Items { get; set; }
    }

    public class ContainerItemHistorianTypeItems
    {
        public ContainerItemSimpleType[] ContainerItems { get; set; }
        public HistorianAlarmItemType[] HistorianAlarmItems { get; set; }
        public HistorianHistoryItemType[] HistorianHistoryItems { get; set; }
    }

    public class AlarmItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        /// <summary>
        /// The link to a value item is kept as a plain id string. Nothing in these types resolves
        /// it.
        /// </summary>
        public string ValueItemId { get; set; }
    }

    public class HistoryItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Unit { get; set; }
        public string ValueItemId { get; set; }
    }

    public class ValueItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Writeable and State are strings, not bool or enum, so any text passes through the
        /// serializer unchecked.
        /// </summary>
        public string Writeable { get; set; }
        public string State { get; set; }
    }

    public class HistorianAlarmItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public string Item { get; set; }
        public string EquipmentPath { get; set; }
    }

    public class HistorianHistoryItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Unit { get; set; }
        public string HistorianValueItemId { get; set; }
        public string TagItem { get; set; }
        public string EquipmentPath { get; set; }
        /// <summary>
        /// Each history item can carry several CustomFilterTypes entries, each entry with eight
        /// fixed slots.
        /// </summary>
        public CustomFilterTypes[] CustomField { get; set; }
    }

    public class HistorianValueItemType
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string Unit { get; set; }
        public string Writeable { get; set; }
        public string State { get; set; }
        public string TagItem { get; set; }
        public CustomFilterTypes[] CustomField { get; set; }
    }

    /// <summary>
    /// Eight fixed string slots. A null slot is still written, as a nil element, because the
    /// default serializer emits default values.
    /// </summary>
    public class CustomFilterTypes
    {
        public string CustomFilter1 { get; set; }
        public string CustomFilter2 { get; set; }
        public string CustomFilter3 { get; set; }
        public string CustomFilter4 { get; set; }
        public string CustomFilter5 { get; set; }
        public string CustomFilter6 { get; set; }
        public string CustomFilter7 { get; set; }
        public string CustomFilter8 { get; set; }
    }

    public class GetItemsRequest
    {
        public string[] GetItemsIds { get; set; }
    }

    public class GetItemsResponse
    {
        /// <summary>
        /// An object with separate alarm, history and value arrays, so a client must read all three
        /// to see every item found.
        /// </summary>
        public ArrayOfItemType GetItemsItems { get; set; }
        public ErrorResultType[] GetItemsErrorResults { get; set; }
    }

    public class ArrayOfItemType
    {
        public AlarmItemType[] AlarmItems { get; set; }
        public HistoryItemType[] HistoryItems { get; set; }
        public ValueItemType[] ValueItems { get; set; }
    }

    public class GetItemsHistorianRequest
    {
        public string[] GetItemsIds { get; set; }
    }

    public class GetItemsHistorianResponse
    {
        /// <summary>
        /// This response reuses the property name GetItemsErrorResults from GetItemsResponse. Only
        /// the items element differs between the two responses.
        /// </summary>
        public ArrayOfHistorianItemType GetItemsHistorianItems { get; set; }
        public ErrorResultType[] GetItemsErrorResults { get; set; }
    }

    public class ArrayOfHistorianItemType
    {
        public HistorianHistoryItemType[] HistorianHistoryItems { get; set; }
        public HistorianValueItemType[] HistorianValueItems { get; set; }
    }

    public class GetHistoryRequest
    {
        public GetHistoryRequestGetHistoryParameter GetHistoryParameter { get; set; }
        /// <summary>
        /// Both members are references, so each may be null when the client omits it.
        /// </summary>
        public GetHistoryRequestGetHistoryFilter GetHistoryFilter { get; set; }
    }

    public class GetHistoryRequestGetHistoryParameter
    {
        public string Id { get; set; }
        public string MoreDataRef { get; set; }
    }

    public class GetHistoryRequestGetHistoryFilter
    {
        /// <summary>
        /// Non-nullable, so an omitted element leaves DateTime.MinValue. The DateTimeKind follows
        /// the sent text: a trailing Z gives Utc, an offset gives Local, and neither gives
        /// Unspecified.
        /// </summary>
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class GetHistoryResponse
    {
        public HistoryResponseStatusType GetHistoryResponseStatus { get; set; }
        public HistoryRecordsType GetHistoryHistoryRecords { get; set; }
    }

    public class HistoryResponseStatusType
    {
        /// <summary>
        /// Defaults to false when not set. The status also returns a MoreDataRef string of the same
        /// type as the request parameter's MoreDataRef, so the value can be sent back unchanged.
        /// </summary>
        public bool MoreDataAvailable { get; set; }
        public string MoreDataRef { get; set; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class HistoryRecordsType
    {
        public string ValueItemId { get; set; }
        /// <summary>
        /// Type and Unit are given once here for the whole List rather than on each record.
        /// </summary>
        public string Type { get; set; }
        public string Unit { get; set; }
        public HistoryRecordType[] List { get; set; }
    }

    public class HistoryRecordType
    {
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Record values travel as text, together with their own State string, whatever the Type
        /// named on the enclosing HistoryRecordsType.
        /// </summary>
        public string Value { get; set; }
        public string State { get; set; }
    }

    public class GetAggregatedHistoryRequest
    {
        /// <summary>
        /// Has the same fields as GetHistoryRequestGetHistoryParameter but is a separate CLR type,
        /// so the two do not share a contract name.
        /// </summary>
        public GetAggregatedHistoryRequestGetHistoryParameter GetHistoryParameter { get; set; }
        public GetAggregatedHistoryRequestGetHistoryFilter GetHistoryFilter { get; set; }
    }

    public class GetAggregatedHistoryRequestGetHistoryParameter
    {
        public string Id { get; set; }
        public string MoreDataRef { get; set; }
    }

    public class GetAggregatedHistoryRequestGetHistoryFilter
    {
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
        /// <summary>
        /// Lower-case, so the element is named samplePeriod. It is a string, so no period format is
        /// enforced by these types.
        /// </summary>
        public string samplePeriod { get; set; }
    }

    public class GetAggregatedHistoryResponse
    {
        public HistoryResponseStatusType GetHistoryResponseStatus { get; set; }
        /// <summary>
        /// The status type is shared with GetHistoryResponse; only the records type differs.
        /// </summary>
        public AggregatedHistoryRecordsType GetAggregatedHistoryHistoryRecords { get; set; }
    }

    public class AggregatedHistoryRecordsType
    {
        public string ValueItemId { get; set; }
        public AggregatedHistoryRecordType[] List { get; set; }
    }

    public class AggregatedHistoryRecordType
    {
        public DateTime IntervalStart { get; set; }
        public DateTime IntervalEnd { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// The statistics are strings; only GoodSamplesCount is numeric, and it is 0 when left
        /// unset.
        /// </summary>
        public string MinValue { get; set; }
        public string MaxValue { get; set; }
        public string Average { get; set; }
        public string FirstValue { get; set; }
        public string LastValue { get; set; }
        public string StandardDeviation { get; set; }
        public string Variance { get; set; }
        public int GoodSamplesCount { get; set; }
    }

    public class GetAlarmHistoryRequest
    {
        public GetAlarmHistoryRequestGetAlarmHistoryParameter GetAlarmHistoryParameter { get; set; }
        public GetAlarmHistoryRequestGetAlarmHistoryFilter GetAlarmHistoryFilter { get; set; }
    }

    public class GetAlarmHistoryRequestGetAlarmHistoryParameter
    {
        public string Id { get; set; }
        public string MoreDataRef { get; set; }
    }

    public class GetAlarmHistoryRequestGetAlarmHistoryFilter
    {
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class GetAlarmHistoryResponse
    {
        /// <summary>
        /// The alarm status has the same four fields as HistoryResponseStatusType but its own type
        /// and contract name.
        /// </summary>
        public AlarmHistoryResponseStatusType GetAlarmHistoryResponseStatus { get; set; }
        public AlarmHistoryRecordsType GetAlarmHistoryHistoryRecords { get; set; }
    }

    public class AlarmHistoryResponseStatusType
    {
        public bool MoreDataAvailable { get; set; }
        public string MoreDataRef { get; set; }
        public DateTime TimeFrom { get; set; }
        public DateTime TimeTo { get; set; }
    }

    public class AlarmHistoryRecordsType
    {
        public AlarmHistoryRecordType[] List { get; set; }
    }

    public class AlarmHistoryRecordType
    {
        public string State { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string Area { get; set; }
        public string Category { get; set; }
        public DateTime OnTimeStamp { get; set; }
        /// <summary>
        /// All three timestamps are non-nullable, so a record always sends some value for each; one
        /// left unset goes out as DateTime.MinValue.
        /// </summary>
        public DateTime AckTimeStamp { get; set; }
        public DateTime OffTimeStamp { get; set; }
    }

    public class GetAlarmEventTypesResponse
    {
        public string[] GetAlarmEventTypesTypes { get; set; }
    }

    public class GetAlarmEventsRequest
    {
        public GetAlarmEventsRequestGetAlarmEventsFilter GetAlarmEventsFilter { get; set; }
        public GetAlarmEventsRequestGetAlarmEventsParameter GetAlarmEventsParameter { get; set; }
    }

    public class GetAlarmEventsRequestGetAlarmEventsFilter
    {
        /// <summary>
        /// Priority bounds are strings, so the serializer takes any text. The Types array may be
        /// null or empty.
        /// </summary>
        public string PriorityFrom { get; set; }
        public string PriorityTo { get; set; }
        public string[] Types { get; set; }
    }

    public class GetAlarmEventsRequestGetAlarmEventsParameter
    {
        public string MoreDataRef { get; set; }
    }

    public class GetAlarmEventsResponse
    {
        public AlarmResponseStatusType GetAlarmEventsResponseStatus { get; set; }
        public AlarmEventsType[] GetAlarmEventsAlarmEvents { get; set; }
    }

    public class GetUpdatedAlarmEventsRequest
    {
        public GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsFilter GetUpdatedAlarmEventsFilter { get; set; }
        public GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsParameter GetUpdatedAlarmEventsParameter { get; set; }
    }

    public class GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsFilter
    {
        public string PriorityFrom { get; set; }
        public string PriorityTo { get; set; }
        public string[] Types { get; set; }
    }

    public class GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsParameter
    {
        /// <summary>
        /// LastUpdate is a string here and in AlarmResponseStatusType, so a returned value can be
        /// passed back unchanged in the next request.
        /// </summary>
        public string LastUpdate { get; set; }
        public string MoreDataRef { get; set; }
    }

    public class GetUpdatedAlarmEventsResponse
    {
        public AlarmResponseStatusType GetUpdatedAlarmEventsResponseStatus { get; set; }
        public AlarmEventsType[] GetUpdatedAlarmEventsAlarmEvents { get; set; }
    }

    public class AlarmResponseStatusType
    {
        public bool MoreDataAvailable { get; set; }
        /// <summary>
        /// Both flags default to false when not set.
        /// </summary>
        public bool NeedsRefresh { get; set; }
        public string LastUpdate { get; set; }
        public string MoreDataRef { get; set; }
    }

    public class AlarmEventsType
    {
        /// <summary>
        /// Spelled ID, while other types use Id. XML element names are case-sensitive, so the two
        /// are not interchangeable.
        /// </summary>
        public string ID { get; set; }
        public string SourceID { get; set; }
        public string SourceName { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
        public string Priority { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Acknowledgeable is text, not bool. The two timestamps are non-nullable and default to
        /// DateTime.MinValue.
        /// </summary>
        public string Acknowledgeable { get; set; }
        public DateTime TimeStampOccurrence { get; set; }
        public DateTime TimeStampTransition { get; set; }
    }
}
