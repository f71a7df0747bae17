/*
 * Shows a used count against a maximum on two labels and reports whether the count fits within
 * that maximum.
 */
using UnityEngine;

public class CostSpriteManager : MonoBehaviour
{
    public GameObject labelCount;
    public GameObject labelCountMax;

    private int currrentCount;
    private int maxCount;

    public int GetMaxCount()
    {
        return maxCount;
    }

    public void UpdateCountMax(int count)
    {
        maxCount = count;
        labelCountMax.GetComponent<UILabel>().text = count.ToString();
    }


    public bool UpdateCount(int count)
	{
		labelCount.GetComponent<UILabel>().text = count.ToString();
		// A count equal to the maximum is accepted. With a maximum of 10, a count of 10 shows
		// white and returns true. A count of 11 shows red, returns false and leaves the stored
		// count unchanged.
		if (count > maxCount)
		{
			labelCount.GetComponent<UILabel>().color = Color.red;
			return false;
		}
		else
		{
            currrentCount = count;
            labelCount.GetComponent<UILabel>().color = Color.white;
			return true;
		}
	}
}
