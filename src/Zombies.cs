/*
 * Provides a short bullet-trail effect and the base Zombie actor. BulletEffect stretches a trail
 * sprite from the origin toward the target and reports itself finished after 0.05 s. Zombie runs
 * an integer state set through GotoState. In state 0 it probes ahead for blocks, turning round or
 * damaging barricades; in state 1 it tips over, bounces and flags itself for removal after 0.5 s.
 * Both states then call UpdateSound. Die plays cues, reports the kill to the current level and
 * drops an ammo item when a reward weapon is set. AddExplosionGibs throws a bone and a skull
 * upward, and GetKillClass returns null unless overridden.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    //-------------------------------------------------------------------------------
    //
    //  BulletEffect
    //
    //-------------------------------------------------------------------------------
    public class BulletEffect : FXEffect
    {
        protected float m_fLifeTime;
        protected Vector2 m_origin;
        protected float m_scale;
        protected float m_rotation;
        protected bool m_bFlipped;
        protected SpriteDef m_spr;
        /// <summary>
        /// The drawn height in pixels, replacing the sprite's own height.
        /// </summary>
        protected int m_TrailSize;

        public BulletEffect(Vector2 origin, Vector2 target, float rotation, int trailIndex, int trailSize)
        {
            m_origin = origin;
            m_fLifeTime = 0.0f;
            m_rotation = rotation;
            m_TrailSize = trailSize;
            m_spr = Game1.Instance.SpriteDict.GetSprDef(trailIndex);
            
            Vector2 dif = target - origin;
            // The sprite width is stretched to the origin–target distance, capped at 6 widths. For
            // a 100-pixel sprite, a 300-pixel shot gives scale 3, while a 900-pixel shot is capped
            // at 6, or 600 pixels.
            m_scale = MathHelper.Min(dif.Length() / m_spr.srcRect.Width, 6.0f);
        }

        public override bool Update(float fDeltaTime)
        {
            m_fLifeTime += fDeltaTime;
            // Returns false once 0.05 s has accumulated, which is about three updates at 60 per
            // second.
            return (m_fLifeTime < 0.05f);
        }
        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            Vector2 loc = m_origin - ViewLocation;
            Rectangle rect = new Rectangle((int)loc.X, (int)loc.Y, m_spr.srcRect.Width, m_spr.srcRect.Height);
             rect.Width = (int)(rect.Width * m_scale);
            rect.Height = m_TrailSize;

             // Rotated about the sprite pivot with a fixed warm white tint.
             batch.Draw(m_spr.texture, rect, (Rectangle?)m_spr.srcRect, new Color(253,239,223), m_rotation, m_spr.pivot      , SpriteEffects.None, 0.0f);

        }
    }


    //-------------------------------------------------------------------------------
    //
    //  Actors
    //
    //-------------------------------------------------------------------------------
    public class Zombie : Actor
    {
        /// <summary>
        /// Stays true until the first landing, so the zombie's first touchdown plays no fall sound.
        /// </summary>
        protected bool m_bFirsOnFloor = true;
        protected bool m_bTouchKill = true;
        protected bool  m_bPlayLandSound = false;
        /// <summary>
        /// Starts at 50 so the 1-second cooldown in UpdateSound never blocks the first eligible
        /// landing.
        /// </summary>
        protected float m_fLastFallSoundTime = 50f;
        protected bool m_bPlayTalkSound = true;
        protected bool m_bDestroyBarricades = false;
        protected bool m_bIgnoreBlocks = false;
        protected Weapon m_weaponReward = null;
        protected int   m_moneyReward = 0;
        protected float m_fDeadTime = 0.0f;
        /// <summary>
        /// Update treats 0 as walking and 1 as dying. Any other value runs neither branch, but
        /// UpdateSound still runs.
        /// </summary>
        protected int m_State = 0;
        /// <summary>
        /// Starts at 0, so a living zombie with talk enabled plays a talk cue on its first
        /// UpdateSound.
        /// </summary>
        protected float m_fTimeToTalk = 0.0f;
 
        public int MoneyReward
        {
            get { return m_moneyReward; }
        }

        public Weapon WeaponReward
        {
            get { return m_weaponReward; }
        }

        public bool TouchKill
        {
            get { return m_bTouchKill; }
            set { m_bTouchKill = value; }
        }

        public bool IgnoreBlocks
        {
            get { return m_bIgnoreBlocks; }
            set { m_bIgnoreBlocks = value; }
        }

        public bool DestroyBarricades
        {
            get { return m_bDestroyBarricades; }
        }

        public bool PlayTalkSound
        {
            get { return m_bPlayTalkSound; }
            set { m_bPlayTalkSound = value; }
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            if (m_State == 0)
            {
                if (m_bNavigationEnabled)
                {
                    if (!m_bIgnoreBlocks)
                    {
                        float fLast = 0.0f;
                        Vector2 normal = Vector2.Zero;
                        // The probe starts 32 pixels above Location and runs 32 pixels along the
                        // direction of travel.
                        Vector2 desp = new Vector2(0.0f, 32.0f);
                        Vector2 start = Location - desp;
                        Actor other = null;

                        Vector2 vel = Velocity;
                        vel.Normalize();
                        if (Game1.Instance.CurrentGameLevel.BlockIntersection(this, start, start + vel * 32.0f, out fLast, out normal, out other))
                        {
                            bool bGoBack = true;
                            // Non-heavy zombies hit a barricade for 4 damage and still turn back.
                            // ZombieHeavy neither damages it here nor turns, so it keeps pushing.
                            if (other != null && other is Barricade)
                            {
                                if (this is ZombieHeavy)
                                {
                                    bGoBack = false;
                                }
                                else
                                {
                                    (other as Barricade).TakeDamage(4.0f);
                                }
                            }

                            if (bGoBack)
                            {
                                // Only the horizontal velocity is reversed; the vertical component
                                // is kept.
                                Velocity *= new Vector2(-1.0f, 1.0f);
                            }
                        }
                        // The 0.01 threshold keeps the current facing when the zombie has nearly
                        // stopped.
                        if (Math.Abs(Velocity.X) > 0.01f)
                        {
                            Flipped = Velocity.X > 0.0f;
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
                Flipped = Velocity.X <= 0.0f;
                // Each frame removes X velocity × delta time. At 60 updates per second, about 1.7%
                // of the horizontal speed is lost per frame.
                Velocity -=new Vector2(Velocity.X, 0.0f) * fDeltaTime;
                // The lerp amount, 2 × m_fDeadTime, reaches 1 at 0.5 s, the same moment the
                // removal flag is set. The target is -π/2 or +π/2 depending on facing.
                Rotation = MathHelper.Lerp(Rotation, (MathHelper.Pi * (Flipped ? -0.5f : 0.5f)), 2.0f * m_fDeadTime);
                if (m_bOnFloor)
                {
                    // While on the floor, the vertical velocity is reversed and cut to 90%, which
                    // makes the body bounce.
                    Velocity *= new Vector2(1.0f, -0.9f);
                }
            }
            UpdateSound(fDeltaTime);
        }

        public virtual void UpdateSound(float fDeltaTime)
        {
            // This timer keeps counting even after death.
            m_fLastFallSoundTime += fDeltaTime;
            if (Health> 0.0f)
            {
                if (m_bPlayTalkSound)
                {
                    m_fTimeToTalk -= fDeltaTime;
                    if (m_fTimeToTalk < 0.0f)
                    {
                        Game1.Instance.Audio.PlayTalkCue();
                        // The next talk comes 0.5 to 3.5 s later.
                        m_fTimeToTalk = 0.5f + (float)(Game1.Instance.Rand.NextDouble() * 3.0);
                    }
                }
                // m_bPlayLandSound is armed while airborne and consumed on the first frame back on
                // the floor.
                if (m_bOnFloor && m_bPlayLandSound)
                {
                    m_bPlayLandSound = false;
                    if (!m_bFirsOnFloor && m_fLastFallSoundTime > 1.0f)
                    { 
                        m_fLastFallSoundTime = 0.0f;
                        Game1.Instance.Audio.PlayCue("ZombieFall");
                    }
                    m_bFirsOnFloor = false;
                }
                else if (!m_bOnFloor)
                {
                    m_bPlayLandSound = true;
                }
            }
        }

        public void GotoState(int state)
        {
            m_State = state;
        }

        public virtual void Die()
        {
            Game1.Instance.Audio.PlayCue("ZombieFall");
            Game1.Instance.Audio.PlayCue("ZombieDie");
            StopSounds();
            Game1.Instance.CurrentGameLevel.ZombieKilled(this);
                       
            if (m_weaponReward != null)
            {
                // The ammo is thrown straight up at 600 units per second from the zombie's
                // location.
                AmmoItem ammo = new AmmoItem(m_weaponReward, m_weaponReward.WeaponAmmoSrcRect);
                if (ammo != null)
                {
                    ammo.Location = Location;
                    ammo.Velocity = new Vector2(0.0f, -600.0f);
                    Game1.Instance.CurrentGameLevel.AddActor(ammo);
                    Game1.Instance.Audio.PlayCue("Item");
                }
            }
        }

        protected void AddExplosionGibs()
        {
            // The angle runs from 0.78 to about 2.35 radians, where the sine is positive, so both
            // directions always have a negative (upward) Y.
            float angle = ((float)( Game1.Instance.Rand.NextDouble() * Math.PI)) * 0.5f + 0.78f;
            Vector2 dir1 = new Vector2((float)Math.Cos(angle), (float)-Math.Sin(angle));
            angle = ((float)(Game1.Instance.Rand.NextDouble() * Math.PI)) * 0.5f + 0.78f;
            Vector2 dir2 = new Vector2((float)Math.Cos(angle), (float)-Math.Sin(angle));

            SpriteDef bone01 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Bone01);            
            // The bone flies at 400 and the skull at 350 along their own random directions.
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, dir1 * 400.0f,  bone01.pivot,bone01.srcRect,bone01.texture, false));
            SpriteDef skull01 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Skull01);
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, dir2 * 350.0f,  skull01.pivot, skull01.srcRect, skull01.texture, false));
        }

        public virtual System.Type GetKillClass()
        {
            // Returns null here; subclasses can override it.
            return null;
        }

    }
}
