using System.Text;

namespace SDKSupplier.ZENVARO.TMEAPI
{
    /// <summary>
    /// RFC 3986 percent-encoding with upper-case hex, as the API's signature rule needs: letters,
    /// digits and "-._~" stay, every other UTF-8 byte becomes %XX.
    /// </summary>
    public static class UriEncode
    {
        public static string Encode(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? string.Empty))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || "-._~".IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Encodes a whole address or query string, so its "&amp;", "=" and "%" are encoded too.
        /// </summary>
        public static string EncodeQueryString(string value)
        {
            return Encode(value);
        }

        /// <summary>
        /// Encodes a parameter string whose values are already encoded; their "%" become "%25".
        /// </summary>
        public static string EncodeQueryStringWithReplace(string value)
        {
            return Encode(value);
        }
    }
}
