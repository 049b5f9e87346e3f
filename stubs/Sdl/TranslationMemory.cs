// Stand-in for the translation editor's memory and provider API (Sdl.LanguagePlatform.TranslationMemory,
// Sdl.LanguagePlatform.TranslationMemoryApi). The editor can't be had here: these are only the types
// and members that the plug-in, its tests and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sdl.Core.Globalization;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemory;

namespace Sdl.LanguagePlatform.TranslationMemory
{
    public enum SearchMode { NormalSearch, ConcordanceSearch, TargetConcordanceSearch }

    public class SearchSettings
    {
        public SearchMode Mode { get; set; }
        public int MaxResults { get; set; }
    }

    public enum TranslationUnitOrigin { TM, MachineTranslation }

    public class PersistentObjectToken
    {
        public PersistentObjectToken(int id, Guid guid)
        {
            Id = id;
            Guid = guid;
        }

        public int Id { get; }
        public Guid Guid { get; }
    }

    public class TranslationUnit
    {
        public Segment SourceSegment { get; set; }
        public Segment TargetSegment { get; set; }
        public PersistentObjectToken ResourceId { get; set; }
        public TranslationUnitOrigin Origin { get; set; }
        public ConfirmationLevel ConfirmationLevel { get; set; }
    }

    public enum PenaltyType { MissingFormatting, TextReplacement }

    public class Penalty
    {
        public Penalty(PenaltyType type, int malus)
        {
            Type = type;
            Malus = malus;
        }

        public PenaltyType Type { get; }
        public int Malus { get; }
    }

    public class ScoringResult
    {
        private readonly List<Penalty> _penalties = new List<Penalty>();

        public int BaseScore { get; set; }
        public List<SegmentRange> MatchingConcordanceRanges { get; set; }
        public int Match { get { return BaseScore - _penalties.Sum(p => p.Malus); } }

        public void ApplyPenalty(Penalty penalty) { _penalties.Add(penalty); }
    }

    public class SearchResult
    {
        public SearchResult(TranslationUnit translationUnit) { MemoryTranslationUnit = translationUnit; }

        public TranslationUnit MemoryTranslationUnit { get; }
        public ScoringResult ScoringResult { get; set; }
    }

    public class SearchResults : IEnumerable<SearchResult>
    {
        private readonly List<SearchResult> _results = new List<SearchResult>();

        public Segment SourceSegment { get; set; }

        public void Add(SearchResult result) { _results.Add(result); }

        public IEnumerator<SearchResult> GetEnumerator() { return _results.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ImportSettings { }

    public class ImportResult { }
}

namespace Sdl.LanguagePlatform.TranslationMemoryApi
{
    public interface ITranslationProvider
    {
        ITranslationProviderLanguageDirection GetLanguageDirection(LanguagePair languageDirection);
    }

    public interface ITranslationProviderLanguageDirection
    {
        CultureInfo SourceLanguage { get; }
        CultureInfo TargetLanguage { get; }
        ITranslationProvider TranslationProvider { get; }
        bool CanReverseLanguageDirection { get; }
        SearchResults SearchSegment(SearchSettings settings, Segment segment);
        SearchResults[] SearchSegments(SearchSettings settings, Segment[] segments);
        SearchResults[] SearchSegmentsMasked(SearchSettings settings, Segment[] segments, bool[] mask);
        SearchResults SearchText(SearchSettings settings, string segment);
        SearchResults SearchTranslationUnit(SearchSettings settings, TranslationUnit translationUnit);
        SearchResults[] SearchTranslationUnits(SearchSettings settings, TranslationUnit[] translationUnits);
        SearchResults[] SearchTranslationUnitsMasked(SearchSettings settings, TranslationUnit[] translationUnits, bool[] mask);
        ImportResult AddTranslationUnit(TranslationUnit translationUnit, ImportSettings settings);
        ImportResult[] AddTranslationUnits(TranslationUnit[] translationUnits, ImportSettings settings);
        ImportResult[] AddTranslationUnitsMasked(TranslationUnit[] translationUnits, ImportSettings settings, bool[] mask);
        ImportResult[] AddOrUpdateTranslationUnits(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings);
        ImportResult[] AddOrUpdateTranslationUnitsMasked(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings, bool[] mask);
        ImportResult UpdateTranslationUnit(TranslationUnit translationUnit);
        ImportResult[] UpdateTranslationUnits(TranslationUnit[] translationUnits);
    }
}
