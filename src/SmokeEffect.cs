/*
 * Plays a one-shot puff of smoke at a fixed world point. The constructor emits all 25 particles at
 * once, and Update fades, moves, grows and turns them and removes those that have faded out. Draw
 * renders the rest from a fixed region of a shared texture. Nothing respawns, so once the list is
 * empty Update returns false on every later call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class SmokeEffect : FXEffect
    {
        protected float m_fLifeTime;
        protected Vector2 m_location;
        protected Rectangle m_SrcRectangle;


        public class TParticle
        {
            public float lifeTime;
            public Vector2 location;
            public Vector2 velocity;
            public Color color;
            public float scale;
            public float rotation;
        }

        protected List<TParticle> m_Particles;

        public SmokeEffect(Vector2 location)
        {
            m_location = location;
            // Region of Game1.MiscTextures[0]; Draw rotates and scales around its centre, (54, 46)
            // after the shifts.
            m_SrcRectangle = new Rectangle(504, 0, 109, 93);

            m_Particles = new List<TParticle>();

            float baseSpeed = 40.0f;
            float speedRange = 75.0f;

            float baseSpawnRadius = 16.0f;

            for (int i = 0; i < 25; i++)
            {
                TParticle part = new TParticle();

                part.lifeTime = 0;
                part.color = Color.Black;
                part.scale = 0.15f;

                float randAngle = (float)(Game1.Instance.Rand.NextDouble() * 2.0f * Math.PI);
                Vector2 randDirection = new Vector2((float)Math.Cos(randAngle), (float)Math.Sin(randAngle));
                part.velocity = randDirection * (baseSpeed+((float)Game1.Instance.Rand.NextDouble()*speedRange));
                part.velocity += new Vector2(0.0f, -50.0f -((float)Game1.Instance.Rand.NextDouble()*150.0f));

                // Starts within 16 units of the centre, along its own flight direction.
                part.location = m_location + (randDirection * (float)Game1.Instance.Rand.NextDouble() * baseSpawnRadius);

                part.rotation = randAngle;

                m_Particles.Add(part);
            }
        }

        public override bool Update(float fDeltaTime)
        {
            for (int i = 0; i < m_Particles.Count; )
            {
                TParticle part = m_Particles[i];

                // Alpha falls 0.6 per second, so each particle lasts about 1.7 s. Meanwhile the
                // lerp moves the colour from black toward white by a fraction dt per frame, so the
                // smoke turns grey.
                float newOpacity = part.color.ToVector4().W - (fDeltaTime * 0.6f);
                if (newOpacity >= 0.0f)
                {
                    part.color = Color.Lerp(MathUtils.CreateColor(part.color, newOpacity), MathUtils.CreateColor(Color.White, newOpacity),  fDeltaTime);
                    part.lifeTime += fDeltaTime;
                    part.location += part.velocity * fDeltaTime;
                    part.scale += fDeltaTime * 0.25f;
                    part.rotation += (fDeltaTime * 5.0f);
                    // Velocity loses a fraction dt of itself each frame, about 1.7% at 60 fps.
                    part.velocity -= (part.velocity * fDeltaTime);
                    i++;
                }
                else
                {
                    m_Particles.RemoveAt(i);
                }
            }

            return m_Particles.Count > 0;
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            foreach (TParticle part in m_Particles)
            {
                // Positions are world coordinates, unlike the offsets in BiteSmokeEffect, so only
                // the view offset is subtracted.
                Vector2 renderLocation = part.location - ViewLocation;

                batch.Draw(Game1.MiscTextures[0], renderLocation, m_SrcRectangle, part.color, part.rotation, new Vector2(m_SrcRectangle.Width >>1, m_SrcRectangle.Height >>1), part.scale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
