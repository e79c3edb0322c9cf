/*
 * Lists page transition categories; None, value 0, is the only member.
 */
namespace Belnotro.Domain.Management
{
    public enum DefaultPageTransitionCategory
    {
        None = 0,
    }
}
