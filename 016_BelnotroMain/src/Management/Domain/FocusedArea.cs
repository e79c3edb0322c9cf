/*
 * Lists areas that can hold focus; None is first, so it is zero and the default.
 */
namespace Belnotro.Main.Management.Domain
{
  public enum FocusedArea { None, Other, Story, PageEditor, DesignCenter }
}
