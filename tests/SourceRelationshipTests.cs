/*
 * Checks how ZENVAROSourceRelationship combines a product record, a parameters result and a
 * prices-and-stocks result into one supplier item. The assembly attribute turns off parallel runs
 * for every test in the assembly. As a result, tests that set the process-wide
 * ZENVARO_API_URL_MASK variable or start the server on its fixed port run one at a time.
 */
using System.Collections.Generic;
using SDKSupplier.ZENVARO;
using SDKSupplier.ZENVARO.TMEAPI.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    public class SourceRelationshipTests
    {
        [Fact]
        public void ProductParametersAndPricesBecomeASourceRelationship()
        {
            // The photo address has no scheme. It is expected back with "http:" in front, both as
            // the photo URL and as the only supporting document.
            var item = new ZENVAROSourceRelationship(new ProductList
            {
                Symbol = "BC547B", Producer = "ONSEMI", OriginalSymbol = "BC547B-ON", Category = "Transistors",
                Photo = "//img.example/bc547b.jpg", Unit = "pcs", Weight = 0.25, SuppliedAmount = 2000, MinAmount = 10, Multiples = 5
            });
            // The "OTHER" entry shows that only parameters whose Symbol matches the item are
            // taken. Among the matching ones, MANUFACTURER is left out and Case is kept.
            item.SetParameters(new ParametersResult { Data = new ParametersData { ProductList = new List<ProductParameterList>
            {
                new ProductParameterList { Symbol = "OTHER", ParameterList = new List<ParameterList> { new ParameterList { ParameterName = "Case", ParameterValue = "SOT23" } } },
                new ProductParameterList { Symbol = "BC547B", ParameterList = new List<ParameterList>
                {
                    new ParameterList { ParameterName = "MANUFACTURER", ParameterValue = "ONSEMI" },
                    new ParameterList { ParameterName = "Case", ParameterValue = "TO92" }
                } }
            } } });
            // A stock Amount of 0 and two price breaks. The currency and the NET price type are
            // carried onto the item.
            item.SetPricesAndQuantity(new PricesAndStocksResult { Data = new PricesAndStocksData
            {
                Currency = "EUR", PriceType = "NET", ProductList = new List<ProductPricesAndStocksList>
                {
                    new ProductPricesAndStocksList { Symbol = "BC547B", Amount = 0, PriceList = new List<PriceList> { new PriceList { Amount = 10, PriceValue = 0.0421 }, new PriceList { Amount = 100, PriceValue = 0.5 } } }
                }
            } });

            Assert.Equal(new[] { "BC547B", "ONSEMI", "BC547B-ON", "Transistors", "http://img.example/bc547b.jpg", "EUR" },
                new[] { item.SupplierPartNumber, item.ManufacturerName, item.ManufacturerPartNumber, item.Category, item.ProductPhotoURL, item.Currency });
            Assert.Equal(new[] { "http://img.example/bc547b.jpg" }, item.SupportingDocuments);
            // The product fields Unit, Weight, SuppliedAmount, MinAmount and Multiples become
            // string parameters, for example 0.25 as "0.25". PriceType is added under the name
            // "Price Type".
            Assert.Equal(new Dictionary<string, string>
            {
                { "Unit", "pcs" }, { "Weight", "0.25" }, { "SuppliedAmount", "2000" }, { "MinAmount", "10" }, { "Multiples", "5" }, { "Case", "TO92" }, { "Price Type", "NET" }
            }, item.Parameters);
            // Zero stock gives a single availability entry labelled "Out of stock" with quantity
            // 0.
            Assert.Equal(new[] { new KeyValuePair<string, int>("Out of stock", 0) }, item.Availability);
            // Pricing is keyed by break quantity, and 0.0421 is kept to all its digits as text.
            Assert.Equal(new[] { new KeyValuePair<int, string>(10, "0.0421"), new KeyValuePair<int, string>(100, "0.5") }, item.Pricing);
        }
    }
}
