/*
 * Wraps a JSON web service for product, utility and auth calls. Each typed public method builds
 * its own parameter list, passes it to CallApi, and deserializes the returned JSON text into a
 * result class. CallApi looks up the URL category for the method in the static ApiMethods table.
 * It then adds the token, language and country, sorts and encodes every parameter, and appends an
 * HMAC-SHA1 signature before POSTing the list as a form body. ApiSignature signs the same sorted,
 * encoded list that is later written to the request, so both must see identical parameters in
 * identical order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using SDKSupplier.ZENVARO.TMEAPI.Classes;
using Newtonsoft.Json;

namespace SDKSupplier.ZENVARO.TMEAPI
{
    public class ZENVAROApi
    {
        #region Constants
        /// <summary>
        /// Composite format string that takes {0} from ApiMethod.Category and {1} from
        /// ApiMethod.Method; when the environment variable is set, it replaces the default. The
        /// same formatted URL serves as the request address and as part of the signed message, so
        /// the two stay in step.
        /// </summary>
        public static readonly string ZenvaroApiUrlMask = Environment.GetEnvironmentVariable("ZENVARO_API_URL_MASK") ?? "https://api.zenvaro.eu/{0}/{1}.json";
        /// <summary>
        /// Joins parameters in the request body and separates the three parts of the signed
        /// message.
        /// </summary>
        public const string Delimiter = "&";
        /// <summary>
        /// Sent as the Token whenever a caller passes a null or empty key, and by Init.
        /// </summary>
        public const string ApiKey = "YOUR_API_KEY";
        /// <summary>
        /// Key for the HMAC in ApiSignature; HmacSha1Sign throws if it is empty.
        /// </summary>
        public const string ApplicationSecret = "YOUR_APPLICATION_SECRET";
        #endregion

        #region Static Fields
        /// <summary>
        /// Maps a method name to its URL category; GetApiMethodByName takes the first
        /// case-sensitive match on Method, so a name not listed here cannot be called.
        /// </summary>
        public static readonly List<ApiMethod> ApiMethods = new List<ApiMethod>
                                                                 {
                                                                     new ApiMethod {Method = "Search", Category = "Products"},
                                                                     new ApiMethod {Method = "GetCategories", Category = "Products"},
                                                                     new ApiMethod {Method = "GetPrices", Category = "Products"},
                                                                     new ApiMethod {Method = "GetParameters", Category = "Products"},
                                                                     new ApiMethod {Method = "GetPricesAndStocks", Category = "Products"},
                                                                     new ApiMethod {Method = "GetProducts", Category = "Products"},
                                                                     new ApiMethod {Method = "GetProductsFiles", Category = "Products"},
                                                                     new ApiMethod {Method = "GetStocks", Category = "Products"},
                                                                     new ApiMethod {Method = "GetSymbols", Category = "Products"},
                                                                     new ApiMethod {Method = "GetCountries", Category = "Utils"},
                                                                     new ApiMethod {Method = "GetLanguages", Category = "Utils"},
                                                                     new ApiMethod {Method = "Ping", Category = "Utils"},
                                                                     new ApiMethod {Method = "Login", Category = "Auth"},
                                                                     new ApiMethod {Method = "Init", Category = "Auth"},
                                                                     new ApiMethod {Method = "GetNonce", Category = "Auth"},
                                                                 };
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the raw response body as a string typed as object, which the typed wrappers hand
        /// to JsonConvert. The caller's list is copied into a new list, but the Parameter objects
        /// themselves are shared, so the encoding loop below changes the caller's objects in place.
        /// </summary>
        public object CallApi(string methodName, string apiKey, string country, string language, List<Parameter> parameters)
        {
            // Resolved first, so an unknown name throws before any parameter work or network
            // traffic.
            ApiMethod method = GetApiMethodByName(methodName);
            List<Parameter> sendParameters = new List<Parameter>();
            if (parameters != null && parameters.Count > 0)
            {
                sendParameters.AddRange(parameters);
            }
            if (string.IsNullOrEmpty(apiKey))
            {
                apiKey = ApiKey;
            }
            // The token is always sent and is signed like any other parameter.
            sendParameters.Add(new Parameter("Token", apiKey));
            // set optional language and country
            if (!string.IsNullOrEmpty(language))
            {
                sendParameters.Add(new Parameter("Language", language));
            }
            if (!string.IsNullOrEmpty(country))
            {
                sendParameters.Add(new Parameter("Country", country));
            }
            // Sorting comes before signing, and the body is written in this same order, so the
            // signed text and the sent text list the parameters identically.
            sendParameters.Sort(new ParametersComparer());
            // encode all parameters
            foreach (Parameter parameter in sendParameters)
            {
                // Only values are encoded, once, and the signature below is built from these
                // already-encoded values.
                parameter.Value = UriEncode.Encode(parameter.Value);
            }
            // create API signature
            string apiSignature = UriEncode.EncodeQueryString(ApiSignature(method, sendParameters));
            // Added after both the sort and the signing, so it is the last body parameter and is
            // not itself part of the signed message.
            sendParameters.Add(new Parameter("ApiSignature", apiSignature));

            #region Send Request
            // The same URL string that ApiSignature puts into the signed message.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format(ZenvaroApiUrlMask, method.Category, method.Method));
            request.Method = "POST";
            request.UserAgent = "Melnotro Designer";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Accept = "text/html, */*";
            request.Headers.Add("Accept-Charset", "UTF8");
            request.Headers.Add("Accept-Encoding", "identity");

            // The body is the same Delimiter-joined string used for signing, now with ApiSignature
            // at the end.
            byte[] data = GetBytes(sendParameters);
            using(Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            #endregion


            using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
            {
                Stream responseStream = response.GetResponseStream();
                string result = string.Empty;
                if (responseStream != null)
                {
                    result = new StreamReader(responseStream).ReadToEnd();
                }
                // A 400 response is returned just like a 200, so the typed wrappers deserialize
                // the service's error body; any other status throws a WebException that carries
                // the status description and the body.
                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.BadRequest)
                {
                    throw new WebException(string.Format("{0}\r\n{1}", response.StatusDescription, result), WebExceptionStatus.ProtocolError);
                }
                return result;
            }
        }

        /// <summary>
        /// Sends no parameters except the token, which falls back to ApiKey as in CallApi.
        /// </summary>
        public NonceResult GetNonce(string apiKey)
        {
            dynamic result = CallApi("GetNonce", apiKey, null, null, null);
            NonceResult nonceResult = JsonConvert.DeserializeObject<NonceResult>(result);
            return nonceResult;
        }

        /// <summary>
        /// Sends TempToken and Nonce along with optional country and language, then deserializes
        /// the reply into InitResult.
        /// </summary>
        public InitResult Init(string apiKey, string country, string language, string tempToken, string nonce)
        {
            List<Parameter> parameters = new List<Parameter>
                                             {
                                                 new Parameter("TempToken", tempToken),
                                                 new Parameter("Nonce", nonce)
                                             };
            dynamic result = CallApi("Init", ApiKey, country, language, parameters);
            InitResult initResult = JsonConvert.DeserializeObject<InitResult>(result);
            return initResult;
        }

        /// <summary>
        /// symbolList must not be null; each symbol becomes an indexed SymbolList[i] parameter.
        /// </summary>
        public ProductsResult GetProducts(string apiKey, string country, string language, List<string> symbolList)
        {
            List<Parameter> parameters = GetParamsWithSymbolList(symbolList);
            dynamic result = CallApi("GetProducts", apiKey, country, language, parameters);
            ProductsResult  productsResult = JsonConvert.DeserializeObject<ProductsResult>(result);
            return productsResult;
        }

        /// <summary>
        /// SearchPage is sent as the integer's string form; SearchWithStock is sent as "True" only
        /// when requested and is omitted otherwise.
        /// </summary>
        public SearchResult Search(string apiKey, string country, string language, string searchPlain, int searchPage, bool searchWithStock)
        {
            List<Parameter> parameters = new List<Parameter>
                                             {
                                                 new Parameter("SearchPlain", searchPlain),
                                                 new Parameter("SearchPage", searchPage.ToString())
                                             };
            if (searchWithStock)
            {
                parameters.Add(new Parameter("SearchWithStock", "True"));
            }
            dynamic result = CallApi("Search", apiKey, country, language, parameters);
            SearchResult searchResult = JsonConvert.DeserializeObject<SearchResult>(result);
            return searchResult;
        }

        public ParametersResult GetParameters(string apiKey, string country, string language, List<string> symbolList)
        {
            List<Parameter> parameters = GetParamsWithSymbolList(symbolList);
            dynamic result = CallApi("GetParameters", apiKey, country, language, parameters);
            ParametersResult parametersResult = JsonConvert.DeserializeObject<ParametersResult>(result);
            return parametersResult;
        }

        /// <summary>
        /// Currency is added unconditionally, unlike language and country, which CallApi skips when
        /// empty.
        /// </summary>
        public PricesAndStocksResult GetPricesAndStocks(string apiKey, string country, string language, string currency, List<string> symbolList)
        {
            List<Parameter> parameters = GetParamsWithSymbolList(symbolList);
            parameters.Add(new Parameter("Currency", currency));
            dynamic result = CallApi("GetPricesAndStocks", apiKey, country, language, parameters);
            PricesAndStocksResult pricesAndStocksResult = JsonConvert.DeserializeObject<PricesAndStocksResult>(result);
            return pricesAndStocksResult;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds indexed form names: for example ["A1", "B2"] gives SymbolList[0]=A1 and
        /// SymbolList[1]=B2. An empty list yields no parameters, and a null list throws
        /// NullReferenceException at list.Count.
        /// </summary>
        private List<Parameter> GetParamsWithSymbolList(List<string> list)
        {
            List<Parameter> parameters = new List<Parameter>();
            for (int i = 0; i < list.Count; i++)
            {
                string paramName = string.Format("SymbolList[{0}]", i);
                parameters.Add(new Parameter(paramName, list[i]));
            }
            return parameters;
        }

        private byte[] GetBytes(List<Parameter> parameters)
        {
            // Values encoded by CallApi are expected to be ASCII; Encoding.ASCII turns any other
            // character into '?'.
            return Encoding.ASCII.GetBytes(GetParameters(parameters));
        }

        /// <summary>
        /// The message is three parts joined by Delimiter: the verb POST, the encoded request URL,
        /// and the parameter string passed through EncodeQueryStringWithReplace. The result is the
        /// Base64 text of the HMAC-SHA1 of that message, keyed with ApplicationSecret.
        /// </summary>
        private string ApiSignature(ApiMethod method, List<Parameter> parameters)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("POST");
            sb.Append(Delimiter);
            sb.Append(UriEncode.EncodeQueryString(string.Format(ZenvaroApiUrlMask, method.Category, method.Method)));
            sb.Append(Delimiter);
            string parametersString = UriEncode.EncodeQueryStringWithReplace(GetParameters(parameters));
            sb.Append(parametersString);
            string parametersMessage = sb.ToString();
            return Convert.ToBase64String(HmacSha1Sign(ApplicationSecret, parametersMessage));
        }

        /// <summary>
        /// Joins each Parameter's string form with Delimiter and adds no trailing one: three
        /// parameters give two delimiters, one gives none, and an empty list gives an empty string.
        /// </summary>
        private string GetParameters(List<Parameter> parameters)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < parameters.Count; i++)
            {
                sb.Append(parameters[i]);
                if (i + 1 < parameters.Count)
                {
                    sb.Append(Delimiter);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Both strings are converted as ASCII, so any non-ASCII character in the secret or message
        /// is hashed as '?'. An empty key or message throws before hashing.
        /// </summary>
        private byte[] HmacSha1Sign(string key, string message)
        {
            // validate the params
            if (string.IsNullOrEmpty(key))
                throw new Exception("Key cannot be empty");
            if (string.IsNullOrEmpty(message))
                throw new Exception("Message cannot be empty");

            // convert key to byte array
            byte[] keyBytes = Encoding.ASCII.GetBytes(key);
            // convert input string to byte array
            byte[] messageBytes = Encoding.ASCII.GetBytes(message);

            // create hmacsha1 object with the key
            HMACSHA1 hmacsha1 = new HMACSHA1(keyBytes);

            // get the hmac hash for the message payload
            return hmacsha1.ComputeHash(messageBytes);
        }

        /// <summary>
        /// The match is exact and case-sensitive, so a name such as "search" throws the Unknown API
        /// method exception.
        /// </summary>
        private ApiMethod GetApiMethodByName(string name)
        {
            ApiMethod method = ApiMethods.FirstOrDefault(x => x.Method.Equals(name));
            if (method == null)
            {
                throw new Exception(string.Format("Unknown API method {0}", name));
            }
            return method;
        }
        #endregion
    }
}
