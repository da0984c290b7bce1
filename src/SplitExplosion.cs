/*
 * Builds a one-second burst of 60 particles around a point, 30 in each of two colors, then moves
 * them under a downward acceleration and draws them with a fading alpha. The constructor fills
 * m_Particles, Update advances every particle and reports whether the effect is still alive, and
 * Draw renders each one with the same source rectangle, shifted by the view location.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class SplitExplosion : FXEffect
    {
        protected float m_fLifeTime;
        protected Vector2 m_location;
        protected Rectangle m_SrcRectangle;

        protected List<TParticle> m_Particles;

        public SplitExplosion(Vector2 location, Color color1, Color color2)
        {
            m_location = location;
            m_fLifeTime = 0.0f;

            m_SrcRectangle = new Rectangle(444, 0, 51, 50);

            m_Particles = new List<TParticle>();

            // Speed is minSpeed plus up to maxSpeed, so it ranges from 50 to 250; a random value
            // of 0.5 gives 50 + 100 = 150.
            float minSpeed = 50, maxSpeed = 200;

            for (int i = 0;i < 30;i++)
            {
                TParticle particle = new TParticle();
                particle.lifeTime = 0.0f;
                particle.color = color1;
                // The scale ranges from 0.1 to 0.35.
                particle.scale = 0.1f + 0.25f * (float)Game1.Instance.Rand.NextDouble();

                // A uniform angle in radians turns into a unit direction, so the burst spreads
                // evenly in all directions.
                float a = (float)(Game1.Instance.Rand.NextDouble() * 2 * Math.PI);

                Vector2 dir = new Vector2((float)Math.Cos(a), (float)Math.Sin(a));
                particle.velocity = dir * (minSpeed + (float)Game1.Instance.Rand.NextDouble() * maxSpeed);

                // The first set starts up to 15 pixels out along its own direction; the second set
                // starts up to 5, so it begins tighter around the center.
                particle.location = m_location + dir * (float)Game1.Instance.Rand.NextDouble() * 15;

                m_Particles.Add(particle);
            }

            for (int i = 0; i < 30; i++)
            {
                TParticle particle = new TParticle();
                particle.lifeTime = 0.0f;
                particle.color = color2;
                particle.scale = 0.1f + 0.25f * (float)Game1.Instance.Rand.NextDouble();

                float a = (float)(Game1.Instance.Rand.NextDouble() * 2 * Math.PI);

                Vector2 dir = new Vector2((float)Math.Cos(a), (float)Math.Sin(a));
                particle.velocity = dir * (minSpeed + (float)Game1.Instance.Rand.NextDouble() * maxSpeed);

                particle.location = m_location + dir * (float)Game1.Instance.Rand.NextDouble() * 5;

                m_Particles.Add(particle);
            }
        }

        public override bool Update(float fDeltaTime)
        {
            m_fLifeTime += fDeltaTime;

            foreach (TParticle particle in m_Particles)
            {
                particle.lifeTime += fDeltaTime;

                // Adds 400 units per second squared to y; in screen coordinates positive y points
                // down, so the particles arc downward.
                particle.velocity += new Vector2(0, 400) * fDeltaTime;

                particle.location += particle.velocity * fDeltaTime;
            }

            // Returns false once the accumulated time reaches 1.
            return (m_fLifeTime < 1);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Alpha falls linearly from 1 to 0 over the first second; at 0.25 it is 0.75, and it
            // stays at 0 after that.
            float alpha = 1-MathHelper.Clamp(m_fLifeTime / 1.0f, 0.0f, 1.0f);

            foreach (TParticle particle in m_Particles)
            {
                Vector2 pos = particle.location - ViewLocation;

                batch.Draw(Game1.MiscTextures[0], pos, m_SrcRectangle, MathUtils.CreateColor(particle.color, alpha),
                    0.0f, Vector2.Zero, particle.scale, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// A class, not a struct, so the foreach in Update can change each particle's fields in
        /// place.
        /// </summary>
        public class TParticle
        {
            public float lifeTime;

            public Vector2 location;
            public Vector2 velocity;

            public Color color;

            public float scale;
        }
    }
}
