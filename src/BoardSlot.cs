/*
 * A Unity component for one cell of the match board. It holds a tile type and level, the arcade
 * cover flags (fire, UFO, crime) and a cooldown counter, and redraws its child renderers through
 * UpdateRendering whenever these change. Awake finds the child objects under "Drag", and Start
 * records where that child rests. Update moves the child along a position lerp each frame and
 * shows or hides the number sprite. LevelUpTile raises the level and, when scoring, updates stats,
 * quests, popups and fireworks. Progress counts the cooldown down and calls Reset when it runs
 * out, which removes the animations and empties the slot.
 */
using UnityEngine;

public class BoardSlot
    : MonoBehaviour
{
    /// <summary>
    /// -1 means no countdown. UpdateRendering shows the counter only while this is &gt;= 0 and
    /// IsCrime is set, and Progress only decrements it while it is above 0.
    /// </summary>
    public int CooldownTurn = -1;

    /// <summary>
    /// The TileType setter writes this together with _TileType. Because it is public it can also be
    /// assigned on its own, so it can differ from TileType; IsNormalFillTile_true reads this field
    /// instead of TileType.
    /// </summary>
    public TILE_TYPE TrueTileType;
    private TILE_TYPE _TileType;
    private int _TileLevel;
    public DeckSlot UseDeckSlot;

    public bool IsFire = false;
    public bool IsUFO = false;
    public bool IsCrime = false;

    public int xPos;
    public int yPos;

    public GameObject CropCircle;
    /// <summary>
    /// Static, so it is shared by every slot: it holds the last slot MyOnMouseUp accepted.
    /// </summary>
    public static BoardSlot CurrentSelection = null;

    private Transform DragTransform;
    private Renderer BackgroundRenderer;
    private Renderer ImageRenderer;
    private Renderer OverlayRenderer;
    private GameObject OverlayDarken;
    private TextMesh CounterTextMesh;

    public SpriteRenderer[] TileRenderers;
    public SpriteRenderer spriteRenderer;

    public void SetRuinTexture(int ruinLevel)
    {
        BackgroundRenderer.gameObject.SetActive(true);
        BackgroundRenderer.material.mainTexture = GetRuinTexture(ruinLevel);
    }

    /// <summary>
    /// Every assignment redraws the slot, even when the value is unchanged.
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
            this.TrueTileType = value;
            UpdateRendering();
        }
    }

    /// <summary>
    /// Reset assigns TileType and then TileLevel, so UpdateRendering runs twice there; the second
    /// run sees the final level.
    /// </summary>
    public int TileLevel
    {
        get
        {
            return _TileLevel;
        }
        set
        {
            _TileLevel = value;
            UpdateRendering();
        }
    }

    public Point GetPoint()
    {
        return new Point(xPos, yPos);
    }

    /// <summary>
    /// Runs before Start, so DragTransform exists by the time InitLerpInfo reads its position. The
    /// child names looked up here must exist under "Drag".
    /// </summary>
    void Awake()
    {
        DragTransform = gameObject.transform.FindChild("Drag");
        BackgroundRenderer = DragTransform.FindChild("Background").gameObject.GetComponent<Renderer>();
        ImageRenderer = DragTransform.FindChild("Image").gameObject.GetComponent<Renderer>();
        OverlayRenderer = DragTransform.FindChild("Overlay").gameObject.GetComponent<Renderer>();
        OverlayDarken = DragTransform.FindChild("OverlayDarken").gameObject;
        CounterTextMesh = DragTransform.FindChild("Counter").gameObject.GetComponent<TextMesh>();

        TileRenderers = new SpriteRenderer[4];
        TileRenderers[0] = DragTransform.FindChild("Tile0").GetComponent<SpriteRenderer>();
        TileRenderers[1] = DragTransform.FindChild("Tile1").GetComponent<SpriteRenderer>();
        TileRenderers[2] = DragTransform.FindChild("Tile2").GetComponent<SpriteRenderer>();
        TileRenderers[3] = DragTransform.FindChild("Tile3").GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        InitLerpInfo();
    }

    void Update()
    {
        UpdateLerp();
        // Checked every frame, so the number sprite follows the current type and level without any
        // other call.
        if (GameManager.TestNumber(TileType))
        {
            NumberOn();
        }
        else
        {
            NumberOff();
        }
    }

    /// <summary>
    /// Keeps the UFO's crop circle in CropCircle so it outlives the UFO exit animation.
    /// UpdateRendering destroys it once the slot is no longer empty. The flags are cleared before
    /// TileType is assigned, so the redraw inside that setter already sees the slot as uncovered.
    /// </summary>
    public void Reset()
    {
        if (m_UFOAnimation != null)
        {
            TSHelper.Play(41);
            CropCircle = m_UFOAnimation.crop.gameObject;
            m_UFOAnimation.SetState(m_UFOAnimation.exit);
            m_UFOAnimation = null;
        }

        if (m_FireAnimation != null)
        {
            GameObject.Destroy(m_FireAnimation.gameObject);
            m_FireAnimation = null;
        }

        IsCrime = false;
        IsFire = false;
        IsUFO = false;

        CooldownTurn = -1;
        TileType = TILE_TYPE.empty;
        TileLevel = 0;
    }

    public void NumberOn()
    {
        spriteRenderer.enabled = true;
        spriteRenderer.sprite = GameManager.GetNumSprite(TileType, TileLevel);
    }

    public void NumberOff()
    {
        spriteRenderer.enabled = false;
    }

    public bool IsNormalFillTile()
    {
        return this._TileType == TILE_TYPE.com || this._TileType == TILE_TYPE.res || this._TileType == TILE_TYPE.ind;
    }

    /// <summary>
    /// Same test as IsNormalFillTile, but on TrueTileType rather than the backing field of
    /// TileType.
    /// </summary>
    public bool IsNormalFillTile_true()
    {
        return this.TrueTileType == TILE_TYPE.com || this.TrueTileType == TILE_TYPE.res || this.TrueTileType == TILE_TYPE.ind;
    }

    /// <summary>
    /// Ignored while the slot is on fire or has a UFO.
    /// </summary>
    public void MyOnMouseUp()
    {
        if (IsFire || IsUFO)
            return;

        CurrentSelection = this;
        UseDeckSlot = DeckSlot.DeckSlotNormal;
        // The later assignments override the earlier ones, so if both parking slots report
        // dragging, ParkingExtra wins.
        UseDeckSlot = (DeckSlot.DeckSlotParking.IsDragging)? DeckSlot.DeckSlotParking : UseDeckSlot;
        UseDeckSlot = (DeckSlot.DeckSlotParkingExtra.IsDragging) ? DeckSlot.DeckSlotParkingExtra : UseDeckSlot;
    }

    /// <summary>
    /// The level is raised before scoring, so the new level picks the points. A level-1 tile raised
    /// to 2 gives 16; the new levels 1 and 7 and above keep the default 4.
    /// </summary>
    public void LevelUpTile(bool addPoints = true)
    {
        TileLevel++;
        if (addPoints)
        {
            bool isFirework = false;

            GameStat.NumberOfMatches++;
            int Points = 4;

            
            if (TileLevel == 1)
            {
                QuestManager.Instance.madeMatch1 = true;
            }

            if (TileLevel == 2)
            {
                GameStat.MadeLevel2Match = true;
                QuestManager.Instance.madeMatch2 = true;
                Points = 16;
            }

            if (TileLevel == 3)
            {
                GameStat.MadeLevel3Match = true;
                QuestManager.Instance.madeMatch3 = true;
                Points = 64;
            }

            if (TileLevel == 4)
            {
                GameStat.MadeLevel4Match = true;
                QuestManager.Instance.madeMatch4 = true;
                Points = 256;
            }

            if (TileLevel == 5)
            {
                GameStat.MadeLevel5Match = true;
                QuestManager.Instance.madeMatch5 = true;
                Points = 1024;
            }
            
            if (TileLevel == 6)
            {
                isFirework = true;

                GameStat.MadeLevel5Match = true;
                QuestManager.Instance.madeMatch6 = true;
                Points = 2048;

                TextPopupManager.Instance.SpawnScore(gameObject, "+2048");
            }

            /*
             * FIREWORKS
             */
            if (isFirework)
            {
                string baseName = string.Empty;

                if (TileType == TILE_TYPE.com)
                {
                    baseName = "Prefabs/FireWorkBlue";
                }

                if (TileType == TILE_TYPE.res)
                {
                    baseName = "Prefabs/FireWorkGreen";
                }

                if (TileType == TILE_TYPE.ind)
                {
                    baseName = "Prefabs/FireWorkYellow";
                }

                GameObject firework = GameObjectSpawner.Spawn(baseName, this.gameObject.transform.position + new Vector3(0.0f, 0.0f, -1.0f));
                TSHelper.Play(78);

                firework.AddComponent<DestroyOnAnimatorDone>();
                // A random spin around z gives each firework a different angle.
                firework.transform.localEulerAngles = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(0.0f, 360.0f));
            }

            TSHelper.Play(1);

            // Compares the score after the addition, and an equal score counts as beating the
            // record.
            if (GameStat.Scores + Points >= GameStat.GetHigestScoreMode(GameLogic.currentGameMode))
            {
                GameLogic.BeatHighscore = true;
            }

            GameStat.Scores += Points;
            GameStat.PowerupScores += Points;

            // Unlock dinosaur theme at 5000 PTS
            if (GameStat.Scores >= 5000)
            {
                PlayerPrefs.SetInt("_unlocked_dino_theme_score_5000_", 1);
            }

            TextPopupManager.Instance.SpawnScore(this.gameObject, "+" + Points);

            // Runs once per scoring level-up, whatever the level.
            QuestManager.Instance.matchMade++;

            CrossLeaderboard.UnlockAchievement_Score(GameStat.Scores);
        }
    }

    public bool IsLandmark()
    {
        return TileType == TILE_TYPE.mall || TileType == TILE_TYPE.skynet || TileType == TILE_TYPE.school || TileType == TILE_TYPE.hospital;
    }

    /// <summary>
    /// Equal type and equal level are needed, and neither slot may be a mountain, on fire or under
    /// a UFO. Crime does not block a match, and two empty level-0 slots count as the same.
    /// </summary>
    public bool Same(BoardSlot boardSlot)
    {
        return (this.TileType == boardSlot.TileType)
            && this.TileLevel == boardSlot.TileLevel
            && boardSlot.TileType != TILE_TYPE.mountain
            && this.TileType != TILE_TYPE.mountain
            && !this.IsFire
            && !this.IsUFO
            && !boardSlot.IsFire
            && !boardSlot.IsUFO;
    }

    /// <summary>
    /// Crime is not checked here, so a crime slot with an empty type at level 0 still counts as
    /// empty.
    /// </summary>
    public bool IsEmpty()
    {
        return (this.TileType == TILE_TYPE.empty) && (this.TileLevel == 0) && !this.IsFire && !this.IsUFO;
    }

    /// <summary>
    /// Fire, UFO or crime
    /// </summary>
    /// <returns></returns>
    public bool IsArcadeCover()
    {
        return this.IsFire || this.IsUFO || this.IsCrime;
    }

    /// <summary>
    /// Unlike IsNormalFillTile, this also rejects slots under any arcade cover, including crime.
    /// </summary>
    public bool IsNormal()
    {
        return (this.TileType == TILE_TYPE.com || this.TileType == TILE_TYPE.res || this.TileType == TILE_TYPE.ind)
            && !IsArcadeCover();
    }
    
    /// <summary>
    /// Loaded once on first use and cached in a static field shared by all slots.
    /// </summary>
    public Texture GetWaterTexture()
    {
        if (waterTexture == null)
            waterTexture = Resources.Load<Texture2D>("Textures/pirateship_tile");
        return waterTexture;
    }
    
    /// <summary>
    /// ruinLevel must be 0 to 5. The six textures are loaded on the first call and shared by all
    /// slots.
    /// </summary>
    public Texture GetRuinTexture(int ruinLevel)
    {
        if (ruinTextures == null)
        {
            ruinTextures = new Texture[6];
            ruinTextures[0] = Resources.Load<Texture2D>("Textures/Destruction/ruin00");
            ruinTextures[1] = Resources.Load<Texture2D>("Textures/Destruction/ruin01");
            ruinTextures[2] = Resources.Load<Texture2D>("Textures/Destruction/ruin02");
            ruinTextures[3] = Resources.Load<Texture2D>("Textures/Destruction/ruin03");
            ruinTextures[4] = Resources.Load<Texture2D>("Textures/Destruction/ruin04");
            ruinTextures[5] = Resources.Load<Texture2D>("Textures/Destruction/ruin05");
        }
        return ruinTextures[ruinLevel];
    }
    
    public void UpdateRendering()
    {
        // Placing anything on the slot removes a crop circle left by a UFO.
        if (CropCircle != null && !IsEmpty())
        {
            GameObject.Destroy(CropCircle);
            CropCircle = null;
        }

        // The counter and darkening overlay only appear for crime with a running cooldown. They
        // are toggled only when their state changes.
        if (CooldownTurn >= 0 && IsCrime)
        {
            if (!CounterTextMesh.gameObject.activeSelf)
            {
                CounterTextMesh.gameObject.SetActive(true);
            }
            CounterTextMesh.text = "" + CooldownTurn;

            if (!OverlayDarken.gameObject.activeSelf)
            {
                OverlayDarken.gameObject.SetActive(true);
            }
        }
        else
        {
            if (CounterTextMesh.gameObject.activeSelf)
            {
                CounterTextMesh.gameObject.SetActive(false);
            }

            if (OverlayDarken.gameObject.activeSelf)
            {
                OverlayDarken.gameObject.SetActive(false);
            }
        }

        // Pushes the cooldown into any attached animation so its own display stays in step.
        if (m_UFOAnimation != null)
        {
            m_UFOAnimation.numberInt = CooldownTurn;
        }

        if (m_FireAnimation != null)
        {
            m_FireAnimation.turnRemaining = CooldownTurn;
        }

        if (IsFire)
        {
        }
        else if (IsUFO)
        {
        }
        else if (IsCrime)
        {
            // Reached only when the slot is neither on fire nor under a UFO.
            TextureManager.SetTexture(OverlayRenderer, "Arcade/Crime");

            if (!OverlayRenderer.gameObject.activeSelf)
            {
                OverlayRenderer.gameObject.SetActive(true);
            }
        }
        else
        {
            // Crime over
            if (OverlayRenderer.gameObject.activeSelf)
            {
                OverlayRenderer.gameObject.SetActive(false);
            }
        }

        // Hidden on every redraw, so a ruin set by SetRuinTexture lasts only until the next
        // UpdateRendering. The skynet branch below turns it back on with the water texture.
        BackgroundRenderer.gameObject.SetActive(false);

        if (TileType == TILE_TYPE.mall)
        {
            // Mall
            TextureManager.SetTexture(ImageRenderer, "Landmark/Mall");
            ImageRenderer.material.color = Color.white;
        }
        else if (TileType == TILE_TYPE.skynet)
        {
            // Skynet
            TextureManager.SetTexture(ImageRenderer, "Landmark/Skynet");
            ImageRenderer.material.color = Color.white;

            BackgroundRenderer.gameObject.SetActive(true);
            BackgroundRenderer.material.mainTexture = GetWaterTexture();
        }
        else if (TileType == TILE_TYPE.school)
        {
            // School
            TextureManager.SetTexture(ImageRenderer, "Landmark/School");
            ImageRenderer.material.color = Color.white;
        }
        else if (TileType == TILE_TYPE.hospital)
        {
            // Hospital
            TextureManager.SetTexture(ImageRenderer, "Landmark/Hospital");
            ImageRenderer.material.color = Color.white;
        }
        else if (TileType == TILE_TYPE.mountain)
        {
            // Mountain
            TextureManager.SetTexture(ImageRenderer, "Arcade/Mountain");

            ImageRenderer.material.color = Color.white;
        }
        else if (TileType == TILE_TYPE.empty)
        {
            // Empty
            ImageRenderer.material.color = MatchCitySettings.GetTileColor(TileType);
        }
        else if (TileType == TILE_TYPE.com || TileType == TILE_TYPE.ind || TileType == TILE_TYPE.res)
        {
            ImageRenderer.material.color = Color.white;

            // Normal
            if (TileLevel <= 5) 
            {
                SkinManager.SetTexture(ImageRenderer, TileType, TileLevel);
            }

            // Every entry of TileRenderers gets the colour of the tile type.
            for (int i = 0; i < TileRenderers.Length; i++)
            {
                TileRenderers[i].color = MatchCitySettings.GetTileColor(TileType);
            }
        }
    }

    #region ARCADE
    public void SetImage(string key)
    {
        TextureManager.SetTexture(ImageRenderer, key);
    }

    public void StartFire()
    {
        if (!IsFire)
        {
            IsFire = true;
            UpdateRendering();
        }
    }

    public void StartUFO()
    {
        if (!IsUFO)
        {
            IsUFO = true;
            UpdateRendering();
        }
    }

    public void ShowCooldown(int amt)
    {
        // Redraws immediately so the counter text and animation numbers show the new value.
        CooldownTurn = amt;
        UpdateRendering();
    }

    /// <summary>
    /// Counts down one turn. Example: 2 becomes 1 and the slot stays covered; 1 becomes 0, is set
    /// to -1 and Reset clears the slot. Values of 0 or -1 are left as they are, and the slot is
    /// redrawn either way.
    /// </summary>
    public void Progress()
    {
        if (CooldownTurn > 0)
        {
            if (--CooldownTurn <= 0)
            {
                CooldownTurn = -1;
                Reset();
            }
        }
        UpdateRendering();
    }

    /// <summary>
    /// Static caches filled lazily by GetWaterTexture and GetRuinTexture.
    /// </summary>
    private static Texture waterTexture;
    private static Texture[] ruinTextures;

    public UFOAnimation m_UFOAnimation;
    public FireAnimation m_FireAnimation;
    #endregion

    #region Animation

    /// <summary>
    /// Resting position of the drag child, taken in Start and restored by ResetPosition.
    /// </summary>
    private Vector3 InitialPosition;

    private Vector3 StartPosition;
    private Vector3 EndPosition;
    private float lerpRatio;
    private float lerpSpeed;

    public void ResetPosition()
    {
        // A forced update with no time added snaps the drag child straight to its resting
        // position.
        EndPosition = StartPosition = InitialPosition;
        lerpRatio = 1.0f;
        UpdateLerp(false, true);
    }

    private void InitLerpInfo()
    {
        InitialPosition = StartPosition = EndPosition = DragTransform.position;
        lerpRatio = 1.0f;
    }

    /// <summary>
    /// Runs while a move is in progress, or when forced. Example: at speed 4 and a frame time of
    /// 0.1, the ratio goes 0, 0.4, 0.8, then 1.2, which is clamped to 1. The -0.15 z offset applies
    /// only while the ratio is below 1 and is dropped on the last step.
    /// </summary>
    private void UpdateLerp(bool first_ignored = false, bool forced = false)
    {
        // Add time
        if (lerpRatio < 1.0f || forced)
        {
            if (!first_ignored)
            {
                lerpRatio += Time.deltaTime * lerpSpeed;
            }
            lerpRatio = Mathf.Min(1.0f, lerpRatio);
            Vector3 DragPosition = (lerpRatio < 1.0f) ? new Vector3(0, 0, -0.15f) : Vector3.zero;
            DragTransform.position = Vector3.Lerp(StartPosition, EndPosition, lerpRatio) + DragPosition;
        }
    }

    public void Lerp(Vector3 _start, Vector3 _end, float _speed)
    {
        StartPosition = _start;
        EndPosition = _end;
        lerpRatio = 0.0f;
        this.lerpSpeed = _speed;

        // Places the child at the start point with the moving offset at once, without spending the
        // current frame's time.
        UpdateLerp(true);
    }

    #endregion

    public Vector3 GetInitialPosition()
    {
        return InitialPosition;
    }

    /// <summary>
    /// True once the current move has reached its end point; also true before any move starts,
    /// since the ratio begins at 1.
    /// </summary>
    public bool DoneLerping()
    {
        return this.lerpRatio >= 1.0f;
    }
}
