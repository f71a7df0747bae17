using UnityEngine;

/// <summary>
/// Values are positional: AAN031 is 30, ADN000 is 32 and APN019 is 70. Adding, removing or
/// reordering a member renumbers every member after it.
/// </summary>
public enum AchievementOption
{
    AAN000, //金币占领
    AAN001, //胜利
    AAN002, //战胜玩家
    AAN003, //匹配胜利
    AAN004, //PVP胜利
    AAN005, //探索胜利
    AAN006, //击败Boss
    AAN007, //战胜PVE
    AAN008, //战胜PVP
    AAN009, //击杀小兵
    AAN010, //摧毁基地
    AAN011, //击杀小炮
    AAN012, //击杀箭塔
    AAN013, //击杀炮塔
    AAN014, //击杀女魔
    AAN015, //击杀枪塔
    AAN016, //击杀箭缸
    AAN017, //击杀飞塔
    AAN018, //击杀修复车
    AAN019, //击杀引擎者
    AAN020, //击杀感染体
    AAN021, //击杀裂体者
    AAN022, //击杀吞噬者
    AAN023, //击杀蜂蜜
    AAN024, //击杀拳击手
    AAN025, //击杀侦察者
    AAN026, //击杀坦克
    AAN027, //击杀觉醒者
    AAN028, //击杀爆弹人
    AAN029, //击杀机枪
    
    AAN031, //击杀烈焰
    AAN032, //击杀巨化
    ADN000, //累计牺牲
    ADN001, //累计挖矿
    ADN002, //累计挖石
    ADN003, //累计采油
    ADN004, //累计击杀
    ADN005, //累计被动招兵
    ADN006, //累计主动招兵
    ADN007, //PVP攻击获胜次数
    ADN008, //PVP防守获胜次数
    ADN009, //PVE攻击获胜次数
    ADN010, //PVE防守获胜次数
    ADN011, //匹配攻击获胜
    ADN012, //匹配防守获胜
    ADN013, //累计打败Boss
    ADN014, //PVP攻击参与次数
    ADN015, //PVP防守参与次数
    ADN016, //PVE攻击参与次数
    ADN017, //PVE防守参与次数
    ADN018, //匹配参与次数
    ADN019, //探索参与次数所有参与战斗次数总和

    APN000, //升级基地
    APN001, //升级研究院
    APN002, //升级金矿
    APN003, //升级石矿
    APN004, //升级油田
    APN005, //升级金库
    APN006, //升级石库
    APN007, //升级钢库
    APN008, //升级军营
    APN009, //升级技能院
    APN010, //升级枪兵
    APN011, //升级巨人
    APN012, //升级飞行兵
    APN013, //升级炸弹人
    APN014, //升级飞艇
    APN015, //升级医疗兵
    APN016, //升级飞弹兵
    APN017, //升级战斗机
    APN019, //升级BOMB
    APN020, //升级蛋炮
}
