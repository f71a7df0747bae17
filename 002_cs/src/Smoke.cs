/*
 * Animates a smoke sprite that follows a transform for a fixed lifetime. Each UpdateInternal call
 * works out how far the life has run, samples the animation curves for size, rotation and alpha
 * when an animation was given, and moves the sprite by the transform's movement scaled by Speed.
 * It returns false once the life has run out or the transform is gone. Sprite and Size are set by
 * the caller and must be set before the first update; Dissipate cuts the remaining life short.
 */
using UnityEngine;

internal class Smoke
{

    public float Speed;
    public Sprite Sprite;
    public float Size;
    private float m_totalLifeTime;
    private Transform m_transform;
    private SpritePartAnimable m_animation;
    private float m_lifeTime;
    private Vector3 m_currentPosition;
    private Color m_currentColor;

    public Smoke(Transform transform, float lifeTime, SpriteAnimable anim, float speed = 1)
    {
        m_transform = transform;
        if(anim!=null)
        {
            // Only the first part of the first animation is used.
            m_animation = anim.Animations[0].AnimableParts[0];
        }
        m_currentPosition=transform.position;
        m_lifeTime = lifeTime;
        m_totalLifeTime=lifeTime;
        Speed =speed;
        m_currentColor=Color.white;

    }

    public bool UpdateInternal()
    {
        // A destroyed transform compares equal to null in Unity, which ends the smoke at once.
        if(m_transform==null){
            m_lifeTime=0;
            return false;
        }
        // Progress runs from 0 to 1: a total life of 2 with 0.5 left gives 0.75.
        float p= 1-m_lifeTime/m_totalLifeTime;
        if(m_animation!=null){
            // Each side is (curve(p) * Amplitude + Offset) * Size, so the curve scales with the
            // smoke's base size.
            Sprite.SetSizeXY((m_animation.CurveWidth.Curve.Evaluate(p)*m_animation.CurveWidth.Amplitude+m_animation.CurveWidth.Offset)*Size,
                  (m_animation.CurveHeight.Curve.Evaluate(p)*m_animation.CurveHeight.Amplitude+m_animation.CurveHeight.Offset)*Size);

            Sprite.SetRotation(m_animation.Angle.Curve.Evaluate(p)*m_animation.Angle.Amplitude);
            // Only alpha changes, and the colour stays white.
            m_currentColor.a=m_animation.Alpha.Curve.Evaluate(p)*m_animation.Alpha.Amplitude;
            Sprite.SetColor(m_currentColor);
        }
        // Moves by the transform's movement since the last call times Speed: a move of 1 unit at
        // Speed 0.5 shifts the sprite by 0.5.
        Sprite.SetPosition(Sprite.offset+(m_transform.position-m_currentPosition)*Speed,false);
        // Life is counted down after drawing, so the frame on which it drops below zero is still
        // drawn.
        m_lifeTime-=Time.deltaTime;
        m_currentPosition=m_transform.position;
        if(m_lifeTime<0)
        {
            return false;
        }
        return true;

    }
    /// <summary>
    /// Compares a squared distance against range, so range must already be squared, for example 9
    /// for a radius of 3; sqrtRange only sets the length of the debug rays.
    /// </summary>
    public bool CheckHelicopterTrigger(Vector3 position,float range,float sqrtRange)
    {
        var pos=Sprite.middle;
        Debug.DrawRay(pos,position-m_transform.position,Color.green);
        Debug.DrawRay(pos,(position-m_transform.position).normalized*sqrtRange,Color.red);

        if(GenericTool.GetDistanceSq(m_transform.position,position)<range)
        {
            Debug.DrawRay(m_transform.position,(position-m_transform.position).normalized*sqrtRange,Color.red);
            return true;
        }
        return false;
    }
    public void Dissipate()
    {
        // Leaves about 0.1 s, so the smoke ends within a few frames.
        m_lifeTime=0.1f;
    }
}
