/*
 * Implements a character actor built from sprite parts (shoes, arms, body, head and two weapon
 * overlay parts), most of them parented under the body, that aims, shoots, throws and can be
 * bitten and turned into a zombie. Input calls such as Shoot or ShootTarget only raise a per-frame
 * shoot request and fire when the weapon is warmed up and not mid-recoil; Update then animates
 * walking and aiming and runs UpdateShoot, which consumes that request, drives warm-up sounds and
 * applies recoil. Weapons live in a list, and every switch goes through SetCurrentWeapon, which
 * swaps the right-arm sprite and, for barricades, grabs a Barricade object. Launchable items share
 * a launch force clamped to 0.25–1.0 that scales their throw velocity and the dashed arc previewed
 * by DrawLaunchable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class Veldetor : Actor
    {
        public static float Speed = 300.0f;
        public static float WeaponAngSpeed = 2.0f;
        public static float TimeToBuild = 1.0f;
        /// <summary>
        /// Base throw speed for barricades, grenades and mines, scaled by m_fLaunchForce; at the
        /// default 0.8 force the throw speed along the arm is 1000 units per second, before the
        /// actor's own velocity is added.
        /// </summary>
        public static float BarricadeLaunchForce = 1250.0f;

        protected PersistentData m_myData;
        protected ActorPart m_Head;
        protected ActorPart m_Body;
        protected ActorPart m_RightArm;
        protected ActorPart m_LeftArm;
        protected ActorPart m_RightShoe;
        protected ActorPart m_LeftShoe;
        protected ActorPart m_WeaponPart1;
        protected ActorPart m_WeaponPart2;
        /// <summary>
        /// Recoil offset currently subtracted from both arms; UpdateShoot adds it back before
        /// computing the next one, so the arm positions never drift.
        /// </summary>
        protected Vector2 m_ShootDisp = Vector2.Zero;
        /// <summary>
        /// Throw-kick offset on the right arm, undone and recomputed each UpdateShoot in the same
        /// way as m_ShootDisp.
        /// </summary>
        protected Vector2 m_GrenadeShootDisp = Vector2.Zero;
        protected float m_fHeadSinOffset;
        protected float m_fWeaponVel;
        /// <summary>
        /// Smoothed arm angular velocity that eases toward m_fWeaponVel in Update.
        /// </summary>
        protected float m_fCurrentWeaponVel;
        protected bool m_bIsShooting;
        protected float m_fShootTime;
        protected float m_fGrenadeShootDispAmount;
        /// <summary>
        /// Sign of the last shot's dispersion, used to alternate the kick direction between shots.
        /// </summary>
        protected float m_fLastWeaponDispersion;
        /// <summary>
        /// One-frame angle kick added to the right arm in Update and then cleared.
        /// </summary>
        protected float m_fCurrentWeaponDispersion;
        protected Weapon m_CurrentWeapon;
        protected Barricade m_Barricade;
        /// <summary>
        /// Throw strength fraction: zero in the constructor, which disables the arc preview, and
        /// otherwise kept in 0.25–1.0 by the launch setters.
        /// </summary>
        protected float m_fLaunchForce;
        protected float m_fBuildTime;
        protected float m_fShoeSinOffset;
        /// <summary>
        /// Body bob applied on the previous frame, kept so only the change is added and the rest
        /// position is recovered when walking stops.
        /// </summary>
        protected float m_fPrevBodyOffset;
        protected Rectangle m_DotSrcRectangle;
        protected float m_fWhiteDotSinOffset;
        /// <summary>
        /// Selects one of three bullet trail sprites and cycles 0, 1, 2.
        /// </summary>
        protected int m_TrailIndex;
        /// <summary>
        /// Zombie currently biting this actor; non-null starts the three-second conversion timer in
        /// Update.
        /// </summary>
        protected Actor m_KillerZombie;
        protected float m_fKillerZombieXVel;
        protected float m_fKillerTime;
        protected float m_fKillerBloodTime;
        protected bool m_bZombie;
        /// <summary>
        /// Seconds the trigger has been held, clamped to the weapon's WarmTime; shots fire only
        /// once it reaches that value.
        /// </summary>
        protected float m_fWarmTime;
        /// <summary>
        /// Set by PerformShoot and cleared at the end of every UpdateShoot, so warm-up only
        /// advances while shooting is requested every frame.
        /// </summary>
        protected bool m_bShootRequested;
        protected float m_fWeaponPart1SinOffset;
        protected float m_fLastNoAmmoSound;
        protected float m_fLastFootstepTime;
        public float m_fSpeedRate = 1.0f;
        protected List<Weapon> m_weapons;
        /// <summary>
        /// Suppresses the landing sound for the first floor contact.
        /// </summary>
        protected bool m_bFirsOnFloor = true;
        protected bool m_bPlayLandSound;
        protected float m_fLastShootCueTime;
        protected bool m_bPlayedShootUpCue;
        protected bool m_bPlayedShootDownCue = true;
        protected Cue m_WeaponDrillSound;
        protected Cue m_WeaponShootUpCue;
        protected float m_fWeaponDrillVolume;
        protected float m_fLaserGuideOffset;

        public PersistentData Data
        {
            get { return m_myData; }
        }

        public float WeaponVel
        {
            get { return m_fWeaponVel; }
            set { m_fWeaponVel = value; }
        }

        public int WeaponCount
        {
            get { return m_weapons.Count; }
        }

        public bool IsLaunching
        {
            // True while a barricade is held or a launchable weapon still has ammo; a current
            // weapon must be set when no barricade is held.
            get { return m_Barricade != null || (m_CurrentWeapon.Launchable && m_CurrentWeapon.Ammo > 0); }
        }

        public float BuildTime
        {
            get { return m_fBuildTime; }
        }

        public Weapon CurrentWeapon
        {
            get { return m_CurrentWeapon; }
        }

        public Vector2 ShootOrigin
        {
            // Muzzle point: the weapon's canon location taken from right-arm local space into
            // world space.
            get { return m_RightArm.LocalToWorld(m_CurrentWeapon.CanonLocation); }
        }
        public Vector2 ShootDirection
        {
            // The arm's world X axis, negated when flipped so it always points out of the muzzle.
            get
            {
                Matrix rightArmMat = m_RightArm.WorldTransform;
                return new Vector2(rightArmMat.Right.X, rightArmMat.Right.Y) * (Flipped ? -1.0f : 1.0f);
            }
        }
        public Vector2 ShootPivot
        {
            get { return m_RightArm.LocalToWorld(m_RightArm.Pivot); }
        }
        public ActorPart RightArm
        {
            get { return m_RightArm; }
        }
        public bool IsZombie
        {
            get { return m_bZombie; }
        }

        public Veldetor(PersistentData myData)
        {
            m_myData = myData;

            // The constructor builds the part hierarchy: the left shoe and body are added to the
            // actor, while head, weapon overlays, right arm and right shoe are children of the
            // body and so follow its bob.
            m_fCollisionHeight = 96.0f; // The total height for the center pivot
            m_fLaunchForce = 0.0f; // Default no launch

            m_weapons = new List<Weapon>();

            m_LeftShoe = new ActorPart();
            m_LeftShoe.Texture = Game1.ZombieTemplates[0];
            m_LeftShoe.SourceRectangle = new Rectangle(0, 107, 26, 16);
            m_LeftShoe.Pivot = new Vector2(8, 2);
            m_LeftShoe.Location = new Vector2(8, -15);
            AddPart(m_LeftShoe);

            m_LeftArm = new ActorPart();
            m_LeftArm.Texture = Game1.ZombieTemplates[0];
            m_LeftArm.SourceRectangle = new Rectangle(0, 226, 73, 30);
            m_LeftArm.Pivot = new Vector2(7, 9);
            m_LeftArm.Location = new Vector2(-20, -34);

            m_Body = new ActorPart();
            m_Body.Texture = Game1.ZombieTemplates[0];
            m_Body.SourceRectangle = new Rectangle(0, 60, 58, 47);
            m_Body.Pivot = new Vector2(31, 38);
            m_Body.Location = new Vector2(0, -19);
            AddPart(m_Body);
            // Collision box is offset from the body pivot; with pivot (31, 38) it becomes the
            // rectangle at (27, 6) sized 44 by 96, matching the 96 collision height.
            m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X - 4, (int)m_Body.Pivot.Y - 32, 44, 96));

            m_Head = new ActorPart();
            m_Head.Texture = Game1.ZombieTemplates[0];
            m_Head.SourceRectangle = new Rectangle(0, 0, 68, 60);
            m_Head.Pivot = new Vector2(34, 33);
            m_Head.Location = new Vector2(0, -52);
            m_Body.AddChildPart(m_Head);

            m_WeaponPart1 = new ActorPart();
            // Weapon overlay parts start with an empty source rectangle and get a texture only
            // when SetCurrentWeapon selects the machine gun.
            m_WeaponPart1.SourceRectangle = new Rectangle(0, 0, 0, 0);
            m_Body.AddChildPart(m_WeaponPart1);
             
             m_WeaponPart2 = new ActorPart();
            m_WeaponPart2.SourceRectangle = new Rectangle(0, 0, 0, 0);
            m_Body.AddChildPart(m_WeaponPart2);

            m_RightArm = new ActorPart();
            m_RightArm.Texture = Game1.ZombieTemplates[0];
            m_RightArm.SourceRectangle = new Rectangle(0, 123, 82, 36);
            m_RightArm.Pivot = new Vector2(10, 19);
            m_RightArm.Location = new Vector2(0, -0);
            m_Body.AddChildPart(m_RightArm);  

            m_RightShoe = new ActorPart();
            m_RightShoe.Texture = Game1.ZombieTemplates[0];
            m_RightShoe.SourceRectangle = new Rectangle(26, 107, 26, 16);
            m_RightShoe.Pivot = new Vector2(8, 2);
            m_RightShoe.Location = new Vector2(-16, 4);
            m_Body.AddChildPart(m_RightShoe);

            m_DotSrcRectangle = new Rectangle(9, 254, 14, 13);        
        }

        public void Shoot()
        {
            // Fires along the arm's current aim; the shoot request is raised even when no shot
            // results, so warm-up still runs.
            PerformShoot(ShootDirection);
        }

        /// <summary>
        /// Aims from the muzzle toward a world point, with no request raised when no weapon is
        /// equipped.
        /// </summary>
        public void ShootTarget(Vector2 target)
        {
            if (m_CurrentWeapon != null)
            {
                Vector2 shootDir = target - ShootOrigin;
                shootDir.Normalize();
                // Random spread angle of 0.25 × Dispersion × a value in about 0.01–1.01; with
                // Dispersion 0.2 the rotation lies between about 0.0005 and 0.05 radians, always
                // on the same side.
                float fRev = 0.25f * m_CurrentWeapon.Dispersion * (float)(Game1.Instance.Rand.NextDouble() + 0.01);
                shootDir = Vector2.TransformNormal(shootDir, Matrix.CreateRotationZ(fRev));
                PerformShoot(shootDir);
            }
        }

        private void PerformShoot(Vector2 shootDir)
        {
            // Raised before the readiness check so UpdateShoot keeps warming the weapon even on
            // frames where no shot is fired.
            m_bShootRequested = true;

            // A shot needs a weapon, no barricade in hand, the previous recoil finished and a full
            // warm-up.
            if (m_CurrentWeapon != null && m_Barricade == null && !m_bIsShooting && m_fWarmTime >= m_CurrentWeapon.WarmTime)
            {
                if (m_CurrentWeapon.ConsumeAmmo())
                {
                    m_bIsShooting = true;
                    m_fShootTime = 0;
                    // Kick magnitude is Dispersion times a random 0.01–1.01, and its sign flips
                    // against the last shot, so a first shot (last value 0) kicks negative and the
                    // next kicks positive.
                    m_fCurrentWeaponDispersion = m_CurrentWeapon.Dispersion * (float)(Game1.Instance.Rand.NextDouble() + 0.01);                    
                    if (m_fLastWeaponDispersion >= 0) m_fCurrentWeaponDispersion *= -1.0f;
                    m_fLastWeaponDispersion = m_fCurrentWeaponDispersion;

                    Vector2 origin;
                    origin = ShootOrigin;
                    // World angle of the shot, used to orient the bullet trail or rocket sprite.
                    float angle = MathHelper.WrapAngle((float)Math.Atan2(shootDir.Y, shootDir.X));
                    if (!(m_CurrentWeapon is WeaponRocketLauncher))
                    {
                        // Non-rocket weapons are hit-scan: the level resolves the hit and returns
                        // the impact point, which ends the trail effect.
                        Vector2 shootLoc = Game1.Instance.CurrentGameLevel.ShotBullet(origin, shootDir, m_CurrentWeapon.DamageMultiplier, m_CurrentWeapon.ImpactParticles);
                        BulletEffect ef = new BulletEffect(origin, shootLoc, angle, SpriteDict.BulletTrail01 + m_TrailIndex, m_CurrentWeapon.TrailSize);
                        Game1.Instance.CurrentGameLevel.AddEffect(ef);
                        m_TrailIndex = (m_TrailIndex + 1) % 3;
                    }
                    else
                    {
                        RocketTrailEffect ef = new RocketTrailEffect();
                        ef.AddParticle(origin);

                        Rocket rocket = new Rocket(ef);
                        rocket.Location = origin;
                        // Rockets travel as actors at a fixed 1000 units per second along the shot
                        // direction, with their trail effect added to the level alongside them.
                        rocket.Velocity = shootDir * 1000.0f;
                        rocket.Rotation = angle;

                        Game1.Instance.CurrentGameLevel.AddEffect(ef);
                        Game1.Instance.CurrentGameLevel.AddActor(rocket);
                    }

                    if (m_CurrentWeapon.ShootCues != null)
                    {
                        foreach (string cue in m_CurrentWeapon.ShootCues)
                        {
                            Game1.Instance.Audio.PlayCue(cue);
                        }
                    }

                    if (m_CurrentWeapon.ThrowBulletCases)
                    {
                        AddBulletCase();
                    }

                    // Muzzle flare is optional per weapon; a null result adds nothing.
                    FXEffect fx = m_CurrentWeapon.SetupShootFlareEffect(origin, shootDir);
                    if(fx != null) Game1.Instance.CurrentGameLevel.AddEffect(fx);
                }
                else if(m_CurrentWeapon.PlayNoAmmoCue && m_fLastNoAmmoSound >= 0.15f)
                {
                    m_fLastNoAmmoSound = 0.0f;
                    Game1.Instance.Audio.PlayCue("NoAmmo");
                }
            }
        }

        private void AddBulletCase()
        {
            Vector2 loc = m_RightArm.LocalToWorld(m_CurrentWeapon.BulletCaseOrigin);
            // Casings eject backward from the barrel: 180 + throw angle when facing right and 360
            // − throw angle when flipped, then jittered by up to ±0.05 radians.
            float angle = Flipped ? MathHelper.ToRadians(360 - m_CurrentWeapon.BulletCaseThrowAngle) : MathHelper.ToRadians(180 + m_CurrentWeapon.BulletCaseThrowAngle);
            angle += (float)Game1.Instance.Rand.NextDouble() * 0.1f - 0.05f;
            Vector2 throwDir = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            int sprIndex = m_CurrentWeapon.BulletCaseSprIndex;
            // Casings leave at 225 units per second in the chosen direction.
            Game1.Instance.CurrentGameLevel.BulletCaseMgr.AddBulletCase(Game1.Instance.SpriteDict.GetSprDef(sprIndex), loc, throwDir * 225.0f, 20.0f, 0.8f, Color.White, 1.0f);
        }

        public void Jump()
        {
            // Jumping is only allowed from the floor, and the sound plays only then.
            if (m_bOnFloor)
            {
                m_bJumping = true;
                Game1.Instance.Audio.PlayCue("Boing");
            }
        }

        public override void Update(float fDeltaTime)
        {
            // A zombie version walks forward at a fixed 90 units per second, keeping its vertical
            // velocity.
            if (m_bZombie)
            {
                Velocity = new Vector2(Flipped ? -90.0f : 90.0f, m_Velocity.Y);
            }

            if (m_bNavigationEnabled)
            {
                Actor ignore = null;
                float fFraction = 0.0f;
                Vector2 normal = Vector2.Zero;
                // Navigation probes 40 units along the movement heading from 32 units above the
                // feet; a blocking hit cancels horizontal speed before the base update moves the
                // actor.
                Vector2 start = Location - new Vector2(0.0f, 32.0f);
                Vector2 heading = Velocity;
                heading.Normalize();

                if (Game1.Instance.CurrentGameLevel.BlockIntersection(this, start, start + heading * 40.0f, out fFraction, out normal, out ignore))
                {
                    Velocity = new Vector2(0.0f, Velocity.Y);
                }
            }

            base.Update(fDeltaTime);            

            // Arm angular speed eases toward the requested speed at rate 7 per second, then the
            // angle is clamped to −1.5..0.25 radians before the one-frame shot kick is added.
            m_fCurrentWeaponVel = MathHelper.Lerp(m_fCurrentWeaponVel, m_fWeaponVel, fDeltaTime * 7.0f);
            m_RightArm.Rotation = MathHelper.Clamp(m_RightArm.Rotation + m_fCurrentWeaponVel * fDeltaTime, -1.5f, 0.25f) + m_fCurrentWeaponDispersion;
            m_LeftArm.Rotation = m_RightArm.Rotation;
            m_fCurrentWeaponDispersion = 0.0f;

            m_fHeadSinOffset += fDeltaTime * 10.0f;
            // Head follows the aim with a small ±0.05 radian sway at 10 radians per second.
            m_Head.Rotation = m_RightArm.Rotation + (float)Math.Sin(m_fHeadSinOffset) * 0.05f;

            // Anything faster than 0.1 units per second horizontally counts as walking.
            bool isWalking = Math.Abs(Velocity.X) > 0.1;
            if (isWalking)
            {
                // Each shoe moves on a circle of radius 6; the Y term is capped at the rest height
                // so the foot lifts but never sinks below the floor line, and it tilts only while
                // lifted.
                m_fShoeSinOffset += fDeltaTime * 14.0f * m_fSpeedRate;
                Vector2 vel = new Vector2((float)Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6.0f;
                m_RightShoe.Location = new Vector2(-16.0f + vel.X, Math.Min(4.0f + vel.Y, 4.0f));
                if (vel.Y <= 0.0f) m_RightShoe.Rotation = -vel.X * 0.05f;
                else m_RightShoe.Rotation = 0.0f;

                // The left shoe runs half a cycle (π) behind the right, so the feet alternate.
                float fOffset = m_fShoeSinOffset + 3.14159f;
                vel = new Vector2((float)Math.Cos(fOffset), (float)Math.Sin(fOffset)) * 6.0f;
                m_LeftShoe.Location = new Vector2(8.0f + vel.X, Math.Min(-15.0f + vel.Y, -15.0f));
                if (vel.Y <= 0.0f) m_LeftShoe.Rotation = -vel.X * 0.05f;
                else m_LeftShoe.Rotation = 0.0f;
            }
            else
            {
                m_fShoeSinOffset = 0.0f;
                m_LeftShoe.Rotation = 0.0f;
                m_RightShoe.Rotation = 0.0f;
                m_LeftShoe.Location = new Vector2(8.0f, -15.0f);
                m_RightShoe.Location = new Vector2(-16.0f, 4.0f);
            }

            // Body bob is sin(2 × shoe phase) × 3, twice per stride; only the change since last
            // frame is applied, and when standing the phase is zero so the offset returns to 0.
            float fOffsetY = (float)Math.Sin(m_fShoeSinOffset * 2) * 3.0f;
            m_Body.Location += new Vector2(0.0f, fOffsetY - m_fPrevBodyOffset);
            m_LeftArm.Location += new Vector2(0.0f, fOffsetY - m_fPrevBodyOffset);
            m_fPrevBodyOffset = fOffsetY;

            if (m_Barricade != null)
            {
                m_Barricade.Flipped = Flipped;
                // A held barricade is pinned to the hand at (65, 12) in right-arm space and
                // mirrors the actor's facing.
                m_Barricade.Location = m_RightArm.LocalToWorld(new Vector2(65.0f, 12.0f));
            }
            if (m_Barricade != null || m_CurrentWeapon.Launchable)
            {
                m_fWhiteDotSinOffset -= fDeltaTime * 12.0f;
            }
            else
            {
                m_fWhiteDotSinOffset = 0.0f;
            }

            // Recoil and warm-up run after the arm rotation is set so their offsets build on this
            // frame's aim.
            UpdateShoot(fDeltaTime);

            if (m_KillerZombie != null)
            {
                m_fKillerTime += fDeltaTime;
                // After three seconds of being bitten the actor turns into a zombie, and the
                // killer gets back the horizontal speed saved in SetKillerZombie.
                if (!m_bZombie && m_fKillerTime > 3.0f)
                {
                    MakeZombie();
                    m_KillerZombie.Velocity = new Vector2(m_fKillerZombieXVel, m_KillerZombie.Velocity.Y);
                    m_KillerZombie = null;
                }

                // While bitten, a bite sound and blood effects repeat every half second.
                m_fKillerBloodTime += fDeltaTime;
                if(m_fKillerBloodTime > 0.5f)
                {
                    m_fKillerBloodTime = 0.0f;
                    Game1.Instance.Audio.PlayCue("Bite");
                    Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(Location - new Vector2(0, CollisionHeight * 0.5f), Game1.HumanBloodColor1, Game1.HumanBloodColor2));
                    Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, (8.0f + 8.0f * (float)Game1.Instance.Rand.NextDouble())), Game1.HumanBloodSplatterColor));
                }
            }

            // Only warm-up weapons animate the overlay parts, which also keeps WarmTime nonzero in
            // the division below.
            if (m_CurrentWeapon.WarmTime > 0.0f)
            {
                // Spin speed grows with warm-up, up to 50 radians per second at full warm; once
                // warm time is zero the phase eases back toward zero by 10% per frame.
                if(m_fWarmTime > 0.0f) m_fWeaponPart1SinOffset += fDeltaTime * 50.0f * MathHelper.Clamp(m_fWarmTime / m_CurrentWeapon.WarmTime, 0.0f, 1.0f);
                else m_fWeaponPart1SinOffset = MathHelper.Lerp(m_fWeaponPart1SinOffset, 0.0f, 0.1f);

                m_fWeaponPart1SinOffset = MathHelper.WrapAngle(m_fWeaponPart1SinOffset);

                // Offset axis built from the arm angle, so the overlays shake across the barrel
                // rather than along it.
                Vector2 rotVec = new Vector2((float)Math.Abs(Math.Sin(m_RightArm.Rotation)), (float)Math.Abs(Math.Cos(m_RightArm.Rotation)));

                if (m_WeaponPart1.Texture != null)
                {
                    // The two overlays move in opposite phase (+π/2 and −π/2), up to 3 units from
                    // the arm position.
                    m_WeaponPart1.Location = m_RightArm.Location + rotVec * (float)Math.Sin(m_fWeaponPart1SinOffset + (float)Math.PI * 0.5f) * 3.0f;
                    m_WeaponPart1.Rotation = m_RightArm.Rotation;
                }

                if (m_WeaponPart2.Texture!= null)
                {
                    m_WeaponPart2.Location = m_RightArm.Location + rotVec * (float)Math.Sin(m_fWeaponPart1SinOffset - (float)Math.PI * 0.5f) * 3.0f;
                    m_WeaponPart2.Rotation = m_RightArm.Rotation;
                }
            }

            m_fLastNoAmmoSound += fDeltaTime;
            m_fLaserGuideOffset += fDeltaTime * 100.0f;

            if (m_bOnFloor)
            {
                m_fLastFootstepTime += fDeltaTime;
                // Footsteps play at most every 0.25 seconds while on the floor and moving faster
                // than 50 units per second (2500 squared).
                if(m_fLastFootstepTime > 0.25f && m_Velocity.LengthSquared() > 2500.0f)
                {
                    m_fLastFootstepTime = 0.0f;
                    Game1.Instance.Audio.PlayCue("Footstep01");
                }
            }

            // The landing sound plays on the first floor frame after being airborne, skipping the
            // very first contact.
            if (m_bOnFloor && m_bPlayLandSound)
            {
                m_bPlayLandSound = false;
                if(!m_bFirsOnFloor) Game1.Instance.Audio.PlayCue("Land");
                m_bFirsOnFloor = false;
            }
            else if (!m_bOnFloor)
            {
                m_bPlayLandSound = true;
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            base.Draw(batch, ViewLocation);

            // Aiming aids draw only while the character is alive, human, and the level is neither
            // completed nor ended by the player's death.
            if (Game1.Instance.CurrentGameLevel != null &&
                Game1.Instance.CurrentGameLevel != null &&
                Health > 0.0f &&
                !Game1.Instance.CurrentGameLevel.IsLevelCompleted &&
                !m_bZombie &&
                !Game1.Instance.CurrentGameLevel.IsPlayerDead)
            {
                if (m_Barricade != null)
                {
                    DrawLaunchable(m_Barricade.Location, batch, ViewLocation);
                }
                else if (m_CurrentWeapon.Launchable && m_CurrentWeapon.Ammo > 0)
                {
                    Vector2 loc = m_RightArm.LocalToWorld(m_CurrentWeapon.CanonLocation);
                    DrawLaunchable(loc, batch, ViewLocation);
                }

                // The laser guide is an option from persistent data, hidden for thrown weapons and
                // during recoil.
                if (Game1.Instance.PersistentData.LaserGuide && !m_CurrentWeapon.Launchable && !m_bIsShooting)
                {
                    DrawLaserGuide(batch, ViewLocation);
                }
            }
        }

        public void DrawLaserGuide(SpriteBatch batch, Vector2 ViewLocation)
        {
            if (Game1.Instance.CurrentGameLevel != null)
            {
                Vector2 origin = ShootOrigin;
                Vector2 shootDir = ShootDirection;
                Texture2D laserTex = Game1.MiscTextures[17];
                float angle = MathHelper.WrapAngle((float)Math.Atan2(shootDir.Y, shootDir.X));
                float closestFrac = 0.0f;

                Vector2 closestPoint = Vector2.Zero;
                float interFrac = 0.0f;
                Vector2 interPoint = Vector2.Zero;
                // The guide ray reaches 10000 units; level geometry sets the first candidate hit.
                Vector2 end = origin + shootDir * 10000.0f;
                Vector2 normal = Vector2.Zero;
                bool bintersected = Game1.Instance.CurrentGameLevel.BulletIntersection(origin, end, out closestFrac, out closestPoint, out normal);
                if (bintersected)
                {
                    interFrac = closestFrac;
                    interPoint = closestPoint;
                }

                foreach (Actor actor in Game1.Instance.CurrentGameLevel.Actors)
                {
                    // Only living, visible zombies, humans, mines and grenades can stop the beam;
                    // a bounding-sphere test against the segment filters them before the per-part
                    // segment test.
                    if ((actor is Zombie || actor is Human || actor is Mine || actor is Grenade) && actor.Visible && actor.Health > 0.0f)
                    {
                        Vector2 bv2Loc = actor.Location + actor.BSphereOrigin;
                        if (MathUtils.SqDistPointSegment(origin, end, bv2Loc) <= actor.BSphereRadius * actor.BSphereRadius)
                        {
                            ActorPart part = actor.SegmentIntersection(origin, end, out closestFrac, out closestPoint);
                            if (part != null)
                            {
                                // Keeps whichever hit has the smallest fraction along the ray, so
                                // the nearest obstacle wins.
                                if (!bintersected || closestFrac < interFrac)
                                {
                                    interFrac = closestFrac;
                                    interPoint = closestPoint;
                                    bintersected = true;
                                }
                            }
                        }
                    }
                }

                // The end point is the nearest hit point and is also where the spark is drawn.
                if (bintersected) end = interPoint;

                // The texture row scrolls 100 rows per second and wraps at 1024, animating the
                // beam.
                int vCoord = (int)m_fLaserGuideOffset % 1024;
                Rectangle srcRect = new Rectangle(0, vCoord, 1024, 1);
                Vector2 loc = origin - ViewLocation;
                Vector2 heading = end - origin;
                // Source width is the beam length capped at 1024 texels, and the drawn width is
                // scaled up by length / width, capped at 6; a 3000-unit beam scales by about 2.93,
                // while an 8000-unit beam stops at 6144 drawn units.
                if (heading.Length() < srcRect.Width) srcRect.Width = (int)heading.Length();
                float scale = Math.Min(heading.Length() / srcRect.Width, 6.0f);
                Rectangle dstRect = new Rectangle((int)loc.X, (int)loc.Y, srcRect.Width, srcRect.Height);
                dstRect.Width = (int)(dstRect.Width * scale);
                dstRect.Height = 2;

                Color col = new Color(255, 32, 32);
                col = MathUtils.CreateColor(col, 0.9f);
                // Drawn 2 pixels tall, rotated to the shot angle around the left-centre of the
                // strip.
                batch.Draw(laserTex, dstRect, srcRect, col, angle, new Vector2(0.0f, 1.0f), SpriteEffects.None, 0.0f);

                SpriteDef sd = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Spark01);
                batch.Draw(sd.texture, end - ViewLocation, sd.srcRect, col, 0.0f, sd.pivot, 1.0f, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// Steps backward past weapons whose Ammo is exactly zero; at least one weapon with nonzero
        /// Ammo must exist for the loop to end, and landing back on the current weapon plays no cue
        /// but still resets it.
        /// </summary>
        public void PrevWeapon()
        {
            Weapon prev = GetPrevWeapon(m_CurrentWeapon);
            while (prev.Ammo == 0)
            {
                prev = GetPrevWeapon(prev);
            }

            if(prev != m_CurrentWeapon) Game1.Instance.Audio.PlayCue("SelectWeapon");
            
            SetCurrentWeapon(prev);
        }

        public void NextWeapon()
        {
            // Same search as PrevWeapon, stepping forward with wraparound.
            Weapon next = GetNextWeapon(m_CurrentWeapon);
            while (next.Ammo == 0)
            {
                next = GetNextWeapon(next);
            }

            if (next != m_CurrentWeapon) Game1.Instance.Audio.PlayCue("SelectWeapon");
            
            SetCurrentWeapon(next);
        }

        public void EquipWeapon(Type WeaponClass)
        {
            // Matches by type including subclasses, and ignores the request for the current weapon
            // or an empty one.
            Weapon weapon = GetWeaponByClass(WeaponClass);
            if (weapon != null && weapon != m_CurrentWeapon && weapon.Ammo != 0)
            {
                Game1.Instance.Audio.PlayCue("SelectWeapon");
                SetCurrentWeapon(weapon);
            }
        }

        public void UpdateLaunchStatus(float fDeltaTime)
        {
            // Charges launch force by one unit per second within 0.25–1.0, so going from minimum
            // to full takes 0.75 seconds; it only applies while a barricade or launchable weapon
            // is active.
            if (m_Barricade != null || m_CurrentWeapon.Launchable)
            {
                m_fLaunchForce = MathHelper.Clamp(m_fLaunchForce + fDeltaTime, 0.25f, 1.0f);
            }
        }

        public void SetLaunchStatus(float fForce)
        {
            if (m_Barricade != null || m_CurrentWeapon.Launchable)
            {
                m_fLaunchForce = MathHelper.Clamp(fForce, 0.25f, 1.0f);
            }
        }

        public void Launch()
        {
            Matrix rightArmMat = m_RightArm.WorldTransform;
            // Same muzzle direction as ShootDirection, recomputed here.
            Vector2 normalVec = new Vector2(rightArmMat.Right.X, rightArmMat.Right.Y) * (Flipped ? -1.0f : 1.0f);
            
            if (m_Barricade != null)
            {
                // A held barricade is handed to the level, thrown with the scaled force plus the
                // actor's velocity, then released; its ammo is consumed whatever that call
                // returns.
                Game1.Instance.CurrentGameLevel.AddBarricade(m_Barricade);
                m_Barricade.Launch(normalVec * BarricadeLaunchForce * m_fLaunchForce + Velocity);
                m_CurrentWeapon.ConsumeAmmo();
                SetBarricade(null);
                Game1.Instance.Audio.PlayCue("Launch");
            }
            else if (m_CurrentWeapon.ConsumeAmmo())
            {
                Game1.Instance.Audio.PlayCue("Launch");
                if (m_CurrentWeapon is WeaponGrenade)
                {
                    Grenade grenade = new Grenade();
                    grenade.Location = m_RightArm.LocalToWorld(m_CurrentWeapon.CanonLocation);
                    // The previous-location field starts at the spawn point, matching the new
                    // location.
                    grenade.m_OldLocation = grenade.Location;
                    grenade.Velocity = normalVec * BarricadeLaunchForce * m_fLaunchForce + Velocity;

                    Game1.Instance.CurrentGameLevel.AddActor(grenade);
                    // Starts a 12-unit throw kick that UpdateShoot decays.
                    m_fGrenadeShootDispAmount = 12.0f;
                }
                else if (m_CurrentWeapon is WeaponMine)
                {
                    Mine mine = new Mine();
                    mine.Location = m_RightArm.LocalToWorld(m_CurrentWeapon.CanonLocation);
                    mine.m_OldLocation = mine.Location;
                    mine.Velocity = normalVec * BarricadeLaunchForce * m_fLaunchForce + Velocity;

                    Game1.Instance.CurrentGameLevel.AddActor(mine);
                    m_fGrenadeShootDispAmount = 12.0f;
                }
            }

            // Reapplying the current weapon refreshes the hand sprite (for example an empty hand
            // at zero ammo) and, for barricades, grabs the next one.
            SetCurrentWeapon(m_CurrentWeapon);
        }

        private void UpdateShoot(float fDeltaTime)
        {
            Matrix rightArmMat = m_RightArm.WorldTransform;
            // This recoil axis negates only the Y component when flipped, unlike ShootDirection.
            Vector2 normalVec = new Vector2(rightArmMat.Right.X, Flipped ? -rightArmMat.Right.Y : rightArmMat.Right.Y);
            m_RightArm.Location += m_GrenadeShootDisp;
            // Kick decays by 150 units per second, so a 12-unit kick lasts 0.08 seconds.
            m_fGrenadeShootDispAmount = Math.Max(m_fGrenadeShootDispAmount - 150.0f * fDeltaTime, 0.0f);
            m_GrenadeShootDisp = normalVec * m_fGrenadeShootDispAmount;
            m_RightArm.Location -= m_GrenadeShootDisp;

            if (m_bShootRequested)
            {
                // The shoot-up sound plays once per trigger hold, when warm-up reaches a quarter
                // of WarmTime, and arms the matching shoot-down sound.
                if (!m_bPlayedShootUpCue && m_CurrentWeapon.ShootUpCue != null && m_fWarmTime >= m_CurrentWeapon.WarmTime * 0.25f)
                {
                    m_bPlayedShootUpCue = true;
                    m_bPlayedShootDownCue = false;
                    m_WeaponShootUpCue = Game1.Instance.Audio.GetCue(m_CurrentWeapon.ShootUpCue);    
                    m_WeaponShootUpCue.Play();
                }

                m_fWarmTime = MathHelper.Clamp(m_fWarmTime + fDeltaTime, 0.0f, m_CurrentWeapon.WarmTime);
                if (m_CurrentWeapon.ShootDrill != null)
                {                  
                    if(m_WeaponDrillSound == null)
                    {
                        m_fWeaponDrillVolume = 0.0f;
                        m_WeaponDrillSound = Game1.Instance.Audio.GetCue(m_CurrentWeapon.ShootDrill);    
                        m_WeaponDrillSound.Play();
                    }

                    // The drill loop's volume tracks the warm-up fraction, from 0 at the start to
                    // 1 when fully warm.
                    m_fWeaponDrillVolume = MathHelper.Clamp(m_fWarmTime / m_CurrentWeapon.WarmTime, 0.0f, 1.0f);
                    m_WeaponDrillSound.SetVariable("Volume", m_fWeaponDrillVolume);                
                }
            }
            else
            {
                // Play the shoot down cue
                if (!m_bPlayedShootDownCue && m_CurrentWeapon.ShootDownCue != null)
                {
                    m_bPlayedShootDownCue = true;

                    if (m_WeaponShootUpCue != null)
                    {
                        m_WeaponShootUpCue.Stop(AudioStopOptions.AsAuthored);
                        m_WeaponShootUpCue = null;
                    }

                    Game1.Instance.Audio.PlayCue(m_CurrentWeapon.ShootDownCue);
                }

                m_bPlayedShootUpCue = false;
                // With no request this frame, warm-up drains at 1.25 per second and any drill loop
                // stops.
                m_fWarmTime = Math.Max(m_fWarmTime - 1.25f * fDeltaTime, 0.0f);
                if (m_WeaponDrillSound != null)
                {
                    m_WeaponDrillSound.Stop(AudioStopOptions.AsAuthored);
                    m_WeaponDrillSound = null;
                }
            }
            m_bShootRequested = false;

            if (m_bIsShooting)
            {
                // Last frame's recoil is added back before the new offset is subtracted, so only
                // the current value stays applied.
                m_RightArm.Location += m_ShootDisp;
                m_LeftArm.Location += m_ShootDisp;
                m_fShootTime += fDeltaTime;
                if (m_fShootTime <= m_CurrentWeapon.Cadence)
                {
                    // Recoil offset follows sin(π × 10t): it peaks at 0.05 seconds and is back to
                    // zero at 0.1 seconds, pushing against the barrel direction.
                    float fFrac = MathHelper.Clamp(m_fShootTime * 10.0f, 0.0f, 1.0f);
                    m_ShootDisp = normalVec * (float)Math.Sin(fFrac * Math.PI) * m_CurrentWeapon.Displacement;
                    m_RightArm.Location -= m_ShootDisp;
                    m_LeftArm.Location -= m_ShootDisp;
                    // The rotation kick runs one full sine over min(0.25, Cadence) seconds,
                    // lifting then dipping the arm by up to DisplacementAngle.
                    m_RightArm.Rotation -= (float)Math.Sin(MathHelper.Clamp(m_fShootTime / (float)Math.Min(0.25f, m_CurrentWeapon.Cadence), 0.0f, 1.0f) * Math.PI * 2) * m_CurrentWeapon.DisplacementAngle;
                }
                else
                {
                    // The weapon can fire again once Cadence has elapsed.
                    m_bIsShooting = false;
                    m_ShootDisp = Vector2.Zero;
                }
            }

            m_fLastShootCueTime -= fDeltaTime;
        }

        public void SetCurrentWeapon(Weapon weapon)
        {
            // A held barricade goes back to the barricade weapon's stock before switching, so
            // reselecting it takes that barricade up again.
            if (m_Barricade != null)
            {
                WeaponBarricade wB = (WeaponBarricade)GetWeaponByClass(typeof(WeaponBarricade));
                if (wB != null)
                {
                    wB.AddBarricade(m_Barricade);
                }   
                SetBarricade(null);
            }    

            // Init the weapon1 and weapon2 parts
            m_WeaponPart1.Texture = null;
            m_WeaponPart2.Texture = null;
            // Every call, including a reselect of the same weapon, clears the overlay textures and
            // warm-up.
            m_fWarmTime = 0.0f;

            Weapon last = m_CurrentWeapon;
            m_CurrentWeapon = weapon;
            if (last != m_CurrentWeapon)
            {
                // A real switch stops the drill loop and marks the shoot-down sound as already
                // played, so the new weapon doesn't play it.
                m_bPlayedShootDownCue = true;
                if (m_WeaponDrillSound != null)
                {
                    m_WeaponDrillSound.Stop(AudioStopOptions.AsAuthored);
                    m_WeaponDrillSound = null;
                }
            }

            // The type checks below are independent ifs, so a weapon matching several types ends
            // with the sprite of the last match.
            if (m_CurrentWeapon is WeaponPistol)
            {
                m_RightArm.SourceRectangle = new Rectangle(0, 286, 92, 40);
                m_RightArm.Pivot = new Vector2(7, 19);
                m_RightArm.Location = new Vector2(-22, -20);
            }

            if (m_CurrentWeapon is WeaponUzi)
            {
                m_RightArm.SourceRectangle = new Rectangle(94, 286, 91, 48);
                m_RightArm.Pivot = new Vector2(8, 25);
                m_RightArm.Location = new Vector2(-22, -20);
            }

            if (m_CurrentWeapon is WeaponShotgun)
            {
                m_RightArm.SourceRectangle = new Rectangle(187, 286, 135, 36);
                m_RightArm.Pivot = new Vector2(7, 16);
                m_RightArm.Location = new Vector2(-22, -20);
            }

            if (m_CurrentWeapon is WeaponRocketLauncher)
            {
                m_RightArm.SourceRectangle = new Rectangle(0, 336, 172, 53);
                m_RightArm.Pivot = new Vector2(30, 30);
                m_RightArm.Location = new Vector2(-22, -20);
            }

            if (m_CurrentWeapon is WeaponMachineGun)
            {
                m_RightArm.SourceRectangle = new Rectangle(0, 392, 179, 52);
                m_RightArm.Pivot = new Vector2(6, 18);
                m_RightArm.Location = new Vector2(-22, -20);

                m_WeaponPart1.Texture = Game1.ZombieTemplates[0];
                m_WeaponPart1.SourceRectangle = new Rectangle(0, 447, 179, 52);
                m_WeaponPart1.Pivot = m_RightArm.Pivot;

                m_WeaponPart2.Texture = Game1.ZombieTemplates[0];
                m_WeaponPart2.SourceRectangle = new Rectangle(0, 447, 179, 52);
                m_WeaponPart2.Pivot = m_RightArm.Pivot;
            }

            if (m_CurrentWeapon is WeaponGrenade)
            {
                // With no grenades left the hand shows the empty-hand sprite; with ammo, switching
                // in resets the throw force to 0.8.
                if (m_CurrentWeapon.Ammo == 0)
                {
                    m_RightArm.SourceRectangle = new Rectangle(0, 194, 73, 30);
                    m_RightArm.Pivot = new Vector2(7, 7);
                    m_RightArm.Location = new Vector2(-22, -20);
                }
                else
                {
                    if (last != m_CurrentWeapon) m_fLaunchForce = 0.8f;

                    m_RightArm.SourceRectangle = new Rectangle(0, 140, 77, 53);
                    m_RightArm.Pivot = new Vector2(7, 33);
                    m_RightArm.Location = new Vector2(-22, -20);
                }
            }

            if (m_CurrentWeapon is WeaponMine)
            {
                if (m_CurrentWeapon.Ammo == 0)
                {
                    m_RightArm.SourceRectangle = new Rectangle(0, 194, 73, 30);
                    m_RightArm.Pivot = new Vector2(7, 7);
                    m_RightArm.Location = new Vector2(-22, -20);
                }
                else
                {
                    if (last != m_CurrentWeapon)
                    {
                        m_fLaunchForce = 0.8f;
                    }

                    m_RightArm.SourceRectangle = new Rectangle(182, 366, 71, 39);
                    m_RightArm.Pivot = new Vector2(7, 16);
                    m_RightArm.Location = new Vector2(-22, -20);
                }
            }

            if (m_CurrentWeapon is WeaponBarricade)
            {
                // Unlike grenades and mines, a barricade weapon with ammo sets the hand sprite
                // only on a real switch.
                if (m_CurrentWeapon.Ammo == 0)
                {
                    m_RightArm.SourceRectangle = new Rectangle(0, 194, 73, 30);
                    m_RightArm.Pivot = new Vector2(7, 7);
                    m_RightArm.Location = new Vector2(-22, -20);  
                }
                else
                {
                    if (last != m_CurrentWeapon)
                    {
                        m_fLaunchForce = 0.8f;

                        m_RightArm.SourceRectangle = new Rectangle(0, 194, 73, 30);
                        m_RightArm.Pivot = new Vector2(7, 7);
                        m_RightArm.Location = new Vector2(-22, -20);
                    }

                    // Takes a stored barricade from the weapon, or makes a new one when none is
                    // stored, and attaches it to the hand.
                    Barricade newBarricade = ((WeaponBarricade)m_CurrentWeapon).RemoveBarricade();
                    if (newBarricade == null) newBarricade = new Barricade();
                    SetBarricade(newBarricade);
                }
            }
        }

        private void SetBarricade(Barricade barricade)
        {
            // Detaches the old barricade's part from the head's draw list before attaching the new
            // one, so at most one is drawn with the actor.
            if (m_Barricade != barricade)
            {
                if (barricade == null)
                {
                    m_Head.RemoveDrawPart(m_Barricade.BarricadePart);
                    m_Barricade = null;
                }
                else 
                {
                    if (m_Barricade != null)
                    {
                        m_Head.RemoveDrawPart(m_Barricade.BarricadePart);
                        m_Barricade = null;
                    }                 

                    m_Barricade = barricade;
                    m_Barricade.SetGrabbed(this);
                    m_Head.AddDrawPart(m_Barricade.BarricadePart);
                }
            }
        }

        private void DrawLaunchable(Vector2 location, SpriteBatch batch, Vector2 ViewLocation)
        {
            // Simulates the throw for up to 150 steps of 0.025 seconds (3.75 seconds) from the
            // given launch point, without adding the actor's own velocity.
            if (m_fLaunchForce > 0.0f)
            {
                Matrix rightArmMat = m_RightArm.WorldTransform;
                Vector2 normalVec = new Vector2(rightArmMat.Right.X, rightArmMat.Right.Y) * (Flipped ? -1.0f : 1.0f);
                Vector2 vel = normalVec * BarricadeLaunchForce * m_fLaunchForce;
                Vector2 acc = new Vector2(0.0f, 0.0f);
                float deltaTime = 0.025f;
                float interval = 7;

                Vector2 last = location;
                Vector2 lastVec = last;
                bool bColor = false;
                for (int i = 0; i < 150; i++)
                {
                    Vector2 evalLocation = last + (vel + acc) * deltaTime;
                    // Floor hits are tested only while the path is falling, so the arc isn't cut
                    // off while it is still rising.
                    if (evalLocation.Y >= last.Y)
                    {
                        float fraction = 0;
                        Vector2 normal;
                        if (Game1.Instance.CurrentGameLevel.Collision.FloorIntersection(last, evalLocation, out fraction, out normal))
                        {
                            return;
                        }
                    }

                    // Horizontal speed loses 2.5% per step, and gravity piles up in a separate
                    // acceleration term added to the velocity.
                    vel.X -= deltaTime * vel.X;
                    acc += new Vector2(0.0f, Actor.GravityAccel) * deltaTime;
                    last = evalLocation;

                    // Draw line
                    Vector2 normal2 = evalLocation - lastVec;
                    normal2.Normalize();

                    float dist = Vector2.Distance(lastVec, evalLocation);
                    // The path is cut into 7-unit pieces that alternate drawn and skipped, each
                    // drawn piece getting a black shadow one pixel down-right.
                    while (dist >= interval)
                    {
                        Vector2 nextDash = lastVec + normal2 * interval;
                        if (bColor)
                        {
                            Game1.Instance.LineDrawer.AddLine(lastVec - ViewLocation + Vector2.One, nextDash - ViewLocation + Vector2.One, Color.Black);
                            Game1.Instance.LineDrawer.AddLine(lastVec - ViewLocation, nextDash - ViewLocation, new Color(200, 200, 200));
                        }

                        lastVec = nextDash;
                        dist -= interval;
                        bColor = !bColor;
                    }
                }
            }
        }

        public void DrawLaunchableInfo(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Throw control hints appear only with gamepad input, placed 64 units left of and 185
            // above the actor's feet.
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                if (Game1.Instance.CurrentGameLevel != null &&
                    Health > 0.0f &&
                    !Game1.Instance.CurrentGameLevel.IsLevelCompleted &&
                    !m_bZombie &&
                    !Game1.Instance.CurrentGameLevel.IsPlayerDead)
                {
                    if (
                        m_Barricade != null ||
                        (m_CurrentWeapon.Launchable && m_CurrentWeapon.Ammo > 0)
                        )
                    {
                        Vector2 location = m_Location - ViewLocation - new Vector2(64.0f, 185.0f);
                        SpriteDef grenadeThrow = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.GrenadeThrow);
                        batch.Draw(grenadeThrow.texture, (location - new Vector2(1.0f, 0.0f)), grenadeThrow.srcRect, Color.White, 
                                    0.0f, grenadeThrow.pivot, 0.5f, SpriteEffects.None, 0.0f);

                        TextureFont.WriteText((int)location.X + 25, (int)location.Y - 8, TextDict.TXT_TextThrowControl, Color.White, Vector2.One * 0.75f);

                        TextureFont.WriteText((int)location.X - 32, (int)location.Y + 22, TextDict.TXT_LaunchForceTip, Color.White, Vector2.One * 0.75f);       
                    }
                }
            }
        }

        public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
       {
            // Only a hit within the critical radius has an effect: it kills instantly, hides the
            // body, throws gibs and reports a normal death to the level.
            Vector2 delta = Location - center;
            float fDist = delta.Length();
            if (fDist < fCriticalDamageRadius)
            {
                Health = 0.0f;
                Visible = false;

                AddExplosionGibs();
                Game1.Instance.CurrentGameLevel.PlayerDead(PlayerDeadScreen.EDeadCause.DEAD_NORMAL, null, null);
            }
        }

        public void AddExplosionGibs()
        {
            const float armImpulse = 400.0f;
            const float headImpulse = 350.0f;

            // Gib directions are random within about 45°–135°; the negated sine makes them fly
            // upward in screen space.
            float fAngle = (float)Game1.Instance.Rand.NextDouble() * (float)Math.PI * 0.5f + 0.78f;
            Vector2 vel = new Vector2((float)Math.Cos(fAngle), (float)-Math.Sin(fAngle));

            fAngle = (float)Game1.Instance.Rand.NextDouble() * (float)Math.PI * 0.5f + 0.78f;
            Vector2 headVel = new Vector2((float)Math.Cos(fAngle), (float)-Math.Sin(fAngle));

            SpriteDef sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Bone01);
            // A bone flies out at 400 units per second and a skull at 350, each on its own random
            // angle.
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, vel * armImpulse, sprDef.pivot, sprDef.srcRect, sprDef.texture, true));

            SpriteDef headSprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Skull01);
            Game1.Instance.CurrentGameLevel.AddEffect(new FlyingArm(Location, headVel * headImpulse, headSprDef.pivot, headSprDef.srcRect, headSprDef.texture, true));
        }

        public void SetKillerZombie(Actor killer)
        {
            BiteSmokeEffect ef = new BiteSmokeEffect(this);
            Game1.Instance.CurrentGameLevel.AddEffect(ef);
            Game1.Instance.Audio.PlayCue("BiteGrowl");

            // The biter is stopped horizontally and its speed saved for Update to restore after
            // the conversion, and its facing is set from which side of this actor it stands on.
            m_KillerZombie = killer;
            m_fKillerTime = 0.0f;
            m_fKillerZombieXVel = m_KillerZombie.Velocity.X;
            m_KillerZombie.Velocity = new Vector2(0.0f, m_KillerZombie.Velocity.Y);
            m_KillerZombie.Flipped = m_KillerZombie.Location.X < m_Location.X;
        }

        public void MakeZombie()
        {
            // Runs only once: swaps head, body and arm to zombie sprites, resets the arm angle and
            // hides the weapon overlays; Update then makes it walk at a fixed speed.
            if(!m_bZombie)
            {
                m_bZombie = true;

                m_Head.SourceRectangle = new Rectangle(70, 0, 76, 77);
                m_Head.Pivot = new Vector2(31, 33);
                m_Head.Location = new Vector2(2, -52);
                m_Body.SourceRectangle = new Rectangle(70, 79, 58, 47);
                m_Body.Pivot = new Vector2(31, 38);
                m_RightArm.SourceRectangle = new Rectangle(187, 332, 64, 31);
                m_RightArm.Pivot = new Vector2(7, 11);
                m_RightArm.Location = new Vector2(-20, -22);   
                m_RightArm.Rotation = 0.0f;

                m_WeaponPart1.Texture = null;
                m_WeaponPart2.Texture = null;
            }
        }

        public void AddWeapon(Weapon weapon)
        {
            // Keeps at most one weapon per type: a weapon is added only when no held weapon is an
            // instance of its type.
            if (GetWeaponByClass(weapon.GetType()) == null)
            {
                m_weapons.Add(weapon);
            }
        }

        public Weapon GetWeaponByClass(Type type)
        {
            foreach (Weapon weapon in m_weapons)
            {
                // Returns the first weapon in list order that is this type or derives from it, or
                // null.
                if (type.IsInstanceOfType(weapon)) return weapon;
            }
            return null;
        }

        public Weapon GetNextWeapon(Weapon weapon)
        {
            if (weapon == null) return GetFirstWeapon();

            // Wraps forward; a weapon not in the list gives IndexOf −1, so the result is the first
            // weapon.
            int index = m_weapons.IndexOf(weapon);
            index = (index + 1) % m_weapons.Count;
            return m_weapons[index];
        }

        public Weapon GetPrevWeapon(Weapon weapon)
        {
            if (weapon == null) return GetFirstWeapon();

            // Wraps backward; a weapon not in the list gives −1, which steps to −2 and wraps to
            // the last weapon.
            int index = m_weapons.IndexOf(weapon);
            --index;
            if (index < 0) index = m_weapons.Count - 1;
            return m_weapons[index];
        }

        public Weapon GetFirstWeapon()
        {
            if (m_weapons.Count > 0) return m_weapons[0];
            return null;
        }

        public void ClearWeapons()
        {
            m_weapons.Clear();
        }
    }
}
