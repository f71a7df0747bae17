/*
 * Fills the top-level shop category buttons from category data and, when flag is 0, pops each one
 * in with a scale animation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using dataconfig;

public class MallOneMenuAge : MonoBehaviour
{
    public List<GameObject> MallOneOj;

    public void InitMallOneMenu(List<shopTopCategory> itemsList, int flag)
    {

        // Writes itemsList[i] to the MallBaseType of each MallOneOj button, so itemsList needs at
        // least as many entries as there are buttons; category type 0 gives SourceSwitch 0, any
        // other type 1.
        for (int i = 0; i < MallOneOj.Count; i++)
        {
            MallOneOj[i].SetActive(true);
            MallOneOj[i].GetComponent<MallBaseType>().state = MallBaseType.ButtonStat.OutClick;
            MallOneOj[i].GetComponent<MallBaseType>().CategoryId = itemsList[i].categoryId;
            MallOneOj[i].GetComponent<MallBaseType>().MallTypeItemName.text = itemsList[i].categoryName;
            MallOneOj[i].GetComponent<MallBaseType>().MallTypePic.spriteName = itemsList[i].categoryPic;
            MallOneOj[i].GetComponent<MallBaseType>().MallTypePic.MakePixelPerfect();
            MallOneOj[i].GetComponent<MallBaseType>().CategoryType = itemsList[i].categoryType;
            // A name containing 资源 stores its category id as SourceID.
            if (MallOneOj[i].GetComponent<MallBaseType>().MallTypeItemName.text.Contains("资源"))
            {
                MallOneOj[i].GetComponent<MallBaseType>().SourceID = itemsList[i].categoryId;
            }
            if (MallOneOj[i].GetComponent<MallBaseType>().CategoryType == 0)
            {
                MallOneOj[i].GetComponent<MallBaseType>().SourceSwitch = 0;
            }
            else
            {
                MallOneOj[i].GetComponent<MallBaseType>().SourceSwitch = 1;
            }
            // Shrinks the button to zero at once so that WaitRun can grow it back.
            if (flag == 0)
            {
                TweenScale.Begin(MallOneOj[i], 0f, new Vector3(0f, 0f, 0f));
                StartCoroutine(WaitRun(0.2f, MallOneOj[i]));
            }
        }
    }
    private IEnumerator WaitRun(float time,GameObject go)
    {
        // Plays the selection sound, waits, then scales from half to full size over time, with
        // curve keys overshooting to 1.05 and dipping to 0.98.
        AudioController.Play("Gui_Shop_ItemSelection");
        yield return new WaitForSeconds(time);
        TweenScale scale = TweenScale.Begin(go, time, Vector3.one);
        scale.delay = time;
        scale.from = Vector3.one * 0.5f;
        scale.animationCurve.AddKey(0.56f, 1.05f);
        scale.animationCurve.AddKey(0.94f, 0.98f);
        scale.ignoreTimeScale = true;
    }
}
