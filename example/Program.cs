// Does the editor's part: creates the provider, asks it for a language direction and runs one job.
// Usage: Example.exe TM-NAME INCLUDE-FUZZY MT-NEW-CONTENT SOURCE-CULTURE TARGET-CULTURE JOB ARGS...
//   add SOURCE TARGET | search SEGMENT... | concordance TEXT | target-concordance TEXT
using System;
using System.Linq;
using Aloe;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace Example
{
    /// <summary>
    /// Nothing checks the arguments: fewer than six of them, or a job given without its texts, ends
    /// in an IndexOutOfRangeException.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The three options go in as the raw command-line strings, so they must be spelled
            // exactly as in "True"; the tests show that "true" does not turn machine translation
            // on.
            ListTranslationOptions options = new ListTranslationOptions { ListFileName = args[0], IncludeFuzzyMatch = args[1], MTNewContent = args[2] };
            LanguagePair languages = new LanguagePair(args[3], args[4]);
            ITranslationProviderLanguageDirection direction = new ListTranslationProvider(options).GetLanguageDirection(languages);
            // Everything after the job name, which holds the job's own texts.
            string[] rest = args.Skip(6).ToArray();

            switch (args[5])
            {
                case "add":
                    // Each side holds one text element and takes the culture of its language in
                    // the pair.
                    TranslationUnit unit = new TranslationUnit { SourceSegment = new Segment(languages.SourceCulture), TargetSegment = new Segment(languages.TargetCulture) };
                    unit.SourceSegment.Add(rest[0]);
                    unit.TargetSegment.Add(rest[1]);
                    direction.AddTranslationUnit(unit, new ImportSettings());
                    Console.WriteLine("AddTranslationUnit done");
                    break;
                case "search":
                    // Each argument becomes its own segment, all are searched in one batch, and
                    // the results print in the same order as the arguments.
                    Segment[] segments = rest.Select(text => { Segment segment = new Segment(languages.SourceCulture); segment.Add(text); return segment; }).ToArray();
                    foreach (SearchResults results in direction.SearchSegments(new SearchSettings(), segments))
                        Print(results);
                    break;
                default:
                    // Any job other than add, search and concordance, a misspelt one included,
                    // runs a target concordance search on the first text.
                    SearchMode mode = args[5] == "concordance" ? SearchMode.ConcordanceSearch : SearchMode.TargetConcordanceSearch;
                    Print(direction.SearchText(new SearchSettings { Mode = mode }, rest[0]));
                    break;
            }
        }

        private static void Print(SearchResults results)
        {
            Console.WriteLine("search: " + results.SourceSegment);
            foreach (SearchResult result in results)
            {
                TranslationUnit unit = result.MemoryTranslationUnit;
                Console.Write("  {0} | {1} | match {2} | {3} | {4}", unit.SourceSegment, unit.TargetSegment, result.ScoringResult.Match, unit.Origin, unit.ConfirmationLevel);
                // Ranges print only when a result carries them, each as an (Index,From,Into)
                // triple.
                if (result.ScoringResult.MatchingConcordanceRanges != null)
                    Console.Write(" | ranges " + string.Join(" ", result.ScoringResult.MatchingConcordanceRanges.Select(r => "(" + r.Index + "," + r.From + "," + r.Into + ")")));
                Console.WriteLine();
            }
        }
    }
}
