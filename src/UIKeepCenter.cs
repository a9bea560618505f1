/*
 * While the target is active, each frame moves this object's world X to 55 percent of the target's
 * X and leaves Y and Z alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKeepCenter : MonoBehaviour
{
    public RectTransform target;
    RectTransform current;

    void Start()
    {
        this.current = this.GetComponent<RectTransform>();
    }

    void Update()
    {
        if(target.gameObject.activeSelf)
        {
            var offset = target.position.x;
            var p = this.current.position;
            // A target at x 200 places this object at 110.
            p.x = offset - (offset * 0.45f);
            this.current.position = p;
        }
    }
}
