using Sdl.LanguagePlatform.Core;
using Sdl.LanguagePlatform.TranslationMemoryApi;

namespace Aloe
{
    /// <summary>
    /// Implementation of Sdl.LanguagePlatform.TranslationMemoryApi.ITranslationProvider: holds the
    /// options and hands out a language direction for each language pair.
    /// </summary>
    public class ListTranslationProvider : ITranslationProvider
    {
        public ListTranslationProvider(ListTranslationOptions options)
        {
            Options = options;
        }

        public ListTranslationOptions Options { get; private set; }

        public ITranslationProviderLanguageDirection GetLanguageDirection(LanguagePair languageDirection)
        {
            return new ListTranslationProviderLanguageDirection(this, languageDirection);
        }
    }
}
