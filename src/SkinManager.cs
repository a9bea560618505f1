/*
 * Applies per-theme building textures to tile renderers. Resources loads are cached in static
 * dictionaries keyed by path, so each path is loaded at most once per run. SetTexture also
 * stretches the renderer vertically by a factor from TextureOverlap and lifts it to match. If the
 * themed texture is missing, it repeats the whole step with the Default theme.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinManager : MonoBehaviour
{
    /// <summary>
    /// These static caches outlive any single SkinManager. Whatever Resources.Load returns is
    /// stored, including null, and that path is not looked up again.
    /// </summary>
    static Dictionary<string, Texture> uniqueTexture = new Dictionary<string, Texture>();
    static Dictionary<string, Sprite> uniqueSprites = new Dictionary<string, Sprite>();
    public static SkinManager Instance;
    
    static Texture LoadTexture(string key)
    {

        if (!uniqueTexture.ContainsKey(key))
        {
            uniqueTexture.Add(key, Resources.Load<Texture>(key));
        }
        return uniqueTexture[key];
    }

    public static void SetTexture(Renderer target, TILE_TYPE type, int level)
    {
        Vector3 scale = Vector3.one;
        string theme = "Default";
        if(NewCityStorePanelThemes.CurrentTheme == THEME.DEFAULT)
        {
             theme = "Default";
        }
        if (NewCityStorePanelThemes.CurrentTheme == THEME.WINTER)
        {
             theme = "Winter";
        }
        if (NewCityStorePanelThemes.CurrentTheme == THEME.SPACE)
        {
             theme = "Space";
        }

        // For example, residential level 2 in the winter theme gives the key "Winter/res02", and
        // the same suffix is used for the texture path below.
        string path = theme+"/"+ type.ToString() + "0" + level;
        scale.y = TextureOverlap.FindOverlap(path, 1f);
        target.transform.localScale = scale;
        Vector3 deltaPositionCorrection = target.transform.localPosition;
        // Raising the center by half the extra height keeps the base level with a unit-height
        // mesh. For example, scale 1.4 gives localPosition.y 0.2.
        deltaPositionCorrection.y = (scale.y - 1) * 0.5f;
        target.transform.localPosition = deltaPositionCorrection;
        target.material.mainTexture = LoadTexture("Textures/Buildings/Themes/"+ theme + "/" + type.ToString() + "0" + level.ToString());

        // A missing themed texture leaves mainTexture null. The scale, offset and texture are then
        // redone with the Default theme's key.
        if (target.material.mainTexture == null)
        {
            Vector3 defaultScale = Vector3.one;
            string defaultTheme = "Default";
           

            string defaultPath = defaultTheme+ "/" + type.ToString() + "0" + level;
            defaultScale.y = TextureOverlap.FindOverlap(defaultPath, 1f);
            target.transform.localScale = defaultScale;
            Vector3 defaultPositionCorrection = target.transform.localPosition;
            defaultPositionCorrection.y = (defaultScale.y - 1) * 0.5f;
            target.transform.localPosition = defaultPositionCorrection;
            target.material.mainTexture = LoadTexture("Textures/Buildings/Themes/" +defaultTheme +"/" + type.ToString() + "0" + level.ToString());

        }
    }

    public static Sprite LoadSprite(string key)
    {
        if (!uniqueSprites.ContainsKey(key))
        {
            uniqueSprites.Add(key, Resources.Load<Sprite>(key));
        }
        return uniqueSprites[key];
    }

    void Awake()
    {
        Instance = this;
    }
}
