/*
 * Keeps a scene-wide settings instance, set in Awake, that maps tile types to colours through a
 * serialized list. A static lookup searches that list.
 */
using UnityEngine;

[System.Serializable]
public class TileSettings
{
    public TILE_TYPE type;
    public Color color;
}

public class MatchCitySettings : MonoBehaviour
{
    [HideInInspector]
    public static MatchCitySettings Instance;

    public static bool IsArcade;
    public static bool IsTutorial = false;

    public int MaxTileHistory;
    public TileSettings[] tileSettings;

    void Awake()
    {
        Instance = this;
    }

    public static Color GetTileColor(TILE_TYPE type)
    {
        // Before Awake has run, or when no entry matches, the colour is white. If entries repeat a
        // type, the first one wins.
        if (Instance != null)
        {
            for (int i = 0; i < Instance.tileSettings.Length; ++i)
            {
                if (Instance.tileSettings[i].type == type)
                {
                    return Instance.tileSettings[i].color;
                }
            }
        }

        return new Color(1, 1, 1);

    }

    public static bool IsSoundOn()
    {
        return true;
    }
}
