/*
 * Builds a soldier zombie from six textured parts; head and left arm are attached under the body,
 * while the body, right arm and both shoes are added to the actor. Each frame, Update sways head,
 * body and arms on sine waves, moves the shoes around a circle for a walking step, and bobs the
 * body. A bullet hit sets damage angles on parts, swaps in a damaged head image for 0.15 seconds,
 * and adds blood effects. Radial damage scales from full strength inside a critical radius down to
 * zero at the outer radius. Two subclasses only add a weapon reward with 2 ammo.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
	public class ZombieSoldier : Zombie
	{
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
		/// Holds the last vertical bob that was applied, so Update can move the body by the
		/// difference between frames.
		/// </summary>
		protected float m_fPrevBodyOffset;
		protected float m_fLeftArmSinOffset;
		protected float m_fRightArmSinOffset;

		/// <summary>
		/// Seconds left to show the damaged head image. ApplyBulletHit sets it and Update counts it
		/// down.
		/// </summary>
		protected float m_fDamageHeadTime;
		protected Rectangle m_DamageHeadSrcRect;

		public ZombieSoldier()
			: base()
		{
			m_moneyReward = 12;

			m_fCollisionHeight = 96;

			m_bSphereOrigin = new Vector2(0, -48);
			m_bSphereRadius = 56;

			// All six parts take their images from the same ZombieTemplates entry; each picks its
			// own region with its source rectangle.
			int texId = 2;

			// Create Right shoe
			m_RightShoe = new ActorPart();
			m_RightShoe.Texture = Game1.ZombieTemplates[texId];
			m_RightShoe.SourceRectangle = new Rectangle(0, 129,25,13);
			m_RightShoe.Pivot = new Vector2(14, 1);
			m_RightShoe.Location = new Vector2( 0-14, -13);
			AddPart( m_RightShoe );

			// Create Right Arm
			m_RightArm = new ActorPart();
			m_RightArm.Texture = Game1.ZombieTemplates[texId];
			m_RightArm.SourceRectangle = new Rectangle(0, 174,60,31);
			m_RightArm.Pivot = new Vector2(52, 6);
			m_RightArm.Location = new Vector2( -6, -48);
			AddPart( m_RightArm );

			// Create Body
			m_Body = new ActorPart();
			m_Body.Texture = Game1.ZombieTemplates[texId];
			m_Body.SourceRectangle = new Rectangle(0, 74, 55, 55);
			m_Body.Pivot = new Vector2(23, 38);
			m_Body.Location = new Vector2(0, -20);
			// The body collision box is placed from the pivot: x = 23, y = 38-8 = 30, size 56 by
			// 45.
			m_Body.Collision.Add( new Rectangle(
				(int)m_Body.Pivot.X,
				(int)m_Body.Pivot.Y-8,
				56, 45 ) );
			m_Body.DamagePerHit = 15;
			AddPart( m_Body );

			// Create Head
			m_Head = new ActorPart();
			m_Head.Texture = Game1.ZombieTemplates[texId];
			m_Head.SourceRectangle = new Rectangle(0, 0, 71, 74);
			m_Head.Pivot = new Vector2(38, 52);
			m_Head.Location = new Vector2(0-10, -30);
			// The head box is at x = 38, y = 52-20 = 32, size 62 by 54.
			m_Head.Collision.Add( new Rectangle(
				(int)m_Head.Pivot.X,
				(int)m_Head.Pivot.Y-20,
				62, 54 ) );
			m_Head.DamagePerHit = 15;
			// Head and left arm are attached as children of the body, not added to the actor
			// directly.
			m_Body.AddChildPart( m_Head );

			// Create Left Arm
			m_LeftArm = new ActorPart();
			m_LeftArm.Texture = Game1.ZombieTemplates[texId];
			m_LeftArm.SourceRectangle = new Rectangle(0, 143,60,31);
			m_LeftArm.Pivot = new Vector2(52, 6);
			m_LeftArm.Location = new Vector2(0+14, -16);
			m_Body.AddChildPart( m_LeftArm );

			// Create Left shoe
			m_LeftShoe = new ActorPart();
			m_LeftShoe.Texture = Game1.ZombieTemplates[texId];
			m_LeftShoe.SourceRectangle = new Rectangle(0, 129,25,13);
			m_LeftShoe.Pivot = new Vector2(14, 1);
			m_LeftShoe.Location = new Vector2( 0+16, -13);
			AddPart( m_LeftShoe );

			// Random start phases in [0, 5) make head and body sway differ between soldiers. Arm
			// and shoe phases start at 0.
			m_fHeadSinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;
			m_fBodySinOffset = (float)Game1.Instance.Rand.NextDouble() * 5;

			m_fDamageHeadTime = 0;
			// The damaged head image is 143 pixels to the right in the same texture, at the same
			// 71 by 74 size as the normal head.
			m_DamageHeadSrcRect = new Rectangle(0+143, 0,71,74);
		}

		public override void Update(float fDeltaTime)
		{
			// Once health is zero or below, the animation freezes because the step is zeroed.
			// base.Update still receives the real delta through tempTime.
			float tempTime = fDeltaTime;
			if ( Health <= 0 )
				fDeltaTime = 0;

			// Head and body advance at 4 radians per second with amplitude 0.1; the arms below use
			// 6 per second with amplitude 0.15.
			m_fHeadSinOffset += fDeltaTime * 4;
			m_Head.Rotation = (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

			m_fBodySinOffset += fDeltaTime * 4;
			m_Body.Rotation = (float)Math.Sin(m_fBodySinOffset) * 0.1f;

			m_fLeftArmSinOffset += fDeltaTime * 6;
			m_LeftArm.Rotation = (float)Math.Sin(m_fLeftArmSinOffset) * 0.15f;
			m_fRightArmSinOffset += fDeltaTime * 6;
			m_RightArm.Rotation = (float)Math.Sin(m_fRightArmSinOffset) * 0.15f;

			m_fShoeSinOffset += fDeltaTime * 10;
			// The shoe moves on a circle of radius 6. Math.Min keeps y at or below -13. At phase
			// 3π/2 the offset is (0, -6), so y = -19. At phase π/2 the offset is (0, 6), so y
			// stays at -13.
			Vector2 offset = new Vector2( (float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6;
			m_LeftShoe.Location = new Vector2(16 + offset.X, Math.Min(-13 + offset.Y, -13));
			// The shoe tilts only while offset.Y <= 0, which is the half of the circle where y is
			// not clamped at -13.
			if ( offset.Y <= 0 )
				m_LeftShoe.Rotation = -offset.X * 0.05f;
			else
				m_LeftShoe.Rotation = 0;

			// The right shoe follows the same circle half a turn (π) out of phase, so the two feet
			// alternate.
			float offsetRad = m_fShoeSinOffset + (float)Math.PI;
			offset = new Vector2( (float)-Math.Cos(offsetRad), (float)Math.Sin(offsetRad)) * 6;
			m_RightShoe.Location = new Vector2(-14 + offset.X, Math.Min(-13 + offset.Y, -13));
			if ( offset.Y <= 0 )
				m_RightShoe.Rotation = -offset.X * 0.05f;
			else
				m_RightShoe.Rotation = 0;

			// Apply '>_>' offset
			float curBodyOffset = (float)Math.Sin(m_fShoeSinOffset * 2) * 3;
			// The bob runs at twice the step frequency with amplitude 3. Only the change since the
			// last frame is added, so the offset never builds up in Location. For example, going
			// from 0 to 3 moves the body 3, and going back to 0 moves it -3.
			m_Body.Location += new Vector2(0, curBodyOffset - m_fPrevBodyOffset);
			m_fPrevBodyOffset = curBodyOffset;

			// Because fDeltaTime is 0 after death, a flash that is running then stops counting
			// down. When the timer crosses zero, the normal head rectangle is restored.
			if ( m_fDamageHeadTime > 0 )
			{
				m_fDamageHeadTime -= fDeltaTime;
				if ( m_fDamageHeadTime <= 0 )
					m_Head.SourceRectangle = new Rectangle(0, 0, 71, 74);
				else
					m_Head.SourceRectangle = m_DamageHeadSrcRect;
			}

			base.Update(tempTime);
		}

		public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
		{
			// A dead soldier takes no further radial damage, impulse or splatter.
			if ( Health > 0 )
			{
				Vector2 offset = Location - center;
				float length = offset.Length();
				offset.Normalize();

				// Strength falls off linearly past the critical radius. With critical 50, radius
				// 150 and length 100, amount is 1 - 50/100 = 0.5. That gives 50 damage and an
				// impulse of 400 along -Y.
				float amount = 1.0f;
				if ( length > fCriticalDamageRadius )
					amount = 1.0f - MathHelper.Clamp( (length-fCriticalDamageRadius) / (fDamageRadius-fCriticalDamageRadius), 0, 1);

				m_Impulse += new Vector2( 0, -1 ) * 800 * amount;
				float damage = 100 * amount;
				m_fHealth -= damage;

				m_Head.DamageAngle = 1.25f;
				m_Body.DamageAngle = 0.5f;
				m_RightArm.DamageAngle = 1.0f;

				Game1.Instance.CurrentGameLevel.AddSplatterEffect( new BloodSplatter( Location - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f ) );

				// Only full strength (within the critical radius) removes the soldier and adds
				// gibs. A weaker blast that still kills goes to state 1 and calls Die without
				// removal.
				if ( amount >= 1 )
				{
					Die();
					m_bRemoveFromWorld = true;
					AddExplosionGibs();
					Game1.Instance.CurrentGameLevel.AddSplatterEffect( new BigBloodSplatter( Location - new Vector2(0, 8+8*(float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor ) );
				}
				else
				if ( Health <= 0 )
				{
					GotoState(1);
					Die();
				}
			}
		}
		public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
		{
			if ( Health > 0 )
			{
				// Health is checked again after the base call to decide whether this hit killed
				// the soldier.
				base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);

				if ( part == m_Head )
				{
					m_Head.DamageAngle = 1.25f;
				}
				else
				{
					m_Body.DamageAngle = 0.5f;
					m_RightArm.DamageAngle = 1.0f;
				}
				// Any hit restarts the 0.15-second damaged head image, whichever part was struck.
				m_fDamageHeadTime = 0.15f;

				Game1.Instance.Audio.PlayBloodCue();
				Game1.Instance.Audio.PlayZombieHitCue();
				Game1.Instance.CurrentGameLevel.AddSplatterEffect( new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1.0f) );
				Game1.Instance.CurrentGameLevel.AddEffect( new BloodExplosion(impactLocation, Game1.ZombieBloodColor1, Game1.ZombieBloodColor2) );
				if ( Health <= 0 )
				{
					GotoState(1);
					// A killing hit sets velocity to (impactDirection.X * 300, 450).
					Velocity = new Vector2(impactDirection.X, 1.5f) * 300;
					Die();
				}
			}
		}

		public override Type GetKillClass()
		{
			// The subclasses below do not override this, so mine and grenade soldiers also report
			// ZombieSoldier.
			return typeof(ZombieSoldier);
		}
	}

	public class ZombieSoldierMine : ZombieSoldier
	{
		public ZombieSoldierMine()
		{
			m_weaponReward = new WeaponMine();
			// Ammo is set on the reward after it is constructed, replacing whatever WeaponMine
			// starts with.
			m_weaponReward.Ammo = 2;
		}
	}

	public class ZombieSoldierGrenades : ZombieSoldier
	{
		public ZombieSoldierGrenades()
		{
			m_weaponReward = new WeaponGrenade();
			// Ammo is set on the reward after it is constructed, replacing whatever WeaponGrenade
			// starts with.
			m_weaponReward.Ammo = 2;
		}
	}
}
