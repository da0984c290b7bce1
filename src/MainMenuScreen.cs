using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Security.Principal;

#if WINDOWS_PHONE
using System.Windows;
#endif

namespace ZombieP
{
	//
	// Clase MainMenuScreen
	//
	public class MainMenuScreen : Screen
	{
		public class TCloud
		{
			public SpriteDef	spr;
			public Vector2		speed;
			public Vector2		location;
		}

		protected int						m_iStage;
		protected float						m_fOptionScaleSinOffset;
		protected float						m_fSpawnZombieTime;
		protected float						m_fPressStartSinOffset;
		protected int						m_iLastZid = -1;

		protected PlayerIndex				m_TempPlayerIndex;

		protected List<Zombie>				m_Zombies;
		protected List<string>				m_Options;

		protected int						m_iCloudIndex;
		protected float						m_fTimeToCloud;
		protected List<TCloud>				m_Clouds;
		protected List<SpriteDef>			m_CloudSpr;

		protected SpriteDef					m_sprShadow;
		protected SpriteDef					m_sprSplatter;

		public MainMenuScreen( bool bPlayerLogged )
		{
			m_bBaseInputEnabled = false;
			m_bClosed = false;

			m_Zombies = new List<Zombie>( );
			m_Options = new List<string>( );

			m_TempPlayerIndex = Game1.Instance.ControllingPlayer;

			Game1.Instance.Audio.FadeInGameCategory( );
			Game1.Instance.Audio.FadeInMenuCategory( );
			Game1.Instance.Audio.PlayMusic( "MusicGameOver" );

			m_sprShadow = Game1.Instance.SpriteDict.GetSprDef( SpriteDict.ZombieShadow01 );
			m_sprSplatter = Game1.Instance.SpriteDict.GetSprDef( SpriteDict.MenuSplatter01 );

			m_iCloudIndex = 0;
			m_CloudSpr = new List<SpriteDef>( );
			m_CloudSpr.Add( Game1.Instance.SpriteDict.GetSprDef( SpriteDict.Cloud01 ) );
			m_CloudSpr.Add( Game1.Instance.SpriteDict.GetSprDef( SpriteDict.Cloud02 ) );
			m_Clouds = new List<TCloud>( );

			SpawnCloud( (Game1.ViewportWidth>>1)-128*3 );

			if ( !bPlayerLogged )
			{
#if WINDOWS
				OnPlayerLogIn( m_TempPlayerIndex );
				GotoState( 1 );
#else
				GotoState( 0 );
#endif
			}
			else
			{
				GotoState( 1 );
			}
		}

		public override bool Update( float fDeltaTime )
		{
			m_fPressStartSinOffset += fDeltaTime * 5.0f;

			m_fTimeToCloud -= fDeltaTime;
			if ( m_fTimeToCloud <= 0.0f )
			{
				m_fTimeToCloud = 60.0f + (float)(Game1.Instance.Rand.NextDouble()*15);
				SpawnCloud( Game1.ViewportWidth );
			}

			for ( int i=0; i<m_Clouds.Count; )
			{
				TCloud cloud = m_Clouds[i];

				cloud.location += cloud.speed * fDeltaTime;
				if ( cloud.location.X < -cloud.spr.srcRect.Width )
				{
					m_Clouds.RemoveAt( i );
				}
				else
				{
					++i;
				}
			}

			m_fSpawnZombieTime -= fDeltaTime;
			if ( m_fSpawnZombieTime <= 0.0f )
			{
				m_fSpawnZombieTime = 5.0f + (float)(Game1.Instance.Rand.NextDouble()*7);
				AddZombie( );
			}

			for ( int i=0; i<m_Zombies.Count; )
			{
				Zombie z = m_Zombies[i];
				z.Location += new Vector2( 60, 0.0f )*fDeltaTime;

				if ( z.Location.X > 1600.0f )
				{
					m_Zombies.RemoveAt( i );
				}
				else
				{
					++i;
					z.Update( fDeltaTime );

					if ( z is ZombieHeavy )
					{
						ZombieHeavy Heavy = ((ZombieHeavy)z);

						// No balancear
						Heavy.m_LeftArm.Rotation = 0.0f;
						Heavy.m_RightArm.Rotation = Heavy.m_Body.Rotation * 1.5f;
					}
				}
			}

			if ( m_iStage == 0 )
			{
				CheckStart( );
			}

			UpdateScreenInput( fDeltaTime );
			return( base.Update( fDeltaTime ) );
		}

		public override void Draw( SpriteBatch batch )
		{
			batch.Draw( Game1.Menus[0], Vector2.Zero, Color.White );

			Vector2 VcrSize = new Vector2( Game1.Menus[12].Width, Game1.Menus[12].Height );
			
			batch.Draw(
				Game1.Menus[ 12 ],
				new Vector2( 1056, 672 ) + VcrSize * 0.5f,
				null,
				Color.White,
				0.25f,
				VcrSize * 0.5f,
				1f,
				SpriteEffects.None,
				0f );

			int offset = 58;
			Rectangle src = new Rectangle( m_sprSplatter.srcRect.X, m_sprSplatter.srcRect.Y + offset, m_sprSplatter.srcRect.Width, m_sprSplatter.srcRect.Height - offset);
			batch.Draw( m_sprSplatter.texture, new Vector2(380, 574 + offset), src, Color.White, 0.0f, m_sprSplatter.pivot, 1.0f, SpriteEffects.None, 0 );

			foreach ( TCloud cloud in m_Clouds )
			{
				batch.Draw( cloud.spr.texture, cloud.location, cloud.spr.srcRect, MathUtils.CreateColor( Color.White, 0.7f ) );
			}

			batch.Draw( Game1.Menus[5], new Vector2( 0, 207 ), Color.White );
			batch.Draw( Game1.Menus[4], new Vector2( ( Game1.ViewportWidth >> 1 ) - 290, 25 ), Color.White );

			foreach ( Zombie z in m_Zombies )
			{
				batch.Draw(
					m_sprShadow.texture,
					z.Location - new Vector2( 0, 5 ),
					m_sprShadow.srcRect,
					MathUtils.CreateColor( Color.White, 1.0f ),
					0.0f,
					m_sprShadow.pivot,
					1.0f,
					SpriteEffects.None,
					0
					);

				z.Draw( batch, Vector2.Zero );
			}

			Vector2 CenterPos = new Vector2( ( Game1.ViewportWidth >> 1 ), 0.6f * Game1.ViewportHeight );

			float fOptionAlpha;

			const int iOptionOffsetYPC = 64;
			const int iTextSpacing = 36;

			if ( m_iStage == 0 )
			{
				fOptionAlpha = (float)Math.Abs( Math.Sin( m_fPressStartSinOffset ) );

				TextureFont.WriteTextCentered( (int)CenterPos.X, (int)CenterPos.Y + iOptionOffsetYPC * 2, m_Options[0], MathUtils.CreateColor( Color.White, fOptionAlpha ), new Vector2( 1, 1 ) );
			}
			else if ( m_iStage == 3 )
			{
				DrawMessageBox( TextDict.TXT_NoProfileWarning, Color.White, 0, SpriteDict.MsgBoxIcon01, true, batch );
			}
			else if ( m_iStage == 4 )
			{
				DrawMessageBox( TextDict.TXT_NewGameWarning, Color.White, 0, SpriteDict.MsgBoxIcon01, true, batch );
			}
			else if ( m_iStage == 6 )
			{
				DrawMessageBox( TextDict.TXT_NoPurchasePrivileges, Color.White, 1, SpriteDict.MsgBoxIcon01, true, batch );
			}
			else if ( m_iStage == 7 )
			{
				TextureFont.WriteTextCentered( (int)CenterPos.X, (int)CenterPos.Y + 70, TextDict.TXT_SelectDifficulty, Color.Gray, Vector2.One );

				int y = 115;
				DrawMenuOptionsWithMouseCheck( m_Options, (int)CenterPos.X, (int)CenterPos.Y, ref y, iTextSpacing, m_iCurrentOption, true );

				if ( m_iCurrentOption == 0 )
				{
					TextureFont.WriteTextCentered( (int)CenterPos.X, (int)CenterPos.Y + y+10, TextDict.TXT_DifficultyEasyDesc, Color.Gray, Vector2.One * 0.75f );
				}
				else
				{
					TextureFont.WriteTextCentered( (int)CenterPos.X, (int)CenterPos.Y + y+10, TextDict.TXT_DifficultyNormalDesc, Color.Gray, Vector2.One * 0.75f );
				}
			}
			else
			{
				int y = 78;
				DrawMenuOptionsWithMouseCheck( m_Options, (int)CenterPos.X, (int)CenterPos.Y, ref y, iTextSpacing, m_iCurrentOption, true );
			}

			if ( m_iStage == 1 )
			{
				// Menú principal
				DrawSelectButton( batch );
			}
			else if ( m_iStage == 2 || m_iStage == 7 )
			{
				// Menú continuar
				DrawSelectBackButton( batch );
			}
			if ( m_iStage == 1 || m_iStage == 2)
			{
				if ( Game1.Instance.IsTrialMode )
				{
					DrawPurchaseButton( batch );
				}
			}

			batch.Draw( Game1.Menus[36], new Vector2( 1200, 32), Color.White );
		}

		private void SpawnCloud( float X )
		{
			TCloud cloud = new TCloud( );

			cloud.spr = m_CloudSpr[m_iCloudIndex];
			m_iCloudIndex = ( m_iCloudIndex + 1 ) % m_CloudSpr.Count;

			cloud.location = new Vector2( X, 216 + (float)Game1.Instance.Rand.NextDouble( ) * 64 );
			cloud.speed = new Vector2( -10, 0 );
			m_Clouds.Add( cloud );
		}

		#region Manejo de estados

		private void GotoState( int stage )
		{
			m_iStage = stage;

			m_Options.Clear();
			ResetInputStatus();

			if ( m_iStage == 0 )
			{
				Game1.Instance.PlayerLogOut( );
				m_Options.Add( TextDict.TXT_PressStart );
			}
			else if ( m_iStage == 1 )
			{
				m_Options.Add( Game1.Instance.IsTrialMode ? TextDict.TXT_PlayDemo : TextDict.TXT_PlayGame );
				m_Options.Add( TextDict.TXT_Score );
				m_Options.Add( TextDict.TXT_Notebook );
				m_Options.Add( TextDict.TXT_Options );
				m_Options.Add( TextDict.TXT_Credits );
				m_Options.Add( TextDict.TXT_Exit );
			}
			else if ( m_iStage == 2 )
			{
				if ( Game1.Instance.PersistentData.CurrentLevel > 0 )
				{
					string Difficulty = Game1.Instance.PersistentData.Difficulty == 0 ? TextDict.TXT_DifficultyNormal : TextDict.TXT_DifficultyEasy;

					m_Options.Add( TextDict.TXT_Continue + " (" + Difficulty + ")" );
					m_Options.Add( TextDict.TXT_NewGame );
				}
				else
				{
					GotoState( 7 );
				}
			}
			else if ( m_iStage == 7 )
			{
				m_Options.Add( TextDict.TXT_DifficultyEasy );
				m_Options.Add( TextDict.TXT_DifficultyNormal );
				m_iCurrentOption = 1;
			}
		}

		private void AddZombie( )
		{
			int ZombieId = Game1.Instance.Rand.Next( 5 );
			while ( ZombieId == m_iLastZid )
			{
				ZombieId = Game1.Instance.Rand.Next( 5 );
			}
			m_iLastZid = ZombieId;

			Zombie z = null;
			switch ( ZombieId )
			{
				case 0:
					z = new ZombieBase( );
					break;

				case 1:
					z = new ZombieWorker( );
					break;

				case 2:
					z = new ZombieSoldier( );
					break;

				case 3:
					z = new ZombieHeavy( );
					break;

				case 4:
					z = new ZombieSwat( );
					break;
			}

			z.Location = new Vector2( -128, 516 );
			z.Flipped = true;
			z.NavigationEnabled = false;
			z.PlayTalkSound = false;
			m_Zombies.Add( z );
		}

		#endregion

		#region Handling de input de Screen

		public override bool OnSelectPressed( )
		{
			if ( m_iStage == 0 )
			{
				return( false );
			}
			else if ( m_iStage == 1 )
			{
				if ( m_iCurrentOption == 0 )
				{
					// Continuar o empezar partida
					GotoState( 2 );
				}
				else if ( m_iCurrentOption == 3 )
				{
					m_bClosed = true;
					Game1.Instance.OpenScreen( new OptionsScreen( true ) );
				}
				else if ( m_iCurrentOption == 1 )
				{
					m_bClosed = true;
					Game1.Instance.OpenScreen( new ScoreScreen( ) );
				}
				else if ( m_iCurrentOption == 2 )
				{
					m_bClosed = true;
					Game1.Instance.OpenScreen( new NotebookScreen( true ) );
				}
				else if ( m_iCurrentOption == 4 )
				{
					m_bClosed = true;
					Game1.Instance.OpenScreen( new CreditsScreen( false ) );
				}
				else if ( m_iCurrentOption == 5 )
				{
					// Salir
					m_bClosed = true;
					if ( Game1.Instance.IsTrialMode )
					{
						Game1.Instance.OpenScreen( new MarketingScreen( true ) );
					}
					else
					{
						Game1.Instance.Exit( );
					}

					return false;
				}
			}
			else if ( m_iStage == 2 )
			{
				if ( m_iCurrentOption == 1 )
				{
					if ( Game1.Instance.PersistentData.CurrentLevel > 0 )
					{
						GotoState( 4 );
						Game1.Instance.Audio.PlayCue( "MenuWarning" );
						return false;
					}
					else
					{
						GotoState( 7 );
					}
				}
				else if ( m_iCurrentOption == 0 )
				{
					m_bClosed = true;
					Game1.Instance.ContinueGame( );
				}
			}
			else if ( m_iStage == 3 )
			{
				OnPlayerLogIn( m_TempPlayerIndex );
			}
			else if ( m_iStage == 4 )
			{
				GotoState( 7 );
			}
			else if ( m_iStage == 6 )
			{
				GotoState( 1 );
				return true;
			}
			else if ( m_iStage == 7 )
			{
				if ( m_iCurrentOption == 0 )
				{
					Game1.Instance.PersistentData.Difficulty = 1;
					OnNewGame( );
				}
				else if ( m_iCurrentOption == 1 )
				{
					Game1.Instance.PersistentData.Difficulty = 0;
					OnNewGame( );
				}
			}

			return true;
		}

		public override bool OnBackPressed( )
		{
			if ( m_iStage != 1 )
			{
				if ( m_iStage == 2 )
				{
					GotoState( 1 );
					return true;
				}
				else if ( m_iStage == 3 )
				{
					GotoState( 0 );
					return true;
				}
				else if ( m_iStage == 4 )
				{
					GotoState( 2 );
					return true;
				}
				else if ( m_iStage == 7 )
				{
					GotoState( 1 );
					return true;
				}
			}
			return false;
		}

		public override bool OnXPressed( )
		{
			return false;
		}

		public override void OnUpPressed( )
		{
			// The message boxes (stages 3, 4 and 6) list no options.
			if ( m_iStage == 1 || m_iStage == 2 || m_iStage == 7 )
			{
				m_iCurrentOption--;
				if ( m_iCurrentOption < 0 )
				{
					m_iCurrentOption = ( m_Options.Count - 1 );
				}
			}
		}

		public override void OnDownPressed( )
		{
			if ( m_iStage == 1 || m_iStage == 2 || m_iStage == 7 )
			{
				m_iCurrentOption = ( m_iCurrentOption + 1 ) % m_Options.Count;
			}
		}

		private void CheckStart( )
		{
			if ( Game1.Instance.InputMethod == Game1.EInputMethod.KEYB_MOUSE )
			{
				KeyboardState State = Keyboard.GetState( );
				if ( State.IsKeyDown( Keys.Enter ) || State.IsKeyDown( Keys.Space ) )
				{
					Game1.Instance.Audio.PlayCue( "MenuOk" );
#if WINDOWS
					OnPlayerLogIn( PlayerIndex.One );
#else
					GotoState( 1 );
#endif
					return;
				}
			}
			else
			{
				for ( int i=0; i<=(int)PlayerIndex.Four; ++i )
				{
					PlayerIndex idx = (PlayerIndex)i;
					GamePadState State = GamePad.GetState( idx );
					if ( State.Buttons.Start == ButtonState.Pressed )
					{
						Game1.Instance.Audio.PlayCue( "MenuOk" );
						OnPlayerLogIn( idx );
						return;
					}
				}
			}
		}

		private void OnPlayerLogIn( PlayerIndex PlayerIndex )
		{
			m_TempPlayerIndex = PlayerIndex;
			Game1.Instance.ControllingPlayer = m_TempPlayerIndex;

#if WINDOWS_PHONE
			string PlayerName = "Player";
#else
			string PlayerName = "Player";
			PlayerName = Environment.UserName;

			string username = PlayerName;

			string[] parts = username.Split(@"\".ToCharArray());
			if (parts.Length > 1)
			{
				PlayerName = parts[1];
			}
#endif

			if ( Game1.Instance.PlayerLogIn( PlayerIndex, PlayerName ) )
			{
				GotoState( 1 );
			}
		}

		private void OnNewGame( )
		{
			m_bClosed = true;
			Game1.Instance.NewGame( );
		}

		#endregion
	}
}
