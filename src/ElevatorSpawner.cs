/*
 * Runs an elevator-style zombie spawner: the zombies are created up front, shown grey inside the
 * car, then released one at a time while the doors stand open. OnSpawnAboutToStart fills
 * m_Zombies. OnStartSpawn begins opening the doors (state 3), and Update moves to state 2 once
 * they are fully open. Each OnSpawnZombie moves the front zombie into the level, and
 * OnSpawnFinished closes the doors (state 4), after which Update goes to state -1. Draw paints the
 * background, the waiting zombies, the cropped doors, then the frame and the panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
	public class ElevatorSpawner : ZombieSpawner
	{
		protected SpriteDef		m_SprFrame;
		protected SpriteDef		m_SprBackground;
		protected SpriteDef		m_SprLeftDoor;
		protected SpriteDef		m_SprRightDoor;
		protected SpriteDef		m_SprPanelInactive;
		protected SpriteDef		m_SprPanelActive;

		/// <summary>
		/// Cycles from -0.15 to 0.15 while in state 1; the panel is lit during the non-negative
		/// half.
		/// </summary>
		protected float			m_fPanelBlink;
		/// <summary>
		/// Fraction of each door's width hidden: 0 is closed, 0.8 is fully open.
		/// </summary>
		protected float			m_fDoorAperture;

		/// <summary>
		/// Zombies waiting in the car, in release order; null until the first spawn starts.
		/// </summary>
		protected List<Actor>	m_Zombies;

		public ElevatorSpawner()
		{
			m_SprFrame = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01Frame);
			m_SprBackground = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01Background);
			m_SprLeftDoor = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01DoorLeft);
			m_SprRightDoor = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01DoorRight);
			m_SprPanelInactive = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01PanelInactive);
			m_SprPanelActive = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.SpawnerElevator01PanelActive);
			m_fDoorAperture = 0;
		}

		public override void Reset( )
		{
			m_fPanelBlink = 0;
			m_fDoorAperture = 0;

			// The list is created only in OnSpawnAboutToStart, so Reset can run before it exists.
			if ( m_Zombies != null )
			{
				m_Zombies.Clear( );
			}
			base.Reset( );
		}

		public override void Update( float fDeltaTime )
		{
			base.Update( fDeltaTime );

			if ( m_iState == 1 )
			{
				m_fPanelBlink += fDeltaTime;
				// When the value reaches 0.15 it jumps back to -0.15, so the panel is lit for 0.15
				// s and dark for 0.15 s.
				if ( 0.15f <= m_fPanelBlink )
				{
					m_fPanelBlink = -0.15f;
				}
			}
			else if ( m_iState == 3 )
			{
				// Opening at 2.0 per second takes 0.4 s to go from 0 to 0.8, where the value is
				// clamped and state 2 begins.
				m_fDoorAperture += (fDeltaTime * 2.0f);
				if ( 0.8f <= m_fDoorAperture )
				{
					m_fDoorAperture = 0.8f;
					GotoState( 2 );
				}
			}
			else if ( m_iState == 4 )
			{
				// Closing runs at the same rate, taking 0.4 s from 0.8 back to 0.
				m_fDoorAperture -= (fDeltaTime * 2.0f);
				if ( 0.0f >= m_fDoorAperture )
				{
					m_fDoorAperture = 0.0f;
					GotoState( -1 );
				}
			}
		}


		public override void Draw( SpriteBatch batch, Vector2 ViewLocation )
		{
			{
				Vector2 Loc =
					new Vector2(
						m_SpawnPoint.X - ViewLocation.X,
						m_SpawnPoint.Y - ViewLocation.Y
						);

				Vector2 FrameLocation = Loc - m_SprFrame.pivot;
				Vector2 BackgroundLocation = Loc - m_SprBackground.pivot;

				// The zombies are drawn after the background but before the doors, so the doors
				// hide them until they open.
				batch.Draw( m_SprBackground.texture, BackgroundLocation, m_SprBackground.srcRect, Color.White );

				if ( m_Zombies != null )
				{
					foreach ( Zombie z in m_Zombies )
					{
						z.Draw( batch, ViewLocation );
					}
				}

				// Puertas
				{
					// For example, a door 40 px wide at aperture 0.8 gives 32. The left door keeps
					// its screen position but skips 32 px of its source, so only its rightmost 8
					// px show and it seems to slide left.
					int Aperture = (int)(m_fDoorAperture * (float)m_SprLeftDoor.srcRect.Width);
					{
						Vector2 DoorLeftLoc = Loc - m_SprLeftDoor.pivot;
						batch.Draw(
							m_SprLeftDoor.texture,
							DoorLeftLoc + new Vector2(2.0f, 0.0f),
							new Rectangle( m_SprLeftDoor.srcRect.X + Aperture, m_SprLeftDoor.srcRect.Y, m_SprLeftDoor.srcRect.Width - Aperture, m_SprLeftDoor.srcRect.Height ),
							Color.White
							);
					}

					{
						int Aperture2 = (int)(m_fDoorAperture * (float)m_SprRightDoor.srcRect.Width);
						{
							// The right door shifts right by Aperture2 and is trimmed on its right
							// side, so its inner edge moves away.
							Vector2 DoorRightLoc = Loc - new Vector2( -Aperture2 + 6, m_SprRightDoor.srcRect.Height );
							batch.Draw(
								m_SprRightDoor.texture,
								DoorRightLoc,
								new Rectangle( m_SprRightDoor.srcRect.X, m_SprRightDoor.srcRect.Y, m_SprRightDoor.srcRect.Width - Aperture2, m_SprRightDoor.srcRect.Height ),
								Color.White
								);
						}

						// Panel del ascensor
						batch.Draw( m_SprFrame.texture, FrameLocation, m_SprFrame.srcRect, Color.White );

						{
							Vector2 PanelLeftLoc = FrameLocation + new Vector2( -m_SprPanelInactive.srcRect.Width + 3, 110 );
							{
								Vector2 PanelRightLoc = FrameLocation + new Vector2( m_SprFrame.srcRect.Width + m_SprPanelInactive.srcRect.Width - 7, 110 );

								// The panel is lit while the doors are open or opening, and in the
								// on half of the blink.
								bool bPanelActive = ( m_iState == 2 || m_iState == 3 || (m_iState == 1 && m_fPanelBlink >= 0.0f) );
								if ( bPanelActive )
								{
									batch.Draw( m_SprPanelActive.texture, PanelLeftLoc - new Vector2(0.5f, 0.5f), m_SprPanelActive.srcRect, Color.White, 0.0f, m_SprPanelActive.pivot, 1.0f, SpriteEffects.None, 0 );
									batch.Draw( m_SprPanelActive.texture, PanelRightLoc - new Vector2(0.5f, 0.5f), m_SprPanelActive.srcRect, Color.White, 0.0f, m_SprPanelActive.pivot, 1.0f, SpriteEffects.None, 0 );
								}
								else
								{
									batch.Draw( m_SprPanelInactive.texture, PanelLeftLoc, m_SprPanelInactive.srcRect, Color.White, 0.0f, m_SprPanelInactive.pivot, 1.0f, SpriteEffects.None, 0 );
									batch.Draw( m_SprPanelInactive.texture, PanelRightLoc, m_SprPanelInactive.srcRect, Color.White, 0.0f, m_SprPanelInactive.pivot, 1.0f, SpriteEffects.None, 0 );
								}
							}
						}
					}
				}
			}
		}

		protected override void OnSpawnAboutToStart( )
		{
			base.OnSpawnAboutToStart( );
			m_Zombies = new List<Actor>( );

			// Spawn zombies
			foreach ( SpawnRecord r in m_SpawnList )
			{
				Actor z = Spawn( r );
				// Next(50) - 25 spreads each zombie from -25 to +24 px around the spawn point.
				z.Location = m_SpawnPoint + new Vector2( Game1.Instance.Rand.Next( 50 ) - 25, 0.0f );
				z.Flipped = Game1.Instance.Rand.Next( 100 ) < 50;
				m_Zombies.Add( z );

				// Make grey
				foreach ( ActorPart p in z.ActorParts )
				{
					p.ChangeColorRecursive( Color.Gray );
				}
			}
			// Reversing puts the zombie created last at index 0, so it leaves first.
			m_Zombies.Reverse( );
		}

		protected override void OnStartSpawn( )
		{
			Game1.Instance.Audio.PlayCue( "ElevatorBell" );
			Game1.Instance.Audio.PlayCue( "ElevatorOpen" );
			GotoState( 3 );
		}

		protected override void OnSpawnFinished( )
		{
			Game1.Instance.Audio.PlayCue( "ElevatorOpen" );
			GotoState( 4 );
		}

		protected override void OnSpawnZombie( SpawnRecord r )
		{
			// The list holds one zombie per SpawnRecord, so calls to this method must not exceed
			// that count.
			Actor z = m_Zombies[0];
			m_Zombies.RemoveAt( 0 );

			// Move zombies to final position
			z.Location = m_SpawnPoint;
			foreach ( ActorPart p in z.ActorParts )
			{
				p.ChangeColorRecursive( Color.White );
			}

			Game1.Instance.CurrentGameLevel.AddActor( z );
		}
	}
}
