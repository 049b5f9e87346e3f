// Stand-in for the remote translation-memory service, which can't be had here. It keeps the
// translation memories in memory by name and answers addtmtu/ (save a unit) and gettmtu/ (search).
// Its machine translation is a plain stand-in as well: it cannot translate, and answers the text
// marked with the target language.
// Usage: mono TmService.exe http://127.0.0.1:PORT/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace TmService
{
    public static class Program
    {
        // A fuzzy row scores at least this much.
        private const int FuzzyThreshold = 70;
        private static readonly Dictionary<string, List<string[]>> Tms = new Dictionary<string, List<string[]>>();
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        public static void Main(string[] args)
        {
            Start(args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context)
        {
            Dictionary<string, string> query;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                query = Json.Deserialize<Dictionary<string, string>>(reader.ReadToEnd());

            string path = context.Request.Url.AbsolutePath, answer = "unknown address";
            if (path.EndsWith("/addtmtu/"))
                answer = Add(query);
            else if (path.EndsWith("/gettmtu/"))
                answer = Json.Serialize(Search(query));
            else
                context.Response.StatusCode = 404;

            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string Add(Dictionary<string, string> unit)
        {
            string tmName = unit["Tmname"], source = unit["Source"], target = unit["Target"];
            if (string.IsNullOrEmpty(tmName) || string.IsNullOrEmpty(source) || string.IsNullOrEmpty(target))
                return "error: Tmname, Source and Target must not be empty";

            List<string[]> tm;
            if (!Tms.TryGetValue(tmName, out tm))
                Tms[tmName] = tm = new List<string[]>();
            tm.RemoveAll(u => u[0] == source);
            tm.Add(new[] { source, target });
            return "ok";
        }

        // Each row is [source, target, score, "True" for machine translation or "False"].
        private static List<string[]> Search(Dictionary<string, string> query)
        {
            List<string[]> tm;
            Tms.TryGetValue(query["Tmname"] ?? "", out tm);
            string text = query["Source"];
            bool concordance = query["Concordance"] == "True";
            List<string[]> rows = (tm ?? new List<string[]>())
                .Select(unit => new { Unit = unit, Score = Score(text, unit[0]) })
                .Where(hit => concordance
                    ? Contains(hit.Unit[0], text) || query["SearchIn"] == "BOTH" && Contains(hit.Unit[1], text)
                    : hit.Score == 100 || query["Includefuzzy"] == "True" && hit.Score >= FuzzyThreshold)
                .OrderByDescending(hit => hit.Score)
                .Select(hit => new[] { hit.Unit[0], hit.Unit[1], hit.Score.ToString(), "False" })
                .ToList();

            if (!concordance && query["MTNewContent"] == "True" && !rows.Any(r => r[2] == "100"))
                rows.Add(new[] { text, "[" + query["TargetLanguage"] + "] " + text, "0", "True" });
            return rows;
        }

        private static bool Contains(string text, string part)
        {
            return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // 100 for equal texts, ignoring case, and less by the share of the edit distance in the longer text.
        private static int Score(string a, string b)
        {
            a = a.ToLowerInvariant();
            b = b.ToLowerInvariant();
            int[] row = Enumerable.Range(0, b.Length + 1).ToArray();
            for (int i = 1; i <= a.Length; i++)
            {
                int diagonal = row[0];
                row[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int above = row[j];
                    row[j] = Math.Min(Math.Min(above, row[j - 1]) + 1, diagonal + (a[i - 1] == b[j - 1] ? 0 : 1));
                    diagonal = above;
                }
            }
            int length = Math.Max(a.Length, b.Length);
            return length == 0 ? 100 : 100 * (length - row[b.Length]) / length;
        }
    }
}
