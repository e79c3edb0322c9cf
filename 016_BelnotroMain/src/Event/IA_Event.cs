namespace Belnotro.Main.Event
{
    /// <summary>
    /// An event passed to an IEventListener; each kind of event is a class implementing it.
    /// </summary>
    public interface IA_Event
    {
    }
}
