using UnityEngine;

/// <summary>
/// Haptic effects by id; nothing plays while vibration is off in the options.
/// </summary>
public class TSHelper
{
    public static bool VibrationOn = true;

    public static void Play(int id)
    {
        if (!VibrationOn)
        {
            return;
        }
        Handheld.Vibrate();
    }

    public static void StopAll()
    {
    }
}
