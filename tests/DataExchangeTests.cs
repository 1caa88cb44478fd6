// The signed-in user is kept in one static field, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace JaldeMex.Historian.CwsDataAccess.Tests
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.ServiceModel;
    using System.Xml.Linq;
    using Xunit;

    /// <summary>
    /// One test a job, through DataExchange over the stand-in's sample data, signed in as the host
    /// signs callers in.
    /// </summary>
    public class DataExchangeTests
    {
        /// <summary>
        /// Item ids in the requests are this folder path plus "/" and an attribute name, with a
        /// "HistoryItem_", "AlarmItem_" or "ValueItem_" prefix in front.
        /// </summary>
        internal const string Pump1 = "Published Information/Plant/Pump1";

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// DataExchange.
        /// </summary>
        private readonly DataExchange _service = new DataExchange();

        /// <summary>
        /// Runs before each test, because xUnit builds a new instance each time. Every test
        /// therefore calls the service as "operator".
        /// </summary>
        public DataExchangeTests()
        {
            new CustomUserNameValidator().Validate("operator", "plant");
        }

        /// <summary>
        /// All sample times used by the tests fall on the one day fixed here. At(2, 5), for
        /// example, is 02:05 that day, with DateTimeKind.Unspecified.
        /// </summary>
        internal static DateTime At(int hour, int minute = 0)
        {
            return new DateTime(2026, 3, 1, hour, minute, 0);
        }

        /// <summary>
        /// Joins three levels of fault code names, for example
        /// "Sender/SCWS/OPERATION_NOT_SUPPORTED". A fault with fewer than two levels of subcode
        /// throws NullReferenceException here instead.
        /// </summary>
        internal static string Code(FaultException fault)
        {
            return fault.Code.Name + "/" + fault.Code.SubCode.Name + "/" + fault.Code.SubCode.SubCode.Name;
        }

        /// <summary>
        /// Reads the message from the service assembly's resources in the current UI culture, so
        /// the assertions follow whatever text the resource holds rather than a literal.
        /// </summary>
        internal static string Text(string name)
        {
            return new ResourceManager("JaldeMex.Historian.CwsDataAccess.Properties.Resource", typeof(DataExchange).Assembly).GetString(name);
        }

        /// <summary>
        /// Leave moreDataRef null for a first page. Later pages pass the MoreDataRef that the
        /// previous response returned.
        /// </summary>
        internal static GetHistoryRequest1 History(string id, DateTime from, DateTime to, string moreDataRef = null)
        {
            return new GetHistoryRequest1
            {
                GetHistoryRequest = new GetHistoryRequest
                {
                    GetHistoryParameter = new GetHistoryRequestGetHistoryParameter { Id = id, MoreDataRef = moreDataRef },
                    GetHistoryFilter = new GetHistoryRequestGetHistoryFilter { TimeFrom = from, TimeTo = to }
                }
            };
        }

        /// <summary>
        /// Always asks for the Flow tag of Pump1 with samplePeriod "120". In
        /// GetAggregatedHistoryPagesThroughIntervals each interval is expected to start 120 minutes
        /// after the one before.
        /// </summary>
        internal static GetAggregatedHistoryRequest1 Aggregated(DateTime from, DateTime to, string moreDataRef = null)
        {
            return new GetAggregatedHistoryRequest1
            {
                GetAggregatedHistoryRequest = new GetAggregatedHistoryRequest
                {
                    GetHistoryParameter = new GetAggregatedHistoryRequestGetHistoryParameter { Id = "HistoryItem_" + Pump1 + "/Flow", MoreDataRef = moreDataRef },
                    GetHistoryFilter = new GetAggregatedHistoryRequestGetHistoryFilter { TimeFrom = from, TimeTo = to, samplePeriod = "120" }
                }
            };
        }

        /// <summary>
        /// Priority bounds are passed as strings. A null types array is expected to let alarms of
        /// any type through: the unfiltered call returns Trip next to the Analog alarms.
        /// </summary>
        internal static GetAlarmEventsRequest1 AlarmEvents(string priorityFrom, string priorityTo, string[] types, string moreDataRef = null)
        {
            return new GetAlarmEventsRequest1
            {
                GetAlarmEventsRequest = new GetAlarmEventsRequest
                {
                    GetAlarmEventsFilter = new GetAlarmEventsRequestGetAlarmEventsFilter { PriorityFrom = priorityFrom, PriorityTo = priorityTo, Types = types },
                    GetAlarmEventsParameter = new GetAlarmEventsRequestGetAlarmEventsParameter { MoreDataRef = moreDataRef }
                }
            };
        }

        /// <summary>
        /// lastUpdate is a text timestamp; the test below passes it in ISO 8601 form.
        /// </summary>
        internal static GetUpdatedAlarmEventsRequest1 UpdatedAlarmEvents(string lastUpdate, string moreDataRef = null)
        {
            return new GetUpdatedAlarmEventsRequest1
            {
                GetUpdatedAlarmEventsRequest = new GetUpdatedAlarmEventsRequest
                {
                    GetUpdatedAlarmEventsParameter = new GetUpdatedAlarmEventsRequestGetUpdatedAlarmEventsParameter { LastUpdate = lastUpdate, MoreDataRef = moreDataRef }
                }
            };
        }

        /// <summary>
        /// Copies the first three samples of a tag or alarm in the stand-in's data into the last two
        /// hours, the window of a request without a filter, while the check runs.
        /// </summary>
        private static void WithRecentSamples(string kind, string name, Action check)
        {
            // The cached user comes from the sign-in in the constructor. Its type's assembly and
            // namespace are used to find the internal Store class by reflection.
            Type user = new CustomUserNameValidator().CachedUser().GetType();
            // Store caches one XElement in a static field. Samples added to it here are therefore
            // what the service reads during check.
            XElement data = (XElement)user.Assembly.GetType(user.Namespace + ".Store").GetProperty("Document", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Single throws unless exactly one element of that kind, in any data source, carries
            // this name.
            XElement owner = data.Descendants(kind).Single(e => (string)e.Attribute("name") == name);
            // new XElement(s) makes a deep copy, so the original samples keep their times.
            XElement[] recent = owner.Elements("sample").Take(3).Select(s => new XElement(s)).ToArray();
            for (int i = 0; i < recent.Length; i++)
            {
                // With i = 0, 1 and 2 the copies land at now minus 100, 90 and 80 minutes. All
                // three fall inside the last two hours and before now.
                recent[i].SetAttributeValue("time", DateTime.Now.AddMinutes(10 * i - 100));
            }

            // The copies go after the existing samples. Store.Samples orders by time, so their
            // position in the document does not matter.
            owner.Add(recent);
            try
            {
                check();
            }
            finally
            {
                // Removes the copies from the shared document even when an assertion fails.
                // Without this, later tests would read the extra recent samples.
                recent.Remove();
            }
        }

        [Fact]
        public void GetWebServiceInformationListsOperationsAndNamespace()
        {
            GetWebServiceInformationResponse info = _service.GetWebServiceInformation(new GetWebServiceInformationRequest1()).GetWebServiceInformationResponse;

            // The supported operations are compared in this exact order.
            Assert.Equal(new[] { "GetWebServiceInformation", "GetContainerItems", "GetHistory", "GetAggregatedHistory", "GetAlarmEventTypes", "GetAlarmEvents", "GetUpdatedAlarmEvents" }, info.GetWebServiceInformationSupportedOperations);
            Assert.Equal("http://www.vendor.example/common/dataexchange/2011/05", info.GetWebServiceInformationVersion.UsedNameSpace);
        }

        [Fact]
        public void GetContainerItemsWalksFromTheRootToAFolder()
        {
            // A null id asks for the root folder.
            ContainerItemType root = Containers(null);
            Assert.Equal("Published Information", root.Id);
            Assert.Empty(root.Items.HistoryItems);
            ContainerItemSimpleType plant = Assert.Single(root.Items.ContainerItems);
            // Id is the full path including the root's name, Name is the last segment, and Type is
            // "folder".
            Assert.Equal(new[] { "Published Information/Plant", "Plant", "folder" }, new[] { plant.Id, plant.Name, plant.Type });

            ContainerItemType folder = Containers(plant.Id);
            Assert.Equal(new[] { Pump1, "Published Information/Plant/Tank1" }, folder.Items.ContainerItems.Select(c => c.Id));

            ContainerItemType pump = Containers(folder.Items.ContainerItems[0].Id);
            // History items are listed as name and type pairs, in the order the test fixes.
            Assert.Equal(new[] { "Flow:double", "Running:boolean", "Speed:long" }, pump.Items.HistoryItems.Select(h => h.Name + ":" + h.Type));
            // The alarm item ids here are the bare folder path plus the name, without the
            // "AlarmItem_" prefix that GetAlarmEvents puts on its IDs.
            Assert.Equal(new[] { Pump1 + "/HighFlow", Pump1 + "/Trip" }, pump.Items.AlarmItems.Select(a => a.Id));
        }

        /// <summary>
        /// Sends exactly one id and fails unless exactly one container comes back.
        /// </summary>
        private ContainerItemType Containers(string id)
        {
            GetContainerItemsRequest1 request = new GetContainerItemsRequest1 { GetContainerItemsRequest = new GetContainerItemsRequest { GetContainerItemsIds = new[] { id } } };
            return Assert.Single(_service.GetContainerItems(request).GetContainerItemsResponse.GetContainerItemsItems);
        }

        [Fact]
        public void GetHistorianContainerItemsGivesTagItemsAndEquipmentPaths()
        {
            GetHistorianContainerItemsRequest1 request = new GetHistorianContainerItemsRequest1 { GetHistorianContainerItemsRequest = new GetHistorianContainerItemsRequest { GetContainerItemsIds = new[] { Pump1 } } };
            ContainerItemHistorianType pump = Assert.Single(_service.GetHistorianContainerItems(request).GetHistorianContainerItemsResponse.GetContainerHistorianItems);

            // TagItem and Item are the store's tag and alarm names, not the published attribute
            // names.
            Assert.Equal(new[] { "P1_FLOW", "P1_RUN", "P1_SPEED" }, pump.Items.HistorianHistoryItems.Select(h => h.TagItem));
            Assert.Equal(new[] { "P1_FLOW_HI", "P1_TRIP" }, pump.Items.HistorianAlarmItems.Select(a => a.Item));
            // EquipmentPath is the folder path below the root, joined with dots.
            Assert.All(pump.Items.HistorianHistoryItems, h => Assert.Equal("Plant.Pump1", h.EquipmentPath));
        }

        [Fact]
        public void GetItemsHistorianDescribesAHistoryItem()
        {
            GetItemsHistorianRequest1 request = new GetItemsHistorianRequest1 { GetItemsHistorianRequest = new GetItemsHistorianRequest { GetItemsIds = new[] { "HistoryItem_" + Pump1 + "/Flow" } } };
            GetItemsHistorianResponse response = _service.GetItemsHistorian(request).GetItemsHistorianResponse;

            HistorianHistoryItemType item = Assert.Single(response.GetItemsHistorianItems.HistorianHistoryItems);
            Assert.Equal(new[] { "double", "P1_FLOW", "ValueItem_" + Pump1 + "/Flow" }, new[] { item.Type, item.TagItem, item.HistorianValueItemId });
            // Only the first two custom filters are set for Flow; the third is expected to be
            // null.
            Assert.Equal(new[] { "Process", "Flow", null }, new[] { item.CustomField[0].CustomFilter1, item.CustomField[0].CustomFilter2, item.CustomField[0].CustomFilter3 });
            Assert.Equal("P1_FLOW", Assert.Single(response.GetItemsHistorianItems.HistorianValueItems).TagItem);
            // An id that resolves gives no entry in the error results.
            Assert.Empty(response.GetItemsErrorResults);
        }

        [Fact]
        public void ServiceImplementationGetItemsPairsEachItemWithAValueItem()
        {
            // Calls ServiceImplementation directly, because DataExchange.GetItems faults with
            // OPERATION_NOT_SUPPORTED (see the last test).
            GetItemsRequest1 request = new GetItemsRequest1 { GetItemsRequest = new GetItemsRequest { GetItemsIds = new[] { "AlarmItem_" + Pump1 + "/Trip", "HistoryItem_" + Pump1 + "/Speed" } } };
            ArrayOfItemType items = new ServiceImplementation().GetItems(request).GetItemsItems;

            AlarmItemType alarm = Assert.Single(items.AlarmItems);
            Assert.Equal(new[] { "AlarmItem_" + Pump1 + "/Trip", "ValueItem_" + Pump1 + "/Trip" }, new[] { alarm.Id, alarm.ValueItemId });
            HistoryItemType history = Assert.Single(items.HistoryItems);
            Assert.Equal(new[] { "HistoryItem_" + Pump1 + "/Speed", "long" }, new[] { history.Id, history.Type });
            // One value item comes back for each requested item, in request order: Trip first,
            // then Speed.
            Assert.Equal(new[] { "Trip:boolean", "Speed:long" }, items.ValueItems.Select(v => v.Name + ":" + v.Type));
        }

        [Fact]
        public void GetHistoryPagesThroughATagsSamples()
        {
            // Samples 00:00 to 03:00 hold four records; the first page is expected to carry two of
            // them and flag more data.
            GetHistoryResponse first = _service.GetHistory(History("HistoryItem_" + Pump1 + "/Flow", At(0), At(3))).GetHistoryResponse;
            Assert.True(first.GetHistoryResponseStatus.MoreDataAvailable);
            Assert.Equal(new[] { "Pump1.Flow", "Double" }, new[] { first.GetHistoryHistoryRecords.ValueItemId, first.GetHistoryHistoryRecords.Type });
            Assert.Equal(new[] { "10:0", "12:0" }, first.GetHistoryHistoryRecords.List.Select(r => r.Value + ":" + r.State));

            // The filter here is 00:00 to 00:00 on purpose. Records at 02:00 and 03:00 are still
            // expected, so the window must come from MoreDataRef, not from the filter.
            GetHistoryResponse next = _service.GetHistory(History("HistoryItem_" + Pump1 + "/Flow", At(0), At(0), first.GetHistoryResponseStatus.MoreDataRef)).GetHistoryResponse;
            Assert.False(next.GetHistoryResponseStatus.MoreDataAvailable);
            // "11:2" is the 02:00 sample, carrying a state other than 0.
            Assert.Equal(new[] { "11:2", "13:0" }, next.GetHistoryHistoryRecords.List.Select(r => r.Value + ":" + r.State));
            Assert.Equal(new[] { At(2), At(3) }, next.GetHistoryHistoryRecords.List.Select(r => r.TimeStamp));

            // Without TimeTo the window ends now, and the next page keeps that end.
            GetHistoryResponse open = _service.GetHistory(History("HistoryItem_" + Pump1 + "/Flow", At(21), DateTime.MinValue)).GetHistoryResponse;
            // The expected 23:00 record on the second page assumes the clock has passed 23:00 of
            // that day.
            GetHistoryResponse openNext = _service.GetHistory(History("HistoryItem_" + Pump1 + "/Flow", At(0), At(0), open.GetHistoryResponseStatus.MoreDataRef)).GetHistoryResponse;
            Assert.Equal(At(23), Assert.Single(openNext.GetHistoryHistoryRecords.List).TimeStamp);

            // Without a filter the window is the last two hours, and the next page keeps it.
            WithRecentSamples("tag", "Pump1.Flow", () =>
            {
                GetHistoryRequest1 request = History("HistoryItem_" + Pump1 + "/Flow", At(0), At(0));
                // With no filter at all, only the recent copies added by WithRecentSamples fall in
                // the window.
                request.GetHistoryRequest.GetHistoryFilter = null;
                // The first call is made only for its MoreDataRef; the same request then asks for
                // page two.
                request.GetHistoryRequest.GetHistoryParameter.MoreDataRef = _service.GetHistory(request).GetHistoryResponse.GetHistoryResponseStatus.MoreDataRef;
                // Of the three copies, only the last, with value 11, is expected alone on the
                // second page.
                Assert.Equal("11", Assert.Single(_service.GetHistory(request).GetHistoryResponse.GetHistoryHistoryRecords.List).Value);
            });
        }

        [Fact]
        public void GetAggregatedHistoryPagesThroughIntervals()
        {
            // 00:00 to 08:00 at 120 minutes gives four intervals, and the first page holds two of
            // them. The interval from 00:00 to 02:00 has 10 and 12, so min 10, max 12, average 11
            // and count 2.
            GetAggregatedHistoryResponse first = _service.GetAggregatedHistory(Aggregated(At(0), At(8))).GetAggregatedHistoryResponse;
            Assert.True(first.GetHistoryResponseStatus.MoreDataAvailable);
            // The interval from 02:00 to 04:00 counts only 13. The 11 at 02:00 is left out, just
            // as ReadAggregated keeps only samples with quality 192 and a double value.
            Assert.Equal(new[] { "10 12 11 2 double", "13 13 13 1 double" }, first.GetAggregatedHistoryHistoryRecords.List.Select(Summary));
            Assert.Equal(At(2), first.GetAggregatedHistoryHistoryRecords.List[1].IntervalStart);

            GetAggregatedHistoryResponse next = _service.GetAggregatedHistory(Aggregated(At(0), At(8), first.GetHistoryResponseStatus.MoreDataRef)).GetAggregatedHistoryResponse;
            Assert.False(next.GetHistoryResponseStatus.MoreDataAvailable);
            // Interval 04:00 to 06:00 has 14 and 16, averaging 15; interval 06:00 to 08:00 has the
            // single good sample 15.5.
            Assert.Equal(new[] { "14 16 15 2 double", "15.5 15.5 15.5 1 double" }, next.GetAggregatedHistoryHistoryRecords.List.Select(Summary));
        }

        private static string Summary(AggregatedHistoryRecordType r)
        {
            // Builds min, max, average, good sample count and type, separated by spaces.
            return r.MinValue + " " + r.MaxValue + " " + r.Average + " " + r.GoodSamplesCount + " " + r.Type;
        }

        [Fact]
        public void GetAlarmHistoryPagesThroughAnAlarmsRecords()
        {
            GetAlarmHistoryRequest1 request = new GetAlarmHistoryRequest1
            {
                GetAlarmHistoryRequest = new GetAlarmHistoryRequest
                {
                    GetAlarmHistoryParameter = new GetAlarmHistoryRequestGetAlarmHistoryParameter { Id = "AlarmItem_" + Pump1 + "/HighFlow" },
                    GetAlarmHistoryFilter = new GetAlarmHistoryRequestGetAlarmHistoryFilter { TimeFrom = At(0), TimeTo = At(6) }
                }
            };
            // Between 00:00 and 06:00 HighFlow has three records, and the first page is expected
            // to hold one.
            GetAlarmHistoryResponse first = _service.GetAlarmHistory(request).GetAlarmHistoryResponse;
            Assert.True(first.GetAlarmHistoryResponseStatus.MoreDataAvailable);
            AlarmHistoryRecordType raised = Assert.Single(first.GetAlarmHistoryHistoryRecords.List);
            // The raised record was acknowledged at 01:10 and has not gone off yet, so
            // OffTimeStamp is DateTime.MinValue.
            Assert.Equal(new[] { At(1), At(1, 10), DateTime.MinValue }, new[] { raised.OnTimeStamp, raised.AckTimeStamp, raised.OffTimeStamp });
            Assert.Equal(new[] { "HIGH", "Pumps", "Process", "Check the feed valve", "Feed flow above limit" }, new[] { raised.State, raised.Area, raised.Category, raised.Comment, raised.Description });

            request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef = first.GetAlarmHistoryResponseStatus.MoreDataRef;
            GetAlarmHistoryResponse next = _service.GetAlarmHistory(request).GetAlarmHistoryResponse;
            Assert.False(next.GetAlarmHistoryResponseStatus.MoreDataAvailable);
            Assert.Equal(new[] { "OFF", "HIGH" }, next.GetAlarmHistoryHistoryRecords.List.Select(r => r.State));
            // The OFF record carries its own acknowledgement at 01:30 and the off time 05:00.
            Assert.Equal(new[] { At(1, 30), At(5) }, new[] { next.GetAlarmHistoryHistoryRecords.List[0].AckTimeStamp, next.GetAlarmHistoryHistoryRecords.List[0].OffTimeStamp });
            Assert.Equal(At(5), next.GetAlarmHistoryHistoryRecords.List[1].OnTimeStamp);

            // Without TimeTo the window ends now, and the next page keeps that end.
            request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef = null;
            request.GetAlarmHistoryRequest.GetAlarmHistoryFilter.TimeTo = DateTime.MinValue;
            request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef = _service.GetAlarmHistory(request).GetAlarmHistoryResponse.GetAlarmHistoryResponseStatus.MoreDataRef;
            // Expects the same second page as the bounded query, which assumes the clock has
            // passed 05:00 of that day.
            Assert.Equal(new[] { "OFF", "HIGH" }, _service.GetAlarmHistory(request).GetAlarmHistoryResponse.GetAlarmHistoryHistoryRecords.List.Select(r => r.State));

            // Without a filter the window is the last two hours, and the next page keeps it.
            WithRecentSamples("alarm", "HighFlow", () =>
            {
                // Cleared again so that the unfiltered query starts from its own first page.
                request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef = null;
                request.GetAlarmHistoryRequest.GetAlarmHistoryFilter = null;
                request.GetAlarmHistoryRequest.GetAlarmHistoryParameter.MoreDataRef = _service.GetAlarmHistory(request).GetAlarmHistoryResponse.GetAlarmHistoryResponseStatus.MoreDataRef;
                // Of the three recent copies, the last, an OFF record, is expected alone on page
                // two.
                Assert.Equal("OFF", Assert.Single(_service.GetAlarmHistory(request).GetAlarmHistoryResponse.GetAlarmHistoryHistoryRecords.List).State);
            });
        }

        [Fact]
        public void GetAlarmEventTypesListsTheStoresTypes()
        {
            // The two alarm types found in the store's alarm samples, in the order given.
            Assert.Equal(new[] { "Analog", "Digital" }, _service.GetAlarmEventTypes(new GetAlarmEventTypesRequest1()).GetAlarmEventTypesResponse.GetAlarmEventTypesTypes);
        }

        [Fact]
        public void GetAlarmEventsFiltersActiveAlarmsAndPages()
        {
            // Priorities from 300 to 1000 and type Analog leave two alarms, both in state 1.
            AlarmEventsType[] analog = _service.GetAlarmEvents(AlarmEvents("300", "1000", new[] { "Analog" })).GetAlarmEventsResponse.GetAlarmEventsAlarmEvents;
            Assert.Equal(new[] { "HighFlow:500:1", "HighLevel:700:1" }, analog.Select(e => e.SourceName + ":" + e.Priority + ":" + e.State));
            // ID has the "AlarmItem_" prefix. TimeStampOccurrence is 05:00, the time of HighFlow's
            // latest sample, which is the one ReadFilteredAlarms returns.
            Assert.Equal(new object[] { "AlarmItem_" + Pump1 + "/HighFlow", "Analog", "Feed flow high", At(5) }, new object[] { analog[0].ID, analog[0].Type, analog[0].Message, analog[0].TimeStampOccurrence });

            GetAlarmEventsResponse first = _service.GetAlarmEvents(AlarmEvents("300", "1000", null)).GetAlarmEventsResponse;
            Assert.True(first.GetAlarmEventsResponseStatus.MoreDataAvailable);
            Assert.Equal(new[] { "HighFlow:1", "Trip:2" }, first.GetAlarmEventsAlarmEvents.Select(e => e.SourceName + ":" + e.State));
            // LastUpdate is compared with DateTime.ToString in the current culture, so the
            // expected text depends on the culture the test runs under.
            Assert.Equal(At(2, 5).ToString(), first.GetAlarmEventsResponseStatus.LastUpdate);

            // The next page passes no priorities or types; the filter is expected to travel with
            // MoreDataRef.
            GetAlarmEventsResponse next = _service.GetAlarmEvents(AlarmEvents(null, null, null, first.GetAlarmEventsResponseStatus.MoreDataRef)).GetAlarmEventsResponse;
            Assert.False(next.GetAlarmEventsResponseStatus.MoreDataAvailable);
            Assert.Equal("HighLevel", Assert.Single(next.GetAlarmEventsAlarmEvents).SourceName);
        }

        [Fact]
        public void GetUpdatedAlarmEventsGivesAlarmsChangedSinceLastUpdate()
        {
            // Only alarms changed since 03:00 are returned, with the latest change at 03:20
            // reported as LastUpdate.
            GetUpdatedAlarmEventsResponse first = _service.GetUpdatedAlarmEvents(UpdatedAlarmEvents("2026-03-01T03:00:00")).GetUpdatedAlarmEventsResponse;
            Assert.Equal(new[] { "HighFlow:1", "LowLevel:3" }, first.GetUpdatedAlarmEventsAlarmEvents.Select(e => e.SourceName + ":" + e.State));
            Assert.True(first.GetUpdatedAlarmEventsResponseStatus.MoreDataAvailable);
            Assert.Equal(At(3, 20).ToString(), first.GetUpdatedAlarmEventsResponseStatus.LastUpdate);

            // The same lastUpdate is sent with the reference, and the one remaining alarm,
            // HighLevel, follows.
            GetUpdatedAlarmEventsResponse next = _service.GetUpdatedAlarmEvents(UpdatedAlarmEvents("2026-03-01T03:00:00", first.GetUpdatedAlarmEventsResponseStatus.MoreDataRef)).GetUpdatedAlarmEventsResponse;
            Assert.Equal("HighLevel", Assert.Single(next.GetUpdatedAlarmEventsAlarmEvents).SourceName);
        }

        [Fact]
        public void UnsupportedOperationsFailWithOperationNotSupported()
        {
            // The requests are empty on purpose: these operations are expected to fault whatever
            // the request holds.
            Action[] calls =
            {
                () => _service.GetItems(new GetItemsRequest1()),
                () => _service.GetValues(new GetValuesRequest1()),
                () => _service.SetValues(new SetValuesRequest1()),
                () => _service.AcknowledgeAlarmEvents(new AcknowledgeAlarmEventsRequest1())
            };
            foreach (Action call in calls)
            {
                // xUnit's Assert.Throws wants exactly FaultException, so a derived
                // FaultException<T> would fail the test.
                FaultException fault = Assert.Throws<FaultException>(call);
                Assert.Equal("Sender/SCWS/OPERATION_NOT_SUPPORTED", Code(fault));
                Assert.Equal(Text("OperationNotSupported"), fault.Message);
            }
        }
    }
}
