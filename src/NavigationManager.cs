/*
 * Holds a dictionary of named stacks and loads scenes by name through Unity's
 * Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    /// <summary>
    /// Keyed by name; each value is a non-generic Stack, so entries are stored as object.
    /// </summary>
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();

    public void SwitchSceneAndState(string sceneName, GameManager.GameState g)
    {
        Application.LoadLevel(sceneName);
    }


}
