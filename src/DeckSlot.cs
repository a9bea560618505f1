/*
 * A Unity component for one tile card slot of the player's deck. Static fields hold the named
 * slots (parking, extra parking, normal, next), the shared queue of upcoming tiles and the current
 * selection. Awake registers each instance into those statics by its GameObject name, so scene
 * objects need those exact names. Setting TileType, TileLevel or Unlocked redraws the slot through
 * UpdateRenderer. TryDrawCard moves the queue head into the normal slot and shows the following
 * entry in the next slot, refilling through TryGenerateCard. MyOnMouseUp swaps tiles between the
 * parking and normal slots on release, and Update moves a dragged visual and toggles the number
 * icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeckSlot : MonoBehaviour
{
	/// <summary>
	/// Slot whose tile counts as selected. Awake resets it to DeckSlotNormal, IsParkingTile tests
	/// it, and SaveCurrentCardNormal copies its tile back into the queue.
	/// </summary>
	public static DeckSlot CurrentSelection;
	public enum DRAW_TYPE { EASY, MEDIUM, POCKET_GAMER, HARD, RANDOM }
	private TILE_TYPE _TileType;
	private int _TileLevel;
	/// <summary>
	/// Every slot that has woken, in Awake order; GetSelectionIndex and SetSelectionIndex index
	/// into it. Awake only appends, so without Clear, slots from an earlier scene would stay
	/// listed.
	/// </summary>
	public static List<DeckSlot> Slots = new List<DeckSlot>();
	/// <summary>
	/// Named slots assigned in Awake by matching GameObject name; each stays null until a slot with
	/// that exact name wakes.
	/// </summary>
	public static DeckSlot DeckSlotParking;
	public static DeckSlot DeckSlotParkingExtra;
	public static DeckSlot DeckSlotNormal;
	public static DeckSlot DeckSlotNext;
	/// <summary>
	/// Upcoming tiles, with the head at index 0. TryDrawCard takes from the front,
	/// SaveCurrentCardNormal pushes back onto the front, and each Load method replaces the whole
	/// list.
	/// </summary>
	public static List<TileDeckInfo> tileDeckQueue = new List<TileDeckInfo>();    
    /// <summary>
    /// Only read by TryGenerateCard outside zen mode, where it sets the odds between easy and
    /// random generation.
    /// </summary>
    public static DRAW_TYPE DrawType = DRAW_TYPE.RANDOM;
    /// <summary>
    /// Board slot most recently targeted by HiddenSetPosition; one value shared by all slots.
    /// </summary>
    public static BoardSlot CurrentPositionBoardSlot = null;

	// For theme implementation
	public SpriteRenderer TileSpriteRenderer;
	public SpriteRenderer TileSpriteEdgeRenderer;
	public SpriteRenderer LandmarkSpriteRenderer;
	public SpriteRenderer TileShadowSpriteRenderer;
	private bool _Unlocked = false;

	public GameObject TileBackBoarder;
	public GameObject TileSprite;
	public GameObject TileShadow;
	public GameObject TileSpriteEdge;
	
	public bool EnableShadow;
	/// <summary>
	/// The setter redraws at once, so assigning type and level one after the other renders twice,
	/// the first time with the new type and the old level.
	/// </summary>
	public TILE_TYPE TileType
	{
		get
		{
			return _TileType;
		}
		set
		{
			_TileType = value;
			UpdateRenderer();
		}
	}
	public int TileLevel
	{
		get
		{
			return _TileLevel;
		}
		set
		{
			_TileLevel = value;
			UpdateRenderer();
		}
	}
	public bool Unlocked
	{
		get
		{
			return _Unlocked;
		}
		set
		{
			_Unlocked = value;
			UpdateRenderer();
		}
	}

	// Declare Dragging
	public bool IsDragging;
	private Transform DragTransform;
	private Transform BackgroundTransform;
	private Vector3 StartPosition;
	/// <summary>
	/// While true, Update shows or hides the number icon every frame. ForceTexture clears it, so
	/// the icon stays hidden until the next UpdateRenderer call.
	/// </summary>
	private bool UpdateNumber = true;
	public SpriteRenderer spriteRenderer; // For Number icons

	/// <summary>
	/// Resets the shared deck state between games. DeckSlotNext, DrawType and
	/// CurrentPositionBoardSlot keep their values.
	/// </summary>
	public static void Clear()
	{
		CurrentSelection = null;
		DeckSlot.Slots.Clear();
		DeckSlotParking = null;
		DeckSlotParkingExtra = null;
		DeckSlotNormal = null;
        tileDeckQueue.Clear();
	}
    // Use this for initialization
    void Awake()
    {
		// Must run before UpdateRenderer below, which reads DragTransform and BackgroundTransform.
		InitDragging();
		// Each slot claims only the static that matches its own name and leaves the others as
		// earlier slots set them, so the order of Awake calls does not matter here.
		DeckSlotParking = name.Equals("DeckSlotParking") ? this : DeckSlotParking;
		DeckSlotParkingExtra = name.Equals("DeckSlotParkingExtra") ? this : DeckSlotParkingExtra;
		DeckSlotNormal = name.Equals("DeckSlotNormal") ? this : DeckSlotNormal;
		DeckSlotNext = name.Equals("DeckSlotNext") ? this : DeckSlotNext;
		
		Slots.Add(this);
		// Every Awake resets the selection to the normal slot, which is still null if that slot
		// has not woken yet; the last slot to wake decides the final value.
		CurrentSelection = DeckSlotNormal;
		
		UpdateRenderer();
    }
	
	/// <summary>
	/// Runs on release over this slot, but only when the slot is unlocked. Dropping on a parking
	/// slot swaps with the other parking slot if that one is being dragged, otherwise with the
	/// normal slot. Dropping on the normal slot swaps with whichever parking slot is dragging. Any
	/// release on a parking slot counts as a parking use, even without a drag. Example: parking
	/// holds res 1 and normal holds empty; releasing on parking leaves normal with res 1 and
	/// parking empty.
	/// </summary>
	public void MyOnMouseUp()
	{
		if (Unlocked)
		{
			if (this == DeckSlotParking)
			{
				if (DeckSlotParkingExtra.IsDragging)
				{
					SwapCard(DeckSlotParking, DeckSlotParkingExtra);
				}
				else
				{
					SwapCard(DeckSlotParking, DeckSlotNormal);
				}
				QuestManager.Instance.parkingUsed += 1;
				GameStat.IncrementParkingUsed();
			}
			else if (this == DeckSlotParkingExtra)
			{
				if (DeckSlotParking.IsDragging)
				{
					SwapCard(DeckSlotParkingExtra, DeckSlotParking);
				}
				else
				{
					SwapCard(DeckSlotParkingExtra, DeckSlotNormal);
				}
				QuestManager.Instance.parkingUsed += 1;
				GameStat.IncrementParkingUsed();
			}
			else if (this == DeckSlotNormal)
			{
				if (DeckSlotParking.IsDragging)
				{
					SwapCard(DeckSlotParking, DeckSlotNormal);
				}
				else if (DeckSlotParkingExtra.IsDragging)
				{
					SwapCard(DeckSlotParkingExtra, DeckSlotNormal);
				}
			}
			// Refills the normal slot when a swap has just moved an empty parking tile into it.
			if (DeckSlotNormal.TileType == TILE_TYPE.empty)
			{
				TryDrawCard();
			}
		}
	}
	public static bool IsParkingTile()
	{
			return (CurrentSelection == DeckSlotParking) || (CurrentSelection == DeckSlotParkingExtra);
	}
    /// <summary>
    /// The tutorial decks replace the queue with a fixed order, and the first entry becomes the
    /// normal tile on the next draw.
    /// </summary>
    public static void LoadOldTutorialDeck()
    {
        tileDeckQueue.Clear();
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 0 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 2 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 2 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 2 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 0 });
    }
    public static void LoadNewTutorialDeck()
    {
        tileDeckQueue.Clear();
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 0 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 0 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 0 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 3 });
    }
    public static void LoadTutorialDeckB1()
    {
        tileDeckQueue.Clear();
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 3 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 0 });
    }
    public static void LoadTutorialDeckB2()
    {
        tileDeckQueue.Clear();
        

        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 2 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 0 });
        
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.ind, level = 0 });
        
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });

        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.com, level = 2 });
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 1 });
        
    }
    public static void LoadTutorialDeckB3()
    {
        tileDeckQueue.Clear();
        
        tileDeckQueue.Add(new TileDeckInfo { type = TILE_TYPE.res, level = 0 });
    }
    /// <summary>
    /// Leaves the queue empty, so the next draw falls through to TryGenerateCard.
    /// </summary>
    public static void LoadTutorialDeckB4()
    {
        tileDeckQueue.Clear();
    }


    /// <summary>
    /// Builds 170 tiles from four drawers with successively flatter weight lists: 20 tiles from the
    /// first, 30 from the second, 50 from the third and 70 from the fourth. Each tile's level comes
    /// from its drawer's Draw.
    /// </summary>
    public static void LoadMultiplyerDeck()
    {
        tileDeckQueue.Clear();
        var chance1 = new List<int> { 60, 50, 30, 15, 9, 1 };
        var chance2 = new List<int> { 50, 40, 20, 15, 9, 1 };
        var chance3 = new List<int> { 40, 30, 20, 10, 5, 1 };
        var chance4 = new List<int> { 30, 25, 20, 15, 9, 1 };
        ChanceDrawer[] drawers = new ChanceDrawer[4] 
		{
            new ChanceDrawer(chance1),
            new ChanceDrawer(chance2),
            new ChanceDrawer(chance3),
            new ChanceDrawer(chance4)
        };                
        int[] numCardInDrawers = new int[4] { 20, 30, 50, 70 };
        
        for (int i = 0; i < drawers.Length; i++)
        {
            // loop for each drawer
            ChanceDrawer drawer = drawers[i];
            int numCard = numCardInDrawers[i];
            for (int n = 0; n < numCard; n++)
            {
                int level = drawer.Draw();
                // Random.Range with int arguments excludes the upper bound, so this casts 1 or 2
                // to TILE_TYPE.
                TILE_TYPE tileType = (TILE_TYPE)(UnityEngine.Random.Range(0, 2) + 1);
				tileDeckQueue.Add(new TileDeckInfo { type = tileType, level = level });
            }
        }
    }
    /// <summary>
    /// First makes sure the queue holds an entry. Then, if the normal slot is empty or the draw is
    /// forced, moves the head into the normal slot and refills again so a next tile exists. Finally
    /// shows the new head in DeckSlotNext without removing it. Example: queue [A, B] with an empty
    /// normal slot ends with normal A, queue [B] and next showing B.
    /// </summary>
    public static void TryDrawCard(bool forced = false)
    {
		TryGenerateCard();
        if (DeckSlotNormal.TileType == TILE_TYPE.empty || forced)
        {
            // Type is set before level, so the redraw in between uses the new type with the old
            // level.
            DeckSlotNormal.TileType = tileDeckQueue[0].type;
            DeckSlotNormal.TileLevel = tileDeckQueue[0].level;
            tileDeckQueue.RemoveAt(0);
            TryGenerateCard();
        }
		
        if (tileDeckQueue.Count > 0)
        {
            DeckSlotNext.TileLevel = tileDeckQueue[0].level;
            // Redrawing DeckSlotNext also updates the HUD billboard to this type.
            DeckSlotNext.TileType =tileDeckQueue[0].type;
        }
    }	   

    /// <summary>
    /// Adds exactly one card, and only when the queue is empty. It picks easy generation with
    /// probability p and random generation otherwise. EASY always uses easy; MEDIUM uses p = 0.5,
    /// POCKET_GAMER 0.66, HARD 0.1 and RANDOM 0.35. Zen mode ignores DrawType and uses 0.25.
    /// </summary>
    private static void TryGenerateCard()
    {
        if (tileDeckQueue.Count == 0)
        {			
			if (GameLogic.currentGameMode != GameModes.ZEN)
			{
				if (DrawType == DRAW_TYPE.EASY)
				{
					tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
				}
				else if (DrawType == DRAW_TYPE.MEDIUM)
				{
					// Random.Range with float arguments returns a value between 0 and 1, both ends
					// included.
					if (Random.Range(0f, 1f) < 0.5f)
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
					}
					else
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Random());
					}
				}
				else if (DrawType == DRAW_TYPE.POCKET_GAMER)
				{
					if (Random.Range(0f, 1f) < 0.66f)
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
					}
					else
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Random());
					}
				}
				else if (DrawType == DRAW_TYPE.HARD)
				{
					if (Random.Range(0f, 1f) < 0.1f)
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
					}
					else
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Random());
					}
				}
				else if (DrawType == DRAW_TYPE.RANDOM)
				{
					if (Random.Range(0f, 1f) < 0.35f)
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
					}
					else
					{
						tileDeckQueue.Add(GameLogic.DrawCardLogic_Random());
					}
				}
				
			}
			else
			{				
				if (Random.Range(0f, 1f) < 0.25f)
				{
					tileDeckQueue.Add(GameLogic.DrawCardLogic_Easy());
				}
				else
				{
					tileDeckQueue.Add(GameLogic.DrawCardLogic_Random());
				}
			}		
		}
    }    
    public static void ClearUndoDeck()
    {
        tileDeckQueue.Clear();
    }

	/// <summary>
	/// Pushes the selected slot's tile back onto the front of the queue so it is drawn next, then
	/// refreshes DeckSlotNext to show it. Example: a selection of res 2 with queue [com 0] becomes
	/// queue [res 2, com 0], and next shows res 2.
	/// </summary>
	public static void SaveCurrentCardNormal()
    {
		if (CurrentSelection != null)
        {
            tileDeckQueue.Insert(0, new TileDeckInfo { type = CurrentSelection.TileType, level = CurrentSelection.TileLevel});            
        }
        if (tileDeckQueue.Count > 0)
        {
            DeckSlotNext.TileLevel = tileDeckQueue[0].level;
            DeckSlotNext.TileType = tileDeckQueue[0].type;
        }
    }

	/// <summary>
	/// Exchanges type and level. Each of the four property assignments triggers a redraw before the
	/// click sound plays.
	/// </summary>
	public static void SwapCard(DeckSlot slot1, DeckSlot slot2)
    {
        TILE_TYPE tempType = slot1.TileType;
        int tempLevel = slot1.TileLevel;
        slot1.TileType = slot2.TileType;
        slot1.TileLevel = slot2.TileLevel;
        slot2.TileType = tempType;
        slot2.TileLevel = tempLevel;
        SoundManager.Play(SoundManager.Instance.ClipClickDown);
    }
	/// <summary>
	/// Shows a landmark sprite loaded from Resources by key in place of the tile image. It fades
	/// the background to 60% alpha, hides the tile frame objects and stops Update from toggling the
	/// number icon. Any later UpdateRenderer call, including one caused by a property set, undoes
	/// all of this.
	/// </summary>
	public void ForceTexture(string key)
	{
		var imageObject = DragTransform.FindChild("Image").gameObject;

		var imageRenderer = imageObject.GetComponent<Renderer>();
		imageRenderer.gameObject.SetActive(false);

		if (LandmarkSpriteRenderer != null)
		{
			LandmarkSpriteRenderer.gameObject.SetActive(true);        
			LandmarkSpriteRenderer.sprite = Resources.Load<Sprite>(key);
		}

		var backgroundRenderer = BackgroundTransform.GetComponent<Renderer>();
		var tranparency = new Color(1f, 1f, 1f, .6f);
		backgroundRenderer.material.color = tranparency;
		
		// Dynamic color base on tranparency
		var backgroundColor = tranparency;

		// Hide all number icon
		NumberOff();
		UpdateNumber = false;
		
		if (TileSpriteRenderer != null)
		{
			TileSpriteRenderer.color = backgroundColor;
		}

		if (TileSpriteEdgeRenderer != null)
		{
			TileSpriteEdgeRenderer.color = DarkenColor(backgroundColor);
		}

		if (TileBackBoarder != null)
		{
			TileBackBoarder.gameObject.SetActive(false);
		}

		if (TileSprite != null)
		{
			TileSprite.gameObject.SetActive(false);
		}

		if (TileSpriteEdge != null)
		{
			TileSpriteEdge.gameObject.SetActive(false);
		}

		if (TileShadow != null)
		{
			TileShadow.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Scales the red, green and blue channels by 0.7 and keeps alpha; for example (1, 1, 1, 0.6)
	/// becomes (0.7, 0.7, 0.7, 0.6).
	/// </summary>
	public Color DarkenColor(Color inColor)
	{
		float changeValue = 0.7f;
		return new Color(inColor.r * changeValue, inColor.g * changeValue, inColor.b * changeValue, inColor.a);
	}

	// Update Texture/Color based on current settings
	public void UpdateRenderer()
	{
		// Picks a texture and background colour by tile type. Landmarks and mountain get a fixed
		// texture with a fully transparent background. Empty takes only the settings colour, and
		// com, res and ind take a skin texture by level plus the settings colour. Any other type
		// leaves the materials unchanged and uses gray. The chosen colour then tints the shadow,
		// border, body and darker edge, and the frame objects are shown again.
		UpdateNumber = true;
		// Needs a child named Image under the Drag transform, or the gameObject access fails.
		var imageObject = DragTransform.FindChild("Image").gameObject;

		var imageRenderer = imageObject.GetComponent<Renderer>();
		var backgroundRenderer = BackgroundTransform.GetComponent<Renderer>();

		Color backgroundColor = Color.gray;

		imageObject.SetActive(true);
		if (LandmarkSpriteRenderer != null)
		{
			LandmarkSpriteRenderer.gameObject.SetActive(false);
		}

		if (TileType == TILE_TYPE.mall)
		{
			TextureManager.SetTexture(imageRenderer, "Landmark/Mall");
			imageRenderer.material.color = Color.white;

			var tranparency = new Color(0, 0, 0, 0);    // Default color
			backgroundRenderer.material.color = tranparency;

			backgroundColor = tranparency;
		}
		else if (TileType == TILE_TYPE.skynet)
		{
			TextureManager.SetTexture(imageRenderer, "Landmark/Skynet");
			imageRenderer.material.color = Color.white;

			var tranparency = new Color(0, 0, 0, 0);    // Default color
			backgroundRenderer.material.color = tranparency;
			
			backgroundColor = tranparency;
		}
		else if (TileType == TILE_TYPE.school)
		{
			TextureManager.SetTexture(imageRenderer, "Landmark/School");
			imageRenderer.material.color = Color.white;

			var tranparency = new Color(0, 0, 0, 0);    // Default color
			backgroundRenderer.material.color = tranparency; 

			backgroundColor = tranparency;
		}
		else if (TileType == TILE_TYPE.hospital)
		{
			TextureManager.SetTexture(imageRenderer, "Landmark/Hospital");
			imageRenderer.material.color = Color.white;
			
			var tranparency = new Color(0, 0, 0, 0);    // Default color
			backgroundRenderer.material.color = tranparency;

			backgroundColor = tranparency;
		}
		else if (TileType == TILE_TYPE.mountain)
		{
			TextureManager.SetTexture(imageRenderer, "Arcade/Mountain");
			imageRenderer.material.color = Color.white;
			
			var tranparency = new Color(0, 0, 0, 0);    // Default color
			backgroundRenderer.material.color = tranparency;
			
			backgroundColor = tranparency;	
		}
		else if (TileType == TILE_TYPE.empty)
		{
			imageRenderer.material.color = MatchCitySettings.GetTileColor(TileType);
			var tranparency = MatchCitySettings.GetTileColor(TileType);    // Default color
			backgroundRenderer.material.color = tranparency;
			
			backgroundColor = tranparency;
		}
		else if (TileType == TILE_TYPE.com || TileType == TILE_TYPE.res || TileType == TILE_TYPE.ind)
		{
			imageRenderer.material.color = Color.white;
			SkinManager.SetTexture(imageRenderer, TileType, TileLevel);
			var tranparency = MatchCitySettings.GetTileColor(TileType);    // Default color
			backgroundRenderer.material.color = tranparency;
			
			backgroundColor = tranparency;
		}		
		
		if (TileShadowSpriteRenderer != null)
		{
			Color newColor = TileShadowSpriteRenderer.color;
			// Example: a transparent landmark background gives the shadow alpha 0, and an opaque
			// settings colour gives 0.2.
			newColor.a = backgroundColor.a * 0.2f;
			TileShadowSpriteRenderer.color = newColor;
		}

		// Apply to prefab;
		if (TileBackBoarder != null)
		{
			TileBackBoarder.GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, backgroundColor.a); ;
		}

		if (TileSpriteRenderer != null)
		{
			TileSpriteRenderer.color = backgroundColor;
		}

		if (TileSpriteEdgeRenderer != null)
		{
			TileSpriteEdgeRenderer.color = DarkenColor(backgroundColor);
		}
		
		// Only the next-slot preview drives the HUD billboard.
		if (this == DeckSlotNext)
		{
			if (HudManager.Instance != null)
			{
				HudManager.Instance.SetBillboardType(TileType);
			}
		}

		// Default visibility
		imageObject.SetActive(true);

		if (TileBackBoarder != null)
		{
			TileBackBoarder.gameObject.SetActive(true);
		}

		if (TileSprite != null)
		{
			TileSprite.gameObject.SetActive(true);
		}

		if (TileSpriteEdge != null)
		{
			TileSpriteEdge.gameObject.SetActive(true);
		}

		if (TileShadow != null)
		{
			// The shadow follows the EnableShadow flag instead of always being shown.
			TileShadow.gameObject.SetActive(EnableShadow);
		}
	}

	/// <summary>
	/// Placement is allowed on an empty board slot without an arcade cover. With the crane power-up
	/// selected, it is allowed on any non-empty, non-mountain, uncovered slot; with the bulldozer,
	/// on any non-empty, uncovered slot. Returns false otherwise or when the target is null.
	/// </summary>
	public bool SetPosition(BoardSlot target)
	{
		if (target != null)
		{
			// Sometime, target will become null
			if (target.TileType == TILE_TYPE.empty && !target.IsArcadeCover())
			{
				// When the tutorial requires a specific spot, any other empty spot is refused
				// without moving, yet the method still returns true.
				if (TutorialWalkthrough.Instance.RequiredSpot != null && !TutorialWalkthrough.Instance.RequiredSpot.Same(Board.Instance.GetGridPosition(target)))
				{
					return true;
				}
				HiddenSetPosition(target);
				return true;
			}
			else if (PowerUpSlot.CurrentSelection != null)
			{
				if (PowerUpSlot.CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_CRANE && target.TileType != TILE_TYPE.empty && target.TileType != TILE_TYPE.mountain && !target.IsArcadeCover())
				{
					HiddenSetPosition(target);
					return true;
				}
				else if (PowerUpSlot.CurrentSelection.PowerUpType == POWER_UP_TYPE.POWER_UP_BULLDOZER && target.TileType != TILE_TYPE.empty && !target.IsArcadeCover())
				{
                    HiddenSetPosition(target);
					return true;
				}
			}
		}
		return false;
	}
    /// <summary>
    /// Moves the whole slot to the target's x and y but keeps its own z, and records the target in
    /// the shared CurrentPositionBoardSlot.
    /// </summary>
    public void HiddenSetPosition(BoardSlot target)
    {
        CurrentPositionBoardSlot = target;
        Vector3 currentPosition = transform.position;
        Vector3 targetPosition = target.transform.position;
        Vector3 hiddenTargetPosition = new Vector3(targetPosition.x, targetPosition.y, currentPosition.z);
		transform.position = hiddenTargetPosition;
    }

	/// <summary>
	/// Level is reset before type, which causes two redraws.
	/// </summary>
	public void Reset()
	{
		TileLevel = 0;
		TileType = TILE_TYPE.empty;
	}

	/// <summary>
	/// Linear search; returns -1 when the selection is null or not in Slots.
	/// </summary>
	public static int GetSelectionIndex()
	{
		for (int i = 0; i < Slots.Count; i++)
		{
			if (Slots[i] == CurrentSelection)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// An out-of-range index leaves the selection unchanged, but every slot is still redrawn.
	/// </summary>
	public static void SetSelectionIndex(int index)
	{
		if (index >= 0 && index < Slots.Count)
		{
			CurrentSelection = Slots[index];
		}
		foreach (DeckSlot slot in Slots)
		{
			slot.UpdateRenderer();
		}
	}

	/// <summary>
	/// Expects a child named Drag with a child named Background. StartPosition is where the dragged
	/// visual snaps back on release.
	/// </summary>
	private void InitDragging()
	{
		DragTransform = transform.FindChild("Drag");
		BackgroundTransform = DragTransform.FindChild("Background");
		StartPosition = DragTransform.position;
	}
	/// <summary>
	/// While dragging, the Drag child follows the touch at its starting depth, shifted 0.5 along
	/// negative z by DragShowOffset, and the drag ends once no touch remains.
	/// </summary>
	void Update()
	{
		if (IsDragging)
		{
			DragTransform.position = Util.GetTouchPosition(StartPosition.z) + DragOffset + DragShowOffset;
			if (Util.NoTouch())
			{
				DraggingRelease();
			}
		}

		if (UpdateNumber)
		{
			if (GameManager.TestNumber(TileType))
			{
				NumberOn();
			}
			else
			{
				NumberOff();
			}
		}
	}
	
	/// <summary>
	/// Needs spriteRenderer assigned; the sprite is chosen by the tile's type and level.
	/// </summary>
	public void NumberOn()
	{
		spriteRenderer.enabled = true;
		spriteRenderer.sprite = GameManager.GetNumSprite(TileType, TileLevel);
		// display number icon
	}
	
	public void NumberOff()
	{
		spriteRenderer.enabled = false;
		// hide number icon
	}

	private Vector3 DragOffset = Vector3.zero;
	private Vector3 DragShowOffset = new Vector3(0, 0, -.5f);
	public void DraggingPressed()
	{
	}
	/// <summary>
	/// Snaps the drag visual back to StartPosition; calling it when not dragging does nothing.
	/// </summary>
	public void DraggingRelease()
	{
		if (IsDragging)
		{
			IsDragging = false;
			DragTransform.position = StartPosition;
		}
	}
	/// <summary>
	/// A type and level pair stored as one queue entry.
	/// </summary>
	public class TileDeckInfo
	{
		public TILE_TYPE type;
		public int level;

	}
}
