using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one menu per GameState. navigationStack holds the states, the top one shown; every push
/// makes a fresh instance of the state's prefab, so its Start runs again.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
    public BaseMenu[] menus;
    public Stack navigationStack = new Stack();

    // The instance shown for each entry of navigationStack, bottom first; null once destroyed.
    List<BaseMenu> instances = new List<BaseMenu>();

    void Start()
    {
        PushMenu(Singleton<GameManager>.Instance.initialState);
    }

    public void PushMenu(GameManager.GameState state)
    {
        BaseMenu prefab = PrefabFor(state);
        // A popup leaves the menu under it shown; any other menu replaces it.
        if (instances.Count > 0 && !prefab.isPopup)
        {
            DestroyTop();
        }
        navigationStack.Push(state);
        instances.Add(null);
        ShowTop();
    }

    public void PopMenu()
    {
        RemoveTop();
        ShowTop();
    }

    public void PopMenuToState(GameManager.GameState state)
    {
        while ((GameManager.GameState)navigationStack.Peek() != state)
        {
            RemoveTop();
        }
        ShowTop();
    }

    BaseMenu PrefabFor(GameManager.GameState state)
    {
        for (int i = 0; i < menus.Length; i++)
        {
            if (menus[i].state == state)
                return menus[i];
        }
        return null;
    }

    void DestroyTop()
    {
        int top = instances.Count - 1;
        if (instances[top] != null)
        {
            Destroy(instances[top].gameObject);
        }
        instances[top] = null;
    }

    // Destroys the top menu and drops its entry from navigationStack and instances.
    void RemoveTop()
    {
        DestroyTop();
        navigationStack.Pop();
        instances.RemoveAt(instances.Count - 1);
    }

    // Makes the top menu again if it was destroyed, then tells GameManager the state changed.
    void ShowTop()
    {
        int top = instances.Count - 1;
        if (instances[top] == null)
        {
            instances[top] = Instantiate(PrefabFor((GameManager.GameState)navigationStack.Peek()));
            instances[top].gameObject.SetActive(true);
        }
        Singleton<GameManager>.Instance.GameStateChanged();
    }
}
