/*
 * Draws a minimap from NGUI sprites parented under this object. World positions are scaled into
 * map coordinates, and every marker is cloned from one prefab and stored in a dictionary by name.
 * Later calls using that name move, flash, mark or remove the marker. Awake must run before any
 * other member, because it sets the static Instance and creates the dictionaries. Buff markers
 * blink in a coroutine loop while their state stays true. AI soldier markers are suppressed for
 * names already registered as the player's tank or barrack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MiniMapController :MonoBehaviour{

    public static MiniMapController Instance;
    public GameObject mapPointPrefab;
    public enum PointType
    {
        Buff = 0, Born, MySoldier, OppoSoldier, Boss, LeftTower, RightTower, LeftFinalTower, RightFinalTower, MyAISoldier, OppoAISoldier ,MyTank, OppoTank , MyBarrack ,OppoBarrack
    }

    /// <summary>
    /// Maps a marker name to its map GameObject. Squad markers use the squad index as text, so
    /// OnSquadDestroy can find them by that index.
    /// </summary>
    private Dictionary<string, GameObject> pointDic;
    /// <summary>
    /// Tracks the OnClick zoom toggle between scale 1.5 and 1.
    /// </summary>
    private bool IfScaled;
    public UILabel selfNamelb;
    public UILabel oppoNamelb;
    public GameObject line;
    public GameObject line1;

    // buff status

    private Dictionary<string, bool> buffState;
    /// <summary>
    /// Names built as MyTank or MyBarrack. An AI soldier marker with one of these names is never
    /// created.
    /// </summary>
    private Dictionary<string, PointType> unshowAi;

    private void Awake()
    {
        Instance = this;
        pointDic = new Dictionary<string, GameObject>();
        buffState = new Dictionary<string,bool>();
        unshowAi = new Dictionary<string, PointType>();
    }

    void Start () {
        Messenger.AddListener<int>("MSG_SQUAD_DESTROIED", OnSquadDestroy);

        // When the controlled player is on the right, the local player's name and color go into
        // oppoNamelb and the opponent's go into selfNamelb. The labels therefore follow the screen
        // side.
        if(PVPComLoader.CtrledPlayerSide==PlayerSide.Left)
        {
            oppoNamelb.text = BattleDataCenter.Instance.OpponentPlayerName;
            oppoNamelb.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            selfNamelb.text = DataCenter.Instance.player.playerName;
            selfNamelb.color = DataCenter.Instance.player.color;
        }
        else
        {
            selfNamelb.text = BattleDataCenter.Instance.OpponentPlayerName;
            selfNamelb.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            oppoNamelb.text = DataCenter.Instance.player.playerName;
            oppoNamelb.color = DataCenter.Instance.player.color;
        }
       

        // Guide modes always use the left-side layout, overriding the branch above.
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideTest || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
        {
            oppoNamelb.text = BattleDataCenter.Instance.OpponentPlayerName;
            oppoNamelb.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            selfNamelb.text = DataCenter.Instance.player.playerName;
            selfNamelb.color = DataCenter.Instance.player.color;
        }
        // Regardless of side, line always takes the player's color and line1 the enemy color.
        line.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
        line1.GetComponent<UISprite>().color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        
	}


    /// <summary>
    /// The squad index is turned into the same string key that the id-based UpdatePoint uses.
    /// </summary>
    void OnSquadDestroy( int Index )
    {
        string name = Index.ToString();
        if(pointDic.ContainsKey(name))
        {
            DestroyPoint(name);
        }
    }

    void OnClick(GameObject go)
    {
        if(!IfScaled)
        {
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            IfScaled = true;
        }

        else
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            IfScaled = false;
        }
    }

    /// <summary>
    /// Resets the static Instance, empties all three dictionaries and unhooks the squad-destroyed
    /// listener.
    /// </summary>
    void Destroy()
    {
        Instance = null;
        pointDic.Clear();
        buffState.Clear();
        unshowAi.Clear();

        Messenger.RemoveListener<int>("MSG_SQUAD_DESTROIED", OnSquadDestroy);
        
    }

    /// <summary>
    /// Builds static markers from the given objects, keyed by their names. These markers use a
    /// 90-degree roll, while BuildPointByType uses 135. If a name is already taken, the new marker
    /// stays on the map but is not tracked.
    /// </summary>
    public void BuildBaseMap(List<GameObject> points)
    {
        GameObject go;

        for (int i = 0; i < points.Count; i++ )
        {
            go = Instantiate(mapPointPrefab) as GameObject;
            go.SetActive(true);

            go.transform.SetParent(transform);
            go.transform.localPosition = GetMapPositionByWorldV3(points[i].transform.localPosition);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localRotation = Quaternion.Euler(0, 180, 90);
            go.name = points[i].name;

            AddPointToDic(go);
            
        }
    }

    /// <summary>
    /// The name defaults to go.name. The type matters only on first creation; later calls only
    /// reposition the existing marker. Positions come from go's localPosition.
    /// </summary>
    public void UpdatePoint( GameObject go , PointType _type , string name = null)
    {
        if(name == null)
        {
            name = go.name;
        }
        if(pointDic.ContainsKey(name))
        {
            pointDic[name].transform.localPosition = GetMapPositionByWorldV3(go.transform.localPosition);
        }
        else
        {
            // BuildPointByType can return null for a suppressed AI soldier. AddPointToDic ignores
            // that, so each later update tries again and stays suppressed.
            AddPointToDic(BuildPointByType(go.transform.localPosition, name, _type));
        }
    }

    public void UpdatePoint( Vector3 pos , int id , PointType _type)
    {
        if(pointDic.ContainsKey(id.ToString()))
        {
            pointDic[id.ToString()].transform.localPosition = GetMapPositionByWorldV3(pos);

        }
        else
        {

            AddPointToDic(BuildPointByType(pos, id.ToString(), _type));
        }
    }

    public void DestroyPoint(string name)
    {
        if(pointDic.ContainsKey(name))
        {
            Destroy(pointDic[name]);
            pointDic.Remove(name);

            // Removing the name from unshowAi lets AI soldier markers with this name be built
            // again.
            if(unshowAi.ContainsKey(name))
            {
                unshowAi.Remove(name);
            }
        }
    }

    public void ShowHitAnimation(string name)
    {
        if(!pointDic.ContainsKey(name))
        {
            return;
        }
        // The beenHit alpha is set to 0 and tweened to 1 over 0.1 s with PingPongOnce, so it
        // flashes up and back.
        var hitSprite = pointDic[name].transform.FindChild("beenHit").GetComponent<UISprite>();
        hitSprite.alpha = 0;
        TweenAlpha ta = TweenAlpha.Begin(hitSprite.gameObject, 0.1f, 1.0f);
        ta.style = UITweener.Style.PingPongOnce;
    }
    /// <summary>
    /// Shows the kill child, which BuildPointByType hides when it creates a marker.
    /// </summary>
    public void SetTowerKilled(string name)
    {
        if(!pointDic.ContainsKey(name))
        {
            return;
        }

        var killSprite = pointDic[name].transform.FindChild("kill").GetComponent<UISprite>();
        killSprite.gameObject.SetActive(true);
    }

    public void SetBuffAvalible(string name)
    {
        if(pointDic.ContainsKey(name))
        {
            var go = pointDic[name];
            var sprite = go.GetComponent<UISprite>();
            sprite.alpha = 1;

            if(buffState.ContainsKey(name))
            {
                buffState[name] = true;
            }
            else
            {
                buffState.Add(name, true);
            }
            // Each call starts its own blink loop, so calling again while the buff is lit runs
            // overlapping loops.
            StartCoroutine(ForBuffLight(name));
        }
    }

    /// <summary>
    /// Flashes the marker and then waits 0.8 s. If the buff is still available, it calls
    /// SetBuffAvalible again, which starts the next cycle. SetBuffKilled ends the loop at the next
    /// check.
    /// </summary>
    IEnumerator ForBuffLight(string name)
    {
        this.ShowHitAnimation(name);
        yield return new WaitForSeconds(0.8f);
        if(buffState.ContainsKey(name) && buffState[name])
        {
            SetBuffAvalible(name);
        }
    }

    public void SetBuffKilled(string name)
    {
        if(pointDic.ContainsKey(name))
        {
            var go = pointDic[name];
            var sprite = go.GetComponent<UISprite>();
            // Hides the marker and sets the state false, which stops the blink loop.
            sprite.alpha = 0;
            if(buffState.ContainsKey(name))
            {
                buffState[name] = false;
            }
            else
            {
                buffState.Add(name, false);
            }
            
        }
    }



    public GameObject BuildPointByType( Vector3 pos , string name, PointType _type)
    {
        // A tank or barrack name is registered before the AI check below. Any AI soldier marker
        // sharing that name then returns null.
        if(unshowAi != null)
        {
            if(_type == PointType.MyTank || _type == PointType.MyBarrack)
            {

                if(!unshowAi.ContainsKey(name))
                {
                    unshowAi.Add(name, _type);
                }
            }
        }

        if(_type == PointType.MyAISoldier || _type == PointType.OppoAISoldier)
        {
            if(unshowAi.ContainsKey(name))
            {
                return null;
            }
        }

        GameObject go = Instantiate(mapPointPrefab) as GameObject;
        go.SetActive(true);

        go.transform.SetParent(transform);
        go.transform.localPosition = GetMapPositionByWorldV3(pos);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        // The beenHit child is rolled back by 90 degrees below.
        go.transform.localRotation = Quaternion.Euler(0, 180, 135);
        go.name = name;
        
        var killSprite = go.transform.FindChild("kill").gameObject;
        killSprite.SetActive(false);
        // Sprite depths layer the markers. Kill marks and towers use 10010, tanks and barracks
        // 10009, soldiers and buffs 10008, and AI soldiers 10007, so higher values draw over lower
        // ones.
        killSprite.GetComponent<UISprite>().depth = 10010;

        var hitSprite = go.transform.FindChild("beenHit").GetComponent<UISprite>();
        hitSprite.alpha = 0;
        hitSprite.transform.localRotation = Quaternion.Euler(0, 0, 90);

        UISprite sprite = go.GetComponent<UISprite>();
        switch (_type)
        {
            
            case PointType.Boss:
                sprite.spriteName = "hpring";
                break;
            case PointType.LeftTower:
                sprite.depth = 10010;
                // For a left-side player, LeftTower shows TowerLeft; otherwise the sprites are
                // swapped. Guide modes always keep the unswapped sprite. The other tower cases
                // follow the same pattern.
                if (PVPComLoader.CtrledPlayerSide==PlayerSide.Left)
                {
                    sprite.spriteName = "TowerLeft";
                }
                else
                {
                    sprite.spriteName = "TowerRight";
                }
                if(BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideTest || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
                {
                    sprite.spriteName = "TowerLeft";
                }
                go.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                break;
            case PointType.RightTower:
                sprite.depth = 10010;
                if (PVPComLoader.CtrledPlayerSide==PlayerSide.Left)
                {
                    sprite.spriteName = "TowerRight";
                }
                else
                {
                    sprite.spriteName = "TowerLeft";
                }
                if(BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideTest || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
                {
                    sprite.spriteName = "TowerRight";
                }
                go.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);

                break;
            case PointType.LeftFinalTower:
                sprite.depth = 10010;
                if (PVPComLoader.CtrledPlayerSide==PlayerSide.Left)
                {
                    sprite.spriteName = "TowerLeft";
                }
                else
                {
                    sprite.spriteName = "TowerRight";
                }
                if(BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideTest || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
                {
                    sprite.spriteName = "TowerLeft";
                }
                go.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

                break;
            case PointType.RightFinalTower:
                sprite.depth = 10010;
                if (PVPComLoader.CtrledPlayerSide==PlayerSide.Left)
                {
                    sprite.spriteName = "TowerRight";
                }
                else
                {
                    sprite.spriteName = "TowerLeft";
                }
                if(BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideTest || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
                {
                    sprite.spriteName = "TowerRight";
                }
                go.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

                break;
            case PointType.MySoldier:
                sprite.spriteName = "soldier_left";
                sprite.depth = 10008;
                break;
            case PointType.OppoSoldier:
                sprite.spriteName = "soldier_right";
                sprite.depth = 10008;
                break;
            // AI soldiers share the plain white sprite, tinted with the player's or enemy's color
            // and drawn at half size.
            case PointType.MyAISoldier:
                sprite.spriteName = "white";
                sprite.depth = 10007;
                sprite.color = DataCenter.Instance.player.color;
                go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
            case PointType.OppoAISoldier:
                sprite.spriteName = "white";
                sprite.depth = 10007;
                sprite.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
                go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
            case PointType.Born:
                sprite.spriteName = "born";
                go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                break;

            case PointType.Buff:
                sprite.depth = 10008;
                sprite.spriteName = "buff";
                hitSprite.spriteName = "energy_light";
                // A buff marker starts invisible until SetBuffAvalible sets its alpha to 1. Its
                // hit child uses energy_light as the blink sprite.
                sprite.alpha = 0;
                go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;


            case PointType.MyTank:
                sprite.depth = 10009;
                sprite.spriteName = "tank_right";
                break;
            case PointType.OppoTank:
                sprite.depth = 10009;
                sprite.spriteName = "tank_left";
                break;
            case PointType.MyBarrack:
                sprite.depth = 10009;
                sprite.spriteName = "barrack";
                break;
            case PointType.OppoBarrack:
                sprite.depth = 10009;
                sprite.spriteName = "barrack";
                break;
            default:
                break;
        }
        return go;


    }

    /// <summary>
    /// Null markers are ignored, and the first marker stored under a name keeps the key.
    /// </summary>
    private void AddPointToDic(GameObject go)
    {
        if(go == null)
        {
            return;
        }
        if (!pointDic.ContainsKey(go.name))
        {
            pointDic.Add(go.name, go);
        }

    }

    /// <summary>
    /// Drops the world height and scales by 0.91, flipping z into map y. For example, world (10, 5,
    /// 20) becomes map (9.1, -18.2).
    /// </summary>
    public Vector2 GetMapPositionByWorldV3(Vector3 pos)
    {
        float x = pos.x * 0.91f;
        float y = -pos.z * 0.91f;

        Vector2 _pos = new Vector2(x, y);

        return _pos;
    }
}
