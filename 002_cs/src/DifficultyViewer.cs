/*
 * Picks the sprite for the Viewer from the Difficulty set in the inspector, once at Start.
 */
using UnityEngine;

public class DifficultyViewer : MonoBehaviour
{
    public int Difficulty = 0;
    public UISprite Viewer;

    void Start ()
    {
        Viewer.spriteName = GetSpriteNameFromDifficulty(Difficulty);
    }

    string GetSpriteNameFromDifficulty(int difficulty)
    {
        if(difficulty == 1 || difficulty == 2 || difficulty == 3 || difficulty == 4)
        {
            // Difficulty 2 gives "Switch_Map_000" + 6 = "Switch_Map_0006". Values outside 1–4 log
            // an error and fall back.
            return "Switch_Map_000" + (difficulty + 4);
        }

        UnityEngine.Logger.LogError("difficulty error "+difficulty);
        return "Level_info_1";
    }
}
