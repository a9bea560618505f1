/*
 * Marks its GameObject in Awake so it survives scene loads.
 */
using UnityEngine;

public class DontDestrotOnLoad : MonoBehaviour 
{

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
