/*
 * Runs a short smoke cloud that stays attached to an actor. Particle positions are stored as
 * offsets and are only added to the actor's position, lifted by half its collision height, when
 * drawing. The constructor spawns an initial burst. Update trickles out the rest of a fixed spawn
 * budget and one delayed satellite burst, then fades, moves, grows and turns each particle and
 * drops the faded ones. SpawnParticle is the only place particles are created and the budget is
 * decremented. SpawnSatelliteParticles builds on it by restyling the four entries it appends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class BiteSmokeEffect : FXEffect
    {
        public class TParticle
        {
            /// <summary>
            /// Offset from the cloud centre, not a world position; Draw adds the centre every
            /// frame.
            /// </summary>
            public Vector2 location;
            /// <summary>
            /// Stays zero for ordinary particles; only satellites are given a speed.
            /// </summary>
            public Vector2 velocity;
            public Color color;
            public float scale;
            public float scaleSpeed;
            public float rotation;
        }

        protected Actor m_Owner;
        protected Vector2 m_location;

        /// <summary>
        /// Seconds since the last trickle spawn; Update emits one particle each time this reaches
        /// 0.025 s.
        /// </summary>
        protected float m_fLastSpawnTime;
        /// <summary>
        /// Timer and counter for the single delayed satellite burst; the counter stops at 1, so the
        /// timer then stops too.
        /// </summary>
        protected float m_fSatelliteTime;
        protected int m_iSatelliteCount;
        protected SpriteDef m_sprDef;
        /// <summary>
        /// Remaining spawn budget. Every SpawnParticle call subtracts one, satellites included, so
        /// it can drop below zero.
        /// </summary>
        protected int m_particleCount;
        protected List<TParticle> m_Particles;
        
        public BiteSmokeEffect(Actor owner)
        {
            m_Owner = owner;
            // Budget of 40: the four satellites and ten particles below use 14, leaving 26 for
            // Update to emit at 0.025 s intervals, about 0.65 s in all.
            m_particleCount = 40;
            m_Particles = new List<TParticle>();

            SpawnSatelliteParticles();

            for (int i = 0; i < 10; i++)
            {
                SpawnParticle();
            }

            // Looked up after spawning because SpawnParticle does not read it; only Draw needs it.
            m_sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Smoke01);

            m_fLastSpawnTime = 0;
        }

        public override bool Update(float fDeltaTime)
        {

            if (m_particleCount > 0)
            {
                m_fLastSpawnTime += fDeltaTime;
                if (m_fLastSpawnTime >= 0.025f)
                {
                    SpawnParticle();
                    m_fLastSpawnTime = 0;
                }
            }

            // Fires once. After 1.5 s of accumulated time a second set of four satellites appears
            // and the counter reaches 1. By then the trickle has used its budget, so these spawns
            // push it from 0 to -4.
            if(m_iSatelliteCount < 1)
            {
                m_fSatelliteTime += fDeltaTime;
                if(m_fSatelliteTime > 1.5f)
                {
                    m_iSatelliteCount++;
                    m_fSatelliteTime = 0;
                    SpawnSatelliteParticles();
                }
            }

            // The index advances only for kept particles, because RemoveAt shifts the next
            // particle into slot i.
            for (int i = 0; i < m_Particles.Count; )
            {
                TParticle part = m_Particles[i];

                // Alpha drops 0.3 per second, so a particle that starts opaque lasts about 3.3 s.
                float newOpacity = part.color.ToVector4().W - (fDeltaTime * 0.3f);
                if (newOpacity >= 0.0f)
                {
                    part.color = Color.Lerp(MathUtils.CreateColor(part.color, newOpacity), MathUtils.CreateColor(Color.White, newOpacity), fDeltaTime);

                    part.location += part.velocity * fDeltaTime;
                    // Removes a fraction min(3.5·dt, 1) of the velocity, about 5.8% per frame at
                    // 60 fps; the clamp makes a very long frame stop the particle instead of
                    // reversing it.
                    part.velocity -= (part.velocity *(Math.Min(fDeltaTime*3.5f, 1.0f)));

                    part.scale += (fDeltaTime * part.scaleSpeed);
                    part.rotation += (fDeltaTime * 5.0f);

                    i++;
                }
                else
                {
                    m_Particles.RemoveAt(i);
                }
                
            }

            // While the owner is a Veldetor that is a zombie, m_location stays put and the cloud
            // does not follow. Before the first Update it has its default value, and Draw uses it
            // as it is.
            if(m_Owner is Veldetor && ((Veldetor)m_Owner).IsZombie)
            {
                //nothing
            }
            else
            {
                m_location = m_Owner.Location;
            }

            // Stays alive while budget remains or any particle is left; the negative budget after
            // the delayed burst keeps nothing alive.
            return (m_particleCount > 0) || (m_Particles.Count > 0);
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // The cloud centre sits half the owner's collision height above m_location.
            Vector2 spawnLoc = m_location - new Vector2(0, m_Owner.CollisionHeight*0.5f);
            foreach (TParticle part in m_Particles)
            {
                Vector2 renderLocation = part.location + spawnLoc - ViewLocation;
                batch.Draw(m_sprDef.texture, renderLocation, m_sprDef.srcRect, part.color, part.rotation, m_sprDef.pivot, part.scale, SpriteEffects.None, 0.0f);
                
            }
        }

        protected void SpawnParticle()
        {
            TParticle part = new TParticle();

            part.color = Color.White;
            part.scale = 0.2f;
            part.scaleSpeed = 0.25f;
            part.rotation = (float)(Game1.Instance.Rand.NextDouble() * 2.0f * (float)Math.PI);

            // Random point within 64 units at a uniform angle; because the radius is uniform,
            // points cluster toward the middle.
            float randPositionOffset = (float)Game1.Instance.Rand.NextDouble() * 64.0f;
            float randPositionAngle = (float)(Game1.Instance.Rand.NextDouble() * 2.0f * (float)Math.PI);
            part.location = new Vector2((float)Math.Cos(randPositionAngle), (float)Math.Sin(randPositionAngle))*randPositionOffset;

            m_particleCount--;
            m_Particles.Add(part);
        }

        protected void SpawnSatelliteParticles()
        {
            // Relies on SpawnParticle appending at the end, so the four new particles sit at
            // listStart to listStart+3.
            int listStart = m_Particles.Count;
            
            SpawnParticle();
            SpawnParticle();
            SpawnParticle();
            SpawnParticle();
            
            // Satellites start larger and never grow.
            m_Particles[listStart].scale = 0.5f;
            m_Particles[listStart+1].scale = 0.5f;
            m_Particles[listStart + 2].scale = 0.5f;
            m_Particles[listStart + 3].scale = 0.5f;

            m_Particles[listStart].scaleSpeed = 0.0f;
            m_Particles[listStart + 1].scaleSpeed = 0.0f;
            m_Particles[listStart + 2].scaleSpeed = 0.0f;
            m_Particles[listStart + 3].scaleSpeed = 0.0f;

            float satelliteSpeed = 500.0f;
            // One random direction per quarter turn: angle1 in [0, π/2), angle2 in [π/2, π), and
            // so on. The four fly apart into different quadrants at 500 units per second until the
            // damping in Update slows them.
            float angle1 = (float)(Game1.Instance.Rand.NextDouble() * 0.5 * (float)Math.PI);
            float angle2 = (float)(Game1.Instance.Rand.NextDouble() * 0.5 * (float)Math.PI) + ((float)Math.PI/2.0f);
            float angle3 = (float)(Game1.Instance.Rand.NextDouble() * 0.5 * (float)Math.PI) + (float)Math.PI;
            float angle4 = (float)(Game1.Instance.Rand.NextDouble() * 0.5 * (float)Math.PI) + ((float)Math.PI * 1.5f);

            m_Particles[listStart].velocity = new Vector2((float)Math.Cos(angle1), (float)Math.Sin(angle1)) * satelliteSpeed;
            m_Particles[listStart+1].velocity = new Vector2((float)Math.Cos(angle2), (float)Math.Sin(angle2))* satelliteSpeed;
            m_Particles[listStart+2].velocity = new Vector2((float)Math.Cos(angle3), (float)Math.Sin(angle3))* satelliteSpeed;
            m_Particles[listStart+3].velocity = new Vector2((float)Math.Cos(angle4), (float)Math.Sin(angle4)) * satelliteSpeed;
            
        }
    }
}
