/*
 * Holds a string with its position, color, scale and a centering flag, and draws it through
 * TextureFont, choosing the centered or left-aligned writer. Update always reports true here;
 * subclasses override it and may return false, as the warning text does once its animation ends.
 */
using Microsoft.Xna.Framework;

namespace ZombieP {
    public class BaseText {
        protected Vector2 m_Location;
        protected Color m_Color;
        protected string m_Text;
        protected Vector2 m_Scale;
        protected bool m_bCentered;

        public Vector2 Location { get { return m_Location; } set { m_Location = value; } }
        public string Text { get { return m_Text; } set { m_Text = value; } }
        public Color Color { get { return m_Color; } set { m_Color = value; } }
        public Vector2 Scale { get { return m_Scale; } set { m_Scale = value; } }
        public bool Centered { get { return m_bCentered; } set { m_bCentered = value; } }

        public BaseText() {
            // Defaults are white at unit scale, drawn left-aligned.
            m_Color = Color.White;
            m_Scale = Vector2.One;
            m_bCentered = false;
        }

        public virtual bool Update(float fDeltaTime) {
            return true;
        }

        public virtual void Draw(Vector2 viewLocation) {
            // Empty text draws nothing; the constructor never sets m_Text, so Text must be
            // assigned before Draw runs.
            if (m_Text.Length > 0) {
                if (m_bCentered) {
                    TextureFont.WriteTextCentered((int)Location.X, (int)m_Location.Y, m_Text, m_Color, m_Scale);
                } else {
                    TextureFont.WriteText((int)m_Location.X, (int)m_Location.Y, m_Text, m_Color, m_Scale);
                }
            }
        }
    }
}
