/*
 * FeedbacksManager keeps death-mark decals in a single sprite batch. Initialize creates the batch,
 * and it must be called before AddDeadMark. Update advances every mark on the frame clock: it
 * fades in over the first 0.1 s, holds, fades out between 10 and 11 s, then is removed from both
 * the batch and the list.
 */
using System;
using System.Collections.Generic;
using LockStep;
using UnityEngine;
public class FeedbacksManager
{
    SpriteBatchInfos m_spriteBatchDeathMark;
    List<DeadMarkInfos> m_marks = new List<DeadMarkInfos>();
    public void Initialize()
    {
        m_spriteBatchDeathMark = SpriteManager.Instance.CreateSpriteBatch(@"DeadMark_Red", -1);
    }
    public void Update()
    {
        // The list is walked backwards so RemoveAt does not skip the next mark.
        for (int i = m_marks.Count - 1; i >= 0; i--)
        {
            m_marks[i].Timer += Time.deltaTime;

            // Disappear in 1s
            if (m_marks[i].Timer < 0.1f)
            {
                Color color = m_marks[i].Sprite.color;
                // Alpha is timer × 10, so a mark at 0.05 s is half visible.
                color.a = m_marks[i].Timer * 10;
                m_marks[i].Sprite.SetColor(color);
            }
            if (m_marks[i].Timer > 10)
            {
                Color color = m_marks[i].Sprite.color;
                // For example, at 10.4 s the alpha is 0.6; past 11 s the mark is removed.
                color.a = 1 - (m_marks[i].Timer - 10);
                m_marks[i].Sprite.SetColor(color);
                if (m_marks[i].Timer > 11)
                {
                    m_spriteBatchDeathMark.SpriteBatch.RemoveSprite(m_marks[i].Sprite);
                    m_marks.RemoveAt(i);
                }
            }
        }
    }
    public void AddDeadMark(Vector3 position, float size, bool lead, Color color, float splashTimer)
    {
        position += new Vector3(0.4f, 0.1f, 0.4f);
        // The integer Random.Range excludes its upper bound, so the texture is tache_1 to tache_5.
        string textureName = "tache_" + UnityEngine.Random.Range(1, 6);
        if (lead)
        {
            // Lead marks use their own texture at a fixed size of 7, whatever size was passed in.
            textureName = "tache_lead";
            size = 7;
        }
        Sprite sprite = m_spriteBatchDeathMark.AddSprite(size, size, textureName, position);
        sprite.offset = position;
        sprite.SetColor(color);
        sprite.SetSizeXZ(size, size);
        m_spriteBatchDeathMark.SpriteBatch.UpdateBounds();
        // splashTimer is the mark's starting age, so a larger value shortens the fade-in and the
        // total lifetime.
        m_marks.Add(new DeadMarkInfos(sprite, splashTimer));
    }
}
/// <summary>
/// Pairs a death-mark sprite with its age in seconds, which Update advances.
/// </summary>
class DeadMarkInfos
{
    public Sprite Sprite;
    public float Timer;
    public DeadMarkInfos(Sprite sprite, float timer)
    {
        this.Sprite = sprite;
        this.Timer = timer;
    }
}
