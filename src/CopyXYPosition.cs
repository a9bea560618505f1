/*
 * Each frame, moves this object to the target's world x and y and keeps its own z.
 */
using UnityEngine;

public class CopyXYPosition : MonoBehaviour
{
    public GameObject target;

    private void Update()
    {
        Vector3 position = transform.position;
        position.x = target.transform.position.x;
        position.y = target.transform.position.y;
        transform.position = position;
    }
}
