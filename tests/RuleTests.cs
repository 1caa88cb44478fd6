/*
 * Calls DataExchange directly, with no host, to pin down which fault codes and per-id error
 * results each kind of bad input produces. Each case checks only the last segment of the fault
 * code. Each test gets a new instance, and the constructor signs in first through
 * CustomUserNameValidator. A later sign-in as another user changes what the service allows, so the
 * signed-in user is state shared between the validator and the service.
 */
namespace JaldeMex.Historian.CwsDataAccess.Tests
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using Xunit;
    using static DataExchangeTests;

    /// <summary>
    /// The rules and error paths that the jobs rest on
    /// </summary>
    public class RuleTests
    {
        private readonly DataExchange _service = new DataExchange();

        public RuleTests()
        {
            // Service calls in these tests depend on this sign-in. When the hidden-folders test
            // signs in again as visitor, it then gets PermissionDenied.
            new CustomUserNameValidator().Validate("operator", "plant");
        }

        /// <summary>
        /// Keeps only the text after the last slash; for example, "Sender/SCWS/TIMEOUT" becomes
        /// "TIMEOUT".
        /// </summary>
        private static string Fault(Action call)
        {
            return Code(Assert.Throws<FaultException>(call)).Split('/').Last();
        }

        [Fact]
        public void EmptyIdListIsMissingIdList()
        {
            // An empty id list faults the whole call instead of giving per-id error results.
            GetContainerItemsRequest1 request = new GetContainerItemsRequest1 { GetContainerItemsRequest = new GetContainerItemsRequest { GetContainerItemsIds = new string[0] } };

            Assert.Equal("MISSING_ID_LIST", Fault(() => _service.GetContainerItems(request)));
        }

        [Fact]
        public void UnknownAndHiddenFoldersGiveErrorResultsPerId()
        {
            new CustomUserNameValidator().Validate("visitor", "visit");
            // Three ids give one items entry with no container items and two error results. The
            // null id adds no error result, and an unknown folder reports the MissingIDList text.
            GetContainerItemsRequest1 request = new GetContainerItemsRequest1 { GetContainerItemsRequest = new GetContainerItemsRequest { GetContainerItemsIds = new[] { "Published Information/Nowhere", "Published Information/Plant", null } } };
            GetContainerItemsResponse response = _service.GetContainerItems(request).GetContainerItemsResponse;

            Assert.Empty(Assert.Single(response.GetContainerItemsItems).Items.ContainerItems);
            Assert.Equal(
                new[] { "Published Information/Nowhere: " + Text("MissingIDList"), "Published Information/Plant: " + Text("PermissionDenied") },
                response.GetContainerItemsErrorResults.Select(e => e.Id + ": " + e.Message));
        }

        [Fact]
        public void HistoryRequestsAreValidated()
        {
            string flow = "HistoryItem_" + Pump1 + "/Flow";

            // A ValueItem id is refused for history, because only HistoryItem ids pass this check.
            Assert.Equal("INVALID_ID", Fault(() => _service.GetHistory(History("ValueItem_" + Pump1 + "/Flow", At(0), At(3)))));
            Assert.Equal("INVALID_TIME", Fault(() => _service.GetHistory(History(flow, At(3), At(0)))));
            Assert.Equal("INVALID_REFERENCE", Fault(() => _service.GetHistory(History(flow, At(0), At(3), "garbage"))));
            // A 30-second aggregation span is refused as an invalid time.
            Assert.Equal("INVALID_TIME", Fault(() => _service.GetAggregatedHistory(Aggregated(At(0), At(0).AddSeconds(30)))));
        }

        [Fact]
        public void AlarmEventFiltersAreValidated()
        {
            Assert.Equal("INVALID_PRIORITY", Fault(() => _service.GetAlarmEvents(AlarmEvents("0", "1001", null))));
            // The range "0" to "1000" passes the priority check, which the "1001" case fails, so
            // the fault here comes from the unknown type.
            Assert.Equal("INVALID_TYPE", Fault(() => _service.GetAlarmEvents(AlarmEvents("0", "1000", new[] { "Sonic" }))));
            Assert.Equal("REQUEST_OBJECT_NULL", Fault(() => _service.GetUpdatedAlarmEvents(null)));
            Assert.Equal("INVALID_TIME", Fault(() => _service.GetUpdatedAlarmEvents(UpdatedAlarmEvents("yesterday"))));
        }

        [Fact]
        public void ValidateRefusesUnknownUsersAndWrongPasswords()
        {
            CustomUserNameValidator validator = new CustomUserNameValidator();

            Assert.Equal("INVALID_USERNAME", Fault(() => validator.Validate(String.Empty, "plant")));
            Assert.Equal("INVALID_USERNAME", Fault(() => validator.Validate("nobody", "plant")));
            Assert.Equal("INVALID_PASSWORD", Fault(() => validator.Validate("operator", "wrong")));
        }

        [Fact]
        public void GetCustomExceptionUsesTheMessageOrTheResourceText()
        {
            // A non-empty message is kept, an empty one falls back to the resource text, and
            // PermissionDenied always uses its resource text.
            Assert.Equal("TimeTo is missing", ServiceImplementation.GetCustomException(CwsExceptionType.InvalidTime, "TimeTo is missing").Message);
            Assert.Equal(Text("InvalidTime"), ServiceImplementation.GetCustomException(CwsExceptionType.InvalidTime, String.Empty).Message);
            Assert.Equal(Text("PermissionDenied"), ServiceImplementation.GetCustomException(CwsExceptionType.PermissionDeniedException, "store text").Message);
        }

        [Fact]
        public void DataExchangeTurnsTimeoutsIntoFaults()
        {
            // The TimeoutException thrown by the store is turned into a TIMEOUT fault that carries
            // the resource text, not the exception's own message.
            FaultException fault = Assert.Throws<FaultException>(() => new DataExchange(new TimingOut()).GetAlarmEventTypes(new GetAlarmEventTypesRequest1()));

            Assert.Equal("Sender/SCWS/TIMEOUT", Code(fault));
            Assert.Equal(Text("TimeOut"), fault.Message);
        }

        private class TimingOut : ServiceImplementation
        {
            public override GetAlarmEventTypesResponse ReadAlarmEventTypes()
            {
                throw new TimeoutException("The store did not answer.");
            }
        }
    }
}
