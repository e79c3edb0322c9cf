/*
 * Lists preview formats; preferences never set one, so zero-valued FullScreen is their default.
 */
namespace Belnotro.Main.Management.Domain
{
  public enum PreviewFormat
  {
    FullScreen,
    WebBrowser
  }
}
