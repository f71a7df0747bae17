/*
 * Renders one soldier as a sprite in a shared sprite batch and chooses its atlas frame from facing
 * angle, damage level, selection and an optional texture override. It also manages a leader's
 * flag, an HP bar and a giddy effect. The Angel, LifePercent, IsSeleted and IsBlack setters only
 * mark the texture dirty, and RenderUpdate rebuilds it at most once per frame. Each frame,
 * RenderUpdate moves the sprite to the interpolated LogicPosition, which also recomputes its draw
 * layer. Kill starts a timed sequence: Working goes to Dead, Dead goes to Destroied after
 * killWait, and Destroied calls Destroy 0.4 seconds later. A static table, built by the first
 * constructor, maps packed frame keys to atlas indexes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoldierRender : UnitRender
{

    #region Static Members
    /// <summary>
    /// Key describing one atlas frame; GetValue packs the fields into a single integer used in
    /// s_textureIndexes.
    /// </summary>
    public struct TextureInfos
    {
        public int Direction;
        public int Damage;
        public int Selected;
        public int Team;



        public int GetValue()
        {
            // Each field takes one decimal digit; for example Direction 3, Damage 2 and Selected 1
            // give 3 + 20 + 100 = 123, so every field must stay below 10 for keys to remain
            // unique.
            return Direction + Damage * 10 + Selected * 100 + Team * 1000;

        }
    }

    private const float spriteSizeX = 64f;
    private const float spriteSizeY = 80f;

    /// <summary>
    /// Built by InitializeTextures with 64 keys (2 selection states × 4 damage levels × 8
    /// directions), all with Team 0.
    /// </summary>
    public static Dictionary<int, int> s_textureIndexes;
    /// <summary>
    /// Added to the draw layer; InitializeSprite adds a random 0–99 on top of this.
    /// </summary>
    public int SortingOffset = 0;



    #endregion

    #region Private Members

    //FLag sprites members
    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    private bool m_isLeader;
    public SoldierFlag Flag;
    public Vector3 FlagOffset = Vector3.zero;

    //Sprites members
    private Sprite m_sprite;
    protected UnitTeamType m_team;
    protected int m_factionId;
    public float UnitSizeX = 2.4f;
    public float UnitSizeY = 3f;

    public float UnitDefaultSizeX = 2.4f;
    public float UnitDefaultSizeY = 3f;
    public bool IsUpdateLifeColor = false;

    private Vector3 m_position;
    private Vector3 m_drawingOffest;
    private float m_angel;
    private float m_lifePercent;
    private bool m_isSeleted;
    public Vector3 LookDirection;

    public bool PositionReached = false;
    private bool m_isBlack;
    private float m_Scale = 1;

    public string CurrentTextureName;

    public Vector3 OriginalOffset;
    public Vector3 InitialDrawingOffset;

    //Texture override
    public string TextureOverride;

    private TweenScale m_flagTweenScale;

    private Color m_lifeColor;
    private float m_lifeColorTimer;
    private float m_timeBetweenLifeColor;

    State m_state;



    /// <summary>
    /// Base frame names indexed by TextureInfos.Direction; the static initializer reads
    /// SoldiersManager.Instance, so that manager must already exist when this type is first used.
    /// </summary>
    public static string[] s_textureNames = new string[]{SoldiersManager.Instance.TextureTopName,
                                                   SoldiersManager.Instance.TextureTopLeftName,
                                                   SoldiersManager.Instance.TextureLeftName,
                                                   SoldiersManager.Instance.TextureBottomLeftName,
                                                   SoldiersManager.Instance.TextureBottomName,
                                                   SoldiersManager.Instance.TextureBottomRightName,
                                                   SoldiersManager.Instance.TextureRightName,
                                                   SoldiersManager.Instance.TextureTopRightName};



    /// <summary>
    /// Frame-number suffix for each direction index, used to build override texture names.
    /// </summary>
    public static string[] s_textureDirections = new string[]{"6",
                                                              "7",
                                                              "8",
                                                              "1",
                                                              "2",
                                                              "3",
                                                              "4",
                                                              "5"};

    /// <summary>
    /// Random phase for the walk wave, so soldiers do not bob in unison.
    /// </summary>
    protected float m_randomMoveOffset;
    private bool m_updateTexture = false;
    private float m_timer;
    private UnitAnimationWave m_walkAnimtion;


    private bool m_isSoldierRender;


    private GameObject m_feekGiddy;
    private HpProgressNew m_hpPro;
    #endregion

    public bool MoveAnimationEnabled = true;
    #region Public Members

    public SoldierRender(int factionsId, UnitTeamType team, bool isLeader, bool isSoldier = false)
    {
        m_isSoldierRender = isSoldier;
        // The first instance builds the shared frame table.
        if (s_textureIndexes == null)
        {
            InitializeTextures();
        }


        m_factionId = factionsId;
        m_team = team;
        // Must come after m_factionId is set, because GetBatchInfos chooses the batch by faction.
        InitializeSprite();

        m_randomMoveOffset = UnityEngine.Random.Range(0, Mathf.PI * 2);
        m_state = State.Working;
        m_isLeader = isLeader;
        m_walkAnimtion = new UnitAnimationWave("move", 0.1f, 0.3f, 10f, m_randomMoveOffset, 1.0f);
        if (m_isLeader)
            InitFlag();
    }


    public float Scale
    {
        get { return m_Scale; } 
        set { m_Scale = value; }
    }

    public bool IsLeader { get { return m_isLeader; } }

    public Sprite Sprite { get { return m_sprite; } }

    public UnitTeamType TeamType
    {
        get { return m_team; }
    }

    public int FactionsId
    {
        get { return m_factionId; }
    }

    

    public Vector3 Position
    {
        get { return m_position;}
        // Setting Position also moves the sprite and recomputes its draw layer.
        private set { m_position = value;
            UpdateDrawingPosition();
        }
    }

    public Vector3 DrawingOffset
    {
        get { return m_drawingOffest; }
        set
        {
            m_drawingOffest = value;
            UpdateDrawingPosition();

        }
    }

    public float Angel
    {
        // The angle is in radians, roughly −π to π judging by the sector tests in RefreshTexture
        // and UpdateFlagPosition.
        set { m_angel = value; m_updateTexture = true;}
    }

    public float LifePercent
    {
        set
        {
            m_lifePercent = value;
            m_updateTexture = true;
            // The HP bar updates at once, while the sprite frame waits for the next RenderUpdate.
            UpdateHpProgress(value);
        }
    }

    public bool IsSeleted
    {
		set
        {
            m_isSeleted = value;
            m_updateTexture = true;
            // Deselecting plays a short wave animation unless a spawn animation is still running.
            if (!m_isSeleted && this.GetAnimation<UnitAnimationSpawn>() == null)
                Animations.Add(new UnitAnimationWave("select", 0.1f, 0.8f, 10f, 0, 1f));
        }
    }

    public float Rotation
    {
        set { m_sprite.SetRotation (value); }
    }

    public bool IsBlack
    {
        get { return m_isBlack; }
        set
        {

            m_isBlack = value;
            m_updateTexture = true;
        }
    }


    #endregion

    #region private functions
    private void UpdateDrawingPosition()
    {
        m_sprite.SetPosition(m_position + m_drawingOffest);
        // The layer is −((x+z)*1000 + (x−z)) over position plus offset, then SortingOffset; the
        // x+z diagonal dominates and x−z breaks ties, so position (1,0,2) gives −2999 plus the
        // offset.
        m_sprite.SetDrawLayer(-(int)(((m_position.x + m_position.z) + (m_drawingOffest.x + m_drawingOffest.z)) * 1000 + (m_position.x - m_position.z) + (m_drawingOffest.x - m_drawingOffest.z)) + SortingOffset);
    }
    
    private void InitFlag()
    {
        
        // The flag is spawned at the origin with a fixed 30/45-degree view rotation, placed under
        // the manager, and uses TweenScale to scale in.
        GameObject go = GameObject.Instantiate(Resources.Load("Soldiers/flag"), Vector3.zero, Quaternion.Euler(30, 45, 0)) as GameObject;
        go.transform.parent = SoldiersManager.Instance.transform;
        Flag = go.GetComponent<SoldierFlag>();
        m_flagTweenScale = Flag.GetComponent<TweenScale>();
        m_flagTweenScale.enabled = true;
    }

    public void InitHpProgress(bool isSoldier, int unitId)
    {
        // A bar is only created here for non-soldiers; otherwise the method returns unless m_hpPro
        // was already set.
        if (!isSoldier)
        {
            m_hpPro = HpProgressNew.CreateHpPro(unitId);
        }
        if(m_hpPro==null)return;
        // Units not hostile to the controlled player get the friendly bar style.
        if (!BattleDataCenter.Instance.IsEnemey(m_factionId, BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.Mercenary);
        }
        else
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.MercenaryEmy);
        }
        // Starts the bar full.
        UpdateHpProgress(1);
        m_hpPro.SetLevel();

    }
    public void UpdateHpProgress(float percent)
    {
        if (m_hpPro != null)
        {
            m_hpPro.SetPercent(percent);
        }
    }
    private void InitializeSprite()
    {

        // A random offset reduces ties in draw layer between units at the same spot.
        SortingOffset += UnityEngine.Random.Range(0, 100);
        m_updateTexture = true;
        m_sprite  = GetBatchInfos().AddSprite(UnitSizeX, UnitSizeY, Position);
        m_sprite.Anchor = Sprite.EnumAnchor.Bottom;
        // The sprite starts fully transparent; its color is set later, for example by
        // UpdateLifeColor.
        m_sprite.SetColor (new Color (0, 0, 0, 0));
        GetBatchInfos().SpriteBatch.UpdateBounds();
    }

    private void InitializeTextures()
    {
        s_textureIndexes = new Dictionary<int, int>();


       
        //for every team type
        for (int s =0;s<=1;s++)
        {
            for (int j = 0; j < 4; j++)//for every damage
            {
                for (int i = 0; i < 8; i++) //for every position
                {
                    // Frame name = direction base name + damage suffix, plus "_s" for the selected
                    // variant.
                    string spriteName = s_textureNames[i];
                    spriteName += GetDamegeLevel(j);
                    if (s == 1)
                        spriteName += "_s";
                    int index = SoldiersManager.Instance.SpriteBatchInfos.Atlas.GetIndexByName (spriteName);
                    
                    TextureInfos textureInfo = new TextureInfos();
                    textureInfo.Damage = j;
                    textureInfo.Direction = i;
                    textureInfo.Selected = s;
                    textureInfo.Team = 0;
                    s_textureIndexes.Add(textureInfo.GetValue(), index);


                }
            }
        }

    }


    public virtual SpriteBatchInfos GetBatchInfos()
    {
        // When TriVTriComLoader exists, batches are looked up per faction; otherwise it uses one
        // batch for friendly units and one for opposing units.
        if (TriVTriComLoader.Instance != null)
        {
            return SoldiersManager.Instance.SpriteBatchInfosDic[m_factionId];
        }
        else
        {
            if (!BattleDataCenter.Instance.IsEnemey(FactionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
                return SoldiersManager.Instance.SpriteBatchInfos;
            else
                return SoldiersManager.Instance.SpriteBatchInfosOppo;
        }
    }

    #endregion
    /// <summary>
    /// //晕圈
    /// </summary>
    public void FeekGiddy()
    {
        if (m_feekGiddy == null)
        {
            // Created once on first use and then reused; RenderUpdate keeps it at ground level
            // under the soldier.
            m_feekGiddy = GameObjectExtension.Instantiate("Prefab/ef_prefab/ef_chushijiasu", Position, Quaternion.identity);
        }
        m_feekGiddy.SetActive(true);
    }
    public void EndFeekGiddy()
    {
        if (m_feekGiddy != null)
        {
            m_feekGiddy.SetActive(false);
        }
    }
    private void UpdateFlag(bool positionReached)
    {
        // No work while the flag is hidden.
        if (Flag == null || !Flag.IsShow)
            return;

        if (positionReached)
        {
            // Once in position, the flag uses a positive x scale; while moving, x is negated to
            // mirror it. If the tween is running, only the tween's endpoints change, and it grows
            // y from 0.
            if (!m_flagTweenScale.enabled)
                Flag.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            else
            {
                m_flagTweenScale.from = new Vector3(0.9f, 0f, 0.9f);
                m_flagTweenScale.to = new Vector3(0.9f, 0.9f, 0.9f);
            }

            Flag.transform.position = FlagOffset + Position + UpdateFlagPosition() + new Vector3(0.98f, -1.9827919f, -1.06f);
        }
        else
        {
            if (!m_flagTweenScale.enabled)
                Flag.transform.localScale = new Vector3(-0.9f, 0.9f, 0.9f);
            else
            {
                m_flagTweenScale.from = new Vector3(-0.9f, 0f, 0.9f);
                m_flagTweenScale.to = new Vector3(-0.9f, 0.9f, 0.9f);
            }

            Flag.transform.position = FlagOffset + Position + UpdateFlagPosition() + new Vector3(0, -2.0827918f, 0);
        }

        // FlagOffset applies for a single frame, so callers must set it again every frame they
        // need it.
        FlagOffset = Vector3.zero;
    }

    /// <summary>
    /// Picks a flag offset per 45° sector of m_angel, with sector edges at odd multiples of π/8;
    /// for example 0.5 rad lies between π/8 (≈0.39) and 3π/8 (≈1.18) and gives (0.9, 2.835, 1.98).
    /// Angles beyond ±7π/8 fall through to the last value.
    /// </summary>
    public Vector3 UpdateFlagPosition()
    {
        if (m_angel > Mathf.PI * 0.125f)
        {
            if (m_angel < 3.0f * Mathf.PI * 0.125f)
            {
                return new Vector3(0.9f, 2.835f, 1.98f);
            }
            if (m_angel < 5.0f * Mathf.PI * 0.125f)
            {
                return new Vector3(0.7f, 3.005f, 1.865f);
            }
            if (m_angel < 7.0f * Mathf.PI * 0.125f)
            {
                return new Vector3(0.84f, 2.855f, 1.98f);
            }
        }
        else if (m_angel <= Mathf.PI * 0.125f)
        {
            if (m_angel > -1 * Mathf.PI * 0.125f)
            {
                return new Vector3(0.73f, 2.925f, 1.83f);
            }
            if (m_angel > -3 * Mathf.PI * 0.125f)
            {
                return new Vector3(0.92f, 2.855f, 1.91f);
            }
            if (m_angel > -5 * Mathf.PI * 0.125f)
            {
                return new Vector3(0.88f, 2.995f, 1.78f);
            }
            if (m_angel > -7 * Mathf.PI * 0.125f)
            {
                return new Vector3(0.9f, 2.925f, 1.85f);
            }
        }
        return new Vector3(0.9f, 2.905f, 1.96f);
    }
    public override void RenderUpdate(float dt)
    {
        // This timer drives the Dead and Destroied countdowns.
        m_timer -= dt;
        switch (m_state)
        {
            case State.Working:
                {

                    var alpha = BattleRenderManager.InterpolationAlpha;
                    Position = LogicPosition.CurValue * alpha + LogicPosition.PreValue * (1 - alpha);
 
                }
                break;

            case State.Dead:
                {
                    // After killWait elapses, non-manual units play the death sound, and 0.4
                    // seconds later the render is destroyed.
                    if (m_timer < 0)
                    {
                        if (TeamType != UnitTeamType.Manual)
                        {
                            AudioController.Play("Gui_Npc_Death_Rnd");
                        }
                        m_state = State.Destroied;
                        m_timer = 0.4f;
                    }
                }
                break;
            case State.Destroied:
                {
                    if (m_timer < 0)
                    {
                        Destroy();
                        // Returns right away because the sprite no longer exists.
                        return;
                    }
                }
                break;
        }

        if (m_updateTexture)
        {
            RefreshTexture();
            m_updateTexture = false;
        }
        // Flag
        if (m_isLeader)
        {
            UpdateFlag(PositionReached);
        }
        if (m_feekGiddy != null)
        {
            m_feekGiddy.transform.position = new Vector3(Position.x, 0, Position.z);
        }
        base.RenderUpdate(dt);
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        if (m_hpPro != null)
        {
            // Keeps the HP bar at a fixed height of 5.5 above the soldier's ground position.
            m_hpPro.SetPosition(new Vector3(Position.x, 5.5f, Position.z));
        }
    }
    private void UpdateLifeColor(float dt)
    {
		float timeEnd = 0.15f;
        float timeBetween = 0;
        // Health above 75% means no flashing; lower health uses shorter pauses between flashes.
        if (m_lifePercent > 0.75f)
        {
            return;
        }
        else if (m_lifePercent > 0.4f)
        {
            timeEnd = 0.25f;
            timeBetween = 1f;
        }
        else if (m_lifePercent > 0.4f)
        {
            timeEnd = 0.25f;
            timeBetween = 0.5f;
        }
        else if (m_lifePercent > 0.1f)
        {
            timeEnd = 0.15f;
            timeBetween = 0.25f;
        }
        m_timeBetweenLifeColor += dt;
        if (m_timeBetweenLifeColor < timeBetween)
            return;
        m_lifeColorTimer += dt;
		// Across one flash the sine goes from 0 up to 1 and back, so light goes from −0.5 to 0.5
		// and back; halfway through the flash it is 0.5.
		float light = (Mathf.Sin(m_lifeColorTimer * Mathf.PI / timeEnd) * 2 - 1) * 0.5f;
        m_lifeColor = new Color(light, light, light, Sprite.color.a);
        Sprite.SetColor(m_lifeColor);

		// After each flash the timers reset and the sprite returns to black until the next pause
		// ends.
		if (m_lifeColorTimer > timeEnd)
        {
            m_lifeColorTimer = 0;
            m_timeBetweenLifeColor = 0;
            Sprite.SetColor(Color.black);
        }
    }
    private void RefreshTexture()
    {
        if (m_sprite == null)
            return;
        TextureInfos textureInfo = new TextureInfos();
        //set direction
        if (m_angel >= 0)
        {
            if (m_angel < Mathf.PI * 0.125f)
                textureInfo.Direction = 0;
            else if (m_angel < 3.0f * Mathf.PI * 0.125f)
                textureInfo.Direction = 1;
            else if (m_angel < 5 * Mathf.PI * 0.125f)
                textureInfo.Direction = 2;
            else if (m_angel < 7 * Mathf.PI * 0.125f)
                textureInfo.Direction = 3;
            else
                textureInfo.Direction = 4;

        }
        else
        {
            if (m_angel > -Mathf.PI * 0.125f)
                textureInfo.Direction = 0;
            else if (m_angel > -3 * Mathf.PI * 0.125f)
                textureInfo.Direction = 7;
            else if (m_angel > -5 * Mathf.PI * 0.125f)
                textureInfo.Direction = 6;
            else if (m_angel > -7 * Mathf.PI * 0.125f)
                textureInfo.Direction = 5;
            else
                textureInfo.Direction = 4;
        }

        bool isFlip = false;
        // With an override texture, directions 1, 6 and 5 reuse the mirrored frames 7, 2 and 3 and
        // are flipped, while the other directions are drawn as they are.
        if (!string.IsNullOrEmpty(TextureOverride))
        {
            if (textureInfo.Direction == 1)
            {
                textureInfo.Direction = 7;
                isFlip = true;
            }
            else if (textureInfo.Direction == 6)
            {
                textureInfo.Direction = 2;
                isFlip = true;
            }
            if (textureInfo.Direction == 5)
            {
                textureInfo.Direction = 3;
                isFlip = true;
            }
        }
        else
        {
            // For the default atlas, 1↔7, 2↔6 and 3↔5 are swapped, and every frame is flipped,
            // including directions 0 and 4.
            if (textureInfo.Direction == 1)
                textureInfo.Direction = 7;
            else if (textureInfo.Direction == 6)
                textureInfo.Direction = 2;
            else if (textureInfo.Direction == 5)
                textureInfo.Direction = 3;
            else if (textureInfo.Direction == 7)
                textureInfo.Direction = 1;
            else if (textureInfo.Direction == 2)
                textureInfo.Direction = 6;
            else if (textureInfo.Direction == 3)
                textureInfo.Direction = 5;
            isFlip = true;
        }

        // set damage
        if (!m_isLeader && m_lifePercent < 0.50f)
            textureInfo.Damage = 1;
        else if (!m_isLeader && m_lifePercent < 0.75f)
            textureInfo.Damage = 2;
        else if (!m_isLeader && m_lifePercent < 0.95f)
            textureInfo.Damage = 3;




        SpriteElement uv = null;
        if (!string.IsNullOrEmpty(TextureOverride))
        {
            // For example, override "x" facing direction 0 gives the name "x_0006".
            CurrentTextureName = string.Format("{0}_000{1}", TextureOverride, s_textureDirections[textureInfo.Direction]);

            //aisoldier
            if (TextureOverride.Equals("aisoldier1"))
            {
                // Only this override name gets the damage suffix added.
                CurrentTextureName += GetDamegeLevel(textureInfo.Damage);

            }

            uv = GetBatchInfos().GetElement (CurrentTextureName);
        }
        else
        {
            if (m_isSeleted)
                textureInfo.Selected = 1;
            // Team is always 0 to match the keys built in InitializeTextures.
            textureInfo.Team = 0;
            int index = s_textureIndexes[textureInfo.GetValue()];
            uv = GetBatchInfos().Elements[index];
        }
        if (uv != null)
        {
            Rect uvRect = uv.UVs;
            if (isFlip)
            {
                // Swapping the horizontal UV bounds mirrors the frame.
                float temp = uvRect.xMin;
                uvRect.xMin = uvRect.xMax;
                uvRect.xMax = temp;
            }
            // Height follows the frame's aspect ratio; width 2.4 with a 64×80 frame gives 3.0.
            UnitDefaultSizeY = UnitDefaultSizeX * uv.OriginalHeight / uv.OriginalWidth;
            UnitSizeY = UnitSizeX*uv.OriginalHeight / uv.OriginalWidth;
            m_sprite.SetUV(uv, uvRect);
        }
        else
            Logger.Log("can't find  sprite");
    }

    /// <summary>
    /// Maps damage 1, 2 and 3 to their suffixes; any other value, including 0, gives "_a".
    /// </summary>
    private string GetDamegeLevel(int index)
    {
        if (index == 1)
        {
            return "_e";
        }
        else if (index == 2)
        {
            return "_d";
        }
        else if (index == 3)
        {
            return "_c";
        }
        else
        {
            return "_a";
        }
    }

    public void SetNewSprite(float sizeX, float sizeY, string texture)
    {
        UnitSizeX = sizeX;
        UnitSizeY = sizeY;
        UnitDefaultSizeX = sizeX;
        UnitDefaultSizeY = sizeY;
        // A non-empty override switches RefreshTexture to name-based frame lookup.
        TextureOverride = texture;
        m_sprite.SetSizeXY(UnitSizeX, UnitSizeY);
        m_updateTexture = true;
    }

    public void SetSpriteScale(float scale)
    {
        m_Scale = scale;
        m_sprite.Scale = scale;
        m_sprite.SetSizeXY (UnitSizeX, UnitSizeY);
        m_updateTexture = true;
    }

    public virtual void Walk()
    {
        if (MoveAnimationEnabled)
        {
			float period = 0.15f;
            // Starts the walk wave if none is running; otherwise it pushes the end 0.15 s past the
            // current time, so the wave keeps going while Walk is called and stops shortly after
            // the calls end.
            var animation = GetAnimation<UnitAnimationWave>();
            if (animation == null)
            {
                m_walkAnimtion.ResetTimer(period);
                Animations.Add(m_walkAnimtion);
            }
            else
            {
                m_walkAnimtion.TimeEnd = m_walkAnimtion.Timer + period;
            }
        }
    }


    public override void Hide()
    {
        Sprite.hidden = true;
        if (Flag != null)
            Flag.IsShow = false;
        if (m_hpPro != null)
        {
            m_hpPro.gameObject.SetActive(false);
        }
        if (m_feekGiddy != null)
        {
            m_feekGiddy.SetActive(false);
        }
    }

    public override void Show()
    {
        Sprite.hidden = false;
        if (Flag != null)
            Flag.IsShow = true;
        if (m_hpPro != null)
        {
            m_hpPro.gameObject.SetActive(true);
        }
        if (m_feekGiddy != null)
        {
            m_feekGiddy.SetActive(true);
        }
    }
    public void Kill(bool explodeOnkll, float killWait)
    {
        // Only the first Kill on a working soldier takes effect.
        if (m_state != State.Working)
            return;

        m_state = State.Dead;

        // Running animations are disposed so the death wave and fade play alone.
        for (int i = 0; i < Animations.Count; i++)
        {
            Animations[i].Dispose();
        }
        Animations.Clear();

        UnitAnimationWave animationDeath = new UnitAnimationWave("death", 0.3f, 0.8f, 10f, 0f, 1.0f);
        animationDeath.WaitOffset = killWait;

        bool isManual = m_team == UnitTeamType.Manual;
        // The controlled player's own units use the "Dead_Computer" label, and all others use
        // "DeadRed".
        string deadTeam = m_factionId != BattleDataCenter.Instance.CtrledPlayerFactionId ? "DeadRed" : "Dead_Computer";
        Color teamColor = BattleDataCenter.Instance.GetColor(m_factionId);

        UnitAnimationFade animation = new UnitAnimationFade("death", 0.3f, 3f, !isManual, teamColor, deadTeam);
        animation.WaitOffset = killWait;

        Animations.Add(animationDeath);
        Animations.Add(animation);

        if (m_hpPro != null)
        {
            GameObject.Destroy(m_hpPro.gameObject);
        }
        if (m_feekGiddy != null)
        {
            GameObject.Destroy(m_feekGiddy);
        }
        // Manual-team units also leave a splash or a dead mark in their team color and play death
        // sounds.
        if (m_team == UnitTeamType.Manual)
        {
			float offsetZ = 0.0f;
            if (explodeOnkll)
            {
                var go = PoolManager.Spawn("Dead", Position + new Vector3(0, 3.6f, 0) + DrawingOffset, Quaternion.Euler(30, 45, 0));
                var deadSplash = go.GetComponent<DeadSplash>();
                deadSplash.Initialize(teamColor, offsetZ);
            }
            else
            {
                SoldiersManager.Instance.AddDeadMark(Position, UnityEngine.Random.Range(3, 5), false, teamColor,offsetZ);
            }

            //死亡声音
            AudioController.Play("Bark_Ply_Death_Small_Rnd");
            AudioController.Play("Gui_Npc_Death_Rnd");
        }

        // Starts the Dead countdown that RenderUpdate checks.
        m_timer = killWait;
    }
    public override void Destroy()
    {
        base.Destroy();

        // Clearing m_sprite makes later RefreshTexture calls return early.
        m_sprite.manager.RemoveSprite(m_sprite);
        m_sprite = null;
        if (Flag != null)
            GameObject.Destroy(Flag);
    }

    public enum State
    {
        Working,
        Dead,
        Destroied
    }

}
