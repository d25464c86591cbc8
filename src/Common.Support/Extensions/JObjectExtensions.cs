using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Humanizer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static System.Net.WebUtility;

namespace Common.Support.Extensions
{
    public static class JObjectExtensions
    {
        /// <summary>
        /// One logged event as HTML: the title as a heading, the header property in a header tag,
        /// and a vertical table of the properties of logEntryType with the document's values.
        /// </summary>
        public static string ToHTML(this JObject jObject, string title, HTMLLayout layout, TypeInfo logEntryType, string headerTagPropertyName)
        {
            var html = new StringBuilder();
            html.Append("<h1>").Append(HtmlEncode(title)).Append("</h1>");

            var header = jObject.GetValue(headerTagPropertyName, StringComparison.OrdinalIgnoreCase);
            if (header != null)
            {
                html.Append("<h2>").Append(HtmlEncode(ValueText(header))).Append("</h2>");
            }

            html.Append("<table>");
            foreach (var property in logEntryType.GetProperties())
            {
                html.Append("<tr><th>").Append(HtmlEncode(property.Name.Humanize())).Append("</th><td>")
                    .Append(HtmlEncode(ValueText(jObject.GetValue(property.Name, StringComparison.OrdinalIgnoreCase))))
                    .Append("</td></tr>");
            }

            return html.Append("</table>").ToString();
        }

        private static string ValueText(JToken token)
        {
            return token is JValue value ? Convert.ToString(value.Value, CultureInfo.InvariantCulture) : token?.ToString(Formatting.None);
        }
    }
}
