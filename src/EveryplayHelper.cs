/*
 * Recording helper whose methods all have empty bodies. IsSupported and HasRecording always return
 * false, so callers see recording as unavailable and every other call does nothing.
 */
using UnityEngine;
public class EveryplayHelper {
	static bool wasPaused = false;

	static bool hasRecording = false;


    public static void Initialize() {

    }


    public static void StartRecording() {

    }

    public static void StopRecording() {
        
    }

    public static void ResumeRecording() {

    }

    public static void PauseRecording() {

    }

    public static void ShareRecording() {

    }

    public static bool IsSupported() {
        return false;
    }

    public static void ShowHud() {

    }

    public static bool HasRecording() {
        return false;
    }

}
