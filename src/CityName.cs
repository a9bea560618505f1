using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved city name and lets the player edit it with the on-screen keyboard, polling the
/// keyboard each frame until it closes.
/// </summary>
public class CityName : MonoBehaviour
{
    //! Indicates if keyboard is open
    private TouchScreenKeyboard tsk;

    //! Reference to text field holding city name string.
    public Text cityName;

    //! The city name string
    private string name = "City";

    /** Unity callback- Called when this object comes into existance. Obtains cached city name
     *  and sends to display
     */
    void Awake()
    {
        name = GetName();
        SetName(name);
    }

    public static string GetName()
    {
        // Falls back to "Matchy City" until a name has been saved under this key.
        return PlayerPrefs.GetString("__SS__CITY__NAME__", "Matchy City");
    }

    /** Unity callback.  Called every frame to detect if keyboard is open or closed.
     *      Saves user set name or restores cached name depending.
     */
    void Update()
    {
        // A null keyboard means no edit is in progress; setting it to null below ends polling.
        if (tsk != null)
        {
            //! The user cannot type more than 70 characters.
            if (tsk.text != null && tsk.text.Length > 70)
                tsk.text = tsk.text.Substring(0, 70);

            // While typing, only the label changes, as a live preview; nothing is saved until the
            // keyboard reports done.
            if (tsk.active == true)
            {
                //! This intermediate step allows us to preview and empty string without crashing
                if (tsk.text.Length > 0)
                    SetName(tsk.text);
            }
            else
            {
                if (tsk.done == true)
                {
                    //! Ensures that we do not save an empty string; the label shows the saved name
                    if (tsk.text.Length > 0)
                    {
                        name = tsk.text;
                        SaveName(tsk.text);
                    }
                    SetName(name);
                    // Clearing the keyboard reference ends this edit, whether or not a name was
                    // saved.
                    tsk = null;
                }
                else
                {
                    //! Input was cancelled. Restore original string.
                    SetName(name);
                    tsk = null;
                }
            }

        }
    }

    /** Set city name string visually in the scene
     *
     *  @param _name Name of the city to be displayed
     */
    private void SetName(string _name)
    {
        cityName.text = _name;
    }

    /** Cache name user has set have set for the city
     *
     *  @param _name Name of the city to be saved
     *  @note  The name is displayed in the scene between plays unless user changes it
     */
    private void SaveName(string _name)
    {
        PlayerPrefs.SetString("__SS__CITY__NAME__", _name);
    }

    /** @brief Handles when user has clicked the Change Name button
     */
    public void OnClick()
    {
        // Opens empty rather than prefilled, so an empty result means the player typed nothing.
        tsk = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable);
    }
}
