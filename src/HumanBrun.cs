/*
 * Builds a humanoid from six sprite parts cut from one template texture and animates them every
 * frame. Head, body and arms sway on sine waves, the two shoes move on half-flattened circles half
 * a cycle apart, and the body bobs twice per step. Each sway phase starts at a random value. Once
 * Health is at or below zero the phases stop advancing, which freezes the pose, while base.Update
 * still gets the real frame time. Bullet and radial damage tilt parts through DamageAngle, spawn
 * blood effects, and call GotoState and Die when health runs out.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
    public class HumanBrun : Human
    {

        /// <summary>
        /// Head and left arm are attached to m_Body with AddChildPart; the right arm and both shoes
        /// are added to the actor directly.
        /// </summary>
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_LeftArm;
        protected ActorPart m_RightArm;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_RightShoe;

        protected float m_fHeadSinOffset;
        protected float m_fBodySinOffset;
        protected float m_fShoeSinOffset;
        /// <summary>
        /// Body bob applied on the previous frame, kept so Update can move m_Body by the difference
        /// instead of overwriting its Location.
        /// </summary>
        protected float m_fPrevBodyOffset;
        protected float m_fLeftArmSinOffset;
        protected float m_fRightArmSinOffset;
        /// <summary>
        /// Set while off the floor and cleared when the landing cue plays. It starts false, so no
        /// cue sounds until the human has been airborne at least once.
        /// </summary>
        protected bool m_bPlayLandSound;
    
        public HumanBrun() : base()
        {
            // collision stuff
            m_fCollisionHeight = 96;
            // The sphere centre sits 48 above the origin with radius 48, so it spans from the
            // origin up to the 96-unit collision height.
            m_bSphereOrigin = new Vector2(0, -48);
            m_bSphereRadius = 48;

           
            // human style
            int iStyle = 7;

            // right shoe
            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[iStyle];
            m_RightShoe.SourceRectangle = new Rectangle(28, 139, 26, 16);
            m_RightShoe.Location = new Vector2(0, 0);
            m_RightShoe.Pivot = new Vector2(16, 1);
            AddPart(m_RightShoe);

            // right arm
            m_RightArm = new ActorPart();
            m_RightArm.Texture = Game1.ZombieTemplates[iStyle];
            m_RightArm.SourceRectangle = new Rectangle(109, 113, 29, 29);
            m_RightArm.Location = new Vector2(-14, -45);
            m_RightArm.Pivot = new Vector2(24, 14);
            AddPart(m_RightArm);


            // body
            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[iStyle];
            m_Body.SourceRectangle = new Rectangle(62, 82, 45, 54);
            m_Body.Pivot = new Vector2(22, 31);
            m_Body.Location = new Vector2(0, -25);
            // The collision box starts at the pivot raised by 8, here (22, 23), and is 56 by 50.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X, (int)m_Body.Pivot.Y - 8, 56, 50));
            m_Body.DamagePerHit = 50;
            AddPart(m_Body);

            // head            
            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[iStyle];
            m_Head.SourceRectangle = new Rectangle(90, 0, 76, 75);
            m_Head.Location = new Vector2(-5, -32);
            m_Head.Pivot = new Vector2(32, 64);
            // The head box starts at the pivot raised by 30, here (32, 34), and is 62 by 54.
            m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X, (int)m_Head.Pivot.Y - 30, 62, 54));
            m_Head.DamagePerHit = 50;
            m_Body.AddChildPart(m_Head);

            // left arm
            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = Game1.ZombieTemplates[iStyle];
            m_LeftArm.SourceRectangle = new Rectangle(109, 82, 29, 29);
            m_LeftArm.Location = new Vector2(14, -18);
            m_LeftArm.Pivot = new Vector2(4, 14);
            m_Body.AddChildPart(m_LeftArm);

            // left shoe
            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[iStyle];
            m_LeftShoe.SourceRectangle = new Rectangle(0, 139, 26, 16);
            m_LeftShoe.Location = new Vector2(0, 0);
            m_LeftShoe.Pivot = new Vector2(16, 1);
            AddPart(m_LeftShoe);

            

            // Phases fall in [0, 5) radians, so instances spawned together start their sway at
            // different points of the cycle.
            m_fHeadSinOffset = ((float)Game1.Instance.Rand.NextDouble()) * 5.0f;
            m_fBodySinOffset = ((float)Game1.Instance.Rand.NextDouble()) * 5.0f;
            m_fLeftArmSinOffset = ((float)Game1.Instance.Rand.NextDouble()) * 5.0f;
            m_fRightArmSinOffset = ((float)Game1.Instance.Rand.NextDouble()) * 5.0f;
            m_fShoeSinOffset = ((float)Game1.Instance.Rand.NextDouble()) * 5.0f;

            m_HumanTalkCue = "MaleTalk";
        }


        public override void Update(float fDeltaTime)
        {

            // Kept so base.Update advances at the real rate even while the animation is frozen.
            float fRealDeltaTime = fDeltaTime;
            if (Health <= 0)
            {
                // Zeroing the step only stops the phases. The rotations below are still recomputed
                // from the frozen phases, so a dead human holds its last pose.
                fDeltaTime = 0.0f;
            } 

            // The head sways ±0.1 radians at 4 radians per second and the body at 6. The arms
            // swing ±0.2 at 10, each on its own phase.
            m_fHeadSinOffset += fDeltaTime * 4;
            m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

            m_fBodySinOffset += fDeltaTime * 6;
            m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;

            m_fLeftArmSinOffset += fDeltaTime * 10;
            m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.2f;
            m_fRightArmSinOffset += fDeltaTime * 10;
            m_RightArm.Rotation = (float)Math.Sin(m_fRightArmSinOffset) * 0.2f;
            

            m_fShoeSinOffset += fDeltaTime * 10;

            // The shoe moves on a circle of radius 6 around (12, -14). Math.Min keeps Y at or
            // above -14, which flattens the lower half of the circle into ground contact. At phase
            // 3π/2 the offset is (0, -6), putting the shoe at (12, -20), lifted.
            Vector2 fPosOffset = new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6;
            m_LeftShoe.Location = new Vector2(12 + fPosOffset.X, Math.Min(-14 + fPosOffset.Y, -14));
            // The shoe tilts with its horizontal offset only while lifted, by at most 0.3 radians
            // at an offset of ±6. It lies flat while clamped to the ground.
            if (fPosOffset.Y <= 0)
                m_LeftShoe.Rotation = -fPosOffset.X*0.05f;
            else
                m_LeftShoe.Rotation = 0;

            // Adding π puts the right shoe half a cycle behind, so one foot is raised while the
            // other is down.
            float legOffset = m_fShoeSinOffset + (float)Math.PI;
            fPosOffset = new Vector2((float)-Math.Cos(legOffset), (float)Math.Sin(legOffset)) * 6;
            m_RightShoe.Location = new Vector2(-10 + fPosOffset.X, Math.Min(-14 + fPosOffset.Y, -14));
            if (fPosOffset.Y <= 0)
                m_RightShoe.Rotation = -fPosOffset.X*0.05f;
            else
                m_RightShoe.Rotation = 0;

            // Doubling the phase bobs the body twice per step cycle, by up to 3.
            float fBodyOffset = (float)Math.Sin(m_fShoeSinOffset*2) * 3;
            // Only the change since the last frame is added. If the offset goes from 0 to 3 and
            // then to 1, the body moves +3 and then -2, so its Location stays at the constructor
            // value plus the current bob.
            m_Body.Location += new Vector2(0, fBodyOffset - m_fPrevBodyOffset);
            m_fPrevBodyOffset = fBodyOffset;

            base.Update(fRealDeltaTime);

            // Checked after this frame's base.Update. The cue plays once, on the first grounded
            // frame after any airborne frame.
            if ((m_bOnFloor == true) && (m_bPlayLandSound == true))
            {
                m_bPlayLandSound = false;
                Game1.Instance.Audio.PlayCue("Land");
            }
            else if (m_bOnFloor == false)
            {
                m_bPlayLandSound = true;
            }
        } 



        public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
        {

            // A dead human ignores further hits, so this path runs Die only once.
            if (Health > 0)
            {
                // Health is read again after the base call, so the death branch below runs only
                // for a hit that left it at zero or below.
                base.ApplyBulletHit(part, impactLocation, impactDirection,fDamageMultiplier);
                // A head hit tilts only the head; a hit on any other part tilts the body and right
                // arm.
                if (part == m_Head)
                    m_Head.DamageAngle = 1.25f;
                else
                {
                    m_Body.DamageAngle = 0.5f;
                    m_RightArm.DamageAngle = 1.0f;
                }

                Game1.Instance.Audio.PlayBloodCue();
                Game1.Instance.Audio.PlayFemaleHitCue();

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.HumanBloodSplatterColor, 1.0f));
                Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation, Game1.HumanBloodColor1, Game1.HumanBloodColor2));



                if (Health <= 0)
                {
                    // With impactDirection.X of -1, the knockdown velocity set below is (-300,
                    // 450).
                    GotoState(1);
                    // Do the cool knockdown from the hit
                    Velocity = new Vector2(impactDirection.X, 1.5f) * 300;
                    Die(null);
                }
            }
        }

        // Add some radial damage for when the player gets close
        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
        {
            // The damage factor is 1 inside the critical radius and falls linearly to 0 at
            // fDamageRadius. With radii 50 and 150 and a distance of 100, the factor is 0.5,
            // giving an impulse of (0, -400) and 50 damage.
            if (Health > 0)
            {
                Vector2 v2Dist = Location - center;
                float fDist = v2Dist.Length();
                v2Dist.Normalize();

                float fDamageFactor = 1;
                // A distance exactly equal to the critical radius keeps the full factor. Beyond
                // the outer radius the factor clamps to 0, yet the damage angles and splatter
                // still apply.
                if (fDist > fCriticalDamageRadius)
                {
                    fDamageFactor = 1 - MathHelper.Clamp(((fDist - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius)), 0, 1);
                }

                m_Impulse += new Vector2(0, -1) * 800 * fDamageFactor;
                float fDamage = 100 * fDamageFactor;
                m_fHealth -= fDamage;
                m_Head.DamageAngle = 1.25f;
                m_Body.DamageAngle = 0.5f;
                m_RightArm.DamageAngle = 1.0f;

                Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0, 8), Game1.HumanBloodSplatterColor, 1.0f));

                // A full-factor blast gibs the human. It dies, is flagged for removal, spawns gibs
                // and a large splatter raised by a random 8 to 16, and returns before any state
                // change.
                if (fDamageFactor >= 1.0f)
                {
                    Die(null);
                    m_bRemoveFromWorld = true;
                    AddExplosionGibs();
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, 8 + (float)(8 * Game1.Instance.Rand.NextDouble())), Game1.HumanBloodSplatterColor));
                    

                    return;
                }

                // A partial blast that still drained Health switches state and dies, but without
                // the knockdown velocity a fatal bullet sets.
                if (Health <= 0)
                {
                    GotoState(1);
                    Die(null);
                }

            }
        }

    }
}
