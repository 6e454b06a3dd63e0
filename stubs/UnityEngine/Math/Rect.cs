// Stand-in for the Unity engine (not Unity's code): math types.
using System;

namespace UnityEngine
{
    /// <summary>A 2D rectangle from (x, y) with a width and height.</summary>
    [Serializable]
    public struct Rect
    {
        float m_X, m_Y, m_Width, m_Height;

        public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

        public Vector2 center => new Vector2(m_X + m_Width / 2f, m_Y + m_Height / 2f);

        public float xMin => m_X;
        public float xMax => m_X + m_Width;
        public float yMin => m_Y;
        public float yMax => m_Y + m_Height;

        /// <summary>xMin &lt;= x &lt; xMax and yMin &lt;= y &lt; yMax; z is ignored.</summary>
        public bool Contains(Vector3 point) =>
            point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

        public override string ToString() => "(x:" + MathFormat.F(m_X, 2) + ", y:" + MathFormat.F(m_Y, 2)
            + ", width:" + MathFormat.F(m_Width, 2) + ", height:" + MathFormat.F(m_Height, 2) + ")";
    }
}
