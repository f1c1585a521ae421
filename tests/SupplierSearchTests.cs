using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.DXP.Client.DataCollection.SupplierSource;
using Melnotro.DXP.Common.Collections;
using SDKSupplier.ZENVARO;
using SDKSupplier.ZENVARO.TMEAPI;
using Xunit;
using ZenvaroServer;

namespace Backend.Tests
{
    /// <summary>Starts the API stand-in on 127.0.0.1 and points the plug-in at it.</summary>
    public sealed class ApiServerFixture : IDisposable
    {
        /// <summary>
        /// The port inside the mask must equal Port, the port the server listens on.
        /// </summary>
        public const string UrlMask = "http://127.0.0.1:18642/{0}/{1}.json";
        private const int Port = 18642;
        private readonly ApiServer server;

        public ApiServerFixture()
        {
            // The variable is set before the server starts and before any test constructor creates
            // a handler. It stays set for the whole process.
            Environment.SetEnvironmentVariable("ZENVARO_API_URL_MASK", UrlMask);
            // The server reads catalog.json from the test output folder and checks signatures with
            // the plug-in's own ApplicationSecret, so requests signed by the client must match.
            this.server = new ApiServer(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.json"), ZENVAROApi.ApplicationSecret);
            this.server.Start();
        }

        public void Dispose()
        {
            // Dispose stops the server once the class's tests are done.
            this.server.Dispose();
        }
    }

    public class SupplierSearchTests : IClassFixture<ApiServerFixture>
    {
        private readonly List<SearchReportEventArgs> reports = new List<SearchReportEventArgs>();
        private readonly SupplierSearchHandler handler;

        /// <summary>
        /// The fixture is requested so that the server is running before the handler is created.
        /// </summary>
        public SupplierSearchTests(ApiServerFixture server)
        {
            this.handler = (SupplierSearchHandler)new ZENVAROSupplierEntry().CreateSupplier(null);
            this.handler.SearchReport += (sender, e) => this.reports.Add(e);
        }

        [Fact]
        public void KeywordSearchReportsItemsPricesInTheAskedCurrencyAndStatistics()
        {
            // This asks for a page of 10 starting at 0, with no filters and handle 7. The handle
            // must come back on every report.
            var results = this.handler.SearchByKeyword("DIODE", 10, 0, null, null, null, 7);

            Assert.Equal(new[] { "1N4007-DIO", "1N4148-DIO", "BAT54-ONS", "SS34-DIO" }, results.Items.Select(x => x.SupplierPartNumber));
            var item = results.Items[0];
            Assert.Equal("1N4007", item.ManufacturerPartNumber);
            Assert.Equal(72000, item.QuantityOnHand);
            Assert.Equal("USD", item.Currency);
            // The catalog price is 0.0212 EUR, and it is expected as 0.0229 in USD, the default
            // currency.
            Assert.Equal(new KeyValuePair<int, string>(50, "0.0229"), item.Pricing[0]); // 0.0212 EUR
            Assert.Contains(new KeyValuePair<string, string>("Case", "DO41"), item.Parameters);
            Assert.DoesNotContain(item.Parameters, x => x.Key == "Manufacturer");
            Assert.Equal(results.Items, this.Reported<ISupplierSourceRelationship>(SearchReportKind.Result));
            var statistics = this.Reported<SupplierSearchStatistics>(SearchReportKind.Statistics).Single();
            // Four items give a record count and a search result count of 4 each.
            Assert.Equal(new[] { 4, 4 }, new[] { statistics.RecordCount, statistics.SearchResultCount });
            Assert.Equal(SearchReportKind.EndSearchByKeyWord, this.reports.Last().Kind);
            Assert.All(this.reports, x => Assert.Equal(7u, x.Handle));
        }

        [Fact]
        public void InStockFilterLeavesOutProductsWithoutStock()
        {
            // TransportSet { 0 } acts as an in-stock filter: BAT54-ONS, which the unfiltered
            // search returns, drops out. The lower-case keyword still finds the same parts.
            var results = this.handler.SearchByKeyword("diode", 10, 0, new TransportSet { 0 }, null, null, 1);

            Assert.Equal(new[] { "1N4007-DIO", "1N4148-DIO", "SS34-DIO" }, results.Items.Select(x => x.SupplierPartNumber));
        }

        /// <summary>
        /// Pages of twenty also send symbol lists of twenty (SymbolList[10] sorts after
        /// SymbolList[1]), which the server's signature check must accept.
        /// </summary>
        [Fact]
        public void PagesOfTenAreCutFromTheServersPagesOfTwenty()
        {
            // Two pages of 20, starting at 0 and at 20, together give all 29 matching symbols.
            var all = this.Symbols(this.handler.SearchByKeyword("r", 20, 0, null, null, null, 1))
                .Concat(this.Symbols(this.handler.SearchByKeyword("r", 20, 20, null, null, null, 1))).ToList();
            Assert.Equal(29, all.Count);
            Assert.DoesNotContain(this.reports, x => x.Kind == SearchReportKind.Error);
            // Every item got prices, so the price requests for twenty symbols passed the signature
            // check.
            Assert.All(this.Reported<ISupplierSourceRelationship>(SearchReportKind.Result), x => Assert.NotEmpty(x.Pricing));

            // A page of 10 at offset 10 must equal items 10 to 19 of the full list. A page at
            // offset 25 must give the last 4 (29 − 25), and its statistics report 4 results.
            Assert.Equal(all.Skip(10).Take(10), this.Symbols(this.handler.SearchByKeyword("r", 10, 10, null, null, null, 1)));
            Assert.Equal(all.Skip(25), this.Symbols(this.handler.SearchByKeyword("r", 10, 25, null, null, null, 1)));
            Assert.Equal(4, this.Reported<SupplierSearchStatistics>(SearchReportKind.Statistics).Last().SearchResultCount);
        }

        [Fact]
        public void ValuesWithSpacesBracketsAndNonAsciiLettersPassTheSignatureCheck()
        {
            // Spaces, brackets, parentheses and Ø must be encoded the same way by the client and
            // the server for the signature to match.
            var results = this.handler.SearchByKeyword("[h=5mm] (button) Ø3.5mm", 10, 0, null, null, null, 1);

            Assert.Equal(new[] { "SW-TACT-6X6" }, this.Symbols(results));
        }

        [Fact]
        public void ManufacturerPartNumberIsSearchedAsAKeyword()
        {
            // The manufacturer part number finds the supplier symbol LM1117-3.3.
            var results = this.handler.SearchByManufacturerPartNumber("LM1117IMP", 1);

            Assert.Equal(new[] { "LM1117-3.3" }, this.Symbols(results));
        }

        [Fact]
        public void SupplierPartNumberReturnsTheProductOrNull()
        {
            // A found part reports Result and then Completed. A missing part returns null and adds
            // only a Completed report.
            var found = this.handler.SearchBySupplierPartNumber("BC557B", null, 1);
            Assert.Equal(new object[] { "BC557B", "ONSEMI", 9200 }, new object[] { found.SupplierPartNumber, found.ManufacturerName, found.QuantityOnHand });
            Assert.Equal(new[] { SearchReportKind.Result, SearchReportKind.Completed }, this.Kinds());

            Assert.Null(this.handler.SearchBySupplierPartNumber("NO-SUCH-PART", null, 1));
            Assert.Equal(new[] { SearchReportKind.Result, SearchReportKind.Completed, SearchReportKind.Completed }, this.Kinds());
        }

        [Fact]
        public void EmptyKeywordIsReportedAsNoResult()
        {
            // An empty keyword returns null and a single NoResult report.
            Assert.Null(this.handler.SearchByKeyword(string.Empty, 10, 0, null, null, null, 1));
            Assert.Equal(new[] { SearchReportKind.NoResult }, this.Kinds());
        }

        private IEnumerable<T> Reported<T>(SearchReportKind kind)
        {
            // The cast throws InvalidCastException if a report of this kind carries Data of
            // another type.
            return this.reports.Where(x => x.Kind == kind).Select(x => (T)x.Data);
        }

        private SearchReportKind[] Kinds()
        {
            return this.reports.Select(x => x.Kind).ToArray();
        }

        private IEnumerable<string> Symbols(ISupplierSearchResults results)
        {
            return results.Items.Select(x => x.SupplierPartNumber).ToList();
        }
    }
}
