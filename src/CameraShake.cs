/*
 * Shakes a transform around the local position saved in OnEnable. While shakeDuration is positive,
 * each frame adds a random offset of at most shakeAmount and counts the duration down; callers
 * start a shake by setting shakeDuration.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    

    public Transform camTransform;

		public float shakeDuration = 0f;
		public float shakeAmount = 0.7f;
		public float decreaseFactor = 1.0f;

		Vector3 originalPos;

    void Awake()
		{
			if (camTransform == null)
			{
				camTransform = GetComponent(typeof(Transform)) as Transform;
			}
		}

		void OnEnable()
		{
			originalPos = camTransform.localPosition;
		}

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // Example: 0.2 with a decreaseFactor of 1 lasts about 0.2 s.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }   
}
