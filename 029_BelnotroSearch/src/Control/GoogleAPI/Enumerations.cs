/*
 * Enumerations of search options: a safe-search filter level in one namespace, and Yahoo
 * word-matching and colour filters in another.
 */
namespace Belnotro.Search.Control.GoogleAPI
{
    public enum SafeSearchFiltering
    {
        Active,
        Moderate,
        Off
    }
}

namespace Belnotro.Search.Control.YahooAPI
{
    public enum YahooSearchType
    {
        All,
        Any,
        Phrase
    }

    public enum Coloration
    {
        Any,
        Color,
        BlackAndWhite
    }
}
