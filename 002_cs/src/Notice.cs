/*
 * Calls SetStar on the RankStars component of every object in RankNum.
 */
using UnityEngine;

public class Notice : MonoBehaviour {

    public GameObject[] RankNum;

    public void NoticeStar()
    {
        for (int i = 0; i < RankNum.Length; i++)
        {
            RankNum[i].GetComponent<RankStars>().SetStar();
        }
    }
}
