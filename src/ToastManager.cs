/*
 * Starts every configured toast matching the requested type; Instance is assigned in Awake, before
 * any Toast call.
 */
using UnityEngine;

public class ToastManager : MonoBehaviour
{
    static ToastManager Instance;
    public ToastInfo[] ToastInfos;
    public void Awake()
    {
        Instance = this;
    }

    public static void Toast(TOAST_TYPE type)
    {
        foreach (ToastInfo ti in Instance.ToastInfos)
        {
            if (ti.ToastType == type)
            {
                ti.StartToast();
            }
        }
    }
}
