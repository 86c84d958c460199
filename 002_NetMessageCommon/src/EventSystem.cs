/*
 * Keeps a list of observers for each integer event id, using the RegisterAble base. Dispatching an
 * event calls OnHandleEvent on each observer registered for that id. A list is created on the
 * first subscription for its id and stays registered even after it becomes empty.
 */
using System.Collections.Generic;



public class EventSystem : RegisterAble<int,List< EventObserver >>
{
    public EventSystem()
    {

    }

    public void subscribeEvent( int eventId, EventObserver eventObserver)
    {
        List<EventObserver> eventObservers = getByKey(eventId);

        if( null == eventObservers)
        {
            eventObservers = new List<EventObserver>();

            register(eventId, eventObservers);
        }

        // There is no duplicate check. Subscribing twice adds two entries and calls the observer
        // twice per dispatch; each unsubscribeEvent removes one entry.
        eventObservers.Add(eventObserver);
    }

    public void unsubscribeEvent( int eventId, EventObserver eventObserver)
    {
        List<EventObserver> eventObservers = getByKey(eventId);

        if( null != eventObservers)
        {
            eventObservers.Remove(eventObserver);
        }
    }

    public void unregisterByEventObserver( EventObserver eventObserver)
    {
        foreach( var kv in m_registed)
        {
            List<int> removeIndexs = new List<int>();

            for (int i = 0; i < kv.Value.Count;i ++)
            {
                if( eventObserver == kv.Value[i])
                {
                    removeIndexs.Add(i);
                }
            }

            // Indices are removed from highest to lowest so earlier removals do not shift
            // positions still to be removed. Example: matches at 1 and 3 remove 3, then 1.
            for( int i= removeIndexs.Count-1;i>=0;i--)
            {
                kv.Value.RemoveAt(removeIndexs[i]);
            }
        }
    }

    public void dispatchEvent( EventObject eventObject)
    {
        var eventObservers = getByKey(eventObject.m_eventId);

        if (null != eventObservers)
        {
            // Handlers run over a copy, so they may subscribe or unsubscribe during dispatch
            // without disturbing the loop. Such changes apply from the next dispatch.
            List<EventObserver> copyList = new List<EventObserver>();

            foreach (var observer in eventObservers)
            {
                copyList.Add(observer);
            }

            foreach (var observer in copyList)
            {
                observer.OnHandleEvent(eventObject);
            }
        }
    }
}
