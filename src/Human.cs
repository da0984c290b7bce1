/*
 * Human actor with two states, 0 alive and 1 knocked down, handled in Update after the base
 * movement. While alive and navigating, it reverses its horizontal speed when a short ray ahead
 * hits a block, faces its walking direction, and calls Die when the nearest zombie's bounding
 * circle reaches its mid-height. In state 1 it slides, tips over and is flagged for removal after
 * half a second. SetKillerZombie zeroes health. For a ZombieBumperCar it removes the human and
 * throws gibs; otherwise it pins the killer for five seconds while bite sounds and blood repeat
 * every half second.
 */
#region Using statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

/*
 * Human
 *
 * A class for game-playing humans. Because we have many
 * different human skins, we use the generic Human class
 * as the base, and create sub-classes to represent the
 * different characterizations of the various humans
 * that we thrust into our game world for amusement and 
 * demise. :)
 */

namespace ZombieP
{
    public class Human : Actor
    {
        /// <summary>
        /// Seconds spent in state 1; reaching 0.5 flags removal.
        /// </summary>
        protected float m_fDeadTime = 0;
        // Default state = 0

        // Killed by default
        // state = 1;

        protected int m_State = 0;

        /// <summary>
        /// Zombie that is biting this human; while it is non-null the bite sequence in Update runs.
        /// </summary>
        protected Actor m_KillerZombie = null;
        /// <summary>
        /// The zombie's horizontal speed from before it was stopped, written back after 5 seconds.
        /// </summary>
        protected float m_fKillerZombieXVel = 0;
        protected float m_fKillerTime = 0;
        protected float m_fKillerBloodTime = 0;

        /// <summary>
        /// Audio cue played again and again while health is positive; null turns talking off.
        /// </summary>
        public string m_HumanTalkCue = null;
        /// <summary>
        /// Countdown to the next talk cue; it starts at 0, so the first cue plays on the first live
        /// update.
        /// </summary>
        protected float m_fTimeToTalk = 0;

        public override void Update(float fDeltaTime)
        {
            // Base movement runs first, so Location and m_bOnFloor below are this frame's.
            base.Update(fDeltaTime);

            if (m_State == 0)
            {
                if (m_bNavigationEnabled)
                {
                    float t = 0;
                    Vector2 p = Vector2.Zero;
                    Actor IntersectionActor = null;

                    // The ray starts 32 units above the feet and runs 32 units in the direction of
                    // travel.
                    Vector2 RayStart = Location - new Vector2(0, 32);

                    Vector2 HitDirection = Velocity;
                    HitDirection.Normalize();


                    if (Game1.Instance.CurrentGameLevel.BlockIntersection(this, RayStart, RayStart + HitDirection*32, out t, out p, out IntersectionActor))
                    {
                        // Only X is negated, so the human turns back at walls and keeps its
                        // vertical speed.
                        Velocity *= new Vector2(-1, 1);
                    }
                }

                if (Math.Abs(Velocity.X) > 0.01f)
                {
                    // Moving right sets Flipped; speeds within 0.01 keep the previous facing.
                    Flipped = Velocity.X > 0;
                }

                // Check for zombie collisions, shedd humanity :)
                if (Health > 0 && m_bNavigationEnabled)
                {
                    Actor ClosestZombie = null;
                    Game1.Instance.CurrentGameLevel.ClosestZombie(this, Location,
                    out ClosestZombie);

                    if (ClosestZombie != null)
                    {
                        // The point tested is this human's mid-height, half of CollisionHeight
                        // above the feet.
                        Vector2 ZombieCenter = Location - new Vector2(0, CollisionHeight * 0.5f);
                        Vector2 ZombieBSphereCenter = ClosestZombie.Location + ClosestZombie.BSphereOrigin;
                        // Squared distance is compared with the squared radius, so no square root
                        // is needed; radius 48 means contact within 2304.
                        float Dist = Vector2.DistanceSquared(ZombieCenter, ZombieBSphereCenter);

                        if (Dist < ClosestZombie.BSphereRadius * ClosestZombie.BSphereRadius)
                        {
                            // Die leaves m_State at 0.
                            Die(ClosestZombie);
                        }
                    }
                }
            }
            else if (m_State == 1)
            {
                m_fDeadTime += fDeltaTime;

                if (m_fDeadTime >= 0.5f)
                {
                    m_bRemoveFromWorld = true;
                }

                // Flip X
                Flipped = Velocity.X <= 0;

                // Horizontal speed loses dt of itself per frame; vertical speed is left alone.
                Velocity -= new Vector2(Velocity.X, 0)*fDeltaTime;
                // Tips toward lying on one side, plus or minus pi/2; the lerp weight 2*m_fDeadTime
                // reaches 1 at 0.5 s, the same moment removal is flagged.
                Rotation = MathHelper.Lerp(Rotation, MathHelper.Pi * (Flipped ? -0.5f : 0.5f), 2f * m_fDeadTime);

                if (m_bOnFloor)
                {
                    // On the floor, vertical speed reverses and keeps 90 percent of its size, so
                    // the body bounces.
                    Velocity *= new Vector2(1, -0.9f);
                }
            }

            if (m_KillerZombie != null)
            {
                m_fKillerTime += fDeltaTime;

                // After 5 seconds the zombie gets its saved horizontal speed back and is released.
                if (m_fKillerTime >= 5)
                {
                    m_KillerZombie.Velocity = new Vector2(m_fKillerZombieXVel, m_KillerZombie.Velocity.Y);
                    m_KillerZombie = null;
                }

                // Motherfucker's biting me!
                m_fKillerBloodTime += fDeltaTime;
            
                // Bite effects fire when more than half a second has built up; at 60 fps that is
                // about every 31st frame.
                if (m_fKillerBloodTime > 0.5f)
                {
                    m_fKillerBloodTime = 0;

                    Game1.Instance.Audio.PlayCue("Bite");
                    Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(Location - new Vector2(0, CollisionHeight * 0.5f), Game1.HumanBloodColor1, Game1.HumanBloodColor2));

                    // The splatter lands a random 8 to 16 units above the feet.
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, 8 + 8f*(float)Game1.Instance.Rand.NextDouble()), Game1.HumanBloodSplatterColor));
                }
            }

            if (Health > 0)
            {
                if (m_HumanTalkCue != null)
                {
                    m_fTimeToTalk -= fDeltaTime;

                    if (m_fTimeToTalk < 0)
                    {
                        Game1.Instance.Audio.PlayHumanTalkCue(m_HumanTalkCue);
                        // Next talk comes 2 to 5 seconds later.
                        m_fTimeToTalk = 2f + (float)Game1.Instance.Rand.NextDouble()*3f;
                    }
                }
            }
        }

        /// <summary>
        /// Stores any value without checks; Update acts only on 0 and 1.
        /// </summary>
        public void GotoState(int state)
        {
            m_State = state;
        }

        /// <summary>
        /// Throws two sprites, each at a random angle from 0.78 to about 2.35 radians, at speeds
        /// 400 and 350. The negated sine makes them point upward; for example, angle pi/2 gives (0,
        /// -1), straight up.
        /// </summary>
        protected void AddExplosionGibs()
        {
            // Left Arm
            float ArmAngle = (float)(Game1.Instance.Rand.NextDouble()*Math.PI)*0.5f + 0.78f;
            
            Vector2 ArmImpulseDir = new Vector2((float)Math.Cos(ArmAngle), -(float)Math.Sin(ArmAngle));
                    
            ArmAngle = (float)(Game1.Instance.Rand.NextDouble()*Math.PI)*0.5f + 0.78f;
            
            Vector2 ArmImpulseDir2 = new Vector2((float)Math.Cos(ArmAngle), -(float)Math.Sin(ArmAngle));

            SpriteDef LeftArmSpr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Bone01);
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, ArmImpulseDir*400, LeftArmSpr.pivot, LeftArmSpr.srcRect, LeftArmSpr.texture, false));

            SpriteDef SkullSpr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Skull01);
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, ArmImpulseDir2*350, SkullSpr.pivot, SkullSpr.srcRect, SkullSpr.texture, false));
        }

        public virtual void Die(Actor killer)
        {
            m_fHealth = 0;

            Game1.Instance.Audio.PlayCue("HumanScream");
            // The killer passed on may be null, as the damage handlers in subclasses pass.
            Game1.Instance.CurrentGameLevel.PlayerDead(PlayerDeadScreen.EDeadCause.DEAD_HUMANDIE, killer, this);
        }

        public void SetKillerZombie(Actor killer)
        {
            // We always bleed to death if they stopped us. :P
            m_fHealth = 0;

            if (killer is ZombieBumperCar)
            {
                // A bumper-car kill removes the human this frame and starts no bite sequence.
                m_bRemoveFromWorld = true;
                AddExplosionGibs();
            }
            else
            {
                BiteSmokeEffect effect = new BiteSmokeEffect(this);

                Game1.Instance.CurrentGameLevel.AddEffect(effect);
                Game1.Instance.Audio.PlayCue("BiteGrowl");
                m_KillerZombie = killer;
                m_fKillerTime = 0;
                // Saved before being zeroed on the next line, and restored by Update after 5
                // seconds.
                m_fKillerZombieXVel = m_KillerZombie.Velocity.X;
                m_KillerZombie.Velocity = new Vector2(0, m_KillerZombie.Velocity.Y);
                // The zombie turns to face the human.
                m_KillerZombie.Flipped = m_KillerZombie.Location.X < m_Location.X;

                Velocity = new Vector2(0, Velocity.Y);
            }

            
        }
    }
}
