/*
 * Orders where help loads from; user preferences start at OnlineThenLocal, not zero-valued
 * LocalOnly.
 */
namespace Belnotro.Main.Management.Domain
{
  public enum HelpLoadContext
  {
    LocalOnly,
    OnlineThenLocal,
    LocalThenOnline
  }
}
