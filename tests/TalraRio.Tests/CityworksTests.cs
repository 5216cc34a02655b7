/*
 * Runs CityworksServerHelper against the Cityworks service named by TALRARIO_CITYWORKS. It checks
 * login and token validation, lookups of employees, entity groups and types, template filters, and
 * work order search and reads, all against the data that service serves. Each test logs in once in
 * the constructor and passes the resulting token to every later call. Server errors arrive as a
 * plain Exception whose Message is the server's text, which several assertions compare exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraRio.Entities.Cityworks;
using TalraRio.WCF;
using Xunit;

namespace TalraRio.Tests
{
    /// <summary>
    /// Cityworks jobs through CityworksServerHelper against the Cityworks stand-in
    /// (TALRARIO_CITYWORKS, by default http://127.0.0.1:8102) and the data file it serves.
    /// </summary>
    public class CityworksTests
    {
        /// <summary>
        /// The environment variable lets the suite aim at another server; when it is unset, the
        /// default local base address is used.
        /// </summary>
        private readonly CityworksServerHelper _cityworks = new CityworksServerHelper(Environment.GetEnvironmentVariable("TALRARIO_CITYWORKS") ?? "http://127.0.0.1:8102");
        private readonly string _token;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test logs in afresh and gets its own
        /// token. A failed login here fails every test in the class before its body runs.
        /// </summary>
        public CityworksTests()
        {
            _token = _cityworks.Authenticate(new CWLogin { LoginName = "dreyes", Password = "pw" }).Token;
        }

        [Fact]
        public void AuthenticatedTokenValidates()
        {
            // Logs in as a different user from the constructor, so the LoginName returned can be
            // told apart from the one behind _token.
            CWAuthToken token = _cityworks.Authenticate(new CWLogin { LoginName = "sokafor", Password = "pw" });

            Assert.Equal("sokafor", token.LoginName);
            // Validate takes a token twice: once to authorize the call and once in the body as the
            // token to check. Here both are the same token.
            Assert.Equal("Success", _cityworks.Validate(token.Token, new CWValidateToken { Token = token.Token }));
        }

        [Fact]
        public void LoginWithoutPasswordAndUnknownTokenFailWithTheServersMessage()
        {
            Assert.Equal("A login name and a password are required.", Assert.Throws<Exception>(() => _cityworks.Authenticate(new CWLogin { LoginName = "dreyes", Password = "" })).Message);
            // An unknown token is refused on an ordinary call as well as by Validate. Only the
            // first two messages are pinned; for the Validate failure only the exception type is
            // checked.
            Assert.Equal("Invalid or expired token.", Assert.Throws<Exception>(() => _cityworks.GetAllEmployees("not-a-token")).Message);
            Assert.Throws<Exception>(() => _cityworks.Validate(_token, new CWValidateToken { Token = "not-a-token" }));
        }

        [Fact]
        public void EmployeesGroupsAndEntityTypes()
        {
            // Assert.Equal over sequences compares element by element, so the order the server
            // returns is part of what is tested.
            Assert.Equal(new[] { "Dana Reyes", "Sam Okafor" }, _cityworks.GetAllEmployees(_token).Select(e => e.FullName));
            Assert.Equal(new[] { "SEWER", "STORM" }, _cityworks.GetEntityGroups(_token).Select(g => g.Module));
            Assert.Equal(new[] { "SWRMAIN", "SWRMH" }, _cityworks.GetEntityTypes(_token, new CWEntityTypes { EntityGroup = "SEWER" }).Select(t => t.Code));
            // EntityGroups asks for several groups at once. The count of 3 is the two SEWER types
            // above plus a single STORM type.
            Assert.Equal(3, _cityworks.GetEntityTypes(_token, new CWEntityTypes { EntityGroups = new List<string> { "SEWER", "STORM" } }).Count);
        }

        [Fact]
        public void TemplatesByEntityTypeAndCategory()
        {
            Assert.Equal(new[] { "200", "201" }, _cityworks.GetWorkOrderTemplates(_token, new CWWorkOrderTemplates { EntityType = "SWRMAIN" }).Select(t => t.WOTemplateId));
            // Adding Category narrows the two SWRMAIN templates to the one in REPAIR.
            // Assert.Single would also fail if both came through.
            Assert.Equal("201", Assert.Single(_cityworks.GetWorkOrderTemplates(_token, new CWWorkOrderTemplates { EntityType = "SWRMAIN", Category = "REPAIR" })).WOTemplateId);
            Assert.Equal(310, Assert.Single(_cityworks.GetInspectionTemplates(_token, new CWInspectionTemplates { EntityType = "SWRMH" })).InspTemplateId);
            // An entity type with no inspection templates yields an empty list, not an error.
            Assert.Empty(_cityworks.GetInspectionTemplates(_token, new CWInspectionTemplates { EntityType = "STMMAIN" }));
        }

        [Fact]
        public void SearchThenReadTheWorkOrdersFoundAndTheirEntities()
        {
            // The same entity, A2, has two work orders. The status filter finds the open one, and
            // Closed = true finds the closed one.
            List<string> open = _cityworks.SearchWorkOrder(_token, new CWWorkOrderSearch { EntityType = "SWRMAIN", Status = new List<string> { "OPEN" }, EntityUids = new List<string> { "A2" } });
            List<string> closed = _cityworks.SearchWorkOrder(_token, new CWWorkOrderSearch { EntityUids = new List<string> { "A2" }, Closed = true });

            Assert.Equal(new[] { "1001" }, open);
            Assert.Equal(new[] { "1002" }, closed);
            // GetWorkOrderByIds is fed exactly the ids the two searches returned, so the searches
            // must yield ids the server can read back, in that order.
            Assert.Equal(new[] { "1001", "1002" }, _cityworks.GetWorkOrderByIds(_token, new CWWorkOrderByIds { WorkOrderIds = open.Concat(closed).ToList() }).Select(w => w.WorkOrderId));
            CWWorkOrderBase workOrder = _cityworks.GetWorkOrderById(_token, new CWWorkOrderById { WorkOrderId = "1001" });
            Assert.Equal("CCTV Sewer Main", workOrder.Description);
            Assert.False(workOrder.IsClosed);
            // Work order 1001 is tied to A1 and A2, which is why the search on A2 found it.
            Assert.Equal(new[] { "A1", "A2" }, _cityworks.GetWorkOrderEntities(_token, new CWWorkOrderEntities { WorkOrderId = "1001" }).Select(e => e.EntityUid));
            // An unknown id throws with the server's message rather than returning null.
            Assert.Equal("No work order 9999", Assert.Throws<Exception>(() => _cityworks.GetWorkOrderById(_token, new CWWorkOrderById { WorkOrderId = "9999" })).Message);
        }
    }
}
