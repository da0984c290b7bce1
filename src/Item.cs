/*
 * Pickups that fall under gravity, settle on the level floor and, for ammo pickups, top up the
 * picker's matching weapon. Item.Update moves by velocity, probes the floor each frame, and then
 * either accelerates downward or snaps to the floor and halves its velocity. AmmoItem builds a
 * sprite with two spinning ribbon parts, credits ammo in PickItem, and once Picked is set its
 * Update grows and fades the sprite for 0.4 s before flagging it for removal from the world.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Item : Actor
    {
        /// <summary>
        /// Set by PickItem; AmmoItem.Update reads it to start the fade-out.
        /// </summary>
        protected bool m_bPicked;
        public bool Picked                               { get { return m_bPicked; } }

        public virtual void PickItem(Veldetor picker)     { m_bPicked = true; }

        public override void Update(float fDeltaTime)
        {
            Location += m_Velocity * fDeltaTime;
        
            float fFloorY = 0;
            Vector2 floorNormal = Vector2.Zero;
            // Tests a segment from 64 units above the item down to its location; fFloorY is used
            // below only when this reports a hit.
            m_bOnFloor = Game1.Instance.CurrentGameLevel.Collision.PlayerFloorIntersection(Location - new Vector2(0, 64), Location, out fFloorY, out floorNormal);
            if (!m_bOnFloor)
            {
                m_fGravityVel += GravityAccel * fDeltaTime;
                Location += new Vector2(0, m_fGravityVel * fDeltaTime);
            }
            else
            {
                // Shifts the item vertically by (fFloorY - 1) * 64, truncated to whole pixels;
                // e.g. fFloorY 0.75 moves it by -16.
                Location += new Vector2(0, (int)((fFloorY - 1) * 64));
                m_fGravityVel = 0;
                // Each floor contact halves velocity, so 300 becomes 150 and then 75; the bounce
                // cue plays only while the halved speed still exceeds 100.
                m_Velocity -= m_Velocity * 0.5f;
                if (m_Velocity.Length() > 100)
                    Game1.Instance.Audio.PlayCue("ItemBounce");
            }
        }
    }

    public class AmmoItem : Item
    {
        protected ActorPart         m_part;
        protected ActorPart         m_ribbonA;
        protected ActorPart         m_ribbonB;
        protected Weapon            m_weapon;

        protected float             m_fPickedTime;
        protected float             m_fRibbonSinOffset;

        /// <summary>
        /// srcRect picks the pickup sprite from the first misc texture; both ribbons sit half its
        /// height above the origin (the shift applies to the negated height, so a 65-pixel sprite
        /// gives -33).
        /// </summary>
        public AmmoItem(Weapon weapon, Rectangle srcRect)
        {
            m_weapon                = weapon;

            m_ribbonA               = new ActorPart();
            m_ribbonA.Texture       = Game1.MiscTextures[0];
            m_ribbonA.SourceRectangle = new Rectangle(622, 0, 192, 192);
            m_ribbonA.Pivot         = new Vector2(96, 96);
            m_ribbonA.Location      = new Vector2(0, -srcRect.Height >> 1);
            m_ribbonA.Scale         = Vector2.One;
            m_ribbonA.Color         = new Color(255, 255, 200);
            AddPart(m_ribbonA);

            m_ribbonB               = new ActorPart();
            m_ribbonB.Texture       = Game1.MiscTextures[0];
            m_ribbonB.SourceRectangle = new Rectangle(818, 0, 192, 192);
            m_ribbonB.Pivot         = new Vector2(96, 96);
            m_ribbonB.Location      = new Vector2(0, -srcRect.Height >> 1);
            m_ribbonB.Scale         = Vector2.One;
            // Ribbon B's tint is derived from ribbon A's with a 0.5 factor, so changing A's colour
            // changes both.
            m_ribbonB.Color         = MathUtils.CreateColor(m_ribbonA.Color, 0.5f);
            AddPart(m_ribbonB);

            m_part                  = new ActorPart();
            m_part.Texture          = Game1.MiscTextures[0];
            m_part.SourceRectangle  = srcRect;
            m_part.Pivot            = new Vector2(33, 52);
            AddPart(m_part);

            // The pickup sphere sits 25 units above the origin; PickItem also uses its radius to
            // place the reward text above the item.
            m_bSphereOrigin         = new Vector2(0, -25);
            m_bSphereRadius         = 32;
        }

        public override void PickItem(Veldetor picker)
        {
            base.PickItem(picker);

            m_fPickedTime           = 0;
            // Matches by the pickup weapon's runtime type; if the picker has none, a new one is
            // created through a parameterless constructor with zero ammo, so the amount below is
            // added either way.
            Weapon oldWeapon        = picker.GetWeaponByClass(m_weapon.GetType());
            if (oldWeapon == null)
            {
                oldWeapon           = (Weapon)Activator.CreateInstance(m_weapon.GetType());
                oldWeapon.Ammo      = 0;
                picker.AddWeapon(oldWeapon);
            }

            if (oldWeapon != null)
            {
                // Records whether the weapon was empty before the top-up, so an empty current
                // weapon is re-selected once it has ammo.
                bool bMucCero       = oldWeapon.Ammo == 0;
                oldWeapon.Ammo      += m_weapon.Ammo;
                if (bMucCero && picker.CurrentWeapon == oldWeapon)
                    picker.SetCurrentWeapon(oldWeapon);
                // E.g. a non-launchable weapon named Shotgun carrying 8 ammo yields "Shotgun
                // ammo(+8)"; launchable weapons leave out " ammo".
                string rewardString = m_weapon.Name;
                if (!m_weapon.Launchable)
                    rewardString += " ammo";
                rewardString += "(+"+ m_weapon.Ammo.ToString()+")";
                Game1.Instance.CurrentGameLevel.AddText(new AmmoRewardText(rewardString, Location - new Vector2(0, m_bSphereRadius)));
                Game1.Instance.Audio.PlayCue("Reload");
            }
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            m_ribbonA.Rotation      += fDeltaTime;
            m_ribbonB.Rotation      += fDeltaTime;

            // Ribbons spin at 1 radian per second and pulse between 0.75 and 0.85 scale, about
            // every 1.26 seconds.
            m_fRibbonSinOffset      += fDeltaTime*5;
            m_ribbonA.Scale         = (0.8f + (float)Math.Sin(m_fRibbonSinOffset)*0.05f)*Vector2.One;
            m_ribbonB.Scale         = (0.8f + (float)Math.Sin(m_fRibbonSinOffset) * 0.05f) * Vector2.One;

            if (m_bPicked)
            {
                // At 2.5 per second the timer passes 1 after 0.4 s; meanwhile the sprite grows
                // from 1x toward 2x as its factor falls to 0, and the ribbons go fully
                // transparent.
                m_fPickedTime += fDeltaTime*2.5f;
                m_part.Scale    = Vector2.One*(1 + m_fPickedTime);
                m_part.Color    = MathUtils.CreateColor(Color.White, Math.Max(1 - m_fPickedTime, 0));
                m_ribbonA.Color = new Color(0, 0, 0, 0);
                m_ribbonB.Color = new Color(0, 0, 0, 0);

                if (m_fPickedTime > 1)
                    m_bRemoveFromWorld = true;
            }
        }
    }
}
