namespace Belnotro.Main.Event
{
  /// <summary>
  /// Kinds of events passed to listeners. Change is the course list's change, under the name the
  /// main window reads.
  /// </summary>
  public enum EventType { CourseList, UserIcon, Change = CourseList }

  public interface IEventListener
  {
    void ActionPerformed(IA_Event actionEvent);
  }
}
