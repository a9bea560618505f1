/*
 * Oscillates the object's local position along lerpDirection around where it stood at Start, using
 * a cosine of time. It writes to the RectTransform when one exists, and does nothing while enabled
 * is false.
 */
using UnityEngine;

public class WiggleScript : MonoBehaviour
{

    RectTransform rectTransform;
    Vector3 startPosition;
    public Vector3 lerpDirection;
    public float lerpSpeed;
    public bool enabled = false;
    // Use this for initialization
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        startPosition = rectTransform == null ? transform.localPosition : rectTransform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (!enabled)
        {
            return;
        }
        // The offset swings between -lerpDirection and +lerpDirection with a period of 2π divided
        // by lerpSpeed. At Time.time 0 it sits at +lerpDirection.
        Vector3 newPosition = startPosition + (lerpDirection * Mathf.Cos(Time.time * lerpSpeed));
        if (rectTransform != null)
        {
            rectTransform.localPosition = newPosition;
        }
        else
        {
            transform.localPosition = newPosition;
        }
    }
}
