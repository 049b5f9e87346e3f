using System.Text.RegularExpressions;

namespace Aloe
{
    /// <summary>
    /// Text helpers for the plain tag notation of ListTranslationProviderElementVisitor.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Removes the plain tags &lt;1&gt;, &lt;/1&gt; and &lt;2/&gt;.
        /// </summary>
        public string StripTags(string text)
        {
            return Regex.Replace(text, @"</?\d+/?>", "");
        }

        /// <summary>
        /// Turns the tags of Segment.ToString(), such as &lt;1 id=5&gt; and &lt;2 id=7/&gt;, into
        /// the plain notation, so that a saved unit reads as the visitor flattens the same segment.
        /// </summary>
        public string ModifyTag(string text)
        {
            return Regex.Replace(text, @"<(\d+) id=[^>]*?(/?)>", "<$1$2>");
        }
    }
}
