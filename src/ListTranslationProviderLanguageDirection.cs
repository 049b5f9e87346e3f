/*
 * Answers translation lookups for one source-target culture pair. It flattens a segment to plain
 * text, fetches candidate rows through AloeClient, and turns each row into a scored SearchResult.
 * Every search entry point (batch, masked, raw text and translation unit) goes through
 * SearchSegment, which picks the query by SearchMode and hands accepted rows to CreateSearchResult
 * or CreateMTResult. SearchText then adds highlight ranges using Tokenize and
 * CollectConcordanceMatchRanges. Single and masked adds go through UpdateTranslationUnit, which
 * posts a TempSegment as JSON to the TM service, while the other batch add and update methods
 * return empty arrays.
 */
using Sdl.LanguagePlatform.TranslationMemory;
using Sdl.LanguagePlatform.TranslationMemoryApi;
using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.Core.Tokenization;
using Sdl.Core.Globalization;
using System;
using System.Net;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Aloe
{
    /// <summary>
    /// Implementation of Sdl.LanguagePlatform.TranslationMemoryApi.ITranslationProviderLanguageDirection.
    /// Each ListTranslationProvider can have multiple ListTranslationProviderLanguageDirection objects,
    /// associated with a certain language direction. This object holds the options of the provider
    /// and provides the main translation functionality.
    /// </summary>
    /// <see cref="ListTranslationProvider"/>
    /// <see cref="ListTranslationOptions"/>
    public class ListTranslationProviderLanguageDirection : ITranslationProviderLanguageDirection
    {
        /// <summary>
        /// Holds a reference to the ListTranslationProvider
        /// </summary>
        private ListTranslationProvider _provider;

        /// <summary>
        /// Holds the language direction.
        /// </summary>
        private LanguagePair _languageDirection;

        /// <summary>
        /// The options of the ListTranslationProvider at the time of constructing the LanguageDirection
        /// </summary>
        private ListTranslationOptions _options;

        /// <summary>
        /// Utility class for flattening segments into a string.
        /// </summary>
        private ListTranslationProviderElementVisitor _visitor;
        /// <summary>
        /// Rows from the most recent get_TUlist call, overwritten by each search. Rows are read by
        /// index: field 0 is compared with the query text, field 1 becomes the target text, field 2
        /// is parsed as an integer score, and field 3 holds "True" or "False" to choose a machine
        /// translation or memory result.
        /// </summary>
        private List<List<string>> listTrans;
        /// <summary>
        /// Supplies StripTags, which decides whether text is left to search or match, and
        /// ModifyTag, which is applied to both segment strings before they are posted.
        /// </summary>
        private Common common = new Common();
        /// <summary>
        /// Client that fetches candidate rows for every search mode; one instance is shared by all
        /// searches of this direction.
        /// </summary>
        private AloeClient ac = new AloeClient();

        /// <summary>
        /// Constructs the language direction, the main object for performing
        /// translations (either by using the SearchXXX or the ProcessXXX methods)
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="languages"></param>
        public ListTranslationProviderLanguageDirection(
            ListTranslationProvider provider, LanguagePair languages)
        {
            _provider = provider;
            _languageDirection = languages;

            // get the options
            _options = _provider.Options;

            // create any visitors that may be necessary to traverse segments
            _visitor = new ListTranslationProviderElementVisitor(_options);
        }

        #region ITranslationProviderLanguageDirection Members

        /// <summary>
        /// The source language
        /// </summary>
        public System.Globalization.CultureInfo SourceLanguage
        {
            get { return _languageDirection.SourceCulture; }
        }

        /// <summary>
        /// The target language
        /// </summary>
        public System.Globalization.CultureInfo TargetLanguage
        {
            get { return _languageDirection.TargetCulture; }
        }

        public ITranslationProvider TranslationProvider
        {
            get { return _provider; }
        }

        /// <summary>
        /// Runs at most one of three mode branches. It searches nothing when the flattened text is
        /// empty after Trim and StripTags. Any other mode, or an empty query, returns a result set
        /// that holds only the copied source segment. In every branch MaxResults is set to 5 on the
        /// caller's settings object.
        /// </summary>
        public SearchResults SearchSegment(SearchSettings settings, Segment segment)
        {
            // Names are matched exactly against this list, so for example "zh-TW" or "ko" does not
            // qualify for machine translation.
            string[] mtLanguages = { "zh-CN", "ko-KR" };
            // flatten the segment into a 'flat' plain text format
            // that you can use when performing the search
            _visitor.Reset();

            // Each element is passed to the visitor, whose PlainText is then used both as the
            // query sent to the service and as the text that rows are compared with.
            foreach (SegmentElement el in segment.Elements)
            {
                el.AcceptSegmentElementVisitor(_visitor);
            }

            // create a new empty results list
            SearchResults results = new SearchResults();
            // A copy of the query segment is attached to the result set, so later changes to the
            // results do not touch the caller's segment.
            results.SourceSegment = segment.Duplicate();

            // look up matching translations in the translation memory
            if (common.StripTags(_visitor.PlainText.ToLower().Trim()) != "")
            {
                // for normal search operation
                if (settings.Mode == SearchMode.NormalSearch)
                {
                    // limit results to 5
                    settings.MaxResults = 5;

                    // The last flag asks the service for machine translation only when
                    // MTNewContent is exactly "True" (case-sensitive) and both the source and
                    // target cultures are in mtLanguages.
                    if (_options.MTNewContent == "True" && mtLanguages.Contains(_languageDirection.SourceCultureName) && mtLanguages.Contains(_languageDirection.TargetCultureName))
                    {
                        listTrans = ac.get_TUlist(_options.ListFileName, _visitor.PlainText, "TU", "False", _options.IncludeFuzzyMatch, "True", _languageDirection.SourceCultureName, _languageDirection.TargetCultureName);
                    }
                    else
                    {
                        listTrans = ac.get_TUlist(_options.ListFileName, _visitor.PlainText, "TU", "False", _options.IncludeFuzzyMatch, "False", _languageDirection.SourceCultureName, _languageDirection.TargetCultureName);
                    }
                    
                    // Each row yields at most one result. Rows whose fourth field is neither
                    // "True" nor "False" are ignored.
                    if (listTrans.Count >= 1)
                    {
                        foreach (List<string> row in listTrans)
                        {
                            if (row[3] == "False")
                            {
                                // A case-insensitive equal source counts as a perfect match.
                                // Because segment.HasTags is passed as the formatting flag, a
                                // tagged query always gets the 1-point MissingFormatting penalty,
                                // and Constants.Perfect100Penalty is only parsed when the query
                                // has no tags.
                                if (row[0].ToLower() == _visitor.PlainText.ToLower())
                                {
                                    Segment targetSegment = new Segment(_languageDirection.TargetCulture);
                                    targetSegment.Add(row[1]);

                                    results.Add(CreateSearchResult(segment, targetSegment, row[0], segment.HasTags, Constants.Perfect100Penalty));
                                }
                                else
                                {
                                    Segment targetSegment = new Segment(_languageDirection.TargetCulture);
                                    targetSegment.Add(row[1]);

                                    // Inexact rows pass no formatting flag, so the service score
                                    // decides the penalty. For example, a score of "72" yields a
                                    // TextReplacement penalty of 28.
                                    results.Add(CreateSearchResult(segment, targetSegment, row[0], false, row[2]));
                                }
                            }
                            else if (row[3] == "True")
                            {
                                // Machine translation rows are accepted only when their source
                                // equals the query ignoring case and still has text after tags are
                                // stripped. Any other MT row is dropped without a result.
                                if (row[0].ToLower() == _visitor.PlainText.ToLower() && common.StripTags(row[0].ToLower().Trim())!= "")
                                {
                                    Segment targetSegment = new Segment(_languageDirection.TargetCulture);
                                    targetSegment.Add(row[1]);

                                    results.Add(CreateMTResult(segment, targetSegment, row[0]));
                                }
                            }
                        }
                    }
                }

                // for concordance search operation
                if (settings.Mode == SearchMode.ConcordanceSearch)
                {
                    // limit results to 5
                    settings.MaxResults = 5;

                    // Unlike normal search, no option values or culture names are sent; fixed "N"
                    // values fill those positions, and "True" replaces "False" in the fourth
                    // argument.
                    listTrans = ac.get_TUlist(_options.ListFileName, _visitor.PlainText, "TU", "True", "N", "N", "N", "N");                    

                    foreach (List<string> row in listTrans)
                    {
                        // Keeps rows whose source contains the query ignoring case. For example,
                        // the query "tm" keeps a row whose source is "Add TM entry".
                        if (row[0].ToLower().IndexOf(_visitor.PlainText.ToLower()) > -1)
                        {
                            // create a target segment
                            Segment targetSegment = new Segment(_languageDirection.TargetCulture);
                            targetSegment.Add(row[1]);

                            results.Add(CreateSearchResult(segment, targetSegment, row[0], false, row[2]));
                        }
                    }
                }

                // for target concordance search operation
                if (settings.Mode == SearchMode.TargetConcordanceSearch)
                {
                    // limit results to 5
                    settings.MaxResults = 5;

                    // Queries with "BOTH" instead of "TU" and filters on field 1, so only rows
                    // whose target contains the query survive.
                    listTrans = ac.get_TUlist(_options.ListFileName, _visitor.PlainText, "BOTH", "True", "N", "N", "N", "N");

                    foreach (List<string> row in listTrans)
                    {
                        if (row[1].ToLower().IndexOf(_visitor.PlainText.ToLower()) > -1)
                        {
                            // create a target segment
                            Segment targetSegment = new Segment(_languageDirection.TargetCulture);
                            targetSegment.Add(row[1]);

                            results.Add(CreateSearchResult(segment, targetSegment, row[0], false, row[2]));
                        }
                    }
                }
            }
            
            return results;
        }

        /// <summary>
        /// Builds a memory-origin result whose source is the row's source text rather than the
        /// query segment, with a base score of 100. A true formattingPenalty gives Draft and a
        /// MissingFormatting penalty of 1, and contentPenalty is then ignored. Otherwise
        /// contentPenalty must parse as an integer, or int.Parse throws. A value of at most 100
        /// gives Draft and a penalty of 100 minus the value, so "100" still sets Draft with a
        /// penalty of 0. A value above 100 adds no penalty and leaves the confirmation level as it
        /// was.
        /// </summary>
        private SearchResult CreateSearchResult(Segment searchSegment, Segment translation, string sourceSegment, bool formattingPenalty, string contentPenalty)
        {
            // create a new translation unit
            TranslationUnit translationUnit = new TranslationUnit();

            // specify the source search segment and the translation
            Segment tmpSegment = new Segment();
            tmpSegment.Add(sourceSegment);
            translationUnit.SourceSegment = tmpSegment;

            translationUnit.TargetSegment = translation;
            // The resource identifier is derived from the new unit's hash code.
            translationUnit.ResourceId = new PersistentObjectToken(translationUnit.GetHashCode(), Guid.Empty);

            // specify attributes of the translation
            translationUnit.Origin = TranslationUnitOrigin.TM;

            SearchResult tmpResult = new SearchResult(translationUnit);
            tmpResult.ScoringResult = new ScoringResult();
            tmpResult.ScoringResult.BaseScore = 100;
            // if formatting has been changed, apply a penalty, otherwise apply the content penalty
            if (formattingPenalty)
            {
                translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;

                tmpResult.ScoringResult.ApplyPenalty(new Penalty(PenaltyType.MissingFormatting, 1));
            }
            else if (int.Parse(contentPenalty) <= 100)
            {
                int penaltyAmount = 100 - int.Parse(contentPenalty);
                translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;

                tmpResult.ScoringResult.ApplyPenalty(new Penalty(PenaltyType.TextReplacement, penaltyAmount));
            }

            return tmpResult;
        }

        
        /// <summary>
        /// Builds a machine-translation-origin result with a base score of 0, Draft confirmation
        /// and no penalties; its source is the row's source text.
        /// </summary>
        private SearchResult CreateMTResult(Segment searchSegment, Segment translation, string sourceSegment)
        {
            TranslationUnit translationUnit = new TranslationUnit();

            Segment tmpSegment = new Segment();
            tmpSegment.Add(sourceSegment);
            translationUnit.SourceSegment = tmpSegment;

            translationUnit.TargetSegment = translation;
            translationUnit.ResourceId = new PersistentObjectToken(translationUnit.GetHashCode(), Guid.Empty);

            translationUnit.Origin = TranslationUnitOrigin.MachineTranslation;

            SearchResult tmpResult = new SearchResult(translationUnit);
            tmpResult.ScoringResult = new ScoringResult();
            tmpResult.ScoringResult.BaseScore = 0;

            translationUnit.ConfirmationLevel = ConfirmationLevel.Draft;

            return tmpResult;
        }

        #endregion

        #region ITranslationMemoryLanguageDirection Members

        /// <summary>
        /// Always false, so this direction is never offered for reverse lookups.
        /// </summary>
        public bool CanReverseLanguageDirection
        {
            get { return false; }
        }

        /// <summary>
        /// Calls SearchSegment once per segment and keeps the input order; every index is filled.
        /// </summary>
        public SearchResults[] SearchSegments(SearchSettings settings, Segment[] segments)
        {
            SearchResults[] results = new SearchResults[segments.Length];

            for (int i = 0; i < segments.Length; i++)
            {
                results[i] = SearchSegment(settings, segments[i]);
            }

            return results;
        }

        /// <summary>
        /// A null mask, or one whose length differs from the segments array, throws
        /// ArgumentException before any search runs. Masked-out positions stay null so results line
        /// up by index; for example, the mask {true, false} gives [results, null].
        /// </summary>
        public SearchResults[] SearchSegmentsMasked(SearchSettings settings, Segment[] segments, bool[] mask)
        {
            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            if (mask == null || mask.Length != segments.Length)
            {
                throw new ArgumentException("mask");
            }

            SearchResults[] results = new SearchResults[segments.Length];

            for (int i = 0; i < segments.Length; i++)
            {
                if (mask[i])
                {
                    results[i] = SearchSegment(settings, segments[i]);
                }
                else
                {
                    results[i] = null;
                }
            }

            return results;
        }

        /// <summary>
        /// Wraps the raw text in a segment, using the target culture for target concordance. After
        /// the search, the two concordance modes re-tokenize the matched side of each unit and
        /// record where the search string occurs. Results from normal search are returned
        /// unchanged.
        /// </summary>
        public SearchResults SearchText(SearchSettings settings, string searchString)
        {
            // create a segment to search with
            Segment segment = new Segment(_languageDirection.SourceCulture);
            
            // for concordance searches in target we turn the string into a target string
            if (settings.Mode == SearchMode.TargetConcordanceSearch)
            {
                segment = new Segment(_languageDirection.TargetCulture);
            }

            segment.Add(searchString);
            SearchResults results = SearchSegment(settings, segment);

            foreach (SearchResult result in results)
            {
                if (settings.Mode == SearchMode.ConcordanceSearch)
                {
                    Segment source = result.MemoryTranslationUnit.SourceSegment;
                    // Tokenize and CollectConcordanceMatchRanges both number only non-empty text
                    // elements, so the element index of a range corresponds to a token index in
                    // this list.
                    source.Tokens = Tokenize(source);
                    result.ScoringResult.MatchingConcordanceRanges = CollectConcordanceMatchRanges(source, searchString);
                }
                else if (settings.Mode == SearchMode.TargetConcordanceSearch)
                {
                    Segment target = result.MemoryTranslationUnit.TargetSegment;
                    target.Tokens = Tokenize(target);
                    result.ScoringResult.MatchingConcordanceRanges = CollectConcordanceMatchRanges(target, searchString);
                }
            }

            return results;
        }

        /// <summary>
        /// Creates one SimpleToken per non-empty text element, spanning the whole element. Null
        /// elements, tags and empty text do not advance the index. For example, [Text "Hello", Tag,
        /// Text "world"] gives spans (0,0,4) and (1,0,4).
        /// </summary>
        private List<Token> Tokenize(Segment segment)
        {
            List<Token> segmentTokens = new List<Token>();

            int tokenIndex = 0;
            
            foreach (SegmentElement segmentElement in segment.Elements)
            {
                if (segmentElement == null)
                {
                    continue;
                }

                Text text = segmentElement as Text;
                if (text != null && !string.IsNullOrEmpty(text.Value))
                {
                    var token = new SimpleToken(text.Value);
                    token.Span = new SegmentRange(tokenIndex, 0, text.Value.Length - 1);
                    segmentTokens.Add(token);
                    tokenIndex += 1;
                }
            }

            return segmentTokens;
        }

        /// <summary>
        /// Collects every case-insensitive occurrence within each text element as (element
        /// position, first char, last char). For example, "abcabc" searched for "bc" finds index 1,
        /// giving (0,1,2); the next search starts at 3 and finds 4, giving (0,4,5); then idx
        /// reaches 6 and the loop ends. Text split across two elements is not matched.
        /// </summary>
        private List<SegmentRange> CollectConcordanceMatchRanges(Segment segment, string searchString)
        {
            var matches = new List<SegmentRange>() ;
            int searchStringSize = searchString.Length;
            int elementPosition = 0;
            
            foreach (SegmentElement segmentElement in segment.Elements)
            {
                Text text = segmentElement as Text;

                if (text != null && !string.IsNullOrEmpty(text.Value))
                {
                    int idx = text.Value.IndexOf(searchString, StringComparison.OrdinalIgnoreCase);
                    
                    while (idx >= 0 && idx < text.Value.Length)
                    {
                        var match = new SegmentRange(elementPosition, idx, idx + searchStringSize - 1);
                        matches.Add(match);

                        // Jumping past the whole match means overlapping occurrences are not
                        // reported. For example, "aaa" searched for "aa" yields only (p,0,1).
                        idx += searchStringSize;
                        
                        if (idx < text.Value.Length)
                            idx = text.Value.IndexOf(searchString, idx, StringComparison.OrdinalIgnoreCase);
                    }

                    elementPosition += 1;
                }
            }

            return matches;
        }

        /// <summary>
        /// Searches with the source segment of the translation unit.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="translationUnit"></param>
        /// <returns></returns>
        public SearchResults SearchTranslationUnit(SearchSettings settings, TranslationUnit translationUnit)
        {
            // Only the unit's source segment is searched; its target is not used.
            return SearchSegment(settings, translationUnit.SourceSegment);
        }

        /// <summary>
        /// Searches with the source segments of the translation units.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="translationUnits"></param>
        /// <returns></returns>
        public SearchResults[] SearchTranslationUnits(SearchSettings settings, TranslationUnit[] translationUnits)
        {
            SearchResults[] results = new SearchResults[translationUnits.Length];

            for (int i = 0; i < translationUnits.Length; i++)
            {
                results[i] = SearchSegment(settings, translationUnits[i].SourceSegment);
            }

            return results;
        }

        /// <summary>
        /// Searches with the source segments of the translation units selected by the mask.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="translationUnits"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public SearchResults[] SearchTranslationUnitsMasked(SearchSettings settings, TranslationUnit[] translationUnits, bool[] mask)
        {
            // A null mask searches every unit. The output keeps input order, with null for each
            // masked-out unit.
            List<SearchResults> sr = new List<SearchResults>();
            int counter = 0;
            foreach (TranslationUnit tu in translationUnits)
            {
                if (mask == null || mask[counter])
                {
                    SearchResults results = this.SearchTranslationUnit(settings, tu);

                    sr.Add(results);
                }
                else
                {
                    sr.Add(null);
                }
                counter++;
            }

            return sr.ToArray();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="translationUnits"></param>
        /// <param name="settings"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public ImportResult[] AddTranslationUnitsMasked(TranslationUnit[] translationUnits, ImportSettings settings, bool[] mask)
        {
            // Returns an empty array rather than one result per unit.
            List<ImportResult> results = new List<ImportResult>();
            return results.ToArray();
        }

        /// <summary>
        /// Sends the translation unit to the translation memory service.
        /// </summary>
        /// <param name="translationUnit"></param>
        /// <returns></returns>
        public ImportResult UpdateTranslationUnit(TranslationUnit translationUnit)
        {
            // Both sides are converted with ToString and passed through ModifyTag. If either comes
            // back empty, nothing is sent, and an empty ImportResult is still returned.
            string srcSeg = common.ModifyTag(translationUnit.SourceSegment.ToString());
            string trgSeg = common.ModifyTag(translationUnit.TargetSegment.ToString());
            string tmname = _options.ListFileName;

            if (srcSeg != "" && trgSeg != "")
            {
                // send the translation unit to the translation memory service
                TempSegment tmp = new TempSegment(srcSeg, trgSeg, tmname);

                // MaxJsonLength is raised to Int32.MaxValue so long segments are not rejected by
                // the serializer's length limit. Score, Includefuzzy and MTNewContent are
                // serialized as null because the three-argument constructor leaves them unset.
                JavaScriptSerializer oSer = new JavaScriptSerializer();
                oSer.MaxJsonLength = Int32.MaxValue;
                string data = oSer.Serialize(tmp);

                // The target is the TM service base address plus "addtmtu/", and the serialized
                // JSON string is written as the whole request body.
                HttpWebRequest request = WebRequest.Create(Constants.TmServiceUrl + "addtmtu/") as HttpWebRequest;

                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";

                // The writer is disposed before GetResponse, so the body has been fully written
                // and the request stream closed when the response is requested.
                using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(data);
                }

                // GetResponse throws WebException on connection failures and error status codes,
                // so those failures reach the caller instead of the message box below.
                WebResponse response = request.GetResponse();
                Stream responseStream = response.GetResponseStream();

                string returnString = "";

                using (StreamReader sr = new StreamReader(responseStream))
                {
                    // Lines are joined without separators, so a reply of "ok" followed by a line
                    // break still equals "ok".
                    while (!sr.EndOfStream)
                    {
                        returnString += sr.ReadLine();
                    }
                }

                // Any other reply only shows a message box. The method returns a fresh
                // ImportResult either way, so callers cannot tell success, failure and a skipped
                // unit apart.
                if (returnString != "ok")
                {
                    MessageBox.Show("Unable to update Studio TM. Please report this issue to the support team.");
                }
            }
            
            return new ImportResult();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="translationUnits"></param>
        /// <returns></returns>
        public ImportResult[] UpdateTranslationUnits(TranslationUnit[] translationUnits)
        {
            List<ImportResult> results = new List<ImportResult>();           

            return results.ToArray();
        }

        /// <summary>
        /// Adds the translation units selected by the mask.
        /// </summary>
        /// <param name="translationUnits"></param>
        /// <param name="previousTranslationHashes"></param>
        /// <param name="settings"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public ImportResult[] AddOrUpdateTranslationUnitsMasked(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings, bool[] mask)
        {
            // Each selected unit is posted on its own through AddTranslationUnit, so a batch makes
            // one HTTP request per unit. A null mask selects all units, and masked-out positions
            // hold null.
            List<ImportResult> results = new List<ImportResult>();

            int counter = 0;
            foreach (TranslationUnit tu in translationUnits)
            {
                if (mask == null || mask[counter])
                {
                    ImportResult ir = this.AddTranslationUnit(tu, settings);

                    results.Add(ir);
                }
                else
                {
                    results.Add(null);
                }
                counter++;
            }

            return results.ToArray();
        }
        
        /// <summary>
        /// Adds share the update path, so adding a unit posts it to the service exactly as
        /// UpdateTranslationUnit does.
        /// </summary>
        public ImportResult AddTranslationUnit(TranslationUnit translationUnit, ImportSettings settings)
        {
            return UpdateTranslationUnit(translationUnit);
        }

        public ImportResult[] AddTranslationUnits(TranslationUnit[] translationUnits, ImportSettings settings)
        {
            // Returns an empty array whatever units are passed.
            List<ImportResult> results = new List<ImportResult>();            

            return results.ToArray();
        }

        public ImportResult[] AddOrUpdateTranslationUnits(TranslationUnit[] translationUnits, int[] previousTranslationHashes, ImportSettings settings)
        {
            // Returns an empty array whatever units are passed.
            List<ImportResult> results = new List<ImportResult>();          

            return results.ToArray();
        }
        #endregion
    }

    /// <summary>
    /// Carries the data that UpdateTranslationUnit serializes with JavaScriptSerializer. The public
    /// property names become the JSON keys, so renaming a property changes what the service
    /// receives.
    /// </summary>
    public class TempSegment
    {
        private string _source;
        private string _target;
        private string _tmname;
        private string _score;
        private string _includefuzzy;
        private string _mtnewcontent;


        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        public string Target
        {
            get { return _target; }
            set { _target = value; }
        }

        public string Tmname
        {
            get { return _tmname; }
            set { _tmname = value; }
        }

        public string Score
        {
            get { return _score; }
            set { _score = value; }
        }

        public string Includefuzzy
        {
            get { return _includefuzzy; }
            set { _includefuzzy = value; }
        }

        public string MTNewContent
        {
            get { return _mtnewcontent; }
            set { _mtnewcontent = value; }
        }

        /// <summary>
        /// The parameterless constructor lets JavaScriptSerializer create instances when
        /// deserializing.
        /// </summary>
        public TempSegment()
        {

        }

        /// <summary>
        /// Used when posting a unit; the score, fuzzy and MT fields stay null.
        /// </summary>
        public TempSegment(string Source, string Target, string Tmname)
        {
            this._source = Source;
            this._target = Target;
            this._tmname = Tmname;
        }

        public TempSegment(string Source, string Target, string Tmname, string Score, string Includefuzzy, string mtnewcontent)
        {
            this._source = Source;
            this._target = Target;
            this._tmname = Tmname;
            this._score = Score;
            this._includefuzzy = Includefuzzy;
            this._mtnewcontent = mtnewcontent;
        }
    }
}
