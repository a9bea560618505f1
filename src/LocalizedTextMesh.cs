/*
 * Sets the required TextMesh's text on Awake to Language.Get for keyValue. When no key is set, it
 * logs an error and leaves the text unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : MonoBehaviour
{
    public string keyValue;

    public void Awake()
    {
        LocalizeTextMesh(keyValue);
    }
    public void LocalizeTextMesh(string keyValue)
    {
		if (keyValue == null)
        {
			Debug.LogError("Please set the KeyValue that should be used for this TextMesh ("+this.name+")");
			return;
		}
        TextMesh txtMesh = this.gameObject.GetComponent<TextMesh>(); 
		txtMesh.text = Language.Get(keyValue);
    }
}
