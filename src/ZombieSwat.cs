/*
 * Defines a shielded zombie built from articulated sprite parts: shoes, a right arm and a body on
 * the actor, with the left arm, head and shield attached to the body. Update animates a head and
 * body sway, a circular walk cycle for two shoes half a turn apart, and a vertical body bob. It
 * also swaps the head sprite while a hit flash lasts. Bullets on the shield give sparks and a
 * ricochet with no blood, and other hits flash and bleed. Radial damage falls off between the
 * critical and outer radius, and a zombie inside the critical radius is gibbed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace ZombieP
{
public class ZombieSwat: Zombie
{
	protected ActorPart			m_Head;
	protected ActorPart			m_Body;
	protected ActorPart			m_LeftArm;
	protected ActorPart			m_RightArm;

	protected ActorPart			m_LeftShoe;
	protected ActorPart			m_RightShoe;

	protected ActorPart			m_Shield;

	//Head animation vars
	protected float				m_fHeadSinOffset;
	protected float				m_fBodySinOffset = 0;
	protected float				m_fShoeSinOffset = 0;
	/// <summary>
	/// The last body bob applied, so Update can move the body by the change only.
	/// </summary>
	protected float				m_fPrevBodyOffset = 0;

	/// <summary>
	/// Seconds left showing the hurt head sprite.
	/// </summary>
	protected float				m_fDamageHeadTime = 0;

	public ZombieSwat()
	{
		m_moneyReward = 50;
		m_fCollisionHeight = 96;
		m_bSphereOrigin = new Vector2(0, -48);
		m_bSphereRadius = 56;

		int texIndex = 3;

		//Right shoe part
		m_RightShoe = new ActorPart();
		m_RightShoe.Texture = Game1.ZombieTemplates[texIndex];
		m_RightShoe.SourceRectangle = new Rectangle(60, 105, 27, 15);
		m_RightShoe.Pivot = new Vector2(16, 3);
		m_RightShoe.Location = new Vector2(0, -13);
		AddPart(m_RightShoe);

		//Right Arm
		m_RightArm = new ActorPart();
		m_RightArm.Texture = Game1.ZombieTemplates[texIndex];
		m_RightArm.SourceRectangle = new Rectangle(0, 183, 73, 29);
		m_RightArm.Pivot = new Vector2(61, 7);
		m_RightArm.Location = new Vector2(5, -48);
		AddPart(m_RightArm);

		//Body
		m_Body = new ActorPart();
		m_Body.Texture = Game1.ZombieTemplates[texIndex];
		m_Body.SourceRectangle = new Rectangle(89, 82, 60, 60);
		m_Body.Pivot = new Vector2(24, 42);
		m_Body.Location = new Vector2(0, -24);
		m_Body.Collision.Add(new Rectangle((int)m_Body.Pivot.X + 5, (int)m_Body.Pivot.Y - 8, 56, 45));
		m_Body.DamagePerHit = 4;
		AddPart(m_Body);

		//Left Arm
		m_LeftArm = new ActorPart();
		m_LeftArm.Texture = Game1.ZombieTemplates[texIndex];
		m_LeftArm.SourceRectangle = new Rectangle(0, 150, 73, 29);
		m_LeftArm.Pivot = new Vector2(61, 7);
		m_LeftArm.Location = new Vector2(12, -22);
		// The left arm, head and shield are children of the body part rather than of the actor.
		m_Body.AddChildPart(m_LeftArm);


		//Head
		m_Head = new ActorPart();
		m_Head.Texture = Game1.ZombieTemplates[texIndex];
		m_Head.SourceRectangle = new Rectangle(177, 0, 84, 77);
		m_Head.Pivot = new Vector2(43, 61);
		m_Head.Location = new Vector2(-10, -36);
		m_Head.Collision.Add(new Rectangle((int)m_Head.Pivot.X + 10, (int)m_Head.Pivot.Y - 22, 62, 64));
		m_Head.DamagePerHit = 4;
		m_Body.AddChildPart(m_Head);


		//Left shoe part
		m_LeftShoe = new ActorPart();
		m_LeftShoe.Texture = Game1.ZombieTemplates[texIndex];
		m_LeftShoe.SourceRectangle = new Rectangle(60, 105, 27, 15);
		m_LeftShoe.Pivot = new Vector2(16, 3);
		m_LeftShoe.Location = new Vector2(16, -13);
		AddPart(m_LeftShoe);

		//Shield
		m_Shield = new ActorPart();
		m_Shield.Texture = Game1.ZombieTemplates[texIndex];
		m_Shield.SourceRectangle = new Rectangle(151, 82, 35, 103);
		m_Shield.Pivot = new Vector2(23, 23);
		m_Shield.Location = new Vector2(-38, -55);
		m_Shield.Collision.Add(new Rectangle((int)m_Shield.Pivot.X - 10, (int)m_Shield.Pivot.Y + 25, 16, 110));
		// Shield hits carry no damage per hit; ApplyBulletHit handles them as ricochets.
		m_Shield.DamagePerHit = 0;
		m_Body.AddChildPart(m_Shield);

		
		// Random starting phases, so several of these zombies do not sway in step.
		m_fHeadSinOffset = (float)(Game1.Instance.Rand.NextDouble()*5.0);
		m_fBodySinOffset = (float)(Game1.Instance.Rand.NextDouble()*5.0);

		
	}

	public override void Update(float fDeltaTime)
	{
		float deltatime = fDeltaTime;

		// A dead zombie's animation freezes because the local delta is zeroed, while base.Update
		// still gets the real delta kept in deltatime.
		if (Health <= 0)
			fDeltaTime = 0;

		//Head oscilation
		m_fHeadSinOffset	+= fDeltaTime * 4.0f;
		m_Head.Rotation		= (float)Math.Sin(m_fHeadSinOffset) * 0.1f;

		m_fBodySinOffset	+= fDeltaTime * 4.0f;
		m_Body.Rotation		= (float)Math.Sin(m_fBodySinOffset) * 0.1f;

		m_fShoeSinOffset	+= fDeltaTime * 10.0f;
		// The left shoe moves on a circle of radius 6. Math.Min keeps it from dropping below its
		// rest height of -13, so it runs flat along the ground for half of each cycle.
		Vector2 shoeOffset	= new Vector2((float)-Math.Cos(m_fShoeSinOffset), (float)Math.Sin(m_fShoeSinOffset)) * 6.0f;
		m_LeftShoe.Location = new Vector2(16 + shoeOffset.X, Math.Min(-13f + shoeOffset.Y, -13.0f));

		#region Shoes movement
		// The shoe tilts only while lifted, with offset Y at or below zero; on the ground it lies
		// flat.
		if (shoeOffset.Y <= 0.0f)
		{
			m_LeftShoe.Rotation = -shoeOffset.X * 0.05f;
		}
		else
        {	
			m_LeftShoe.Rotation = 0.0f;
        }
		// The right shoe runs half a turn (π) behind, so one shoe is lifted while the other is on
		// the ground.
		float rightShoe = m_fShoeSinOffset + (float)Math.PI;
		shoeOffset			= new Vector2((float)-Math.Cos(rightShoe), (float)Math.Sin(rightShoe)) * 6.0f;
		m_RightShoe.Location= new Vector2(-5 + shoeOffset.X, Math.Min(-13f + shoeOffset.Y, -13.0f));

		if (shoeOffset.Y <= 0.0f)
		{
			m_RightShoe.Rotation = -shoeOffset.X * 0.05f;
		}
        else
        {
			m_RightShoe.Rotation = 0.0f;
        }

        #endregion
        // The bob runs at twice the step rate with amplitude 3, and only the change is added.
        // Going from 0 to 3 moves the body by 3, then going from 3 to 1 moves it by -2, so the
        // body never drifts.
        float bodyOffset		= (float)Math.Sin(m_fShoeSinOffset * 2) * 3;
		m_Body.Location			+= new Vector2(0, bodyOffset - m_fPrevBodyOffset);
		m_fPrevBodyOffset		= bodyOffset;

		//Damage timer
		if (m_fDamageHeadTime > 0)
		{
			m_fDamageHeadTime	-= fDeltaTime;
			// When the timer runs out the normal head sprite returns; until then the hurt sprite
			// is shown.
			if (m_fDamageHeadTime <= 0.0f)
			{
				m_Head.SourceRectangle = new Rectangle(177, 0, 84, 77);
			}
			else
			{
				m_Head.SourceRectangle = new Rectangle(189, 80, 85, 77);
			}
		}

		base.Update(deltatime);
	}


    /// <summary>
    /// Damage is full inside the critical radius and falls linearly to zero at the outer radius.
    /// With radii 50 and 150, a zombie 100 units away gets a factor of 0.5, 50 damage and an upward
    /// impulse of 800·0.5 = 400.
    /// </summary>
    public override void ApplyRadialDamage(float fCriticalDamageRadius, float fDamageRadius, Vector2 center)
	{
		if (Health <= 0)
			return;

		Vector2 diff = Location - center;
		float distance = diff.Length();
		diff.Normalize();
		float damageFactor = 1.0f;
        if (distance > fCriticalDamageRadius)
        {
			damageFactor = 1.0f - MathHelper.Clamp((distance - fCriticalDamageRadius) / (fDamageRadius - fCriticalDamageRadius), 0, 1);
		}

		//Add impulse
		m_Impulse += new Vector2(0, -1) * 800f * damageFactor;

		float damage = 100 * damageFactor;
		m_fHealth -= damage;
		m_Head.DamageAngle = 1.25f;
		m_Body.DamageAngle = 0.5f;

		//Add blood effect
		Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(Location - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1));

		// A full factor, reached only at or inside the critical radius, gibs the zombie and
		// removes it at once. Otherwise the zombie dies only if its health ran out.
		if (damageFactor >= 1)
		{
			Die();
			m_bRemoveFromWorld = true;
			AddExplosionGibs();

			Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BigBloodSplatter(Location - new Vector2(0, 8 + 8 * (float)Game1.Instance.Rand.NextDouble()), Game1.ZombieBloodSplatterColor));
		}
		else
        {
			if (Health <= 0)
			{
                GotoState(1);
				Die();
			}
		}

    }

    /// <summary>
    /// Dead zombies ignore bullets. base.ApplyBulletHit runs first, and the health check at the end
    /// runs after it.
    /// </summary>
    public override void ApplyBulletHit(ActorPart part, Vector2 impactLocation, Vector2 impactDirection, float fDamageMultiplier)
    {
        //Player can't hurt enemies if they are already dead
        if (Health <= 0)
            return;

        base.ApplyBulletHit(part, impactLocation, impactDirection, fDamageMultiplier);

		if (part == m_Shield)
		{
			// The ricochet points back against the shot, tilted upward by 0.5, then normalised.
			// The spark point lies up to 16 units past the impact along the shot and is converted
			// into shield-local space for the spark effect.
			Vector2 rebound = -impactDirection + new Vector2(0, -0.5f);
			rebound.Normalize();
			Vector2 worldImpact = impactLocation + impactDirection * (float)Game1.Instance.Rand.NextDouble() * 16;
			Vector2 localImpact = m_Shield.WorldToLocal(worldImpact);
			Game1.Instance.CurrentGameLevel.AddEffect(new SparkEffect(localImpact,
																		m_Shield,
																		2.0f,
																		20,
																		Color.WhiteSmoke));

			Game1.Instance.CurrentGameLevel.AddEffect(new BullectImpactEffect(10,
																			worldImpact,
																			rebound,
																			1.0f,
																			Color.WhiteSmoke,
																			1.0f,
																			200,
																			300,
																			3.0f));
			Game1.Instance.Audio.PlayRicochetMetalCue();
		}
        else
        {

			// Head hits tilt the head more than body hits tilt the body; both start the 0.15 s
			// hurt-head flash.
			if (part == m_Head)
			{
				m_Head.DamageAngle = 1.25f;
			}
			else
			{
				m_Body.DamageAngle = 0.5f;
			}
			m_fDamageHeadTime = 0.15f;
			//Blood sound
			Game1.Instance.Audio.PlayBloodCue();
			Game1.Instance.Audio.PlayZombieHitCue();

			//Add blood effect
			Game1.Instance.CurrentGameLevel.AddSplatterEffect(new BloodSplatter(impactLocation - new Vector2(0, 8), Game1.ZombieBloodSplatterColor, 1));
			Game1.Instance.CurrentGameLevel.AddEffect(new BloodExplosion(impactLocation,
																		Game1.ZombieBloodColor1,
																		Game1.ZombieBloodColor2));
		}

		if (Health <= 0)
		{
            // On death the corpse is thrown along the shot's horizontal direction scaled by 300,
            // with a Y velocity of 450.
            GotoState(1);
			Velocity = new Vector2(impactDirection.X, 1.5f) * 300;

			Die();
		}

    }


	/// <summary>
	/// Reports this class as the kill type.
	/// </summary>
	public override Type GetKillClass()
	{
		return typeof(ZombieSwat);
	}
}

} //ZombieP
