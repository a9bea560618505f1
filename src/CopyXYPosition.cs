using UnityEngine;

/// <summary>
/// Follows the target in x and y only, keeping this object's own z.
/// </summary>
public class CopyXYPosition : MonoBehaviour
{
    public GameObject target;

    private void Update()
    {
        Vector3 s = transform.position;
        s.x = target.transform.position.x;
        s.y = target.transform.position.y;
        transform.position = s;
    }
}
