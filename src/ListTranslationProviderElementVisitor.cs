/*
 * Flattens a segment into text as the SDL visitor walks it: text runs are appended as they are,
 * and each tag becomes its anchor in brackets. The builder keeps growing across visits, so a
 * caller calls Reset before each segment and then reads PlainText.
 */
using System.Text;
using Sdl.LanguagePlatform.Core;

namespace Aloe
{
    /// <summary>
    /// Flattens a segment into plain text, each tag written with its anchor alone:
    /// &lt;1&gt;, &lt;/1&gt; and &lt;2/&gt;.
    /// </summary>
    public class ListTranslationProviderElementVisitor : ISegmentElementVisitor
    {
        private StringBuilder _plainText = new StringBuilder();

        public ListTranslationProviderElementVisitor(ListTranslationOptions options)
        {
        }

        public string PlainText
        {
            get { return _plainText.ToString(); }
        }

        public void Reset()
        {
            _plainText.Clear();
        }

        public void VisitText(Text text)
        {
            _plainText.Append(text.Value);
        }

        public void VisitTag(Tag tag)
        {
            // Any tag type other than End or Standalone is written as an opening tag, so anchor 3
            // becomes <3>.
            if (tag.Type == TagType.End)
                _plainText.Append("</" + tag.Anchor + ">");
            else
                _plainText.Append("<" + tag.Anchor + (tag.Type == TagType.Standalone ? "/>" : ">"));
        }
    }
}
