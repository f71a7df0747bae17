/*
 * Opens one of three tech-tree screens. OnOpenTree maps a building type to the name of a scene
 * object and takes the shared menu flag. It then starts a coroutine that greys the background and
 * waits 0.2 seconds. The coroutine then finds that object, precaches its TechLabGraphic and passes
 * it to MenuDisableOtherTask, then plays the opening sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using dataconfig;


public class OpenTechButton : MonoBehaviour
{
    public string BaseLabGameObject = "BaseTechRoot";
    public string AttackLabGameObject = "AttackTechRoot";
    public string DefenseLabGameObject = "DefenseTechRoot";

    private string currentLab = string.Empty;  

    public void OnOpenTree(BuildingType lab)
    {
        // While another menu holds the shared flag the click is ignored, so a second tree cannot
        // open on top of the first.
        if (LevelCreation.MenuActivated) return;

        LevelCreation.MenuActivated = true;

        switch (lab)
        {
            case BuildingType.BaseCenter:
                this.currentLab = this.BaseLabGameObject;
                break;
            case BuildingType.AttackStudy:
                this.currentLab = this.AttackLabGameObject;
                break;
            case BuildingType.DefenceStudy:
                this.currentLab = this.DefenseLabGameObject;
                break;
        }

        // The coroutine runs through the game kernel rather than this component.
        Framework.GameKernel.StartMonoCoroutine(OnOpenTreeEnumerator());

    }

    IEnumerator OnOpenTreeEnumerator()
    {
        // Set grey background
        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.SetGreyBackGround((float)0.1);         
        }
        yield return new WaitForSeconds((float)0.2);

        GameObject target = GameObject.Find(this.currentLab);
        TechLabGraphic treeRoot = target.GetComponent<TechLabGraphic>();
        treeRoot.Precache();


        target.GetComponent<MenuDisableOtherTask>().OnActivateTechLab(treeRoot);

        AudioController.PlayFutur("Gui_TechTree_Opening");
    }
}
