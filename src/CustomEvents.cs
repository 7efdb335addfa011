/*
 * A parameterless UnityEvent subclass with an empty constructor, giving a concrete event type.
 */
using UnityEngine.Events;

public class CustomEvents : UnityEvent
{
    public CustomEvents()
    {
    }
}
