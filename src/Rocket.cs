/*
 * Flies a rocket built from a body part and a flare part along its velocity, leaving trail
 * particles as it goes. It explodes in the first frame where either a 32-pixel look-ahead hits
 * something or the level reports a nearest obstacle closer than 1024. The rocket removes itself
 * after exploding or after 10 seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class Rocket : Actor
    {
        protected ActorPart m_Rocket;
        protected ActorPart m_Flare;

        protected float m_fFlareSinOffset;
        protected float m_fLastTrailTime;
        protected float m_fLifeTime;

        protected RocketTrailEffect m_TrailEffect;

        public Rocket(RocketTrailEffect trail)
        {
            SpriteDef sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Rocket01);

            m_Rocket = new ActorPart(sprDef);
            AddPart(m_Rocket);

            sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.RocketFlare01);
            m_Flare = new ActorPart(sprDef);
            m_Flare.Location = new Vector2(-20, 0);
            AddPart(m_Flare);

            m_TrailEffect = trail;
        }

        public override void Update(float fDeltaTime)
        {
            //Update Flare sin offset
            m_fFlareSinOffset += fDeltaTime * 20;

            // Scale is changed by a sine-based amount added every frame rather than set, so the
            // flare pulses around its current size.
            m_Flare.Scale += Vector2.One * (float)Math.Sin(m_fFlareSinOffset) * 0.2f;
            m_Flare.Rotation += fDeltaTime * 8;

            Actor closestActor = null;

            float fHitDistance = 0;
            Vector2 hitNormal = Vector2.Zero;

            //First check the regular collision system
            Vector2 velocity = Velocity;
            velocity.Normalize();
            bool bHasIntersection = Game1.Instance.CurrentGameLevel.RocketIntersection(this, Location, Location + (velocity * 32.0f), out fHitDistance, out hitNormal, out closestActor); 

            //If no intersection on regular collision check, then we check for close zombies
            if(!bHasIntersection)
            {
                // This proximity check runs only when the look-ahead found no hit.
                float closestRocketDistance = Game1.Instance.CurrentGameLevel.ClosestRocketObstable(this, Location, out closestActor);
                bHasIntersection = closestActor != null && closestRocketDistance < 1024.0f;
            }

            if (bHasIntersection)
            {
                // Explode only marks the rocket for removal, so the trail, the movement and the
                // part updates still happen this frame.
                Explode();
            }

            if (m_TrailEffect != null)
            {
                m_fLastTrailTime += fDeltaTime;
                // With a threshold of 0.001 seconds, almost every frame adds two particles: one at
                // the rocket and one 8 pixels behind it along its heading.
                if (m_fLastTrailTime >= 0.001f)
                {
                    m_fLastTrailTime = 0;
                    m_TrailEffect.AddParticle(Location);
                    m_TrailEffect.AddParticle(Location - velocity * 8);
                }
            }

            Location += m_Velocity * fDeltaTime;

            m_bOnFloor = false; 

            foreach (ActorPart p in m_Parts)
            {
                p.Update(fDeltaTime);
            }

            //Remove the rocket after some seconds
            m_fLifeTime += fDeltaTime;
            // Removes a rocket that never hit anything after 10 seconds of flight.
            if(m_fLifeTime >= 10)
                m_bRemoveFromWorld = true;
        }

        private void Explode()
        {
            m_bRemoveFromWorld = true;

            //Cause explosion
            Game1.Instance.CurrentGameLevel.Explosion(Location, 192.0f, 320.0f);
        }
    }
}
