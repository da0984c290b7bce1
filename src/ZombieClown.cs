/*
 * Animates a boss zombie built from a tree of sprite parts and runs its attack cycle once per
 * frame in Update. The cycle idles, inflates balloons on the left forearm, floats right while
 * spitting SplitActor projectiles at the player, drops to the floor, then floats back left.
 * ChangeState resets the per-state counters on every transition. Bullet and radial hits tint the
 * parts and swap the head sprite. Die sets an inactive state and launches the body upward, and it
 * falls until removed below the level.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    /// <summary>
    /// Very-very boss-like zombie clown, ha-ha!
    /// </summary>
    public class ZombieClown : Zombie
    {
        /// <summary>
        /// Target Y for the flying states; Y grows downward. Below this line the flyer accelerates
        /// upward, above it downward with damping, so it bobs around this height. It is static, so
        /// it is shared by every clown.
        /// </summary>
        public static float FlyHeight = 650.0f;

        /// <summary>
        /// ChangeState and Die set this field, and Die uses -1, which matches no branch in Update.
        /// The default 0 means a new clown starts idle.
        /// </summary>
        protected int m_iState; //0 - idle, 1 - split, 2 - prepare fly, 3 - fly, 4 - idle fly, 5 - split fly, 6 - prepare, 7 - back to start
        /// <summary>
        /// Shoes and body are top-level parts. Head and upper arms hang off the body, each forearm
        /// off its upper arm, and the mouth off the head, so each child follows its parent's sway.
        /// </summary>
        protected ActorPart m_Body;
        protected ActorPart m_Head;
        protected ActorPart m_Mouth;
        protected ActorPart m_RightShoe;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_RightArm1;
        protected ActorPart m_RightArm2;
        protected ActorPart m_LeftArm1;
        protected ActorPart m_LeftArm2;

        /// <summary>
        /// Phases fed to Math.Sin. ChangeState resets only the mouth phase.
        /// </summary>
        protected float m_fHeadSinOffset;
        protected float m_fBodySinOffset;
        protected float m_fMouthSinOffset;
        protected float m_fIdleStateTime;
        protected float m_fOpenMouthTime;

        /// <summary>
        /// Head recoil phase: set to π on each spit and reduced to 0 at 15 per second, about 0.21
        /// s. m_fDamageHeadTime is the seconds left on the hurt head sprite.
        /// </summary>
        protected float m_fSplitOffset;
        protected float m_fDamageHeadTime;

        protected float m_fRightArm1SinOffset;
        protected float m_fRightArm2SinOffset;
        protected float m_fLeftArm1SinOffset;
        protected float m_fLeftArm2SinOffset;

        /// <summary>
        /// Spits made in states 1 and 5, capped at three and reset by ChangeState.
        /// </summary>
        protected int m_iSplitCount;

        /// <summary>
        /// m_SplitOffset is the unit direction of the last spit. m_OldSplitOffset is the head shift
        /// applied last frame, subtracted so that only the current shift stays on the head.
        /// </summary>
        protected Vector2 m_SplitOffset,
            m_OldSplitOffset;
        /// <summary>
        /// Velocity in the flying states. State 7 negates X when moving, so X is kept as a
        /// non-negative speed.
        /// </summary>
        protected Vector2 m_FlyVelocity;

        /// <summary>
        /// Created in states 2 and 6, and dropped in Update once it rises above Y -128.
        /// </summary>
        protected BalloonsGroup m_Balloons;

        /// <summary>
        /// Tint duration and strength; Update clamps the strength to 0.75.
        /// </summary>
        protected float m_fDamageTime;
        protected float m_fDamageValue;
        protected Cue m_WalkCue;
        protected bool m_bOldOnFloor;
        /// <summary>
        /// Starts at 1 and grows every frame, so the first landing can already play its sound;
        /// after that, landings play at most once per second.
        /// </summary>
        protected float m_fLastLandSoundTime = 1.0f;

        public ZombieClown()
        {
            // The reward, collision size and sound flag are assigned fields; the clown reads
            // m_fCollisionHeight itself to find its centre for radial damage.
            m_moneyReward = 3000;

            m_fCollisionHeight = 400;

            m_bSphereOrigin = new Vector2(0, -210);
            m_bSphereRadius = 290;

            m_bPlayTalkSound = false;

            // Every part uses the same sheet from Game1.ZombieTemplates and picks its image with
            // its own SourceRectangle.
            int iTexture = 10;
            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[iTexture];
            m_RightShoe.SourceRectangle = new Rectangle(569, 0, 173, 86);
            m_RightShoe.Pivot = new Vector2(20, 44);
            m_RightShoe.Location = new Vector2(52, -40);
            // Collision boxes are placed relative to the pivot. The left shoe mirrors the right,
            // starting 64 px left of the pivot instead of right.
            m_RightShoe.Collision.Add(new Rectangle((int)m_RightShoe.Pivot.X + 64, (int)m_RightShoe.Pivot.Y, 128, 72));
            m_RightShoe.DamagePerHit = 0.1f;
            AddPart(m_RightShoe);

            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[iTexture];
            m_LeftShoe.SourceRectangle = new Rectangle(569, 88, 173, 86);
            m_LeftShoe.Pivot = new Vector2(152, 44);
            m_LeftShoe.Location = new Vector2(-52, -40);
            m_LeftShoe.Collision.Add(new Rectangle((int)m_LeftShoe.Pivot.X - 64, (int)m_LeftShoe.Pivot.Y, 128, 72));
            m_LeftShoe.DamagePerHit = 0.1f;
            AddPart(m_LeftShoe);

            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[iTexture];
            m_Body.SourceRectangle = new Rectangle(0, 0, 304, 269);
            m_Body.Pivot = new Vector2(162, 208);
            m_Body.Location = new Vector2(0, -95);
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X - 8, (int)m_Body.Pivot.Y - 64, 250, 192));
            m_Body.DamagePerHit = 0.1f;
            AddPart(m_Body);

            m_RightArm1 = new ActorPart();
            m_RightArm1.Texture = Game1.ZombieTemplates[iTexture];
            m_RightArm1.SourceRectangle = new Rectangle(406, 301, 79, 92);
            m_RightArm1.Pivot = new Vector2(21, 17);
            m_RightArm1.Location = new Vector2(105, -150);
            // The arms are children of the body, so they inherit its rotation and bob.
            m_Body.AddChildPart(m_RightArm1);

            m_RightArm2 = new ActorPart();
            m_RightArm2.Texture = Game1.ZombieTemplates[iTexture];
            m_RightArm2.SourceRectangle = new Rectangle(487, 301, 48, 178);
            m_RightArm2.Pivot = new Vector2(20, 8);
            m_RightArm2.Location = new Vector2(45, 68);
            m_RightArm1.AddChildPart(m_RightArm2);

            m_LeftArm1 = new ActorPart();
            m_LeftArm1.Texture = Game1.ZombieTemplates[iTexture];
            m_LeftArm1.SourceRectangle = new Rectangle(406, 395, 79, 92);
            m_LeftArm1.Pivot = new Vector2(57, 17);
            m_LeftArm1.Location = new Vector2(-120, -150);
            m_Body.AddChildPart(m_LeftArm1);

            m_LeftArm2 = new ActorPart();
            m_LeftArm2.Texture = Game1.ZombieTemplates[iTexture];
            m_LeftArm2.SourceRectangle = new Rectangle(541, 301, 48, 178);
            m_LeftArm2.Pivot = new Vector2(34, 9);
            m_LeftArm2.Location = new Vector2(-40, 68);
            m_LeftArm1.AddChildPart(m_LeftArm2);

            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[iTexture];
            m_Head.SourceRectangle = new Rectangle(306, 0, 261, 299);
            m_Head.Pivot = new Vector2(140, 237);
            m_Head.Location = new Vector2(-10, -170);
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 64, 96, 200));
            m_Head.DamagePerHit = 0.1f;
            m_Body.AddChildPart(m_Head);

            m_Mouth = new ActorPart();
            m_Mouth.Texture = Game1.ZombieTemplates[iTexture];
            m_Mouth.SourceRectangle = new Rectangle(0, 271, 141, 217);
            m_Mouth.Pivot = new Vector2(69, 123);
            m_Mouth.Location = new Vector2(0, 64);
            m_Mouth.DrawBeforeParent = true;
            m_Head.AddChildPart(m_Mouth);

            // Navigation is off; the state machine in Update sets the position.
            NavigationEnabled = false;

            // The cue is kept so that StopSounds can stop it later.
            m_WalkCue = Game1.Instance.Audio.GetCue("ZombieWalk");
            m_WalkCue.Play();
        }

        public override void Update(float fDeltaTime)
        {
            // Animate

            m_fLastLandSoundTime += fDeltaTime;

            // The head bob is added to Location each frame, not assigned, so its height is the
            // running sum of these per-frame terms.
            m_fHeadSinOffset += fDeltaTime * 8.0f;
            m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.075f;
            m_Head.Location += new Vector2(0, (float)Math.Sin(m_fHeadSinOffset));
            // With the phase falling from π to 0, sin rises from 0 to 1 and back. The head is
            // pushed up to 16 px against the spit direction; for example, at phase π/2 with
            // direction (1,0) it sits 16 px left.
            float fSplitSin = (float)Math.Sin(m_fSplitOffset) * -16.0f;
            m_Head.Location += m_SplitOffset * fSplitSin - m_OldSplitOffset;
            m_OldSplitOffset = m_SplitOffset * fSplitSin;
            m_fSplitOffset -= fDeltaTime * 15.0f;
            if(m_fSplitOffset < 0)
            {
                m_fSplitOffset = 0;
            }
            m_fBodySinOffset += fDeltaTime * 4.0f;
            m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;
            m_Body.Location += new Vector2(0, (float)Math.Sin(m_fBodySinOffset) * 0.5f);

            m_fRightArm1SinOffset += 3.0f * fDeltaTime;
            m_RightArm1.Rotation = -0.1f + (float)Math.Sin(m_fRightArm1SinOffset) * 0.25f;
            m_fRightArm2SinOffset += 4.0f * fDeltaTime;
            m_RightArm2.Rotation = (float)Math.Sin(m_fRightArm2SinOffset) * 0.25f;

            // In the prepare and flying states, the left upper arm eases toward 0.9π rad to hold
            // the balloons up. Its phases are zeroed so the swing restarts from rest later. The
            // forearm keeps its last rotation.
            if(m_iState == 3 || m_iState == 7 || m_iState == 2 || m_iState == 6)
            {
                m_fLeftArm1SinOffset = 0;
                m_fLeftArm2SinOffset = 0;
                m_LeftArm1.Rotation = MathHelper.Lerp(m_LeftArm1.Rotation, 2.8274333f, fDeltaTime * 5.0f);
            }
            else
            {
                m_fLeftArm1SinOffset += 3.0f * fDeltaTime;
                m_LeftArm1.Rotation = -0.1f + (float)Math.Sin(m_fLeftArm1SinOffset) * 0.25f;
                m_fLeftArm2SinOffset += 4.0f * fDeltaTime;
                m_LeftArm2.Rotation = (float)Math.Sin(m_fLeftArm2SinOffset) * 0.35f;
            }

            // Idle: the mouth bobs 0–10 px below its rest offset of 64, and after 8 s the clown
            // starts inflating balloons.
            if (m_iState == 0) //Idle state
            {
                m_fMouthSinOffset += fDeltaTime * 2.5f;
                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 10.0f));

                m_fIdleStateTime += fDeltaTime;
                if (m_fIdleStateTime > 8.0f)
                {
                    ChangeState(2);
                }
            }
            else if(m_iState == 1)
            {
                // The phase grows 2.5 per second, so it reaches π/2 about every 0.63 s. Each time
                // it does, the clown makes one spit, up to three. After that it waits until the
                // phase reaches π, about 1.26 s, and then goes to state 2.
                m_fMouthSinOffset += 2.5f * fDeltaTime;

                if(m_iSplitCount < 3)
                {
                    if(m_fMouthSinOffset >= (float)Math.PI * 0.5f)
                    {
                        m_fMouthSinOffset = 0;
                        m_iSplitCount++;

                        SplitActor spl = new SplitActor();
                        // The spit leaves from a fixed point on the mouth. It aims at the player
                        // raised by a random 32–96 px, and is normalized and sent at 500 units per
                        // second.
                        spl.Location = m_Mouth.LocalToWorld(new Vector2(64, 50));
                        Vector2 dir = Game1.Instance.CurrentGameLevel.Player.Location - new Vector2(0, 32 + (float)Game1.Instance.Rand.NextDouble() * 64.0f) - spl.Location;
                        dir.Normalize();
                        // Starts the head recoil opposite this direction.
                        m_fSplitOffset = (float)Math.PI;
                        m_SplitOffset = dir;
                        spl.Velocity = dir * 500;
                        Game1.Instance.CurrentGameLevel.AddActor(spl);

                        SplitExplosion effect = new SplitExplosion(spl.Location, new Color(1.0f, 1.0f, 1.0f), new Color(0.75f, 0.75f, 0.75f));
                        Game1.Instance.CurrentGameLevel.AddEffect(effect);
                    }
                }
                else
                {
                    if(m_fMouthSinOffset >= (float)Math.PI)
                    {
                        ChangeState(2);
                    }
                }

                // The mouth opens up to 70 px, following the spit phase.
                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 70.0f));
            }
            else if(m_iState == 2)
            {
                // The balloon group is attached to the left forearm. The clown stays here, mouth
                // flapping fast, until the group reports State 1, then it starts flying.
                if(m_Balloons == null)
                {
                    m_Balloons = new BalloonsGroup(9, m_LeftArm2, new Vector2(22, 150), -128);
                }
                m_fMouthSinOffset += fDeltaTime * 7.0f;
                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 35.0f));

                if (m_Balloons.State == 1)
                {
                    ChangeState(3);
                }
            }
            else if(m_iState == 3)
            {
                // The phase grows 1 per second, so the clown spits about every 1.57 s with no
                // limit while it flies.
                m_fMouthSinOffset += fDeltaTime * 1.0f;

                if (m_fMouthSinOffset >= (float)Math.PI * 0.5f)
                {
                    m_fMouthSinOffset = 0;
                    

                    SplitActor spl = new SplitActor();
                    spl.Location = m_Mouth.LocalToWorld(new Vector2(64, 50));
                    Vector2 dir = Game1.Instance.CurrentGameLevel.Player.Location - new Vector2(0, 32 + (float)Game1.Instance.Rand.NextDouble() * 64.0f) - spl.Location;
                    dir.Normalize();
                    m_fSplitOffset = (float)Math.PI;
                    m_SplitOffset = dir;
                    spl.Velocity = dir * 500;
                    Game1.Instance.CurrentGameLevel.AddActor(spl);

                    SplitExplosion effect = new SplitExplosion(spl.Location, new Color(1.0f, 1.0f, 1.0f), new Color(0.75f, 0.75f, 0.75f));
                    Game1.Instance.CurrentGameLevel.AddEffect(effect);
                }

                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 70.0f));

                // Fly velocity is zeroed on entry, so X speeds up at 50 per second squared and
                // reaches the cap of 50 after one second.
                Location = Location + m_FlyVelocity * fDeltaTime;

                if(m_FlyVelocity.X < 50)
                {
                    m_FlyVelocity.X += 50 * fDeltaTime;
                }
                else
                {
                    m_FlyVelocity.X = 50;
                }

                // Below FlyHeight, the flyer pushes up at 150. Above it, it pulls down at 250 and
                // loses 10% of its velocity per second; this also slows X, which then speeds up
                // again.
                if (FlyHeight < Location.Y) 
                {
                    m_FlyVelocity.Y += -150.0f * fDeltaTime;
                }
                else
                {
                    m_FlyVelocity.Y += 250.0f * fDeltaTime;
                    m_FlyVelocity -= m_FlyVelocity * 0.1f * fDeltaTime;
                }


                // Past X 2100, the clown lets go of the balloons and enters state 4. There
                // IsFlying is false, so gravity brings it down to the floor.
                if(Location.X > 2100)
                {
                    m_Balloons.SetState(2);
                    ChangeState(4);
                }
            }
            else if(m_iState == 4)
            {
                // Same as idle, but after 8 s it prepares the return flight.
                m_fMouthSinOffset += fDeltaTime * 2.5f;
                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 10.0f));

                m_fIdleStateTime += fDeltaTime;
                if (m_fIdleStateTime > 8.0f)
                {
                    ChangeState(6);
                }
            }
            else if (m_iState == 5)
            {
                // Mirrors state 1; after three spits it goes to state 6 instead of state 2.
                m_fMouthSinOffset += 2.5f * fDeltaTime;

                if (m_iSplitCount < 3)
                {
                    if (m_fMouthSinOffset >= (float)Math.PI * 0.5f)
                    {
                        m_fMouthSinOffset = 0;
                        m_iSplitCount++;

                        SplitActor spl = new SplitActor();
                        spl.Location = m_Mouth.LocalToWorld(new Vector2(64, 50));
                        Vector2 dir = Game1.Instance.CurrentGameLevel.Player.Location - new Vector2(0, 32 + (float)Game1.Instance.Rand.NextDouble() * 64.0f) - spl.Location;
                        dir.Normalize();
                        m_fSplitOffset = (float)Math.PI;
                        m_SplitOffset = dir;
                        spl.Velocity = dir * 500;
                        Game1.Instance.CurrentGameLevel.AddActor(spl);

                        SplitExplosion effect = new SplitExplosion(spl.Location, new Color(1.0f, 1.0f, 1.0f), new Color(0.75f, 0.75f, 0.75f));
                        Game1.Instance.CurrentGameLevel.AddEffect(effect);
                    }
                }
                else
                {
                    if (m_fMouthSinOffset >= (float)Math.PI)
                    {
                        ChangeState(6);
                    }
                }

                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 70.0f));
            }
            else if (m_iState == 6)
            {
                // Mirrors state 2 and leads into the return flight, state 7.
                if (m_Balloons == null)
                {
                    m_Balloons = new BalloonsGroup(9, m_LeftArm2, new Vector2(22, 150), -128);
                }
                m_fMouthSinOffset += fDeltaTime * 7.0f;
                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 35.0f));

                if (m_Balloons.State == 1)
                {
                    ChangeState(7);
                }
            }
            else if(m_iState == 7)
            {
                m_fMouthSinOffset += fDeltaTime * 1.0f;

                if (m_fMouthSinOffset >= (float)Math.PI * 0.5f)
                {
                    m_fMouthSinOffset = 0;


                    SplitActor spl = new SplitActor();
                    spl.Location = m_Mouth.LocalToWorld(new Vector2(64, 50));
                    Vector2 dir = Game1.Instance.CurrentGameLevel.Player.Location - new Vector2(0, 32 + (float)Game1.Instance.Rand.NextDouble() * 64.0f) - spl.Location;
                    dir.Normalize();
                    m_fSplitOffset = (float)Math.PI;
                    m_SplitOffset = dir;
                    spl.Velocity = dir * 500;
                    Game1.Instance.CurrentGameLevel.AddActor(spl);

                    SplitExplosion effect = new SplitExplosion(spl.Location, new Color(1.0f, 1.0f, 1.0f), new Color(0.75f, 0.75f, 0.75f));
                    Game1.Instance.CurrentGameLevel.AddEffect(effect);
                }

                m_Mouth.Location = new Vector2(0, 64 + Math.Abs((float)Math.Sin(m_fMouthSinOffset) * 70.0f));

                // Mirrors state 3 with X negated, so the clown drifts left and ends once X drops
                // below 700.
                Location = Location + new Vector2(-m_FlyVelocity.X, m_FlyVelocity.Y) * fDeltaTime;

                if (m_FlyVelocity.X < 50)
                {
                    m_FlyVelocity.X += 50 * fDeltaTime;
                }
                else
                {
                    m_FlyVelocity.X = 50;
                }

                if (FlyHeight < Location.Y)
                {
                    m_FlyVelocity.Y += -150.0f * fDeltaTime;
                }
                else
                {
                    m_FlyVelocity.Y += 250.0f * fDeltaTime;
                    m_FlyVelocity -= m_FlyVelocity * 0.1f * fDeltaTime;
                }

                if (Location.X < 700)
                {
                    m_Balloons.SetState(2);
                    ChangeState(0);
                }
            }

            // While the timer runs, the hurt head rectangle is shown, and the normal one comes
            // back when the timer runs out. Once dead, Health > 0 fails, so the hurt head stays.
            if(m_fDamageHeadTime > 0 || Health <= 0)
            {
                m_fDamageHeadTime -= fDeltaTime;
                if(m_fDamageHeadTime <= 0 && Health > 0)
                {
                    m_Head.SourceRectangle = new Rectangle(306, 0, 261, 299);
                }
                else
                {
                    m_Head.SourceRectangle = new Rectangle(143, 301, 261, 299);
                }
            }

            if (!IsFlying() && Health > 0)
            {
                float fTime;
                Vector2 floorNormal;
                // The floor is tested on a segment from 64 px above Location down to Location.
                m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(new Vector2(Location.X, Location.Y - 64.0f), Location, out fTime, out floorNormal);
                if(m_bOnFloor)
                {
                    // A floor hit above Y 500 is ignored, so the clown keeps falling.
                    if(Location.Y < 500)
                    {
                        m_bOnFloor = false;
                    }
                }
                if (!m_bOnFloor)
                {
                    m_fGravityVel += GravityAccel * fDeltaTime;
                    Location = Location + new Vector2(0, m_fGravityVel * fDeltaTime);
                }
                else
                {
                    // fTime is the fraction along the segment. For example, fTime 0.75 moves the
                    // clown (0.75-1)*64 = -16 px, up to the hit point; the value is truncated to
                    // whole pixels.
                    Location = Location + new Vector2(0, (int)((fTime - 1) * 64.0f));
                    m_fGravityVel = 0;
                }
            }
            else 
            {
                // While flying or dead, no floor contact counts. The dead body falls by m_Velocity
                // further down.
                m_bOnFloor = false;
            }

            if (m_bOnFloor)
            {
                m_RightShoe.Rotation = MathHelper.Lerp(m_RightShoe.Rotation, 0, fDeltaTime * 10.0f);
                m_LeftShoe.Rotation = MathHelper.Lerp(m_LeftShoe.Rotation, 0, fDeltaTime * 10.0f);
            }
            else if (IsFlying() || m_Impulse.LengthSquared() <= 10.0f) //Dangling shoes
            {
                m_RightShoe.Rotation = MathHelper.Lerp(m_RightShoe.Rotation, 0.8f, fDeltaTime * 2.0f);
                m_LeftShoe.Rotation = MathHelper.Lerp(m_LeftShoe.Rotation, -0.8f, fDeltaTime * 2.0f);
            }

            if(m_fDamageTime > 0)
            {
                // The tint blends from white toward red by at most 0.75. Radial damage stores 40
                // and gets the full 0.75; a bullet with multiplier 1 gives 0.1*1*1.5 = 0.15.
                Color tcolor = Color.Lerp(Color.White, Color.Red, Math.Min(m_fDamageValue, 0.75f));
                m_fDamageTime -= fDeltaTime;
                if(m_fDamageTime <= 0)
                {
                    m_fDamageTime = 0;
                    tcolor = Color.White;
                }
                // Once the timer runs out, white is applied so no tint is left.
                SetPartsColor(tcolor);
            }

            Location += (m_Velocity + m_Impulse) * fDeltaTime;
            // Each frame, the impulse loses 2·dt of its size. The fraction is capped at 1, so a
            // frame of 0.5 s or longer clears it instead of reversing it.
            m_Impulse -= m_Impulse * (Math.Min(2 * fDeltaTime, 1));

            if (Health <= 0)
            {
                // The dead body falls under gravity and is flagged for removal below twice the
                // level height.
                m_Velocity += new Vector2(0, GravityAccel * fDeltaTime);
                if (m_Location.Y > Game1.Instance.CurrentGameLevel.LevelSize.Y * 2.0f)
                {
                    m_bRemoveFromWorld = true;
                }
            }

            if(m_Balloons != null)
            {
                m_Balloons.Update(fDeltaTime);
                if(m_Balloons.Location.Y < -128)
                {
                    m_Balloons = null;
                }
            }

            // The base update runs after this class has moved the clown.
            base.Update(fDeltaTime);

            if (Health > 0)
            {
                // ClownTalk plays every 1–3 s at random while alive.
                m_fTimeToTalk -= fDeltaTime;
                if (m_fTimeToTalk <= 0)
                {
                    m_fTimeToTalk = 1 + (float)Game1.Instance.Rand.NextDouble() * 2.0f;
                    Game1.Instance.Audio.PlayCue("ClownTalk");
                }

                // The landing sound plays on the transition from airborne to on the floor, at most
                // once per second.
                if(!m_bOldOnFloor && m_bOnFloor)
                {
                    if(m_fLastLandSoundTime > 1)
                    {
                        m_fLastLandSoundTime = 0;
                        Game1.Instance.Audio.PlayCue("ClownLand");
                    }
                }
            }

            // Stored for next frame's landing check.
            m_bOldOnFloor = m_bOnFloor;
        }
        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Balloons are drawn before the body, so the body covers them.
            if(m_Balloons != null)
            {
                m_Balloons.Draw(batch, ViewLocation);
            }

            base.Draw(batch, ViewLocation);

            if (Health > 0)
            {
                // The health bar sits 400 px above the feet, in screen space, filled to
                // Health/100. It turns red once Health is 25 or less.
                Game1.Instance.DrawProgressBar(
                    Location - ViewLocation - new Vector2(0, 400),
                    Health / 100.0f,
                    Health > 25 ? new Color(0x00, 200, 0x00) : new Color(200, 0x00, 0x00),
                    batch);
            }
        }
        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {
            // Hits on a dead clown are ignored. The base call applies the hit, then the clown
            // reacts.
            if (Health > 0)
            {
                base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);
                // The head tilts away from the side the shot came from.
                m_Head.DamageAngle = impactDirection.X > 0 ? 0.1f : -0.1f;
                m_fDamageHeadTime = 0.15f;
                m_fDamageTime = 0.08f;
                // Tint strength comes from the head's DamagePerHit, whichever part was hit.
                m_fDamageValue = m_Head.DamagePerHit * fDamageMultiplier * 1.5f;

                Game1.Instance.Audio.PlayMonsterHitCue();
                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f));
                Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2));

                // Health is checked after the base call, so a killing bullet calls Die here.
                if (Health <= 0)
                {
                    Die();
                }
            }
        }
        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            if(Health > 0)
            {
                // Distance is measured from a point half the collision height, 200 px, above the
                // feet.
                float fDist = Vector2.Distance(Location - new Vector2(0, m_fCollisionHeight * 0.5f), center);
                if (fDist < fDamageRadius)
                {
                    if(!IsFlying())
                    {
                        // Grounded clowns are knocked upward; flying ones stay on their path.
                        m_Impulse = new Vector2(0, -800.0f);
                    }
                    // Any blast within fDamageRadius removes a flat 4 health, whatever the
                    // distance.
                    float dmg = 4;
                    m_fHealth -= dmg;
                    m_fDamageHeadTime = 1.0f;
                    m_fDamageTime = 0.5f;
                    m_fDamageValue = 40;
                    Game1.Instance.Audio.PlayCue("ClownLoud");
                    if (Health <= 0)
                    {
                        Die();
                    }
                }
            }
        }

        /// <summary>
        /// Clears every per-state counter and the fly velocity, so each state starts its timers and
        /// spits from zero.
        /// </summary>
        private void ChangeState(int newState)
        {
            m_iState = newState;
            m_fIdleStateTime = 0;
            m_fMouthSinOffset = 0;
            m_fOpenMouthTime = 0;
            m_iSplitCount = 0;
            m_FlyVelocity = Vector2.Zero;

            if (IsFlying())
            {
                // Entering a flying state drops any leftover knock-back.
                m_Impulse = Vector2.Zero;
            }

            if (m_iState == 3 || m_iState == 7)
            {
                // Needs m_Balloons to be set. States 2 and 6 create it before they call this with
                // 3 or 7.
                m_Balloons.SetState(1);
            }
            if (m_iState == 2 || m_iState == 6)
            {
                Game1.Instance.Audio.PlayCue("ClownLoud");
            }
        }

        public bool IsFlying()
        {
            // Only states 3 and 7 count as flying; the prepare states and state 4 are affected by
            // floor and gravity.
            return m_iState == 3 || m_iState == 7;
        }

        public override void Die()
        {
            base.Die();
            Game1.Instance.Audio.PlayCue("ClownLoud");
            // State -1 matches no branch in Update and is not flying, so only gravity, impulse and
            // the death fall act on the body.
            ChangeState(-1);
            // Throws the body upward. From here m_Velocity gains gravity each frame until the body
            // leaves the level.
            m_Impulse = new Vector2(0, -1200.0f);
            m_Velocity = new Vector2(0, 0);

            if(m_Balloons != null)
            {
                // Releases any held balloons.
                m_Balloons.SetState(2);
            }
        }
        public override void StopSounds()
        {
            // The cue is nulled after stopping, so repeated calls skip it.
            if (m_WalkCue != null)
            {
                m_WalkCue.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);
                m_WalkCue = null;
            }

            base.StopSounds();
        }
    }
}
