using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Raises onLongPressed once when the pointer is held down on the object for the long press time.
/// </summary>
public class LongPressedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public UnityEvent onLongPressed = new UnityEvent();

    private float m_longPressTime = 1.0f;
    private bool m_pressing = false;
    private float m_pressedTime = 0.0f;

    public void SetLongPressTime(float longPressTime)
    {
        m_longPressTime = longPressTime;
    }

    void Update()
    {
        if (!m_pressing)
        {
            return;
        }
        // Time.deltaTime follows Time.timeScale, so with a time scale of 0 the press never
        // completes.
        m_pressedTime += Time.deltaTime;
        if (m_pressedTime >= m_longPressTime)
        {
            // Cleared before Invoke, so the event fires once per press even while the pointer
            // stays down.
            m_pressing = false;
            onLongPressed.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressing = true;
        // Each new press restarts the timer from 0.
        m_pressedTime = 0.0f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_pressing = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the object cancels the press even while the pointer is still held.
        m_pressing = false;
    }
}
