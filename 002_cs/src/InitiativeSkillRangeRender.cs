/*
 * Draws a skill range marker that pops in and then fades. SetSize stores the size and caches the
 * MeshFilter that SetColor repaints, so SetSize must run first. Show grows the object, then fades
 * it out.
 */
using UnityEngine;
using System.Collections;

public class InitiativeSkillRangeRender : MonoBehaviour
{
    float m_size;
    MeshFilter m_mf;
    Color m_color;

    public void Show()
    {

        gameObject.SetActive(true);
        // Size 5 starts at scale (3,0,3) and tweens to (10,1,10) in 0.1 s. The 1 s fade to zero
        // alpha begins once that tween's 0.1 s has passed.
        transform.localScale = new Vector3(m_size * 0.6f, 0, m_size * 0.6f);
        Vector3 scale = new Vector3(m_size * 2f, 1, m_size * 2);
        TweenScale.Begin(gameObject, 0.1f, scale);
        StartCoroutine(vanish());
    }

    System.Collections.IEnumerator vanish()
    {
        yield return new WaitForSeconds(0.1f);
        TweenAlpha alpha = TweenAlpha.Begin(gameObject, 1f, 0);
    }

    public void SetSize(float size)
    {
        m_size = size;
        m_mf = GetComponent<MeshFilter>();
    }
    public void SetColor(Color newColor)
    {
        if (m_color != newColor)
        {
            m_color = newColor;
            int vertexCount = m_mf.mesh.vertexCount;
            Color[] colors = new Color[vertexCount];

            for (int i = 0; i < vertexCount; ++i)
            {
                colors[i] = newColor;
            }
            m_mf.mesh.colors = colors;
        }
    }


}
