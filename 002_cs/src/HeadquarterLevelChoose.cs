/*
 * Holds a headquarters level chosen in the Inspector; Start and Update are empty, so it only
 * stores that value.
 */
using UnityEngine;


public class HeadquarterLevelChoose : MonoBehaviour
{
public HeadquarterLevel headquarterLevel = HeadquarterLevel.level1;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public enum HeadquarterLevel
    {
        level1 = 1,
        level2 = 2,
        level3 = 3,
        level4 = 4,
		level5 = 5,
		level6 = 6,
		level7 = 7,
		level8 = 8,
		level9 = 9,
		level10 = 10,
    }
}
