/*
 * Numbers component categories from None at 0 and Basic at 1, each later member counting up to
 * Forms at 12.
 */
namespace Belnotro.Domain.Management
{
    public enum DefaultComponentCategory
    {
        None = 0,
        Basic = 1,
        Shapes,
        Button,
        Charts,
        TextWidgets,
        Surveys,
        Interactive,
        Assessment,
        DynamicData,
        Effects,
        CallToAction,
        Forms
    }
}
