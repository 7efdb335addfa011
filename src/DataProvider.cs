/*
 * Holds three public Vector3 values set in the inspector.
 */
using UnityEngine;

public class DataProvider : MonoBehaviour {

    public Vector3 one;
    public Vector3 two;
    public Vector3 three;

}
