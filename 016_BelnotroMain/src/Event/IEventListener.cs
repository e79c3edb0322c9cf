namespace Belnotro.Main.Event
{
  /// <summary>
  /// Kinds of events passed to listeners.
  /// </summary>
  public enum EventType { CourseList, UserIcon }

  public interface IEventListener
  {
    void ActionPerformed(IA_Event actionEvent);
  }
}
