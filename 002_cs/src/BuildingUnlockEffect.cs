/*
 * Plays the airdrop that reveals newly unlocked buildings: a plane crosses the screen, a crate
 * with a parachute drops onto each hidden building, and opening a crate shows the building again.
 * StartAnimation queues buildings into a shared list and starts the play coroutine, which launches
 * one flyToTarget coroutine per building every half second and advances _flyIndex. Crates are
 * opened through OnOpenClick, which the "MSG_BUILDING_UPDATELEGION" message reaches through
 * UnlockLegionBuild. playOpenChest then removes each opened building from the list and destroys
 * the effect object once the list is empty. One instance is reused through the static Instance
 * that Create returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildingUnlockEffect : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so Create returns this object instead of instantiating another copy of the
    /// prefab while it exists.
    /// </summary>
    public static BuildingUnlockEffect Instance;
    public GameObject plane;
    public GameObject paratrooper;

    /// <summary>
    /// Index into _buildings of the next building whose crate has not been dropped yet; entries
    /// before it have already been dropped.
    /// </summary>
    int _flyIndex = 0;
    /// <summary>
    /// True while a play coroutine is running, so a second run waits for the first to finish
    /// instead of dropping the same buildings again.
    /// </summary>
    bool _isPlay = false;
    /// <summary>
    /// Buildings queued for the airdrop; created lazily by StartAnimation and shrunk by
    /// playOpenChest as crates are opened.
    /// </summary>
    List<BuildingBehavior> _buildings;

    void Start()
    {
        Instance = this;

        // Buildings held back while the map was in thumbnail view are played once this message
        // arrives, because StartAnimation is then called with no new list.
        Messenger.AddListener<bool>("MSG_CREATEMAP_SHOWED", OnDialogClosed);
		Messenger.AddListener<int>("MSG_BUILDING_UPDATELEGION", UnlockLegionBuild);
    }

	void UnlockLegionBuild(int id)
	{
		// The crate is found by the "airborne_<id>" name that flyToTarget gives it, so it exists
		// only after that building's drop has started.
		var go=GameObject.Find("airborne_"+id);
		OnOpenClick(go);
	}

    /// <summary>
    // 场景加载完之后，播放动画
    /// </summary>
    /// <param name="value"></param>
    void OnDialogClosed(bool value)
    {
        StartAnimation();
    }

    void OnDestroy()
    {
        _buildings.Clear();
        Messenger.RemoveListener<bool>("MSG_CREATEMAP_SHOWED", OnDialogClosed);
		Messenger.RemoveListener<int>("MSG_BUILDING_UPDATELEGION", UnlockLegionBuild);
    }

    // 是否能播放办法效果
    bool EnablePlay()
    {
        // Effects are held back while the map shows its thumbnail view; the buildings stay queued
        // for a later call.
        var mapController = Framework.GameKernel.Get<MapThumbController>();
        if (mapController.isThumb)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Appends buildings to the queue and, unless the map is in thumbnail view, starts playing;
    /// with nothing queued the effect object destroys itself. A null argument just retries the
    /// buildings already queued, as OnDialogClosed does.
    /// </summary>
    public void StartAnimation(List<BuildingBehavior> buildings = null)
    {
        if (_buildings == null)
        {
            _buildings = new List<BuildingBehavior>();
            _flyIndex = 0;
        }

        if (buildings != null)
        {
			_buildings .AddRange (buildings);
        }
           
        if (!EnablePlay())
        {
            return;
        }

        // _buildings is always non-null here because of the lazy creation above, so only the count
        // decides between playing and self-destruction.
        if(_buildings!=null&&_buildings.Count>0)
            StartCoroutine(play());
        else
        {
            Destroy(gameObject);
        }
			
    }

    IEnumerator play()
    {
        // Polls every 0.5 s while an earlier run is active, so runs happen one after another and
        // share _flyIndex.
        while (_isPlay)
            yield return new WaitForSeconds(0.5f);

        _isPlay = true;

        // The count is captured once; buildings added during this run are left for the next play
        // call, which resumes at _flyIndex.
        int count = _buildings.Count;
        int startIndex = _flyIndex;
        while (_flyIndex < count)
        {
            // The touch lock and the plane pass happen once per run, before the first building of
            // that run is dropped.
            if (_flyIndex == startIndex)
            {
                UICamera.DisableTouch("BuildingUnlockEffect");
                AudioController.Play("Misc_PlaneDrop");

                plane.transform.localRotation = Quaternion.Euler(0f, 0f, -60f);
                plane.transform.localPosition = new Vector3(-2750f, -1750f, 0f);

                yield return new WaitForSeconds(0.5f);
                // End point is 8000 units away along a 30° line (about 6928, 4000), so the plane
                // leaves the screen during the 4 s tween; only 2 s of it pass before the first
                // drop.
                Vector3 end = new Vector3(Mathf.Cos(Mathf.Deg2Rad * 30f) * 8000, Mathf.Sin(Mathf.Deg2Rad * 30f) * 8000, 0f);
                TweenPosition.Begin(plane, 4f, end);
                yield return new WaitForSeconds(2f);
            }

            BuildingBehavior building=_buildings[_flyIndex];
            // The building stays hidden until its crate is opened in playOpenChest.
            building.gameObject.SetActive(false);
            // 飞机飞行动画
            StartCoroutine(flyToTarget(building));
            // Crates are released 0.5 s apart, and each flyToTarget keeps running alongside the
            // others.
            yield return new WaitForSeconds(0.5f);
            _flyIndex++;
        }

        _isPlay = false;
    }
		
    /// <summary>
    /// Clones the paratrooper template under this object and flies it to the viewport points (0.65,
    /// 0.3), then (0.15, 0.55), then (0.55, 0.5), and finally onto the target's world position,
    /// swinging it and its parachute at each stage. Every duration is multiplied by timeCoeff, so
    /// that single value stretches the whole sequence.
    /// </summary>
    public IEnumerator flyToTarget(BuildingBehavior target)
    {
        GameObject airborne = (GameObject)Instantiate(paratrooper);
        airborne.transform.parent = gameObject.transform;
        airborne.transform.localPosition = paratrooper.transform.localPosition;
        airborne.transform.localRotation = paratrooper.transform.localRotation;
        airborne.transform.localScale = paratrooper.transform.localScale;
        // UnlockLegionBuild, OnOpenClick and SetChestVisible all find or match the crate by this
        // name.
        airborne.name = "airborne_" + target.buildingData.id;

		// Broadcast as soon as the crate is spawned, before it lands; the LATE message below marks
		// the end of the landing.
		Messenger.Broadcast ("MSG_BUILDING_AIRBORN_FINISH", target.buildingData.id);

        if (GuideManage.Instance != null)
        {
            GuideManage.Instance.GuideFinderHelper.Buildings.Add(airborne);
        }
        GameObject parachute = airborne.transform.Find("Parachute").gameObject;
        GameObject chest = airborne.transform.Find("Chest").gameObject;

        // Stretches every timed step; e.g. the first sway lasts 0.21 × 1.55 ≈ 0.33 s.
        float timeCoeff = 1.55f;
        Vector3 end = Camera.main.ViewportToWorldPoint(new Vector3(0.65f, 0.3f, 0f));
        AudioController.Play("Bark_Ply_PlaneDrop");

        airborne.transform.localRotation = Quaternion.Euler(0, 0, 40);
        TweenScale.Begin(airborne, 1.01f * timeCoeff, new Vector3(2f, 2f, 2f));
        TweenGlobalPosition.Begin(airborne, 0.15f * timeCoeff, end);
        // Zero-duration tweens snap the parachute and chest to black, then the next two fade them
        // to white over 0.8 × 1.55 = 1.24 s.
        TweenColor.Begin(parachute, 0, Color.black);
        TweenColor.Begin(chest, 0, Color.black);
        TweenColor.Begin(parachute, 0.8f * timeCoeff, Color.white);
        TweenColor.Begin(chest, 0.8f * timeCoeff, Color.white);

        yield return new WaitForSeconds(0.05f * timeCoeff);
        TweenScale.Begin(parachute, 0.15f * timeCoeff, Vector3.one * 1.2f);

        yield return new WaitForSeconds(0.1f * timeCoeff);
        end = Camera.main.ViewportToWorldPoint(new Vector3(0.15f, 0.55f, 0f));
        TweenRotation tweenRot = TweenRotation.Begin(airborne, 0.21f * timeCoeff, Quaternion.Euler(0, 0, -80));
        // Adds a curve key at 60% of the time with value 0.8, so each swing covers most of its
        // path early and slows into its end.
        tweenRot.animationCurve.AddKey(0.6f, 0.8f);
        TweenRotation.Begin(parachute, 0.21f * timeCoeff, Quaternion.Euler(0, 0, -25));
        TweenGlobalPosition tweenPos = TweenGlobalPosition.Begin(airborne, 0.21f * timeCoeff, end);
        tweenPos.animationCurve.AddKey(0.6f, 0.8f);

        yield return new WaitForSeconds(0.21f * timeCoeff);
        end = Camera.main.ViewportToWorldPoint(new Vector3(0.55f, 0.5f, 0f));
        float timeWait = 0.35f * timeCoeff;
        tweenPos = TweenGlobalPosition.Begin(airborne, timeWait, end);
        tweenPos.animationCurve.AddKey(0.6f, 0.8f);
        tweenRot = TweenRotation.Begin(airborne, timeWait, Quaternion.Euler(0, 0, 60));
        tweenRot.animationCurve.AddKey(0.6f, 0.8f);
        TweenRotation.Begin(parachute, timeWait, Quaternion.Euler(0, 0, 20));

        yield return new WaitForSeconds(timeWait);
        end = target.transform.position;
        tweenPos = TweenGlobalPosition.Begin(airborne, 0.3f * timeCoeff, end);
        tweenPos.animationCurve.AddKey(0.6f, 0.8f);
        tweenRot = TweenRotation.Begin(airborne, 0.3f * timeCoeff, Quaternion.Euler(0, 0, -35));
        tweenRot.animationCurve.AddKey(0.6f, 0.8f);
        TweenRotation.Begin(parachute, 0.3f * timeCoeff, Quaternion.Euler(0, 0, -20));

        // Rotations snap upright after 0.2 × 1.55 = 0.31 s, before the 0.465 s landing move ends.
        yield return new WaitForSeconds(0.2f * timeCoeff);
        TweenRotation.Begin(airborne, 0, Quaternion.Euler(0, 0, 0));
        TweenRotation.Begin(parachute, 0, Quaternion.Euler(0, 0, 0));

        Vector3 scale = parachute.transform.localScale;
        // The parachute collapses to half height and fades out over 0.5 s, leaving only the chest.
        TweenScale.Begin(parachute, 0.5f, new Vector3(scale.x, scale.y * 0.5f, scale.z));
        TweenAlpha.Begin(parachute, 0.5f, 0);

        yield return new WaitForSeconds(1.0f);
		Messenger.Broadcast ("MSG_BUILDING_AIRBORN_FINISH_LATE", target.buildingData.id);
        // Uses the same key as the DisableTouch call in play.
        UICamera.EnableTouch("BuildingUnlockEffect");
    }

    /// <summary>
    /// Disabling the collider first keeps a second click from starting another opening on the same
    /// crate. The crate's name is matched against the queued buildings, and only the first match is
    /// opened.
    /// </summary>
    void OnOpenClick(GameObject go)
    {
        GameObject chest = go.transform.Find("Chest").gameObject;
        go.collider.enabled = false;

        int count = _buildings.Count;
        for (int i = 0; i < count; i++)
        {
            BuildingBehavior building = _buildings[i];
            if (go.name == "airborne_" + building.buildingData.id)
            {
                StartCoroutine(playOpenChest(chest, building));
                Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", go.name);
                break;
            }
        }
    }

    /// <summary>
    /// The chest squashes to half height and back while fading out; the building then reappears,
    /// plays its unlock animation and is selected through OnClick.
    /// </summary>
    IEnumerator playOpenChest(GameObject chest, BuildingBehavior building)
    {
        Vector3 scale = chest.transform.localScale;
        TweenScale.Begin(chest, 0.1f, new Vector3(scale.x, scale.y * 0.5f, scale.z)).style = UITweener.Style.PingPongOnce;
        TweenAlpha.Begin(chest, 0.3f, 0);
        yield return new WaitForSeconds(0.1f);
        building.gameObject.SetActive(true);
        building.PlayUnlockAnim();
        building.OnClick();

        yield return new WaitForSeconds(1);
        // The opened building has already been dropped, so it sits before _flyIndex; removing it
        // shifts later entries down by one, and the decrement keeps _flyIndex on the next
        // undropped building. E.g. [A,B,C] with _flyIndex 3: opening B leaves [A,C] and index 2.
        _flyIndex--;
        _buildings.Remove(building);
        if (_buildings.Count == 0) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Scales every crate under this object to 2 (shown) or 0 (hidden) over 0.2 s, starting each
    /// one 0.01 s after the previous.
    /// </summary>
    public IEnumerator SetChestVisible(bool visible)
    {
        int children = transform.childCount;
        for (int i = 0; i < children; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name.StartsWith("airborne_"))
            {
                TweenScale.Begin(child.gameObject, 0.2f, visible ? new Vector3(2f, 2f, 2f) : Vector3.zero);
                yield return new WaitForSeconds(0.01f);
            }
        }
        yield return 0;
    }

    /// <summary>
    /// Returns the live instance if there is one. Otherwise it instantiates the prefab under the
    /// scene's "Panel_area" object, or returns null when that object is absent, so callers check
    /// for null.
    /// </summary>
    public static BuildingUnlockEffect Create()
    {
        if (Instance != null)
            return Instance;

        GameObject panelRoot = GameObject.Find("Panel_area");
        if (panelRoot == null)
        {
            return null;
        }

        GameObject effectObject = GameObjectExtension.Instantiate("Macro3/BuildingUnlockEffect", Vector3.zero, Quaternion.identity);
        effectObject.transform.parent = panelRoot.transform;
        effectObject.transform.localPosition = Vector3.zero;
        effectObject.transform.localScale = Vector3.one;
        return effectObject.GetComponent<BuildingUnlockEffect>();
    }
}
