/*
 * Shows a popup that survives scene loads, with a title, text and one of three button sets: OK,
 * Yes/No or Yes/No/Later. The caller must start CreatePopup as a coroutine. It loads the
 * "GenericPopup" prefab asynchronously, waits another 0.2 s, instantiates it, keeps it across
 * scene loads, adds any label parameters and calls Initialize. Each click handler destroys the
 * popup and then calls the callback stored for that button, if there is one.
 */
using System;
using System.Collections;
using UnityEngine;

public class GenericPopup : MonoBehaviour
{
    public enum PopupType
    {
        OK,
        YesNo,
        YesNoLater
    }

    public UILabel Title;

    public UILabel ClassicContent;
    public UILabel VerticalContent;
    
    public UILabelParameters LabelParameters;

    public GameObject ParentYesNoLater;
    public GameObject ParentYesNo;
    public GameObject ParentOK;

    public UISprite ModalGrey;

    private Action m_buttonYesClicked;
    private Action m_buttonNoClicked;
    private Action m_buttonLaterClicked;

    public static IEnumerator CreatePopup(string title, string content, 
        PopupType popupType, Action buttonYesClicked, Action buttonNoClicked, 
        Action buttonLaterAction, float modalAlpha, string[] parameters = null)
    {
        ResourceRequest request =
            Resources.LoadAsync("GenericPopup");

        // Yielding the request resumes the coroutine once the asset has finished loading.
        yield return request;

        yield return new WaitForSeconds(0.2f);

        GameObject popupGo = Instantiate(request.asset) as GameObject;
        GenericPopup popup = popupGo.GetComponent<GenericPopup>();
        DontDestroyOnLoad(popupGo);

        if (parameters != null)
        {
            // Parameters are appended to whatever the prefab's label parameters already contain.
            popup.LabelParameters.Parameters.AddRange(parameters);
        }

        popup.Initialize(title, content, popupType, buttonYesClicked, 
            buttonNoClicked, buttonLaterAction, modalAlpha);
    }

    public void Initialize(string title, string content, PopupType popupType,
        Action buttonYesClicked, Action buttonNoClicked, 
        Action buttonLaterClicked, float modalAlpha)
    {
        Title.text = title;
        ClassicContent.text = content;
        VerticalContent.text = content;

        // modalAlpha sets how dark the grey backdrop is.
        ModalGrey.alpha = modalAlpha;

        // Exactly one button group is active for each popup type.
        ParentOK.SetActive(popupType == PopupType.OK);
        ParentYesNo.SetActive(popupType == PopupType.YesNo);
        ParentYesNoLater.SetActive(popupType == PopupType.YesNoLater);

        // OK and YesNo use the classic label and YesNoLater uses the vertical one, which is why
        // both labels receive the content.
        ClassicContent.gameObject.SetActive(popupType == PopupType.OK ||
            popupType == PopupType.YesNo);

        VerticalContent.gameObject.SetActive(popupType == PopupType.YesNoLater);

        m_buttonYesClicked = buttonYesClicked;
        m_buttonNoClicked = buttonNoClicked;
        m_buttonLaterClicked = buttonLaterClicked;
    }

    public void ClickYesOK()
    {
        // Destroy takes effect at the end of the frame, so the callback below still runs.
        Destroy(gameObject);

        if(m_buttonYesClicked != null)
        {
            m_buttonYesClicked();
        }
    }

    public void ClickNo()
    {
        Destroy(gameObject);

        if(m_buttonNoClicked != null)
        {
            m_buttonNoClicked();
        }
    }

    public void ClickLater()
    {        
        Destroy(gameObject);

        if(m_buttonLaterClicked != null)
        {
            m_buttonLaterClicked();
        }
    }
}
