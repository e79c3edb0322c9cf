/*
 * Describes a named session metric carrying an untyped, settable value.
 */
#region using directives

#endregion

namespace Belnotro.SessionTracking {
    public interface ISessionMetric {
        string Name { get; }
        object Value { get; set; }
    }
}
