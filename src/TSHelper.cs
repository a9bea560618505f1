using UnityEngine;

/// <summary>
/// Haptic effects by id; nothing plays while vibration is off in the options.
/// </summary>
public class TSHelper
{
    public static bool VibrationOn = true;
    public static int LastEffect = -1;

    public static void Play(int id)
    {
        if (!VibrationOn)
        {
            return;
        }
        LastEffect = id;
        Handheld.Vibrate();
    }

    public static void StopAll()
    {
        LastEffect = -1;
    }
}
