/*
 * Renders one coloured area on the editor map in one of three modes. SetSize must run before
 * SetColor, because SetSize is where the MeshFilter is fetched; it also sets the scale each mode
 * uses. Show then reveals the object and animates Guard areas opening.
 */
using UnityEngine;
using Framework;

namespace MapEditor
{
    public class MapAreaRender : MonoBehaviour {

        public enum RenderType
        {
            /// <summary>
            /// 在没有守护的时候显示，为圆形或者矩形碰撞体
            /// </summary>
            Mutex,
            /// <summary>
            /// 在有守护的时候显示
            /// </summary>
            Guard,
            Patrol,
        }
        /// <summary>
        /// Stored by SetSize and read again by Show to rebuild the Guard scale.
        /// </summary>
        float m_size;
        public RenderType RenType
        {
            get { return m_type; }
        }
        MeshFilter m_mf;
        RenderType m_type;
        Color m_color;
        public void Initialize(RenderType colType)
        {
            m_type = colType;
        }
        public void Show()
        {
            if (IsShow() == false)
            {
                gameObject.SetActive(true);

                if (m_type == RenderType.Guard)
                {
                    // Guard areas start flat and grow to twice the size over 0.1 seconds; for
                    // example, size 3 reaches (6, 1, 6).
                    transform.localScale = new Vector3(1, 0, 1);
                    Vector3 size = new Vector3(m_size * 2, 1, m_size * 2);
                    TweenScale.Begin(gameObject, 0.1f, size);
                }
            }
        }

        public void Hide()
        {
            if (IsShow())
            {
                gameObject.SetActive(false);
            }
        }

        public bool IsShow()
        {
            return gameObject.activeSelf;
        }

        public void SetColor(Color newColor)
        {
            // A colour equal to the last one applied is skipped, so the mesh colours are not
            // rewritten needlessly.
            if (m_color != newColor)
            {
                m_color = newColor;
                // Every vertex gets the same colour, so the area is drawn in one flat tint.
                int vertexCount = m_mf.mesh.vertexCount;
                Color[] colors = new Color[vertexCount];
                for (int i = 0; i < vertexCount; i++)
                {
                    colors[i] = newColor;
                }
                m_mf.mesh.colors = colors;
            }
        }

        public void SetSize(float size)
        {
            m_size = size;
            if (m_type == RenderType.Mutex)
            {
                m_mf = GetComponent<MeshFilter>();
                // Mutex scales by size with a Y of 0, while Guard and Patrol scale by twice the
                // size with a Y of 1. For example, size 3 gives (3, 0, 3) against (6, 1, 6).
                transform.localScale = new Vector3(size, 0, size);
            }
            else
            {
                m_mf = GetComponent<MeshFilter>();
                transform.localScale = new Vector3(size * 2, 1, size * 2);
            }
        }
    }
}
