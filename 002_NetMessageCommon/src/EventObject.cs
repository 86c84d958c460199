/// <summary>
/// Pairs an integer event id with an untyped payload for dispatch.
/// </summary>
public class EventObject 
{
	public int m_eventId;

	public object m_eventData;

	public EventObject( int eventId,object eventData)
	{
		m_eventId   = eventId;
		m_eventData = eventData;
	}
}
