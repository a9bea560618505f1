/*
 * Sets the Z rotation to RotateSpeed degrees per second of level time, starting from zero.
 */
using UnityEngine;

public class RotateUI : MonoBehaviour
{
    public float RotateSpeed;

    void Update()
    {
        this.transform.rotation = Quaternion.Euler(0 , 0 , RotateSpeed * Time.timeSinceLevelLoad);
    }
}
