/*
 * Checks Form1's two static text helpers: TransformToDesiredFormat, which merges a licence record
 * and a company record into one flat JSON object, and FormatJsonToMatchPythonVersion. The expected
 * values trace the mapping. hasp_id and hasp_key join into hasp-info, type 0 is local and 1 is
 * network, key types 2 and 3 count as education, and a null time limit is written as p.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IdaIceLicenseConnector.Tests
{
    public class FormatTests
    {
        private const string Company =
            "{\"objects\": [{\"customer_reference\": \"C-7\", \"companyextensions_set\": ["
            + "{\"extension\": {\"code\": 110}, \"time_limit\": \"2027-01-31\"}]}]}";

        /// <summary>
        /// Every licence carries one extension, code 112 with no time limit; only type and key_type
        /// change between tests.
        /// </summary>
        private static string License(int type, int keyType = 1)
        {
            return "{\"hasp_id\": \"123\", \"hasp_key\": \"PK-1\", \"resource_uri\": \"/api/v1/license/5/\","
                + $" \"type\": {type}, \"key_type\": {keyType}, \"is_enabled\": true, \"licenseextension_set\": ["
                + "{\"extension\": {\"code\": 112}, \"time_limit\": null}]}";
        }

        private static JObject Transform(string license)
        {
            string result = Form1.TransformToDesiredFormat(license, Company);
            // The result is indented by ten spaces, which JObject.Parse ignores.
            Assert.StartsWith("          {", result);
            return JObject.Parse(result);
        }

        [Fact]
        public void LocalLicenseTakesItsOwnExtensionsBesideTheCompanys()
        {
            JObject result = Transform(License(type: 0));

            Assert.Equal("123:PK-1", (string)result["hasp-info"]);
            Assert.Equal("/api/v1/license/5/", (string)result["lic-uri"]);
            Assert.Equal("false", (string)result["is-network?"]);
            Assert.Equal("C-7", (string)result["cust-ref"]);
            Assert.Equal("true", (string)result["is-active?"]);
            // last-comm is today's date in local time.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), (string)result["last-comm"]);
            // The company's extension comes first, then the licence's own, whose null time limit
            // becomes p.
            Assert.Equal(new[] { "110:2027-01-31", "112:p" },
                result["exts"].Select(e => $"{e["id"]}:{e["time-limit"]}"));
        }

        [Fact]
        public void NetworkLicenseTakesOnlyTheCompanysExtensions()
        {
            JObject result = Transform(License(type: 1));

            Assert.Equal("true", (string)result["is-network?"]);
            // For type 1, the licence's own extension 112 is left out.
            Assert.Equal(new[] { "110:2027-01-31" }, result["exts"].Select(e => $"{e["id"]}:{e["time-limit"]}"));
        }

        [Theory]
        [InlineData(1, "false")]
        [InlineData(2, "true")]
        [InlineData(3, "true")]
        public void EducationKeysAreKeyTypesTwoAndThree(int keyType, string isEdu)
        {
            Assert.Equal(isEdu, (string)Transform(License(type: 0, keyType))["is-edu?"]);
        }

        [Fact]
        public void InputThatIsNotJsonThrows()
        {
            // Input that is not JSON surfaces as a Json.NET exception, not as an empty result.
            Assert.ThrowsAny<JsonException>(() => Form1.TransformToDesiredFormat("not json", Company));
        }

        [Fact]
        public void FormatJsonToMatchPythonVersionSpacesEverythingButDelimiters()
        {
            // One short input pins the exact spacing around braces, quotes, the colon, the comma
            // and brackets.
            Assert.Equal("{ \" a \": 1,[ t]}", Form1.FormatJsonToMatchPythonVersion("{\"a\":1,[t]}"));
        }
    }
}
