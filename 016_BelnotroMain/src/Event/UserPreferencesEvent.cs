/*
 * Carries only the EventType chosen at construction, exposed read-only through
 * UserPreferencesEventType.
 */
namespace Belnotro.Main.Event
{
    public class UserPreferencesEvent : IA_Event
    {
        private EventType m_eventType;
        public UserPreferencesEvent(EventType eventType)
        {
            UserPreferencesEventType = eventType;
        }

        public EventType UserPreferencesEventType
        {
            get { return m_eventType; }
            private set { m_eventType = value; }
        }
    }
}
