using UnityEngine;

/// <summary>
/// Base of every menu. The prefab carries the state it stands for, and whether it is a popup that
/// leaves the menu under it shown.
/// </summary>
public class BaseMenu : MonoBehaviour
{
    public GameManager.GameState state;
    public bool isPopup;
}
