/*
 * Moves a spinning, pulsing projectile in a straight line and ends it at the first hit on the
 * player, on level geometry or on a zombie. Each Update advances Location by Velocity, animates
 * the single sprite part and runs the hit tests. On a hit it plays a cue and adds a SplitExplosion
 * effect. m_LastLocation keeps the previous frame's position, so the level test sweeps the
 * distance travelled during the frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace ZombieP
{
	public class SplitActor : Actor
	{
		protected ActorPart m_SplitPart;
		protected float m_fSinOffset;

		protected Vector2 m_LastLocation;

		protected bool m_bFirstUpdate = true; //kinda hack to avoid collision with launching zombie first update

		public SplitActor()
			: base()
		{

			//Init Actor Parts
			m_SplitPart = new ActorPart();
			m_SplitPart.Texture = Game1.MiscTextures[0];
			m_SplitPart.SourceRectangle = new Rectangle(444,0, 51, 50);
			m_SplitPart.Pivot = new Vector2(25, 25);
			AddPart(m_SplitPart);

			Game1.Instance.Audio.PlayCue("Split");
		}

		public override void Update(float fDeltaTime)
		{
			Location += Velocity * fDeltaTime;

			//Jiggle Part
			m_fSinOffset += fDeltaTime * 13f;
			// Adds a sine-shaped amount, at most 0.025, to both scale axes each frame; the phase
			// advances 13 radians a second, and the rotation 8.
			m_SplitPart.Scale += Vector2.One * (float)Math.Sin(m_fSinOffset) * 0.025f;

			m_SplitPart.Rotation += fDeltaTime * 8f;

			if (!m_bRemoveFromWorld)
			{
				//collision with player (this is necessary to avoid first-frame-fast-bullets collision)
				if (Game1.Instance.CurrentGameLevel.Player.Health > 0f)
				{

					Vector2 playerLocation = Game1.Instance.CurrentGameLevel.Player.Location;
					Vector2 playerEnd = playerLocation - new Vector2(0, Game1.Instance.CurrentGameLevel.Player.CollisionHeight);
					// Takes the squared distance from the centre to the player's vertical
					// collision segment, from the feet up by CollisionHeight; below 576 means
					// within 24 pixels.
					float fSqDist = MathUtils.SqDistPointSegment(playerLocation, playerEnd, Location);

					if (fSqDist < 576f)
					{
						m_bRemoveFromWorld = true;
						Game1.Instance.CurrentGameLevel.Player.ApplyRadialDamage(100f, 100f, Game1.Instance.CurrentGameLevel.Player.Location);
					}
				}
				
				
				
				//To avoid stopping firstframe where location==lastlocation
				if (!m_bFirstUpdate)
				{

					
					Actor hitActor = null;
					float t = 0f;
					Vector2 p = Vector2.Zero;
					Vector2 direction = Velocity;
					direction.Normalize();
					// A true result from this level sweep ends the projectile, and the zombie
					// checks are then skipped.
					bool stopBullet = Game1.Instance.CurrentGameLevel.GrenadeIntersection(this, m_LastLocation, m_Location, out t, out p, out hitActor);

					if (stopBullet)
					{
						m_bRemoveFromWorld = true;
					}
					else
					{
						//check collision with actors.
						foreach (Actor act in Game1.Instance.CurrentGameLevel.Actors)
						{

							// Excludes ZombieClown, WormSection and any zombie whose
							// DrawCoordinator is a FerriWheelActor.
							if (act.Health > 0f && act.Visible && (act is Zombie) && !(act is ZombieClown) && !(act is WormSection)
								&& !(act.DrawCoordinator is FerriWheelActor))
							{
								Vector2 actBase = act.Location;
								Vector2 actTop = actBase - new Vector2(0, act.CollisionHeight);

								float fSqDist = MathUtils.SqDistPointSegment(actBase, actTop, Location);

								// The loop does not stop on a hit, so every zombie within 24
								// pixels this frame takes damage.
								if (fSqDist < 576f)
								{
									m_bRemoveFromWorld = true;
									((Zombie)act).ApplyRadialDamage(100f, 100f, act.Location);
								}
							}
						}
					}


				}
				//End of first frame hack
			}

			if (m_bRemoveFromWorld)
			{
				Game1.Instance.Audio.PlayCue("SplitHit");

				SplitExplosion exp = new SplitExplosion(this.Location, new Color(1.0f, 1f, 1f), new Color(0.75f, 0.75f, 0.75f));
				Game1.Instance.CurrentGameLevel.AddEffect(exp);
			}


			foreach (ActorPart part in m_Parts)
				part.Update(fDeltaTime);

			m_bFirstUpdate = false;
			// Stored after the tests so that the next frame's sweep starts from here.
			m_LastLocation = m_Location;

		}


	}
}
