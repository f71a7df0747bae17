/*
 * Barrack is a temporary PVP building that periodically spawns a squad and sends it to a fixed
 * destination. Create builds the one-unit squad and calls InitializePosition, which caches the
 * BarrackMonoBehavior and loads the spawn interval, spawned squad type, formation and lifetime
 * from skill data. Initialize and UpdateLifeColor read that cached component, so
 * InitializePosition must run before them. LogicUpdate advances two timers on the lockstep dt: one
 * spawns a squad each interval, the other kills the barrack once its lifetime has passed.
 * RenderUpdate keeps the health bar in place and flashes the model as health drops, and
 * InternalKill tears down the visuals.
 */
using System.Collections.Generic;
using UnityEngine;
using cs;
using dataconfig;
using LockStep;

// a Barrack in PVP spawn mercenary at a point
internal class Barrack : Unit
{
    private HpProgressNew m_hpPro;
    public Vector3 SoldierDestination;
    public override float Spacing => 2f;
    public override float Radius => 2;    //单位半径      地图格子划分成5的倍数,所以给个偶数挺好的
    public override bool HasDestination => false;

    //军营
    private float m_initTimerSpawn;
    private float m_timerSpawn;
    private int spawnId;
    private string formation;
    private float existTime;
    private float existTimeCount;
    private bool m_initialized;
    private BarrackMonoBehavior m_Barrack;
    private float m_timeBetweenLifeColor;
    private float m_lifeColorTimer;
    private Color m_lifeColor;


    /// <summary>
    /// The squad type is the base camp id plus the upgrade level minus one, so upgrade 1 gives 3401
    /// and upgrade 2 gives 3402.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, Vector3 destination, int itemUpgrade)
    {
        //巴雷特军营对应soldier表的营地id为3401标签为固定单位类，后面根据军营的等级+1
        int squadT = 3401 + itemUpgrade - 1;
        Squad barrackSquad = SoldiersManager.Instance.CreateASquadOfVer2(squadT, factionsId, UnitTeamType.Computer, Vector3.zero, null, 0, true, string.Empty, false, false, true);
        barrackSquad.DisableShoot = true; //军营不射击
        // InitializePosition also loads the spawn timers and caches the behaviour component, so it
        // has to run before anything that uses m_Barrack.
        barrackSquad.FirstUnit.InitializePosition(position); //初始化位置为传入的部署位置position
        //设定军营生产兵种的目的地
        var barrack = barrackSquad.FirstUnit as Barrack;
        // The cast relies on the soldier table mapping this squad type to a Barrack unit;
        // otherwise barrack is null and this line throws.
        barrack.SoldierDestination = destination;
        return barrackSquad;
    }

    public override void Initialize()
    {
        // 军营部署音效
        AudioController.Play("skill_camp_appear");
        CylinderSize = FInt.Create(5, true);
        //是自己的军营
        if (Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            // 替换成亮绿色的材质
            var oAMaterial = Resources.Load("RuntimeModification/Materials/ArmoredTop_Atlas_Self") as Material;
            // The material swap needs m_Barrack, which only InitializePosition assigns.
            m_Barrack.transform.Find("Visual").GetComponent<Renderer>().material = oAMaterial;
        }
        InitHpProgress(this.PartBattleUnitInfo.UnitInfoId);
    }

    public void InitHpProgress(int unitId)
    {
        m_hpPro = HpProgressNew.CreateHpPro(unitId);

        // Allies of the controlled player get the mercenary bar style, and enemies get the enemy
        // variant.
        if (!BattleDataCenter.Instance.IsEnemey(Squad.FactionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.Mercenary);
        }
        else
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.MercenaryEmy);
        }

        // A new barrack starts with a full bar; after that only InternalHit updates it.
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

    public override void RenderUpdate()
    {
        base.RenderUpdate();

        UpdateLifeColor();
        //更新一下血条方位
        if (m_hpPro != null)
        {
            // The bar follows the barrack's x and z but stays at a fixed height of 7.
            m_hpPro.SetPosition(new Vector3(Position.x, 7, Position.z));
        }
    }

    //决定部署兵的数量和速度,可能以后还有更多的属性
    public override void LogicUpdate(bool stopMove, float dt)
    {
        // Because InitializePosition sets m_timerSpawn to 0, the first logic tick with dt greater
        // than 0 drops it below zero and spawns at once.
        m_timerSpawn -= dt;
        if (m_timerSpawn < 0)  //根据数值表中的SummonGap生产
        {
            // The timer is reset to the full interval rather than adding to the remainder, so any
            // overshoot past zero is dropped.
            m_timerSpawn = m_initTimerSpawn;
            SpawnUnits();
        }
        // For example, a lastTime of 30000 ms becomes an existTime of 30 s, so Kill runs on the
        // first tick where the summed dt reaches 30.
        existTimeCount += dt;
        if (existTimeCount >= existTime)   //根据数值表中的lastTime结束营地的活动
        {
            Kill(true, 0, null);
        }
    }


    private void UpdateLifeColor()
    { 
        // Once the unit is dead, the flashing stops.
        if (IsDead)
        { 
            return;
        }

        // This sets the flash rhythm by health tier. Above 75% there is no flash. Above 60% the
        // wait is 1 s and the flash lasts 0.25 s, above 40% the wait is 0.5 s and the flash lasts
        // 0.25 s, and above 10% the wait is 0.25 s and the flash lasts 0.15 s. At or below 10% the
        // defaults keep a 0.15 s flash with no wait between flashes.
        float lifeRatio = (float)Life / (float)InitialLife;
        float colorCycle = 0.15f;
        float idleCycle = 0.0f;
        if (lifeRatio > 0.75f)
        { 
            return;
        }
        else if (lifeRatio > 0.6f)
        { 
            colorCycle = 0.25f;
            idleCycle = 1;
        }
        else if (lifeRatio > 0.4f)
        { 
            colorCycle = 0.25f;
            idleCycle = 0.5f;
        }
        else if (lifeRatio > 0.1f)
        { 
            colorCycle = 0.15f;
            idleCycle = 0.25f;
        }

        // These timers use the render frame time rather than the lockstep dt, so the flashing is
        // purely visual.
        m_timeBetweenLifeColor += Time.deltaTime;

        if (m_timeBetweenLifeColor < idleCycle)
        { 
            return;
        }

        m_lifeColorTimer += Time.deltaTime;

        // The sine part ranges from -1.5 to 0.5. C# % keeps the sign of the dividend, so the next
        // line gives values between -0.05 and 0.45. At timer 0 the result is -0.5, -0.5 % 0.25 is
        // 0, and the final tint is 0.2.
        float addcolor = (Mathf.Sin(m_lifeColorTimer * Mathf.PI / colorCycle) * 2 - 1) * 0.5f;
        addcolor = (addcolor % 0.25f) + 0.2f;
        m_lifeColor = new Color(addcolor, addcolor, addcolor, m_Barrack.Visual.color.a);

        MeshRenderer[] renders = this.GameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (var item in renders)
        {
            item.material.SetColor("_AddColor", m_lifeColor);
        }

        // When a flash outlasts its cycle, both timers reset and the additive tint goes back to
        // black, which ends the highlight until the next wait has passed.
        if (m_lifeColorTimer > colorCycle)
        {
            m_lifeColorTimer = 0;
            m_timeBetweenLifeColor = 0.0f;
            renders = this.GameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (var item in renders)
            {
                item.material.SetColor("_AddColor", Color.black);
            }
        }
    } 
    //实际产出兵的方法
    private void SpawnUnits()
    {
        // Formation offsets are taken facing world forward, and the new squad appears at the
        // barrack's transform position.
        List<Vector3> formationT = FormationsManager.GetFormation(formation, Vector3.forward, true);
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(spawnId, Squad.FactionsId, UnitTeamType.Computer, GameObject.transform.position, formationT, 0, false, string.Empty, false, false, true);

        //给了他们一个相同的目的地
        ScriptAsset scriptPlayer = ScriptAssetsManager.GetScript("SoldierAIBarrack");
        SoldiersManager.Instance.MoveSquadLastFormation(squad, SoldierDestination);  //实测先设定目的地再添加behaviourtree不会出问题
        // Each behavior node is copied, so every spawned squad gets its own nodes rather than
        // sharing the script's instances.
        foreach (BehaviorNode na in scriptPlayer.Actions)
        {
            squad.AddBehaviorNode(na.Copy(), 0.2f);
        }
    }

    public override void Stop()
    {
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        this.Position = position;
        // Skill data id 5 supplies the timing. SummonGap and lastTime are in milliseconds and are
        // divided by 1000 to get seconds.
        m_Barrack = GameObject.GetComponent<BarrackMonoBehavior>(); //通过技能数据来设定军营的基础时间数据

        var skillData = ResBinData.Instance.GetPvpSkillDataById(5);
        m_initTimerSpawn = skillData.SummonGap / 1000f;
        spawnId = skillData.SummonType;
        formation = skillData.SummonFormation;
        existTime = skillData.lastTime / 1000f;
        m_timerSpawn = 0;
        existTimeCount = 0;
    }

    /// <summary>
    /// This plays the sound, then runs the base kill, freezes the visual's position updates and
    /// clears the tint. DeadAnimation then removes the unit from its squad and destroys the visual,
    /// and finally the health bar object is removed.
    /// </summary>
    protected override void InternalKill()
    {
        // 军营销毁音效
        AudioController.Play("skill_camp_disappear");

        base.InternalKill();
        m_Barrack.UpdatePosition = false;
        ResetColorVehicle();
        DeadAnimation();

        if (m_hpPro != null)
        {
            MonoBehaviour.Destroy(m_hpPro.gameObject);
        }
    }

    private void DeadAnimation()
    {
        //军营专属损坏音效
        AudioController.Play("Fol_Veh_Bunker_Death");
        Squad.ComputeCenterOfMass();
        Squad.Remove(this);

        // The explosion effect is created at the origin and then moved to the barrack. It is
        // removed after 5 s by whichever gameplay mode exists, and the 3v3 mode is checked first.
        GameObject singleSmoke = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_bingyingbaoza", Vector3.zero, Quaternion.Euler(Vector3.zero));
        singleSmoke.transform.localPosition = m_Barrack.transform.position;
        if (TriVTriGamePlay.Instance != null)
        {
            TriVTriGamePlay.Instance.DelayRemoveEffect(singleSmoke, 5f);
        }
        else
        {
            PVPGamePlay.Instance.DelayRemoveEffect(singleSmoke, 5);
        }

        // The barrack model is destroyed at once; only the explosion effect lingers.
        GameObject.Destroy(m_Barrack.gameObject);
    }

    private void ShowSmoke(Transform parent)
    {
        GameObject g = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        TweenScale.Begin(g, 0f, Vector3.zero);
        TweenScale ts = TweenScale.Begin(g, 2f, Vector3.one);
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.AddKey(0, 0);
        ts.animationCurve.AddKey(0.1f, 0.3f);
        ts.animationCurve.AddKey(1, 1);
    }

    protected override void InternalHit()
    {
        // A hit animation is added only if none is already running, so rapid hits do not stack.
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            Animations.Add(new UnitAnimationHit("Hit", GameObject));
        }
        //军营没有视野也不会去打别人，只会发呆，只有这里会去更新军营的血量
        float percent = (Life / InitialLife).FloatValue;
        UpdateHpProgress(percent);
    }

    public override void Shoot()//重载虚函数
    {
        // Barrack doesn't shoot
    }
}
