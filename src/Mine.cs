/*
 * Simulates a dropped mine that slides, falls under gravity until it lands, then pulses a red
 * spark and scans for nearby targets every tenth of a second. Bullet hits, critical-radius blasts
 * and the proximity scan all end in Explode. Explode zeroes Health first, so the mine blows up
 * only once. m_OldLocation and m_bOldOnFloor carry the previous frame's state for the floor sweep
 * and the landing sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// Mine that drops, lands and goes off when a living zombie, human, Veldetor or grenade comes
    /// within 48 pixels, or when shot.
    /// </summary>
    public class Mine : Actor
    {
        protected float m_fScale;
        /// <summary>
        /// Phase of the spark pulse. m_fScale is abs(sin(phase)) * 1.5, and the phase gains 10 per
        /// second, so the spark swells from 0 to 1.5 about every 0.31 seconds.
        /// </summary>
        protected float m_fSinOffset;
        protected float m_fCheckTime;

        protected bool m_bOldOnFloor;
        protected ActorPart m_Mine;
        public Vector2 m_OldLocation;

        protected SpriteDef m_sprSpark;

        public Mine()
        {
            m_bSphereOrigin = new Vector2(0, -4);
            m_bSphereRadius = 16;

            m_Mine = new ActorPart();
            m_Mine.Texture = Game1.MiscTextures[0];
            m_Mine.SourceRectangle = new Rectangle(54, 369, 38, 13);
            m_Mine.Pivot = new Vector2(19, 12);
            m_Mine.Location = new Vector2(0, 0);
            m_Mine.Collision.Add(new Rectangle((int)m_Mine.Pivot.X, (int)m_Mine.Pivot.Y - 8, 32, 32));
            AddPart(m_Mine);

            m_sprSpark = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Spark01);

            m_OldLocation = m_Location;
        }

        public override void Update(float fDeltaTime)
        {
            #region Check for walls

            Actor aCloseActor = null;
            float fCloseIntersection = 0;
            Vector2 IntersectionPoint = Vector2.Zero;
            Vector2 Direction = Velocity;
            Direction.Normalize();
            // Tests a 32 pixel segment centred on the mine along its direction of travel. A hit
            // from either the grenade test or the zombie/human test cancels only horizontal
            // motion, so the mine can still fall.
            if (Game1.Instance.CurrentGameLevel.GrenadeIntersection(this, Location - Direction * 16, Location + Direction * 16, out fCloseIntersection, out IntersectionPoint, out aCloseActor)
                || Game1.Instance.CurrentGameLevel.ZombieHumanIntersection(this, Location - Direction * 16, Location + Direction * 16, out fCloseIntersection, out IntersectionPoint, out aCloseActor))
            {
                Velocity = new Vector2(0, Velocity.Y);
            }

            #endregion

            // Move
            Location = Location + m_Velocity * fDeltaTime;

            // Slow down
            m_Velocity.X -= m_Velocity.X * MathHelper.Clamp(fDeltaTime, 0, 1);

            // The line above removes a dt fraction of X speed each frame, clamped to 1: at dt
            // 0.016 that is 1.6%, and a frame of a second or more stops it completely.
            if (!m_bOnFloor)
            {
                m_fGravityVel += GravityAccel * fDeltaTime;
                Location = Location + new Vector2(0, m_fGravityVel * fDeltaTime);
            }

            // Floor collision
            if (m_Velocity.Y + m_fGravityVel >= 0)
            {
                float fIntersectionDistance = 0;
                Vector2 Impact = Vector2.Zero;

                // A swept test from last frame's position catches floors crossed in one step. If
                // it finds none, a short probe from 2 pixels above to 1 below keeps a resting mine
                // grounded.
                if (Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(m_OldLocation, Location, out fIntersectionDistance, out Impact))
                {
                    m_bOnFloor = true;
                }
                else
                {
                    m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(Location - new Vector2(0, 2), Location + new Vector2(0, 1), out fIntersectionDistance, out Impact);
                }

                // Landing snaps the mine to the impact point and clears both velocities, so it
                // stays put until Velocity is set again.
                if (m_bOnFloor)
                {
                    // Stop
                    Location = Impact;
                    m_fGravityVel = 0;
                    m_Velocity = Vector2.Zero;
                }
            }
            else
            {
                m_bOnFloor = false;
            }

            // Scale
            m_fSinOffset += fDeltaTime * 10.0f;
            m_fScale = Math.Abs((float)Math.Sin(m_fSinOffset)) * 1.5f;

            // Update Parts
            foreach (ActorPart part in m_Parts)
	        {
                part.Update(fDeltaTime);
            }

            if (m_bOnFloor)
            {
                // m_bOldOnFloor still holds last frame's value here, so the bounce cue plays only
                // on the frame the mine lands.
                if (!m_bOldOnFloor)
                {
                    Game1.Instance.Audio.PlayCue("MetalBounce");
                }

                m_fCheckTime += fDeltaTime;
                if (m_fCheckTime >= 0.1f)
                {
                    m_fCheckTime = 0;

                    // Check if it should explode
                    foreach (Actor anActor in Game1.Instance.CurrentGameLevel.Actors)
                    {
                        if (anActor != this && anActor.Health > 0)
                        {
                            if ( anActor is Zombie || anActor is Human || anActor is Veldetor || anActor is Grenade )
                            {
                                float fDist = Vector2.DistanceSquared(m_Location, anActor.Location);
                                if (fDist <= 48 * 48)
                                {
                                    Explode();
                                }
                            }
                        }
                    }
                }
            }

            // Kill if its out of bounds
            Vector2 levelSize = Game1.Instance.CurrentGameLevel.LevelSize;
		    // The mine is removed only when it is more than 512 pixels outside the level on some
		    // side; in a 1970-wide level that means X below -512 or above 2482.
		    if (m_Location.X < 0-512 ||
			    m_Location.Y < 0-512 ||
			    m_Location.X-512 > levelSize.X ||
			    m_Location.Y-512 > levelSize.Y)
		    {
			    Health = 0;
			    m_bRemoveFromWorld = true;
		    }

            m_OldLocation = Location;
            m_bOldOnFloor = m_bOnFloor;
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            base.Draw(batch, ViewLocation);

            // The spark is drawn only while on the floor, in red, 16 pixels above and 1 pixel
            // right of the location, at the pulsing scale.
            if (m_bOnFloor)
            {
                Vector2 Pos = m_Location - new Vector2(-1, 16) - ViewLocation;
                batch.Draw(m_sprSpark.texture, Pos, m_sprSpark.srcRect, Color.Red, 0.0f, m_sprSpark.pivot, m_fScale, SpriteEffects.None, 0);
            }
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            if (Health > 0)
            {
                Explode();
            }
        }

        /// <summary>
        /// Only the critical radius matters here. A blast centre farther away than that, even one
        /// inside the damage radius, leaves the mine untouched.
        /// </summary>
        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                float fDist = Vector2.Distance(m_Location, center);
                if (fDist < fCriticalDamageRadius)
                {
                    Explode();
                }
            }
        }

        private void Explode()
        {
            // Health is zeroed before Explosion runs, so if that blast or a later scan reaches
            // this mine again, the Health checks prevent a second detonation.
            if (Health > 0)
            {
                Health = 0;

                m_bRemoveFromWorld = true;
                Game1.Instance.CurrentGameLevel.Explosion(Location, 192, 320);
            }
        }
    }
}
