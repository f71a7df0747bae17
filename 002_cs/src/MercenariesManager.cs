/*
 * Maps mercenary corps types to their name strings and to factories that build unit objects, and
 * looks up per-mercenary info records held by one scene component. A static constructor fills the
 * shared type table once, before the class is first used, so IsTypeMercenary, GetMercenaryType and
 * CreateMercenaryUnit need no scene object. The info lookups instead read the Mercenaries list of
 * the component stored in Instance, which Awake sets and OnDestroy clears, so they depend on that
 * component being alive. Each lookup is a front-to-back scan that returns the first match, falling
 * back to false, null, -1 or EnmCorpsType.NONE.
 */
using System.Collections.Generic;
using UnityEngine;
using cs;
using System;

/// <summary>
/// Factory signature stored in each table row; it takes no arguments, so CreateMercenaryUnit can
/// only hand back whatever the row's lambda builds on its own.
/// </summary>
public delegate Mercenary MercenaryCreateFunc();

/// <summary>
/// One row of the static type table, tying the string GetMercenaryType matches to the enum value
/// and to the factory CreateMercenaryUnit calls. Being a struct, each row is copied into the list
/// on Add, so later changes to the local variable would not reach the stored row.
/// </summary>
public struct MercenaryInnerConfig
{
    /// <summary>
    /// Matched exactly and case-sensitively by GetMercenaryType. The table uses two styles:
    /// class-like names such as "MercenaryAntiTank" and enum-like names such as
    /// "MERCENARY_NONAME_A".
    /// </summary>
    public string TypeName;

    public EnmCorpsType Type;

    /// <summary>
    /// Invoked on every CreateMercenaryUnit call. The created class is chosen per row and need not
    /// echo the name, e.g. the anti-tank row builds a MercenaryRobot.
    /// </summary>
    public MercenaryCreateFunc CreateFunc;
}

public class MercenariesManager : MonoBehaviour
{
    /// <summary>
    /// Filled once by the static constructor and scanned in insertion order by the static lookups,
    /// so if two rows ever shared a Type or TypeName the earlier row would win.
    /// </summary>
    public static List<MercenaryInnerConfig> s_innnerConfig;

    /// <summary>
    /// Matches each record's Index field, not its list position: with records whose Index values
    /// are 5 then 2, GetMercenary(2) returns the second record and GetMercenary(0) returns null. It
    /// reads Instance directly, so a live component must have run Awake first.
    /// </summary>
    public static MercenaryInfos GetMercenary(int index)
    {
        foreach (MercenaryInfos current in Instance.Mercenaries)
        {
            if (current.Index == index)
            {
                return current;
            }
        }
        return null;
    }

    public static int GetMercenaryIndex(EnmCorpsType type)
    {
        // Returns -1 when no component is registered, e.g. before Awake or after OnDestroy, the
        // same value as for a type with no record.
        if (Instance == null)
        {
            return -1;
        }
        for (int i = 0; i < Instance.Mercenaries.Count; i++)
        {
            MercenaryInfos mercenaryInfos = Instance.Mercenaries[i];
            // The first record whose ScriptType equals type wins, and its Index field is returned,
            // which can differ from the loop position i.
            if (mercenaryInfos.ScriptType == type)
            {
                return mercenaryInfos.Index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Consults only the static table, not the scene list, so a type can count as a mercenary even
    /// when no MercenaryInfos record exists for it.
    /// </summary>
    public static bool IsTypeMercenary(EnmCorpsType type)
    {
        foreach (MercenaryInnerConfig config in s_innnerConfig)
        {
            if (config.Type == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// string.Equals is an ordinal, case-sensitive match: "MercenaryAntiTank" yields
    /// MERCENARY_ANTI_TANK, while "mercenaryantitank" or null matches no row.
    /// </summary>
    public static EnmCorpsType GetMercenaryType(string typeName)
    {
        foreach (MercenaryInnerConfig config in s_innnerConfig)
        {
            if (config.TypeName.Equals(typeName))
            {
                return config.Type;
            }
        }

        // A miss is logged and reported as EnmCorpsType.NONE rather than thrown, so callers must
        // check for NONE before using the result.
        Logger.LogError("Can't find mercenary Type: " + typeName, LogLevel.Error, "NONE");

        return EnmCorpsType.NONE;
    }

    /// <summary>
    /// Looks up the row by enum value and returns what its factory builds, e.g.
    /// MERCENARY_VERSION2_MISSLE yields a MercenaryVersion1Missle. No row has Type NONE, so passing
    /// the NONE that a failed GetMercenaryType returns logs an error and yields null.
    /// </summary>
    public static Mercenary CreateMercenaryUnit(EnmCorpsType type)
    {
        foreach (MercenaryInnerConfig config in s_innnerConfig)
        {
            if (config.Type == type)
            {
                // The factory runs on each call, so two calls with the same type produce two
                // separate units; the table caches nothing.
                return config.CreateFunc();
            }
        }

        Logger.LogError("No MercenaryType: " + type + "is founded", LogLevel.Error, "NONE");

        return null;
    }

    /// <summary>
    /// Same scan as GetMercenaryIndex but returns the record itself, or null when no record has
    /// that ScriptType. It reads Instance directly, so it needs a live component.
    /// </summary>
    public static MercenaryInfos GetMercenaryInfos(EnmCorpsType type)
    {
        foreach (MercenaryInfos current in Instance.Mercenaries)
        {
            if (current.ScriptType == type)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// An instance method over this component's own list. string.Compare with ignoreCase true
    /// matches names regardless of case under the current culture, so "Sniper" and "SNIPER" find
    /// the same record; the result is its Index field, or -1 when no name matches.
    /// </summary>
    public int GetMercenaryId(string mercenaryName)
    {
        foreach (MercenaryInfos item in Mercenaries)
        {
            if (string.Compare(item.Name, mercenaryName, true) == 0)
            {
                return item.Index;
            }
        }
        return -1;
    }

    public MercenaryTerminatorInfos TerminatorInfos;

    public MercenaryNinjaInfos NinjaInfos;

    public MercenaryRobotInfos RobotInfos;

    public MercenaryAntiMineInfos AntiMines;

    public MercenaryMedalsCollectorInfos MedalsCollector;

    public MercenarySniperTargetInfos SniperTargetInfos;

    public MercenaryAntiGeyserInfos AntiGeyserInfos;

    public MercenaryAntiDalleInfos AntiDalleInfos;

    public MercenaryShieldInfos ShieldInfos;

    public MercenaryDrumInfos DrumInfos;

    public MercenaryBombInfos BombInfos;

    public MercenarySoldierInfos SoldierInfo;

    public MercenaryEngineerInfos EngineerInfo;

    public OldMercenarySoldierInfos OldSoldierInfo;

    public OldMercenaryBombInfos OldBombInfos;

    public OldMercenaryTerminatorInfos OldTerminatorInfos;

    public MercenaryNoNameAInfos NoNameAInfos;

    public MercenaryNoNameBInfos NoNameBInfos;

    public MercenaryNoNameCInfos NoNameCInfos;

    public MercenaryNoNameDInfos NoNameDInfos;

    public MercenaryNoNameEInfos NoNameEInfos;

    public MercenaryNoNameFInfos NoNameFInfos;

    public MercenaryNoNameGInfos NoNameGInfos;

    public MercenaryNoNameHInfos NoNameHInfos;

    public MercenaryNoNameIInfos NoNameIInfos;

    public MercenaryNoNameJInfos NoNameJInfos;

    public MercenaryNoNameKInfos NoNameKInfos;

    public PVPBossInfos PVPBossInfos;

    public MercenaryVersion1SoldierInfos Version1Soldier;

    public MercenaryVersion1CircleAoeInfos Version1CircleAoe;

    public MercenaryVersion1SectorAoeInfos Version1SectorAoe;

    public MercenaryVersion1GatlingInfos Version1Gatling;

    public MercenaryVersion1SniperInfos Version1Sniper;

    public MercenaryVersion2SectorAoeInfos Version2SectorAoe;

    public MercenaryVersion2LineAoeInfos Version2LineAoe;

    public MercenaryVersion1MissleInfos Version1Missle;

    public MercenaryVersion2Counter2Infos Version2Counter2;

    public MercenaryVersion3SneerInfos Version3Sneer;

    public MercenaryVersion3FiveBulletInfos Version3FiveBullet;

    public MercenaryVersion3MasterInfos Version3Master;

    /// <summary>
    /// Source for every info lookup. Scanned front to back, so when two records share an Index,
    /// ScriptType or Name, the earlier record is the one returned.
    /// </summary>
    public List<MercenaryInfos> Mercenaries;

    /// <summary>
    /// Starts at -1, the same value the index lookups return when nothing matches.
    /// </summary>
    public static int MercenarySelected = -1;

    /// <summary>
    /// Set by Awake and cleared by OnDestroy; if several components run Awake, the last one to do
    /// so is the one stored.
    /// </summary>
    public static MercenariesManager Instance;

    /// <summary>
    /// Runs once, before any static member is read or any instance is created, building every row
    /// in a local list. Lookups match on Type or TypeName, never on the created class, so each
    /// row's three values can be changed independently.
    /// </summary>
    static MercenariesManager()
    {
        var innnerDataList = new List<MercenaryInnerConfig>();

        MercenaryInnerConfig antiTankConfig;
        antiTankConfig = new MercenaryInnerConfig();
        antiTankConfig.TypeName = "MercenaryAntiTank";
        antiTankConfig.Type = EnmCorpsType.MERCENARY_ANTI_TANK;
        antiTankConfig.CreateFunc = () => new MercenaryRobot();
        // Add copies the filled struct, so the stored row keeps these values after the local goes
        // out of scope.
        innnerDataList.Add(antiTankConfig);

        MercenaryInnerConfig circleDefenseConfig;
        circleDefenseConfig = new MercenaryInnerConfig();
        circleDefenseConfig.TypeName = "MercenaryCircleDefense";
        circleDefenseConfig.Type = EnmCorpsType.MERCENARY_CIRCLE_DEFENCE;
        circleDefenseConfig.CreateFunc = () => new MercenaryTerminator();
        innnerDataList.Add(circleDefenseConfig);

        MercenaryInnerConfig antiTriangleConfig;
        antiTriangleConfig = new MercenaryInnerConfig();
        antiTriangleConfig.TypeName = "MercenaryAntiTriangle";
        antiTriangleConfig.Type = EnmCorpsType.MERCENARY_ANTI_TRIANGEL;
        antiTriangleConfig.CreateFunc = () => new MercenaryNinja();
        innnerDataList.Add(antiTriangleConfig);

        MercenaryInnerConfig antiMineConfig;
        antiMineConfig = new MercenaryInnerConfig();
        antiMineConfig.TypeName = "MercenaryAntiMine";
        antiMineConfig.Type = EnmCorpsType.MERCENARY_ANTI_MINE;
        antiMineConfig.CreateFunc = () => new MercenaryAntiMine();
        innnerDataList.Add(antiMineConfig);

        MercenaryInnerConfig medalCollectorConfig;
        medalCollectorConfig = new MercenaryInnerConfig();
        medalCollectorConfig.TypeName = "MercenaryMedalsCollector";
        medalCollectorConfig.Type = EnmCorpsType.MERCENARY_MEDALS_COLLECTOR;
        medalCollectorConfig.CreateFunc = () => new MercenaryMedalsCollector();
        innnerDataList.Add(medalCollectorConfig);

        MercenaryInnerConfig sniperConfig;
        sniperConfig = new MercenaryInnerConfig();
        sniperConfig.TypeName = "MercenarySniperTarget";
        sniperConfig.Type = EnmCorpsType.MERCENARY_SNIPER_TARGET;
        sniperConfig.CreateFunc = () => new MercenarySniperTarget();
        innnerDataList.Add(sniperConfig);

        MercenaryInnerConfig antiGeyserConfig;
        antiGeyserConfig = new MercenaryInnerConfig();
        antiGeyserConfig.TypeName = "MercenaryAntiGeyser";
        antiGeyserConfig.Type = EnmCorpsType.MERCENARY_ANTI_GEYER;
        antiGeyserConfig.CreateFunc = () => new MercenaryAntiGeyser();
        innnerDataList.Add(antiGeyserConfig);

        MercenaryInnerConfig antiDalleConfig;
        antiDalleConfig = new MercenaryInnerConfig();
        antiDalleConfig.TypeName = "MercenaryAntiDalle";
        antiDalleConfig.Type = EnmCorpsType.MERCENARY_ANTI_DALLE;
        antiDalleConfig.CreateFunc = () => new MercenaryAntiDalle();
        innnerDataList.Add(antiDalleConfig);

        MercenaryInnerConfig shieldConfig;
        shieldConfig = new MercenaryInnerConfig();
        shieldConfig.TypeName = "MercenaryShield";
        shieldConfig.Type = EnmCorpsType.MERCENARY_SHIELD;
        shieldConfig.CreateFunc = () => new MercenaryShield();
        innnerDataList.Add(shieldConfig);

        MercenaryInnerConfig drumConfig;
        drumConfig = new MercenaryInnerConfig();
        drumConfig.TypeName = "MercenaryDrum";
        drumConfig.Type = EnmCorpsType.MERCENARY_DRUM;
        drumConfig.CreateFunc = () => new MercenaryDrum();
        innnerDataList.Add(drumConfig);

        MercenaryInnerConfig bombConfig;
        bombConfig = new MercenaryInnerConfig();
        bombConfig.TypeName = "MercenaryBomb";
        bombConfig.Type = EnmCorpsType.MERCENARY_BOMB;
        bombConfig.CreateFunc = () => new MercenaryBomb();
        innnerDataList.Add(bombConfig);

        MercenaryInnerConfig oldbombConfig;
        oldbombConfig = new MercenaryInnerConfig();
        // Legacy rows carry their own enum values and names, so "OldMercenaryBomb" and
        // "MercenaryBomb" resolve to different types and different factories.
        oldbombConfig.TypeName = "OldMercenaryBomb";
        oldbombConfig.Type = EnmCorpsType.Old_MERCENARY_BOMB;
        oldbombConfig.CreateFunc = () => new OldMercenaryBomb();
        innnerDataList.Add(oldbombConfig);

        MercenaryInnerConfig oldcircleDefenseConfig;
        oldcircleDefenseConfig = new MercenaryInnerConfig();
        oldcircleDefenseConfig.TypeName = "OldMercenaryCircleDefense";
        oldcircleDefenseConfig.Type = EnmCorpsType.Old_MERCENARY_CIRCLE_DEFENCE;
        oldcircleDefenseConfig.CreateFunc = () => new OldMercenaryTerminator();
        innnerDataList.Add(oldcircleDefenseConfig);

        MercenaryInnerConfig engineerConfig;
        engineerConfig = new MercenaryInnerConfig();
        engineerConfig.TypeName = "MercenaryEngineer";
        engineerConfig.Type = EnmCorpsType.MERCENARY_ENGINEER;
        engineerConfig.CreateFunc = () => new MercenaryEngineer();
        innnerDataList.Add(engineerConfig);

        MercenaryInnerConfig nonameAConfig;
        nonameAConfig = new MercenaryInnerConfig();
        // From this row on, TypeName repeats the enum identifier text, so GetMercenaryType callers
        // must pass strings such as "MERCENARY_NONAME_A" rather than class-style names.
        nonameAConfig.TypeName = "MERCENARY_NONAME_A";
        nonameAConfig.Type = EnmCorpsType.MERCENARY_NONAME_A;
        nonameAConfig.CreateFunc = () => new MercenaryNoNameA();
        innnerDataList.Add(nonameAConfig);

        MercenaryInnerConfig nonameBConfig;
        nonameBConfig = new MercenaryInnerConfig();
        nonameBConfig.TypeName = "MERCENARY_NONAME_B";
        nonameBConfig.Type = EnmCorpsType.MERCENARY_NONAME_B;
        nonameBConfig.CreateFunc = () => new MercenaryNoNameB();
        innnerDataList.Add(nonameBConfig);

        MercenaryInnerConfig nonameCConfig;
        nonameCConfig = new MercenaryInnerConfig();
        nonameCConfig.TypeName = "MERCENARY_NONAME_C";
        nonameCConfig.Type = EnmCorpsType.MERCENARY_NONAME_C;
        nonameCConfig.CreateFunc = () => new MercenaryNoNameC();
        innnerDataList.Add(nonameCConfig);

        MercenaryInnerConfig nonameDConfig;
        nonameDConfig = new MercenaryInnerConfig();
        nonameDConfig.TypeName = "MERCENARY_NONAME_D";
        nonameDConfig.Type = EnmCorpsType.MERCENARY_NONAME_D;
        nonameDConfig.CreateFunc = () => new MercenaryNoNameD();
        innnerDataList.Add(nonameDConfig);

        MercenaryInnerConfig nonameEConfig;
        nonameEConfig = new MercenaryInnerConfig();
        nonameEConfig.TypeName = "MERCENARY_NONAME_E";
        nonameEConfig.Type = EnmCorpsType.MERCENARY_NONAME_E;
        nonameEConfig.CreateFunc = () => new MercenaryNoNameE();
        innnerDataList.Add(nonameEConfig);

        MercenaryInnerConfig nonameFConfig;
        nonameFConfig = new MercenaryInnerConfig();
        nonameFConfig.TypeName = "MERCENARY_NONAME_F";
        nonameFConfig.Type = EnmCorpsType.MERCENARY_NONAME_F;
        nonameFConfig.CreateFunc = () => new MercenaryNoNameF();
        innnerDataList.Add(nonameFConfig);

        MercenaryInnerConfig nonameGConfig;
        nonameGConfig = new MercenaryInnerConfig();
        nonameGConfig.TypeName = "MERCENARY_NONAME_G";
        nonameGConfig.Type = EnmCorpsType.MERCENARY_NONAME_G;
        nonameGConfig.CreateFunc = () => new MercenaryNoNameG();
        innnerDataList.Add(nonameGConfig);

        MercenaryInnerConfig nonameHConfig;
        nonameHConfig = new MercenaryInnerConfig();
        nonameHConfig.TypeName = "MERCENARY_NONAME_H";
        nonameHConfig.Type = EnmCorpsType.MERCENARY_NONAME_H;
        nonameHConfig.CreateFunc = () => new MercenaryNoNameH();
        innnerDataList.Add(nonameHConfig);

        MercenaryInnerConfig nonameIConfig;
        nonameIConfig = new MercenaryInnerConfig();
        nonameIConfig.TypeName = "MERCENARY_NONAME_I";
        nonameIConfig.Type = EnmCorpsType.MERCENARY_NONAME_I;
        nonameIConfig.CreateFunc = () => new MercenaryNoNameI();
        innnerDataList.Add(nonameIConfig);

        MercenaryInnerConfig nonameJConfig;
        nonameJConfig = new MercenaryInnerConfig();
        nonameJConfig.TypeName = "MERCENARY_NONAME_J";
        nonameJConfig.Type = EnmCorpsType.MERCENARY_NONAME_J;
        nonameJConfig.CreateFunc = () => new MercenaryNoNameJ();
        innnerDataList.Add(nonameJConfig);

        MercenaryInnerConfig nonameKConfig;
        nonameKConfig = new MercenaryInnerConfig();
        nonameKConfig.TypeName = "MERCENARY_NONAME_K";
        nonameKConfig.Type = EnmCorpsType.MERCENARY_NONAME_K;
        nonameKConfig.CreateFunc = () => new MercenaryNoNameK();
        innnerDataList.Add(nonameKConfig);

        MercenaryInnerConfig version1SoilderConfig;
        version1SoilderConfig = new MercenaryInnerConfig();
        version1SoilderConfig.TypeName = "MERCENARY_VERSION1_SOLDIER";
        version1SoilderConfig.Type = EnmCorpsType.MERCENARY_VERSION1_SOLDIER;
        version1SoilderConfig.CreateFunc = () => new MercenaryVersion1Soldier();
        innnerDataList.Add(version1SoilderConfig);

        MercenaryInnerConfig version1CircleAoeConfig;
        version1CircleAoeConfig = new MercenaryInnerConfig();
        version1CircleAoeConfig.TypeName = "MERCENARY_VERSION1_CIRCELAOE";
        version1CircleAoeConfig.Type = EnmCorpsType.MERCENARY_VERSION1_CIRCELAOE;
        version1CircleAoeConfig.CreateFunc = () => new MercenaryVersion1CircleAoe();
        innnerDataList.Add(version1CircleAoeConfig);

        MercenaryInnerConfig version1SectorAoeConfig;
        version1SectorAoeConfig = new MercenaryInnerConfig();
        version1SectorAoeConfig.TypeName = "MERCENARY_VERSION1_SECTORAOE";
        version1SectorAoeConfig.Type = EnmCorpsType.MERCENARY_VERSION1_SECTORAOE;
        version1SectorAoeConfig.CreateFunc = () => new MercenaryVersion1SectorAoe();
        innnerDataList.Add(version1SectorAoeConfig);

        MercenaryInnerConfig version1GatlingConfig;
        version1GatlingConfig = new MercenaryInnerConfig();
        version1GatlingConfig.TypeName = "MERCENARY_VERSION1_GATLING";
        version1GatlingConfig.Type = EnmCorpsType.MERCENARY_VERSION1_GATLING;
        version1GatlingConfig.CreateFunc = () => new MercenaryVersion1Gatling();
        innnerDataList.Add(version1GatlingConfig);

        MercenaryInnerConfig version1SniperConfig;
        version1SniperConfig = new MercenaryInnerConfig();
        version1SniperConfig.TypeName = "MERCENARY_VERSION1_SNIPER";
        version1SniperConfig.Type = EnmCorpsType.MERCENARY_VERSION1_SNIPER;
        version1SniperConfig.CreateFunc = () => new MercenaryVersion1Sniper();
        innnerDataList.Add(version1SniperConfig);

        MercenaryInnerConfig version2SectorAoeConfig;
        version2SectorAoeConfig = new MercenaryInnerConfig();
        // Both the name string and the enum carry the SECTORAOE2 suffix, so GetMercenaryType needs
        // "MERCENARY_VERSION2_SECTORAOE2", not a name without the trailing 2.
        version2SectorAoeConfig.TypeName = "MERCENARY_VERSION2_SECTORAOE2";
        version2SectorAoeConfig.Type = EnmCorpsType.MERCENARY_VERSION2_SECTORAOE2;
        version2SectorAoeConfig.CreateFunc = () => new MercenaryVersion2SectorAoe2();
        innnerDataList.Add(version2SectorAoeConfig);

        MercenaryInnerConfig version2LineAoeConfig;
        version2LineAoeConfig = new MercenaryInnerConfig();
        version2LineAoeConfig.TypeName = "MERCENARY_VERSION2_LINEAOE";
        version2LineAoeConfig.Type = EnmCorpsType.MERCENARY_VERSION2_LINEAOE;
        version2LineAoeConfig.CreateFunc = () => new MercenaryVersion2LineAoe();
        innnerDataList.Add(version2LineAoeConfig);

        MercenaryInnerConfig version2MissleConfig;
        version2MissleConfig = new MercenaryInnerConfig();
        version2MissleConfig.TypeName = "MERCENARY_VERSION2_MISSLE";
        version2MissleConfig.Type = EnmCorpsType.MERCENARY_VERSION2_MISSLE;
        version2MissleConfig.CreateFunc = () => new MercenaryVersion1Missle();
        innnerDataList.Add(version2MissleConfig);

        MercenaryInnerConfig version2Counter2Config;
        version2Counter2Config = new MercenaryInnerConfig();
        version2Counter2Config.TypeName = "MERCENARY_VERSION2_COUNTER2";
        version2Counter2Config.Type = EnmCorpsType.MERCENARY_VERSION2_COUNTER2;
        version2Counter2Config.CreateFunc = () => new MercenaryVersion2Counter2();
        innnerDataList.Add(version2Counter2Config);

        MercenaryInnerConfig version3SneerConfig;
        version3SneerConfig = new MercenaryInnerConfig();
        version3SneerConfig.TypeName = "MERCENARY_VERSION3_SNEER";
        version3SneerConfig.Type = EnmCorpsType.MERCENARY_VERSION3_SNEER;
        version3SneerConfig.CreateFunc = () => new MercenaryVersion3Sneer();
        innnerDataList.Add(version3SneerConfig);

        MercenaryInnerConfig version3FiveBulletConfig;
        version3FiveBulletConfig = new MercenaryInnerConfig();
        version3FiveBulletConfig.TypeName = "MERCENARY_VERSION3_FIVEBULLET";
        version3FiveBulletConfig.Type = EnmCorpsType.MERCENARY_VERSION3_FIVEBULLET;
        version3FiveBulletConfig.CreateFunc = () => new MercenaryVersion3FiveBullet();
        innnerDataList.Add(version3FiveBulletConfig);

        MercenaryInnerConfig version3MasterConfig;
        version3MasterConfig = new MercenaryInnerConfig();
        version3MasterConfig.TypeName = "MERCENARY_VERSION3_MASTER";
        version3MasterConfig.Type = EnmCorpsType.MERCENARY_VERSION3_MASTER;
        version3MasterConfig.CreateFunc = () => new MercenaryVersion3Master();
        innnerDataList.Add(version3MasterConfig);

        // Assigned only after every row has been added, so the static lookups never scan a partly
        // built list.
        s_innnerConfig = innnerDataList;
    }

    private void Awake()
    {
        // Registers this component for the static info lookups; until this runs, GetMercenaryIndex
        // returns -1 and the other info lookups have no list to read.
        Instance = this;
    }

    private void OnDestroy()
    {
        // Clears the registration so GetMercenaryIndex reports -1 afterwards; GetMercenary and
        // GetMercenaryInfos read Instance.Mercenaries and need another component's Awake before
        // use.
        Instance = null;
    }
}
