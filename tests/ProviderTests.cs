using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Aloe;
using Sdl.Core.Globalization;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;
using Xunit;

namespace Aloe.Tests
{
    // Starts the stand-in TM service on a free loopback port and points ALOE_TM_SERVICE_URL at it.
    public class ServiceFixture
    {
        /// <summary>
        /// xUnit builds this once for ProviderTests and shares it across its tests. The variable is
        /// process-wide, so every service call in the run goes to this listener until something
        /// changes it.
        /// </summary>
        public ServiceFixture()
        {
            Url = FreeUrl();
            TmService.Program.Start(Url);
            Environment.SetEnvironmentVariable("ALOE_TM_SERVICE_URL", Url);
        }

        public string Url { get; }

        /// <summary>
        /// Binding port 0 lets the system pick an unused port, which is read and then freed for the
        /// listener to take.
        /// </summary>
        public static string FreeUrl()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }

    public class ProviderTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;
        /// <summary>
        /// xUnit makes a fresh instance for each test, so each test gets its own memory name and no
        /// test sees units that another saved on the shared service.
        /// </summary>
        private readonly string _tm = Guid.NewGuid().ToString();

        public ProviderTests(ServiceFixture service)
        {
            _service = service;
        }

        /// <summary>
        /// Fuzzy matches are always asked for here, and the culture names go straight into
        /// LanguagePair.
        /// </summary>
        private ITranslationProviderLanguageDirection Direction(string mt = "False", string source = "en-US", string target = "de-DE")
        {
            ListTranslationOptions options = new ListTranslationOptions { ListFileName = _tm, IncludeFuzzyMatch = "True", MTNewContent = mt };
            return new ListTranslationProvider(options).GetLanguageDirection(new LanguagePair(source, target));
        }

        /// <summary>
        /// Strings become Text elements and other parts must be segment elements such as Tag, or
        /// the cast throws; the segment has no culture.
        /// </summary>
        private static Segment Seg(params object[] parts)
        {
            Segment segment = new Segment();
            foreach (object part in parts)
            {
                if (part is string)
                    segment.Add((string)part);
                else
                    segment.Add((SegmentElement)part);
            }
            return segment;
        }

        private static TranslationUnit Unit(Segment source, string target)
        {
            return new TranslationUnit { SourceSegment = source, TargetSegment = Seg(target) };
        }

        private static SearchSettings Settings(SearchMode mode = SearchMode.NormalSearch)
        {
            return new SearchSettings { Mode = mode };
        }

        /// <summary>
        /// Writes each range as Index,From,Into, and throws if the result carries no ranges.
        /// </summary>
        private static string Ranges(SearchResult result)
        {
            return string.Join(" ", result.ScoringResult.MatchingConcordanceRanges.Select(r => r.Index + "," + r.From + "," + r.Into));
        }

        [Fact]
        public void LookUpGivesExactAndFuzzyMemoryMatches()
        {
            var direction = Direction();
            direction.AddTranslationUnit(Unit(Seg("Hello world"), "Hallo Welt"), new ImportSettings());

            // The query differs from the saved source only in case, and Score lower-cases both
            // texts, so the match is 100.
            SearchResult exact = direction.SearchSegment(Settings(), Seg("hello world")).Single();
            Assert.Equal("Hallo Welt", exact.MemoryTranslationUnit.TargetSegment.ToString());
            Assert.Equal(100, exact.ScoringResult.Match);
            Assert.Equal(TranslationUnitOrigin.TM, exact.MemoryTranslationUnit.Origin);

            // One edit in eleven characters: the service scores 90, which becomes a penalty of 10.
            SearchResult fuzzy = direction.SearchText(Settings(), "Hello wrld").Single();
            Assert.Equal("Hello world", fuzzy.MemoryTranslationUnit.SourceSegment.ToString());
            Assert.Equal(90, fuzzy.ScoringResult.Match);
            Assert.Equal(ConfirmationLevel.Draft, fuzzy.MemoryTranslationUnit.ConfirmationLevel);
        }

        [Fact]
        public void NewContentGetsMachineTranslation()
        {
            SearchResult mt = Direction("True", "zh-CN", "ko-KR").SearchSegment(Settings(), Seg("你好")).Single();
            Assert.Equal(TranslationUnitOrigin.MachineTranslation, mt.MemoryTranslationUnit.Origin);
            Assert.Equal("[ko-KR] 你好", mt.MemoryTranslationUnit.TargetSegment.ToString());
            Assert.Equal(0, mt.ScoringResult.Match);
            Assert.Equal(ConfirmationLevel.Draft, mt.MemoryTranslationUnit.ConfirmationLevel);
        }

        [Theory]
        [InlineData("True", "en-US", "ko-KR")]
        [InlineData("true", "zh-CN", "ko-KR")]
        public void MachineTranslationNeedsTheOptionAndBothLanguages(string mt, string source, string target)
        {
            Assert.Empty(Direction(mt, source, target).SearchSegment(Settings(), Seg("你好")));
        }

        [Fact]
        public void SourceConcordanceGivesMatchRanges()
        {
            var direction = Direction();
            // The second unit holds the query only in its target, so a single hit means the source
            // search does not also match targets.
            direction.AddTranslationUnit(Unit(Seg("aaaa b AA"), "x"), new ImportSettings());
            direction.AddTranslationUnit(Unit(Seg("other"), "aa"), new ImportSettings());

            SearchResult hit = direction.SearchText(Settings(SearchMode.ConcordanceSearch), "aa").Single();
            Assert.Equal("aaaa b AA", hit.MemoryTranslationUnit.SourceSegment.ToString());
            // Matches are found without regard to case and without overlap, at inclusive character
            // positions 0–1, 2–3 and 7–8 of "aaaa b AA".
            Assert.Equal("0,0,1 0,2,3 0,7,8", Ranges(hit));
        }

        [Fact]
        public void TargetConcordanceGivesMatchRangesInTheTarget()
        {
            var direction = Direction();
            direction.AddTranslationUnit(Unit(Seg("The cat"), "Die Katze"), new ImportSettings());
            // This unit has the query only in its source, so a target search must not hit it.
            direction.AddTranslationUnit(Unit(Seg("katze"), "Cat"), new ImportSettings());

            SearchResult hit = direction.SearchText(Settings(SearchMode.TargetConcordanceSearch), "katze").Single();
            Assert.Equal("The cat", hit.MemoryTranslationUnit.SourceSegment.ToString());
            // "Katze" sits at inclusive characters 4 to 8 of "Die Katze".
            Assert.Equal("0,4,8", Ranges(hit));
        }

        [Fact]
        public void BatchLookUpsKeepOrderAndMasks()
        {
            var direction = Direction();
            direction.AddTranslationUnit(Unit(Seg("one"), "eins"), new ImportSettings());
            direction.AddTranslationUnit(Unit(Seg("two"), "zwei"), new ImportSettings());
            Segment[] segments = { Seg("two"), Seg("one") };
            TranslationUnit[] units = segments.Select(s => Unit(s, "")).ToArray();
            Func<SearchResults, string> target = r => r.Single().MemoryTranslationUnit.TargetSegment.ToString();

            // Results come back in input order, "two" first, though "one" was saved first.
            Assert.Equal(new[] { "zwei", "eins" }, direction.SearchSegments(Settings(), segments).Select(target));
            Assert.Equal(new[] { "zwei", "eins" }, direction.SearchTranslationUnits(Settings(), units).Select(target));
            // A false mask entry leaves null in its slot, not an empty result.
            SearchResults[] masked = direction.SearchSegmentsMasked(Settings(), segments, new[] { false, true });
            Assert.Null(masked[0]);
            Assert.Equal("eins", target(masked[1]));
            masked = direction.SearchTranslationUnitsMasked(Settings(), units, new[] { true, false });
            Assert.Equal("zwei", target(masked[0]));
            Assert.Null(masked[1]);
            // A null mask here searches every unit, while SearchSegmentsMasked refuses a null
            // mask, as the next test expects.
            Assert.Equal(2, direction.SearchTranslationUnitsMasked(Settings(), units, null).Count(r => r != null));
        }

        [Fact]
        public void SearchSegmentsMaskedRefusesAMaskOfTheWrongLength()
        {
            var direction = Direction();
            Assert.Throws<ArgumentException>(() => direction.SearchSegmentsMasked(Settings(), new[] { Seg("one") }, new[] { true, true }));
            Assert.Throws<ArgumentException>(() => direction.SearchSegmentsMasked(Settings(), new[] { Seg("one") }, null));
        }

        [Fact]
        public void SavedUnitsReachTheService()
        {
            var direction = Direction();
            // The service answers "ok": a failure message box here would throw without a display.
            direction.UpdateTranslationUnit(Unit(Seg("red"), "rot"));
            direction.UpdateTranslationUnit(Unit(Seg("red"), "rote"));
            // The false mask entry leaves "green" unsaved and null in its result slot.
            ImportResult[] saved = direction.AddOrUpdateTranslationUnitsMasked(
                new[] { Unit(Seg("blue"), "blau"), Unit(Seg("green"), "grün") }, null, new ImportSettings(), new[] { true, false });

            Assert.NotNull(saved[0]);
            Assert.Null(saved[1]);
            SearchResults[] found = direction.SearchSegments(Settings(), new[] { Seg("red"), Seg("blue"), Seg("green") });
            Assert.Equal("rote", found[0].Single().MemoryTranslationUnit.TargetSegment.ToString());
            Assert.Equal("blau", found[1].Single().MemoryTranslationUnit.TargetSegment.ToString());
            // Even with fuzzy matching on, "green" scores 40 against "red" (3 edits in 5
            // characters) and 20 against "blue", both below 70.
            Assert.Empty(found[2]);
        }

        [Fact]
        public void ExactMatchWithTagsTakesTheFormattingPenalty()
        {
            var direction = Direction();
            // Segment.ToString gives "<1 id=5>", "</1>" and "<2 id=7/>"; the source expected below
            // has the id parts removed, as Common.ModifyTag writes it.
            Segment tagged = Seg("Press ", new Tag(TagType.Start, "5", 1), "OK", new Tag(TagType.End, "5", 1), new Tag(TagType.Standalone, "7", 2));
            direction.UpdateTranslationUnit(Unit(tagged, "Drücken Sie OK"));

            SearchResult hit = direction.SearchSegment(Settings(), tagged).Single();
            Assert.Equal("Press <1>OK</1><2/>", hit.MemoryTranslationUnit.SourceSegment.ToString());
            // An exact match that carries tags is expected one point below 100 and as Draft.
            Assert.Equal(99, hit.ScoringResult.Match);
            Assert.Equal(ConfirmationLevel.Draft, hit.MemoryTranslationUnit.ConfirmationLevel);
        }

        [Fact]
        public void EmptyTextAsksAndSendsNothing()
        {
            // Any request to this address would fail.
            Environment.SetEnvironmentVariable("ALOE_TM_SERVICE_URL", ServiceFixture.FreeUrl());
            try
            {
                var direction = Direction("True", "zh-CN", "ko-KR");
                // An empty segment, and one holding only a space and a tag, must both give an
                // empty result without any request, even with machine translation on.
                Assert.Empty(direction.SearchSegment(Settings(), Seg()));
                Assert.Empty(direction.SearchSegment(Settings(), Seg(" ", new Tag(TagType.Standalone, "3", 1))));
                // A request to this address would fail, so these calls must return quietly without
                // sending a unit that has an empty target or an empty source.
                direction.UpdateTranslationUnit(Unit(Seg("source"), ""));
                direction.UpdateTranslationUnit(Unit(Seg(), "target"));
            }
            finally
            {
                // The variable is shared by the whole process, so the fixture's address is put
                // back for the tests that follow.
                Environment.SetEnvironmentVariable("ALOE_TM_SERVICE_URL", _service.Url);
            }
        }
    }
}
