/*
 * Animates a rain-and-lightning overlay for one battle transition. Awake keeps the object only
 * when MatchBattleComLoader reports the RainMicro transition, then publishes it as Instance. Start
 * lays out a 5 by 3 grid of rain clones and starts the rain loop sound. Every 0.05 seconds Update
 * advances a three-step cycle that the three groups of clones run one step apart, while
 * CheckLightning runs every frame to flash the lightning sprite and play thunder; StopRain stops
 * both sounds and deactivates the object.
 */
using UnityEngine;

public class Rain : MonoBehaviour
{
    public const int WidthRainCount = 5;
    public const int HeightRainCount = 3;

    public const float SizeCoeff = 0.15f;
    public const float TimePerFrame = 0.05f;

    public const float RandomRangitudeX = 180f;
	public const float RandomRangitudeY = 150f;

    public const float SpaceWidthCoeff = 200f;
    public const float SpaceHeightCoeff = 200f;

    public const float OffsetX = -10f;
    public const float OffsetY = -100f;

    public const float RandomRangitude = 75f;

    public const float TimeBetweenLightningMax = 12f;
    public const float TimeBetweenLightningMin = 2f;
    public const float SecondLightning = 0.2f;
    public const float LightningRandomRange = 2.5f;

    public Transform RainParent;
    public GameObject RainChild;
    public UISprite LightningChild;

    public static Rain Instance;

    float m_nextLightning;
    float m_nextEndLightning;
    int m_frameLightningDrawn;

    Vector3 m_randomMove; 

    int m_totalRainCount;
    int m_dividedByThree;

    int m_startRainIndex;
    int m_endRainIndex;

    Transform[] m_rainTransforms;
    UISprite[] m_rainSprites;
    Vector3[] m_initialPositions;

    public void StopRain()
    {
        AudioController.Stop(AudioConstants.Amb_Rain_Lp);
        AudioController.Stop(AudioConstants.Amb_Thunder_Rnd);

        gameObject.SetActive (false);
    }

    void Awake()
    {
        if (MatchBattleComLoader.Instance == null)
        {
            Destroy(gameObject);
            return;
        }

        if (MatchBattleComLoader.Instance.TransitionType != CameraFade.AnimationType.RainMicro)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        m_totalRainCount = WidthRainCount * HeightRainCount;

        // 15 clones split into three groups of 5, used by GetIndex.
        m_dividedByThree = m_totalRainCount / 3;

        m_initialPositions = new Vector3[m_totalRainCount];

        m_rainTransforms = new Transform[m_totalRainCount];
        // Three sprites per clone, stored at index*3, +1 and +2; the third starts hidden and is
        // not changed afterwards here.
        m_rainSprites = new UISprite[m_totalRainCount * 3];

        int index = 0;

        for (int i = 0; i < WidthRainCount; i++)
        {
            for (int j = 0; j < HeightRainCount; j++)
            {
                GameObject go = Instantiate(RainChild) as GameObject;
                go.transform.parent = RainParent;

                // The grid is centred on i = 2 and j = 1: x runs from -410 to 390 and y from -300
                // to 100, in steps of 200.
                go.transform.localPosition = new Vector3((i - 2) * SpaceWidthCoeff + OffsetX, (j - 1) * SpaceHeightCoeff + OffsetY, 0);

                m_rainTransforms[index] = go.transform;

                m_rainSprites[index * 3] = go.transform.GetChild(0).GetComponent<UISprite>();
                m_rainSprites[index * 3 + 1] =go.transform.GetChild(1).GetComponent<UISprite>();
                m_rainSprites[index * 3 + 2] = go.transform.GetChild(2).GetComponent<UISprite>();
                
                m_rainSprites[index * 3 + 2].alpha = 0;

				m_initialPositions[index++] = go.transform.localPosition;

                go.transform.localScale = Vector3.one * SizeCoeff;

                go.SetActive(true);
            }
        }

        m_startRainIndex = 0;
        m_endRainIndex = m_totalRainCount;

        AudioController.Play(AudioConstants.Amb_Rain_Lp);
    }

    float m_timer;
    int m_step;

    float m_timerLightning;

	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;
        m_timerLightning += Time.deltaTime;

        CheckLightning();

        // Step cycles 0, 1, 2; ActivateChild runs only on the frame the 0.05-second timer
        // overflows.
        if (m_timer > TimePerFrame)
        {
            m_step++;
            if (m_step > 2)
            {
                m_step = 0;
            }
            m_timer = 0;
        }
        else
        {
            return;
        }

        ActivateChild(m_step);
	}

    void SetRandomPosition(int rainChildIndex)
    {
        m_rainTransforms[rainChildIndex].localPosition = m_initialPositions[rainChildIndex] + m_randomMove;
    }

    void ActivateChild(int step)
    {
        // One random offset per tick; only the group in phase 0 this tick is moved by it.
        m_randomMove = new Vector3(Random.Range(-RandomRangitudeX, RandomRangitudeX), Random.Range(-RandomRangitudeY, RandomRangitudeY));

        int firstIndex;

        for (int i = m_startRainIndex; i < m_endRainIndex; i++)
        {
            firstIndex = i * 3;

            switch (GetIndex(i, step))
            {
                // Phase 0 jumps the clone to a new offset and shows sprite 0, phase 1 swaps to
                // sprite 1, and phase 2 hides sprite 1, leaving both hidden.
                case 0:
                    SetRandomPosition(i);
                    m_rainSprites[firstIndex].alpha = 1;
                    m_rainSprites[firstIndex + 1].alpha = 0;
                    break;
                case 1:
                    m_rainSprites[firstIndex].alpha = 0;
                    m_rainSprites[firstIndex + 1].alpha = 1;
                    break;
                case 2:
                    m_rainSprites[firstIndex + 1].alpha = 0;
                    break;
            }
        }
    }

    int GetIndex(int rainIndex, int step)
    {
        // Clones 0-4 follow step, 5-9 run one phase ahead and 10-14 two ahead; at step 1 the
        // groups are in phases 1, 2 and 0.
        int subtractionResult = rainIndex / m_dividedByThree;

        if (subtractionResult == 0)
        {
            return step;
        }
        else if(subtractionResult == 1)
        {
            return (step + 1) % 3;
        }

        return (step + 2) % 3;
    }
    void CheckLightning()
    {
        // First flash of a strike: the next strike comes sqrt(r) * 10 + 2 seconds later, between 2
        // and 12, and the second flash r * 0.2 seconds after this one. With r = 0.25 that is a
        // 7-second gap and a second flash after 0.05 seconds; m_nextLightning starts at 0, so the
        // first Update flashes.
        if (m_timerLightning > m_nextLightning)
        {
            float randomLight = Random.Range(0f, 1f);

            m_nextLightning = Mathf.Sqrt(randomLight) * (TimeBetweenLightningMax - TimeBetweenLightningMin) + TimeBetweenLightningMin;
            m_nextEndLightning = randomLight * SecondLightning;
            m_timerLightning = 0;

            m_frameLightningDrawn = 2;

            LightningChild.alpha = 1;
        }
        else if (m_timerLightning > m_nextEndLightning)
        {
            // Second flash with thunder; copying m_nextLightning here keeps this branch from
            // firing again before the next strike.
            m_nextEndLightning = m_nextLightning;
            m_frameLightningDrawn = 2;

            LightningChild.alpha = 1;

            AudioController.Play(AudioConstants.Amb_Thunder_Rnd);
        }

        // The counter set to 2 drops to 1 this frame, 0 the next and -1 the frame after, so each
        // flash shows for two frames.
        m_frameLightningDrawn--;
        if (m_frameLightningDrawn < 0)
        {
            LightningChild.alpha = 0;
        }
    }
}
