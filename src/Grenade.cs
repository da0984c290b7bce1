/*
 * A thrown grenade actor with its own physics. Each update zeroes horizontal speed on touching
 * another grenade, zombie or human, applies air drag and gravity, then resolves the floor with
 * damped bounces until it settles. It explodes after 3 seconds of life, on any bullet hit, or when
 * a blast centre lies inside the critical radius. Position and grounded state are saved at the end
 * of every update because the next floor sweep and the landing cue compare against them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class Grenade : Actor
    {
        protected ActorPart m_Grenade;
        protected float m_fLifeTime;
        public Vector2 m_OldLocation;
        protected bool m_bOldOnFloor;

        public Grenade()
        {
            m_bSphereOrigin = new Vector2(0, -8);
            m_bSphereRadius = 16;

            m_Grenade = new ActorPart();
            m_Grenade.Texture = Game1.MiscTextures[0];
            m_Grenade.SourceRectangle = new Rectangle(0, 362, 24, 31);
            m_Grenade.Pivot = new Vector2(10, 18);
            m_Grenade.Location = new Vector2(0, -15);
            // The collision box starts at the pivot coordinates and extends 32 by 32 from there.
            m_Grenade.Collision.Add(new Rectangle((int)m_Grenade.Pivot.X, (int)m_Grenade.Pivot.Y, 32, 32));
            AddPart(m_Grenade);

            m_OldLocation = m_Location;
        }

        public override void Update(float fDeltaTime)
        {
            // Actualizar movimiento.
            Actor CollisionActor = null;
            float fDistToBeat = 0;
            Vector2 collisionPoint = Vector2.Zero;
            Vector2 vDir = Velocity;
            vDir.Normalize();
            // Probes a 32-unit segment centred on the grenade along its travel direction. The
            // zombie/human test only runs if no grenade was hit.
            bool bIntersection = Game1.Instance.CurrentGameLevel.GrenadeIntersection(this, Location - vDir * 16, Location + vDir * 16, out fDistToBeat, out collisionPoint, out CollisionActor);
            bIntersection = bIntersection || Game1.Instance.CurrentGameLevel.ZombieHumanIntersection(this, Location - vDir * 16, Location + vDir * 16, out fDistToBeat, out collisionPoint, out CollisionActor);
            if (bIntersection)
            {
                // A hit removes horizontal motion only, so the grenade drops straight down and
                // keeps its vertical speed.
                Velocity = new Vector2(0, Velocity.Y);
            }
            Location += m_Velocity * fDeltaTime;

            // Actualizar resistencia aerea.
            m_Velocity.X -= m_Velocity.X * MathHelper.Clamp(fDeltaTime, 0, 1);

            // Acelerar gravedad.
            if (!m_bOnFloor)
            {
                // Gravity builds only while airborne and is kept apart from m_Velocity. Both are
                // summed in the downward test below.
                m_fGravityVel += GravityAccel * fDeltaTime;
                Location += new Vector2(0.0f, m_fGravityVel * fDeltaTime);
            }

            // Resolver colisiones con el mapa.
            // Si estamos bajando comprobamos el suelo.
            if (m_Velocity.Y + m_fGravityVel >= 0)
            {
                float temp = 0.0f;
                Vector2 reference = Vector2.Zero;
                // Sweeps from last frame's position to the new one so a fast fall cannot pass
                // through the floor.
                if (Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(m_OldLocation, Location, out temp, out reference))
                {
                    if (!m_bOnFloor)
                    {
                        // Rebounds at half the combined downward speed. Example: landing at 100
                        // gives -50, which is below -16, so it bounces up at 50. Landing at 30
                        // gives -15, so it settles instead.
                        float fVelUp = (m_Velocity.Y + m_fGravityVel) * -0.5f;
                        if (fVelUp < -16)
                        {
                            m_fGravityVel = 0;
                            m_Velocity.Y = fVelUp;

                            Game1.Instance.Audio.PlayCue("MetalBounce");
                        }
                        else
                            m_bOnFloor = true;
                    }
                }
                else
                {
                    // When no crossing happened this frame, a short probe from 2 units above to 1
                    // unit below keeps a resting grenade grounded and sets reference to the floor
                    // point.
                    m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(Location - new Vector2(0, 2), Location + new Vector2(0, 1), out temp, out reference);
                }

                if (m_bOnFloor)
                {
                    // Snaps onto the floor point and zeroes all motion. This repeats every frame
                    // while resting.
                    Location = reference;
                    m_fGravityVel = 0.0f;
                    m_Velocity = Vector2.Zero;
                }
            }
            else
            {
                // While moving upward the grenade never counts as grounded.
                m_bOnFloor = false;
            }

            // Actualizar partes.
            foreach (ActorPart part in m_Parts)
            {
                part.Update(fDeltaTime);
            }

            // Play bouncing cue.
            if (m_bOnFloor && !m_bOldOnFloor)
            {
                // Plays only on the frame it becomes grounded, on top of the cue played at each
                // bounce.
                Game1.Instance.Audio.PlayCue("MetalBounce");
            }

            // Rotar y destruir con el tiempo.
            if (m_Velocity.Y != 0)
            {
                // Spins only while it has vertical velocity, in a direction set by Flipped. The
                // spin stops once it settles and the velocity is zeroed.
                m_Grenade.Rotation += (Flipped ? 6.0f : -6.0f) * fDeltaTime;
            }
            m_fLifeTime += fDeltaTime;
            if (m_fLifeTime >= 3.0f)
            {
                Explode();
            }

            // Guardar posición anterior.
            m_OldLocation = Location;
            m_bOldOnFloor = m_bOnFloor;
        }

        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            if (Health > 0)
            {
                Explode();
            }
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if (Health > 0)
            {
                // Only a blast centred inside the critical radius sets it off. The outer damage
                // radius plays no part here.
                float fDist = Vector2.Distance(m_Location, center);
                if (fDist < fCriticalDamageRadius)
                {
                    Explode();
                }
            }
        }

        private void Explode()
        {
            // Health doubles as an exploded flag. Setting it to zero makes later calls from
            // Update, bullets or blasts do nothing, so removal and the level explosion happen
            // once.
            if (Health > 0)
            {
                Health = 0;
                m_bRemoveFromWorld = true;
                Game1.Instance.CurrentGameLevel.Explosion(Location, 192, 320);
            }
        }
    }
}
