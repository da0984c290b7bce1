/*
 * Runs a one-shot burst of stone fragments. The constructor launches the requested number of
 * particles upward from one point. Update moves, spins, pulls down and fades them, dropping each
 * once its alpha goes negative, and Draw renders the survivors from a shared texture. Update
 * returns false once nothing is left, which happens on the first call if zero particles were
 * requested.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{

    public class StoneExplosion : FXEffect
    {

        public class TParticle
        {
            public int              frameIndex;
            public Vector2          location;
            public Vector2          velocity;
            public Color            color;
            public float            scale;
            public float            rotation;
        }

        protected List<TParticle> m_Particles;
        protected List<Rectangle> m_StoneSrcRect;

        public StoneExplosion(Vector2 location, int particles)
        {
            m_StoneSrcRect = new List<Rectangle>();
            // Three fragment sizes within Game1.MiscTextures[0]; frameIndex picks one uniformly.
            m_StoneSrcRect.Add(new Rectangle(0, 537, 32, 28));
            m_StoneSrcRect.Add(new Rectangle(33, 537, 17, 17));
            m_StoneSrcRect.Add(new Rectangle(51, 537, 8, 7));

            m_Particles = new List<TParticle>();

            for (int i = 0; i < particles; i++)
            {
                TParticle part1 = new TParticle();
                part1.frameIndex = Game1.Instance.Rand.Next(m_StoneSrcRect.Count);
                part1.scale = 0.35f;
                part1.location = location;
                part1.color = new Color(255, 255, 255);

                // A random spread of -15 to +15 degrees in radians, turned by -90 degrees so the
                // base direction is (0, -1); a random value of 0.5 gives exactly that direction.
                float angle = (((float)Game1.Instance.Rand.NextDouble() * 30.0f) - 15.0f) * MathHelper.Pi / 180.0f;
                angle -= MathHelper.PiOver2;

                // Speed is uniform between 200 and 400 units per second.
                float v = 200+ (float)Game1.Instance.Rand.NextDouble() * 200;
                part1.velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * v;

                m_Particles.Add(part1);
            }
        }


        public override bool Update(float fDeltaTime)
        {
            int i = 0;
            while (i < m_Particles.Count)
            {
                TParticle part = m_Particles[i];
                // Alpha falls by 0.25 per second, so a fully opaque fragment lasts about four
                // seconds.
                float alpha = part.color.ToVector4().W - fDeltaTime * 0.25f;

                if (alpha >= 0.0f)
                {
                    part.color = MathUtils.CreateColor(part.color, alpha);

                    part.location += part.velocity * fDeltaTime;
                    part.rotation += 15.0f * fDeltaTime;

                    // Gravity of 350 units per second squared along +Y, applied after the move.
                    part.velocity += new Vector2(0.0f, 350.0f) * fDeltaTime;
                    ++i;
                }
                else
                {
                    // The index stays put after removal because the next particle shifts into slot
                    // i.
                    m_Particles.RemoveAt(i);
                }
            }

            return m_Particles.Count > 0;
        }


        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (TParticle part in m_Particles)
            {
                Vector2 drawPos = part.location - ViewLocation;
                Rectangle srcRect = m_StoneSrcRect[part.frameIndex];
                // The origin is the source rectangle's centre, so fragments spin in place.
                batch.Draw(Game1.MiscTextures[0], drawPos, srcRect, part.color, part.rotation, new Vector2(srcRect.Width >> 1, srcRect.Height >> 1), part.scale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
