/*
 * Lists model kinds: None as 0, Menu as 1 and Research as 2.
 */
namespace Belnotro.Domain.Management
{
    public enum ModelType
    {
        None = 0,
        Menu = 1,
        Research = 2
    }
}
