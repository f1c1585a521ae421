// Stand-in for the ZENVARO web API: a small HttpListener server on 127.0.0.1 that answers the calls the plug-in
// makes (Products/Search, GetProducts, GetParameters, GetPricesAndStocks; Auth/GetNonce, Init) from a catalog
// file, and checks each call's Token and ApiSignature the way the API's signature rule describes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ZenvaroServer
{
    public class CatalogProduct
    {
        public string Symbol { get; set; }
        public string OriginalSymbol { get; set; }
        public string Producer { get; set; }
        public string Description { get; set; }
        public string CategoryId { get; set; }
        public string Category { get; set; }
        public string Photo { get; set; }
        public string Unit { get; set; }
        public double Weight { get; set; }
        public int SuppliedAmount { get; set; }
        public int MinAmount { get; set; }
        public int Multiples { get; set; }
        public int Stock { get; set; }

        /// <summary>Price breaks in EUR: from this amount upward, this unit price.</summary>
        public Dictionary<int, double> Prices { get; set; }

        public Dictionary<string, string> Parameters { get; set; }
    }

    public class ApiServer : IDisposable
    {
        public const int PageSize = 20;

        /// <summary>Catalog prices are in EUR; these convert them to the currencies ZENVARO.jsn offers.</summary>
        private static readonly Dictionary<string, double> Rates = new Dictionary<string, double>
        {
            { "EUR", 1.0 }, { "USD", 1.08 }, { "GBP", 0.86 }, { "PLN", 4.3 }, { "CZK", 25.2 }, { "SEK", 11.4 }, { "CHF", 0.95 }
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly List<CatalogProduct> catalog;
        private readonly string secret;
        private readonly HashSet<string> nonces = new HashSet<string>();
        private readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        /// <summary>The methods served, by path.</summary>
        private readonly Dictionary<string, Func<Dictionary<string, string>, object>> handlers;

        public ApiServer(int port, string catalogFile, string secret)
        {
            this.catalog = JsonConvert.DeserializeObject<List<CatalogProduct>>(File.ReadAllText(catalogFile));
            this.secret = secret;
            this.listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            this.handlers = new Dictionary<string, Func<Dictionary<string, string>, object>>
            {
                { "Products/Search.json", this.Search },
                { "Products/GetProducts.json", p => new { ProductList = this.FindSymbols(p).Select(Product), Language = Language(p) } },
                { "Products/GetParameters.json", this.GetParameters },
                { "Products/GetPricesAndStocks.json", this.GetPricesAndStocks },
                { "Auth/GetNonce.json", p => new { Nonce = this.NewRandom(this.nonces) } },
                { "Auth/Init.json", this.Init },
            };
        }

        public void Start()
        {
            this.listener.Start();
            new Thread(() =>
            {
                while (this.listener.IsListening)
                {
                    try
                    {
                        this.Serve(this.listener.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            int status = 200;
            object reply;
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.ASCII).ReadToEnd();
                reply = new { Status = "OK", Data = this.Handle(context.Request.Url, body) };
            }
            catch (Exception e)
            {
                status = e is ApiException ? ((ApiException)e).Status : 500;
                reply = new { Status = "E_ERROR", ErrorMessage = e.Message };
            }

            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        private object Handle(Uri url, string body)
        {
            var method = url.AbsolutePath.Trim('/');
            Func<Dictionary<string, string>, object> handler;
            if (!this.handlers.TryGetValue(method, out handler))
            {
                throw new ApiException(404, "Unknown method " + method);
            }

            var pairs = body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split(new[] { '=' }, 2))
                .Select(x => new KeyValuePair<string, string>(x[0], Uri.UnescapeDataString(x.Length > 1 ? x[1] : string.Empty)))
                .ToList();
            var parameters = pairs.Where(x => x.Key != "ApiSignature").ToDictionary(x => x.Key, x => x.Value);
            Required(parameters, "Token");
            var signed = string.Join("&", parameters.OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + Uri.EscapeDataString(x.Value)));
            var message = "POST&" + Uri.EscapeDataString(url.GetLeftPart(UriPartial.Path)) + "&" + Uri.EscapeDataString(signed);
            var expected = Convert.ToBase64String(new HMACSHA1(Encoding.ASCII.GetBytes(this.secret)).ComputeHash(Encoding.ASCII.GetBytes(message)));
            if (!pairs.Any(x => x.Key == "ApiSignature" && x.Value == expected))
            {
                throw new ApiException(401, "Wrong ApiSignature");
            }

            return handler(parameters);
        }

        private object Search(Dictionary<string, string> parameters)
        {
            var words = Required(parameters, "SearchPlain").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string pageText;
            int page;
            if (!parameters.TryGetValue("SearchPage", out pageText) || !int.TryParse(pageText, out page) || page < 1)
            {
                page = 1;
            }

            string withStock;
            var onlyInStock = parameters.TryGetValue("SearchWithStock", out withStock) && withStock == "True";
            var found = this.catalog.Where(p => (!onlyInStock || p.Stock > 0) && words.All(w =>
                new[] { p.Symbol, p.OriginalSymbol, p.Producer, p.Description }.Any(f => f.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))).ToList();
            return new
            {
                ProductList = found.Skip((page - 1) * PageSize).Take(PageSize).Select(Product),
                Amount = found.Count,
                PageNumber = page,
                CategoryList = found.GroupBy(p => p.CategoryId).ToDictionary(g => g.Key, g => g.Count())
            };
        }

        private object GetParameters(Dictionary<string, string> parameters)
        {
            return new
            {
                ProductList = this.FindSymbols(parameters).Select(p => new
                {
                    p.Symbol,
                    ParameterList = p.Parameters.Select((x, i) => new { ParameterId = i.ToString(), ParameterName = x.Key, ParameterValueId = p.Symbol + "/" + i, ParameterValue = x.Value })
                }),
                Language = Language(parameters)
            };
        }

        private object GetPricesAndStocks(Dictionary<string, string> parameters)
        {
            var currency = Required(parameters, "Currency");
            double rate;
            if (!Rates.TryGetValue(currency, out rate))
            {
                throw new ApiException(400, "Unknown currency " + currency);
            }

            return new
            {
                Language = Language(parameters),
                Currency = currency,
                PriceType = "NET",
                ProductList = this.FindSymbols(parameters).Select(p => new
                {
                    p.Symbol,
                    PriceList = p.Prices.Select(x => new { Amount = x.Key, PriceValue = Math.Round(x.Value * rate, 4), PriceBase = 1, Special = false }),
                    Amount = p.Stock,
                    p.Unit
                })
            };
        }

        private object Init(Dictionary<string, string> parameters)
        {
            Required(parameters, "TempToken");
            if (!this.nonces.Remove(Required(parameters, "Nonce")))
            {
                throw new ApiException(400, "Unknown nonce");
            }

            return new { Token = this.NewRandom(null) };
        }

        /// <summary>The catalog products named by SymbolList[0], SymbolList[1], ... that exist.</summary>
        private IEnumerable<CatalogProduct> FindSymbols(Dictionary<string, string> parameters)
        {
            var symbols = parameters.Where(x => x.Key.StartsWith("SymbolList[") && x.Value.Length > 0).Select(x => x.Value).ToList();
            if (symbols.Count == 0)
            {
                throw new ApiException(400, "SymbolList is required");
            }

            return this.catalog.Where(p => symbols.Contains(p.Symbol));
        }

        private static object Product(CatalogProduct p)
        {
            return new
            {
                p.Symbol, p.OriginalSymbol, p.Producer, p.Description, p.CategoryId, p.Category, p.Photo, Thumbnail = p.Photo,
                p.Weight, p.SuppliedAmount, p.MinAmount, p.Multiples, ProductStatusList = new string[0], p.Unit,
                ProductInformationPage = "//www.supplier.example/details/" + Uri.EscapeDataString(p.Symbol)
            };
        }

        private static string Language(Dictionary<string, string> parameters)
        {
            string language;
            return parameters.TryGetValue("Language", out language) ? language : "EN";
        }

        private static string Required(Dictionary<string, string> parameters, string name)
        {
            string value;
            if (!parameters.TryGetValue(name, out value) || value.Length == 0)
            {
                throw new ApiException(400, name + " is required");
            }

            return value;
        }

        private string NewRandom(HashSet<string> remember)
        {
            var bytes = new byte[16];
            this.random.GetBytes(bytes);
            var value = BitConverter.ToString(bytes).Replace("-", string.Empty);
            if (remember != null)
            {
                remember.Add(value);
            }

            return value;
        }

        private class ApiException : Exception
        {
            public ApiException(int status, string message)
                : base(message)
            {
                this.Status = status;
            }

            public int Status { get; private set; }
        }
    }
}
