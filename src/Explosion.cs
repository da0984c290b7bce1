/*
 * A delayed sprite explosion. Until the delay runs out, Draw renders nothing. After that it drifts
 * upward at 150 units per second, spins at a random rate and steps through a 4x4 sheet of 64-pixel
 * frames every 0.04 seconds. Update returns false once all 16 frames have played, about 0.64
 * seconds after the delay ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class Explosion : FXEffect
    {
        /// <summary>
        /// Shared by all instances and advanced in every constructor, so successive explosions
        /// alternate textures: 13 becomes 14, then 14 becomes 15, which wraps back to 13.
        /// </summary>
        static protected int m_TextureId = 13;

        protected float m_fAlpha;
        protected Vector2 m_location;
        protected int m_CurrentFrame;
        protected float m_fCurrentFrameTime;
        protected List<Rectangle> m_Frames;
        protected float m_fDelay;
        protected float m_fRotation;
        protected float m_fRotationSpeed;

        public class TParticle
        {
            public float timeToSpawn;

            public Vector2 location;
            public Vector2 velocity;
            public Color color;
            public float scale;
            public float scaleSpeed;
            public float rotation;
        }

        public Explosion(Vector2 location, float fDelay)
        {
            m_fAlpha = 1;
            m_location = location;
            m_fDelay = fDelay;
            
            ++m_TextureId;
            if (m_TextureId == 15)
            {
                m_TextureId = 13;
            }
            // Random spin in [-2, 2) radians per second, so an explosion can turn either way.
            m_fRotationSpeed = (float)Game1.Instance.Rand.NextDouble() * 4 - 2;
            m_Frames = new List<Rectangle>();
            for (int i = 0; i < 4; ++i)
            {
                for(int j = 0; j < 4; ++j)
                {
                    m_Frames.Add(new Rectangle(j * 64, i * 64, 64, 64));
                }
            }
        }

        public override bool Update(float fDeltaTime)
        {
            if (m_fDelay > 0)
            {
                m_fDelay -= fDeltaTime;
            }
            else
            {
                m_fRotation += fDeltaTime * m_fRotationSpeed;
                m_location -= new Vector2(0, 150 * fDeltaTime);

                // Avanzar animación.
                m_fCurrentFrameTime += fDeltaTime;
                if (m_fCurrentFrameTime >= 0.04f)
                {
                    // Reset to zero rather than reduced by 0.04, so leftover time is dropped and
                    // at most one frame advances per update.
                    m_fCurrentFrameTime = 0.0f;
                    m_CurrentFrame++;
                }
            }

            return (m_CurrentFrame < m_Frames.Count);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            if (m_fDelay <= 0)
            {
                Vector2 vDrawLocation = m_location - ViewLocation;
                Rectangle srcRect = m_Frames[m_CurrentFrame];

                // Drawn around the frame centre (32, 32) at scale 4, so each frame covers 256
                // pixels on screen.
                batch.Draw(Game1.MiscTextures[m_TextureId],
                    vDrawLocation, srcRect, MathUtils.CreateColor(Color.White, m_fAlpha), m_fRotation,
                   new Vector2(srcRect.Width >> 1, srcRect.Height >> 1), 4, SpriteEffects.None, 0);
            }
        }
    }
}
