// Stand-in for the translation editor's segment API (Sdl.LanguagePlatform.Core,
// Sdl.LanguagePlatform.Core.Tokenization, Sdl.Core.Globalization). The editor can't be had here:
// these are only the types and members that the plug-in, its tests and the example call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sdl.LanguagePlatform.Core.Tokenization;

namespace Sdl.LanguagePlatform.Core
{
    public class LanguagePair
    {
        public LanguagePair(string sourceCultureName, string targetCultureName)
        {
            SourceCultureName = sourceCultureName;
            TargetCultureName = targetCultureName;
            SourceCulture = new CultureInfo(sourceCultureName);
            TargetCulture = new CultureInfo(targetCultureName);
        }

        public CultureInfo SourceCulture { get; }
        public CultureInfo TargetCulture { get; }
        public string SourceCultureName { get; }
        public string TargetCultureName { get; }
    }

    public interface ISegmentElementVisitor
    {
        void VisitText(Text text);
        void VisitTag(Tag tag);
    }

    public abstract class SegmentElement
    {
        public abstract void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor);
    }

    public class Text : SegmentElement
    {
        public Text(string value) { Value = value; }

        public string Value { get; }

        public override void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor) { visitor.VisitText(this); }

        public override string ToString() { return Value; }
    }

    public enum TagType { Start, End, Standalone }

    public class Tag : SegmentElement
    {
        public Tag(TagType type, string tagId, int anchor)
        {
            Type = type;
            TagID = tagId;
            Anchor = anchor;
        }

        public TagType Type { get; }
        public string TagID { get; }
        public int Anchor { get; }

        public override void AcceptSegmentElementVisitor(ISegmentElementVisitor visitor) { visitor.VisitTag(this); }

        public override string ToString()
        {
            if (Type == TagType.End)
                return "</" + Anchor + ">";
            return "<" + Anchor + " id=" + TagID + (Type == TagType.Standalone ? "/>" : ">");
        }
    }

    public class Segment
    {
        public Segment() { }

        public Segment(CultureInfo culture) { Culture = culture; }

        public CultureInfo Culture { get; }
        public List<SegmentElement> Elements { get; } = new List<SegmentElement>();
        public List<Token> Tokens { get; set; }
        public bool HasTags { get { return Elements.OfType<Tag>().Any(); } }

        public void Add(string text) { Elements.Add(new Text(text)); }

        public void Add(SegmentElement element) { Elements.Add(element); }

        public Segment Duplicate()
        {
            Segment copy = new Segment(Culture);
            copy.Elements.AddRange(Elements);
            return copy;
        }

        public override string ToString() { return string.Concat(Elements); }
    }

    public class SegmentRange
    {
        public SegmentRange(int index, int from, int into)
        {
            Index = index;
            From = from;
            Into = into;
        }

        public int Index { get; }
        public int From { get; }
        public int Into { get; }
    }
}

namespace Sdl.LanguagePlatform.Core.Tokenization
{
    public abstract class Token
    {
        public SegmentRange Span { get; set; }
    }

    public class SimpleToken : Token
    {
        public SimpleToken(string text) { Text = text; }

        public string Text { get; }
    }
}

namespace Sdl.Core.Globalization
{
    public enum ConfirmationLevel { Unspecified, Draft }
}
