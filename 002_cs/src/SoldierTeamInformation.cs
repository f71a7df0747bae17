/*
 * Immutable push-back and firing profiles for soldier teams. There are five shared static presets,
 * and the parameterless constructor builds a default profile.
 */
using UnityEngine;

public class SoldierTeamInformation
{
    /// <summary>
    /// NormalAttacker and NormalDefender hold identical values, as do AIAttacker and AIDefender;
    /// only their names differ.
    /// </summary>
    public static readonly SoldierTeamInformation NormalAttacker = new SoldierTeamInformation(
        "NormalAttacker", 0.6f, 10f, 0.03f, false);
    public static readonly SoldierTeamInformation NormalDefender = new SoldierTeamInformation(
        "NormalDefender", 0.6f, 10f, 0.03f, false);

    public static readonly SoldierTeamInformation AIAttacker = new SoldierTeamInformation(
        "AIAttacker", 0.4f, 10f, 0.06f, true);
    public static readonly SoldierTeamInformation AIDefender = new SoldierTeamInformation(
        "AIDefender", 0.4f, 10f, 0.06f, true);

    /// <summary>
    /// BlackSoldier has the lowest push-back speed and half the base force of the other four
    /// presets.
    /// </summary>
    public static readonly SoldierTeamInformation BlackSoldier = new SoldierTeamInformation(
        "Black", 0.2f, 5f, 0.05f, true);

    public SoldierTeamInformation()
    {
        Name = "Default";
        PushBackSpeed = 0.4f;
        PushBaseForce = 20f;
        PushDuration = 0.05f;
        StopToFire = true;
    }

    public SoldierTeamInformation(
        string name, 
        float pushBackSpeed, 
        float pushBaseForce, 
        float pushDuration, 
        bool stopToFire
        )
    {
        Name = name;
        PushBackSpeed = pushBackSpeed;
        PushBaseForce = pushBaseForce;
        PushDuration = pushDuration;
        StopToFire = stopToFire;
    }

    /// <summary>
    /// Private setters fix every value at construction, so the shared static presets cannot be
    /// changed through this class.
    /// </summary>
    public string Name { get; private set; }

    public float PushBackSpeed { get; private set; }

    public float PushBaseForce { get; private set; }

    public float PushDuration { get; private set; }

    public bool StopToFire { get; private set; }
}
