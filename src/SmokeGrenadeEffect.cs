/*
 * Draws a puff of smoke. The constructor scatters 100 particles around a point, Update ages them
 * each frame and removes those whose alpha would drop below zero, and Draw renders the rest from
 * one region of a shared texture. Update returns true while any particle remains and false once
 * all have faded.
 */
namespace ZombieP
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    
    public class SmokeGrenadeEffect : FXEffect
    {
        public SmokeGrenadeEffect(Vector2 location)
        {
            m_location = location;

            m_SrcRectangle = new Rectangle(504, 0, 109, 93);
            m_Particles = new List<TParticle>();
            float particleSpeed = 50.0f;
            float particleSpeedRange = 150.0f;
            float maxDistance = 64.0f;
            // Each particle starts as opaque black at half scale and heads in a random direction
            // at a speed from 50 to 200. It is placed up to 64 units out along that same
            // direction, so the cloud spreads outward from a disk around the location.
            for (int i = 0; i < 100; i++)
            {
                TParticle particle = new TParticle();
                particle.lifeTime = 0.0f;
                particle.color = Microsoft.Xna.Framework.Color.Black;
                particle.scale = 0.5f;
                float angle = (float)(Game1.Instance.Rand.NextDouble() * 2.0 * Math.PI);
                Vector2 normVelocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                particle.velocity = normVelocity * (particleSpeed + (float)Game1.Instance.Rand.NextDouble() * particleSpeedRange);
                particle.location = m_location + normVelocity * (float)Game1.Instance.Rand.NextDouble() * maxDistance;
                particle.rotation = angle;
                m_Particles.Add(particle);
            }
        }

        public override bool Update(float fDeltaTime)
        {
            int i = 0;
            while (i < m_Particles.Count)
            {
                // TParticle is a class, so changes made through this local variable write straight
                // into the list entry.
                TParticle particle = m_Particles[i];
                // Alpha starts at 1 and drops by 0.45 per second, so a particle lasts about 2.2
                // seconds (1 / 0.45) before it is removed.
                float newAlpha = particle.color.ToVector4().W - (fDeltaTime * 0.45f);
                if (newAlpha >= 0)
                {
                    // Blends toward gray by a fraction equal to fDeltaTime, passing newAlpha to
                    // MathUtils.CreateColor for both ends, so the smoke lightens as it fades.
                    particle.color = Color.Lerp(MathUtils.CreateColor(particle.color, newAlpha), MathUtils.CreateColor(Color.Gray, newAlpha), fDeltaTime);
                    particle.lifeTime += fDeltaTime;
                    particle.location += particle.velocity * fDeltaTime;
                    // A constant upward drift of 75 units per second on top of the velocity; scale
                    // grows by 0.25 per second, reaching about 1.06 by the end of life.
                    particle.location += new Vector2(0.0f, -fDeltaTime * 75.0f);
                    particle.scale += (fDeltaTime * 0.25f);
                    particle.rotation += 5.0f * fDeltaTime;
                    // Scales the velocity by (1 - fDeltaTime) each frame; at 60 fps it keeps about
                    // 98.3% per frame.
                    particle.velocity -= particle.velocity * fDeltaTime;
                    i++;
                }
                else
                {
                    // i is not advanced here because the next particle shifts down into slot i.
                    m_Particles.RemoveAt(i);
                }
            }
            return (m_Particles.Count > 0);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (TParticle p in m_Particles)
            {
                Vector2 spriteLocation = p.location - ViewLocation;
                // The origin is the center of the source rectangle (54, 46 after the shifts), so
                // rotation and scaling pivot on the middle of the sprite; subtracting ViewLocation
                // turns level coordinates into screen coordinates.
                batch.Draw(Game1.MiscTextures[0], spriteLocation, m_SrcRectangle, p.color, p.rotation, new Vector2((float)(m_SrcRectangle.Width >> 1), (float)(m_SrcRectangle.Height >> 1)), p.scale, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0.0f);
            }
        }

        public class TParticle
        {
            public float lifeTime;
            public Vector2 location;
            public Vector2 velocity;
            public Color color;
            public float scale;
            public float rotation;
        }

        protected float m_fLifeTime;
        protected Vector2 m_location;
        protected Rectangle m_SrcRectangle;
        protected List<TParticle> m_Particles;
    }
}
