/*
 * Has no behavior, because Start and Update are both empty.
 */
using UnityEngine;

public class StartUp : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
