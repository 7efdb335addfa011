using UnityEngine;

/// <summary>
/// A sprite that acts as a button: a click on its object invokes onClick while this component is
/// enabled.
/// </summary>
public class SpriteButton : MonoBehaviour
{
    public CustomEvents onClick = new CustomEvents();

    void OnMouseUpAsButton()
    {
        if (enabled)
        {
            onClick.Invoke();
        }
    }
}
