/*
 * A large blood decal that takes one of three texture slots in rotation, is placed above the point
 * it was created at, and is clipped against the level collision so only one piece shows. The
 * constructor does all the placement and clipping once. Update only ages the effect and reports
 * whether it is still younger than Game1.BigBloodSplatterDuration. Draw renders the clipped part
 * of the texture at the stored world position and fades it near the end.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
    public class BigBloodSplatter : FXEffect
    {
        /// <summary>
        /// Shared by every instance and cycled 0, 1, 2, 0, so consecutive splatters pick different
        /// textures.
        /// </summary>
        static int m_splatterIndex = 0;

        protected int m_myIndex;
        protected float m_fLifeTime;
        protected Vector2 m_location;
        protected Rectangle m_SrcRectangle;
        protected Rectangle m_Clipped;
        protected Color m_Color;

        //
        // Constructor/destructor
        //
        public BigBloodSplatter(Vector2 location, Color color)
        {
            m_location = location;
            m_fLifeTime = 0;

            switch (m_splatterIndex)
            {
                case 0: m_SrcRectangle = new Rectangle(0, 0, 128, 128);
                    break;
                case 1: m_SrcRectangle = new Rectangle(0, 0, 128, 128);
                    break;
                case 2: m_SrcRectangle = new Rectangle(0, 0, 128, 128);
                    break;
            }

            // Texture slot 8, 9 or 10 in Game1.MiscTextures, read before the shared counter
            // advances.
            m_myIndex = 8 + m_splatterIndex;
            m_splatterIndex = (m_splatterIndex + 1) % 3;
            m_Color = color;

            // Centre the decal horizontally on the hit point and raise it by a random 50 to 100
            // percent of its height. With a 128 by 128 rectangle, the top-left moves 64 left and
            // 64 to 128 up.
            m_location.X -= (m_SrcRectangle.Width >> 1);
            m_location.Y -= m_SrcRectangle.Height * (0.5f + (float)Game1.Instance.Rand.NextDouble() * 0.5f);

            Rectangle r = new Rectangle((int)m_location.X, (int)m_location.Y, m_SrcRectangle.Width, m_SrcRectangle.Height);
            List < Rectangle > clipped = Game1.Instance.CurrentGameLevel.Collision.ClipDecal(r);
            // Clip to biggest rectangle
            int bestIndex = -1;
            int index = 0;
            float fArea = 0;
            foreach ( Rectangle rect in clipped )
            {
                float fTestArea = rect.Width * rect.Height;
                if (bestIndex == -1 || fTestArea > fArea)
                {
                    bestIndex = index;
                    fArea = fTestArea;
                }
                index++;
            }
            if (fArea > 0)
            {
                Rectangle testRect = clipped[bestIndex];
                // Turn the chosen world rectangle into texture coordinates: its offset from the
                // decal's top-left, plus the source origin.
                m_Clipped = new Rectangle(m_SrcRectangle.X + testRect.X - (int)m_location.X, 
                    m_SrcRectangle.Y + testRect.Y - (int)m_location.Y,
                    testRect.Width, testRect.Height);
            }
        }

        //
        // Operations
        //
        public override bool Update(float fDeltaTime)
        {
            m_fLifeTime += fDeltaTime;
            return m_fLifeTime < Game1.BigBloodSplatterDuration;
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Shift by how far the clipped piece sits inside the source so it lands where it lies
            // in world space. Alpha stays 1 until lifetime 4 s, then falls linearly to 0 at 5 s.
            Vector2 position = m_location - ViewLocation + new Vector2(m_Clipped.X - m_SrcRectangle.X, 
                m_Clipped.Y - m_SrcRectangle.Y);
            batch.Draw(Game1.MiscTextures[m_myIndex], position, m_Clipped,
                MathUtils.CreateColor(m_Color, MathHelper.Clamp(5 - m_fLifeTime, 0, 1)));
        }
    }
}
