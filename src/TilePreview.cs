/*
 * A single-instance panel that previews a merge: three identical tiles and the tile they become.
 * Awake caches the renderers under Container by fixed child paths and hides the panel. SetCurrent
 * shows it only for the ind, res and com types. It then sets the background sprites, draws the
 * three inputs at tileLevel and the result at tileLevel + 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TilePreview : MonoBehaviour
{
    [HideInInspector]
    public static TilePreview Instance;
	public Image left;
	public Image middle;
	public Image right;
	
	/// <summary>
	/// Background sprites for the left, middle and right images. SetBackground picks the Y set for
	/// ind, G for res and B for com.
	/// </summary>
	public Sprite lY,mY,rY,lG,mG,rG,lB,mB,rB;

    private Renderer resultImageRenderer;
    private Renderer resultColorRenderer;
    private Transform container;
    private List<Renderer> imageRenderers = new List<Renderer>();
    private List<Renderer> colorRenderers = new List<Renderer>();
    /// <summary>
    /// The slot lists are filled in matching order, so index i pairs the Tile and TileBack of the
    /// same slot. The container starts hidden until SetCurrent is called.
    /// </summary>
    public void Awake()
    {
        Instance = this;
        container = this.transform.FindChild("Container");
        imageRenderers.Add(container.FindChild("Slot1").FindChild("Tile").GetComponent<Renderer>());
        imageRenderers.Add(container.FindChild("Slot2").FindChild("Tile").GetComponent<Renderer>());
        imageRenderers.Add(container.FindChild("Slot3").FindChild("Tile").GetComponent<Renderer>());

        colorRenderers.Add(container.FindChild("Slot1").FindChild("TileBack").GetComponent<Renderer>());
        colorRenderers.Add(container.FindChild("Slot2").FindChild("TileBack").GetComponent<Renderer>());
        colorRenderers.Add(container.FindChild("Slot3").FindChild("TileBack").GetComponent<Renderer>());

        resultImageRenderer = container.FindChild("TileResultSlot").FindChild("Tile").GetComponent<Renderer>();
        resultColorRenderer = container.FindChild("TileResultSlot").FindChild("TileBack").GetComponent<Renderer>();

        container.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Any other type leaves the current background sprites unchanged.
	/// </summary>
	private void SetBackground(TILE_TYPE TileType)
	{
		
		if (TileType == TILE_TYPE.ind)
		{
			left.sprite = lY;
			middle.sprite = mY;
			right.sprite = rY;
		}
		if (TileType == TILE_TYPE.res)
		{
			left.sprite = lG;
			middle.sprite = mG;
			right.sprite = rG;
		}
		if (TileType == TILE_TYPE.com)
		{
			left.sprite = lB;
			middle.sprite = mB;
			right.sprite = rB;
		}
	}

	static void Hide()
	{
		Instance.container.gameObject.SetActive(false);
	}
	static void Show()
	{
		Instance.container.gameObject.SetActive(true);
	}

    /// <summary>
    /// Levels above 5 use the fixed UI texture in place of the skin. For example, SetCurrent at
    /// level 5 draws level-5 inputs through SkinManager and a level-6 result with the fixed
    /// texture. The backing colour always comes from the tile type.
    /// </summary>
    private static void SetTile(Renderer image, Renderer color, TILE_TYPE tileType, int tileLevel)
    {
        string s = TextureManager.GetBuildingRoot() + tileType.ToString() + "0" + Mathf.Min(tileLevel, 5);
        if (tileLevel > 5)
        {
            s = "UI/2048";
            TextureManager.SetTexture(image, s);
        }
        else
        {
            SkinManager.SetTexture(image, tileType, tileLevel);
        }
        color.material.color = MatchCitySettings.GetTileColor(tileType);
    }
	/// <summary>
	/// Shows the three alike tiles and the one they merge into; any other type hides the panel.
	/// </summary>
	public static void SetCurrent(TILE_TYPE tileType, int tileLevel)
	{
		if (tileType != TILE_TYPE.ind && tileType != TILE_TYPE.res && tileType != TILE_TYPE.com)
		{
			Hide();
			return;
		}
		Show();
		Instance.SetBackground(tileType);
		// The loop counts imageRenderers and indexes colorRenderers the same way, which works
		// because Awake fills both with three entries in the same order.
		for (int i = 0; i < Instance.imageRenderers.Count; i++)
		{
			SetTile(Instance.imageRenderers[i], Instance.colorRenderers[i], tileType, tileLevel);
		}
		SetTile(Instance.resultImageRenderer, Instance.resultColorRenderer, tileType, tileLevel + 1);
	}
}
