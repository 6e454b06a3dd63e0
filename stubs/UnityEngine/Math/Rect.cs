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

        public float x { get => m_X; set => m_X = value; }
        public float y { get => m_Y; set => m_Y = value; }
        public float width { get => m_Width; set => m_Width = value; }
        public float height { get => m_Height; set => m_Height = value; }

        public Vector2 position { get => new Vector2(m_X, m_Y); set { m_X = value.x; m_Y = value.y; } }
        public Vector2 size { get => new Vector2(m_Width, m_Height); set { m_Width = value.x; m_Height = value.y; } }

        /// <summary>Middle point; setting it moves the rect and keeps its size.</summary>
        public Vector2 center
        {
            get => new Vector2(m_X + m_Width / 2f, m_Y + m_Height / 2f);
            set { m_X = value.x - m_Width / 2f; m_Y = value.y - m_Height / 2f; }
        }

        /// <summary>Left edge; setting it keeps the right edge where it is.</summary>
        public float xMin { get => m_X; set { float max = xMax; m_X = value; m_Width = max - m_X; } }
        /// <summary>Right edge; setting it keeps the left edge.</summary>
        public float xMax { get => m_X + m_Width; set => m_Width = value - m_X; }
        /// <summary>Bottom edge; setting it keeps the top edge.</summary>
        public float yMin { get => m_Y; set { float max = yMax; m_Y = value; m_Height = max - m_Y; } }
        /// <summary>Top edge; setting it keeps the bottom edge.</summary>
        public float yMax { get => m_Y + m_Height; set => m_Height = value - m_Y; }

        /// <summary>xMin &lt;= x &lt; xMax and yMin &lt;= y &lt; yMax.</summary>
        public bool Contains(Vector2 point) =>
            point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

        /// <summary>Tests x and y only; z is ignored.</summary>
        public bool Contains(Vector3 point) =>
            point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

        public override string ToString() => "(x:" + MathFormat.F(m_X, 2) + ", y:" + MathFormat.F(m_Y, 2)
            + ", width:" + MathFormat.F(m_Width, 2) + ", height:" + MathFormat.F(m_Height, 2) + ")";
    }
}
