using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

namespace Aloe
{
    /// <summary>
    /// Asks the translation memory service for the rows of a search.
    /// </summary>
    public class AloeClient
    {
        /// <summary>
        /// Posts the search to the service and returns its rows, each
        /// [source, target, score, "True" for machine translation or "False"].
        /// </summary>
        public List<List<string>> get_TUlist(string tmName, string text, string searchIn, string concordance, string includeFuzzy, string mt, string sourceLanguage, string targetLanguage)
        {
            Dictionary<string, string> query = new Dictionary<string, string>
            {
                { "Tmname", tmName },
                { "Source", text },
                { "SearchIn", searchIn },
                { "Concordance", concordance },
                { "Includefuzzy", includeFuzzy },
                { "MTNewContent", mt },
                { "SourceLanguage", sourceLanguage },
                { "TargetLanguage", targetLanguage }
            };

            JavaScriptSerializer oSer = new JavaScriptSerializer();
            oSer.MaxJsonLength = Int32.MaxValue;

            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                client.Encoding = System.Text.Encoding.UTF8;
                string answer = client.UploadString(Constants.TmServiceUrl + "gettmtu/", oSer.Serialize(query));
                return oSer.Deserialize<List<List<string>>>(answer);
            }
        }
    }
}
