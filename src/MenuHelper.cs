/*
 * Draws the fixed information pages of the menus: how-to-play, throwing objects, one zombie,
 * survivors, one weapon and other games. Each method writes a title centred at y 110, wraps body
 * text with TextureFont.SplitText and writes it line by line while a running y grows, then draws
 * images from Game1.Menus, sprites and labels at fixed screen coordinates. Several pages choose
 * between two layouts by Game1.Instance.InputMethod, and the keyboard layouts also read the
 * player's key bindings from PersistentData. Text goes through the static TextureFont while images
 * go through the batch passed in, so the caller must have that batch between Begin and End, as
 * XNA's SpriteBatch requires.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class MenuHelper
	{
		/// <summary>
		/// Builds the page top-down: title, objective heading, wrapped objective text, then one of
		/// two control layouts. yTextPos carries the running position from the objective text into
		/// the two control titles, so a longer objective text pushes those titles down, while the
		/// labels after them use absolute positions and stay put.
		/// </summary>
		public static void DrawHowToPlay(SpriteBatch batch)
		{
			string m_Title = TextDict.TXT_HowToPlay;

			string m_ObjTitle = TextDict.TXT_TitleObjective;
			string m_ObjDesc = TextDict.TXT_DescObjective;

			string m_MovControlTitle = TextDict.TXT_TitleMovControls;
			string m_ShootControlTitle = TextDict.TXT_TitleShootControls;

			string m_MovLeftRight = TextDict.TXT_TextControlLeftRight;
			string m_MovJump = TextDict.TXT_TextJumpControl;
			string m_ShootPrevWpn = TextDict.TXT_TextPrevWeaponControl;
			string m_ShootNextWpn = TextDict.TXT_TextNextWeaponControl;

			string m_ShootTrigger = TextDict.TXT_TextShootControl;
			string m_ShootAim = TextDict.TXT_TextAimControl;

			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, m_Title, Color.Lime, Vector2.One * 1.25f);

			int xTextPos = 164;
			int yTextPos = 180;

			TextureFont.WriteText(xTextPos, yTextPos, m_ObjTitle, Color.Red, Vector2.One);
			// Steps past the heading plus a 16-pixel gap before the wrapped body text.
			yTextPos += TextureFont.Height + 16;

			// The wrap width leaves the same 164-pixel margin on both sides; a 1280-wide viewport
			// would give 1280 - 2 * 164 = 952 pixels.
			var m_ObjDescSplit = TextureFont.SplitText(m_ObjDesc, Game1.ViewportWidth - xTextPos * 2);
			foreach (var desc in m_ObjDescSplit)
			{
				TextureFont.WriteText(xTextPos, yTextPos, desc, Color.White, Vector2.One);
				yTextPos += TextureFont.Height;	
			}

			// Every input method other than X360_GAMEPAD falls into the keyboard layout below.
			if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
			{
				Texture2D texMov = Game1.Menus[9];
				Texture2D texShoot = Game1.Menus[10];
				Vector2 texMovPos = new Vector2(250, Game1.ViewportHeight * 0.5f - 20);
				batch.Draw(texMov, texMovPos, Color.White);
				Vector2 texShootPos = new Vector2(824, texMovPos.Y - 50);
				batch.Draw(texShoot, texShootPos, Color.White);


				yTextPos += TextureFont.Height + 10;
				// Each title is centred over its image: image x plus half its width minus half the
				// text width. An image at x 250 that is 400 wide, with a 120-wide title, gives 250
				// + 200 - 60 = 390.
				TextureFont.WriteText((int)texMovPos.X + (texMov.Width >> 1) - (TextureFont.GetTextWidth(m_MovControlTitle) >> 1), yTextPos, m_MovControlTitle, Color.Red, Vector2.One);
				TextureFont.WriteText((int)texShootPos.X + (texShoot.Width >> 1) - (TextureFont.GetTextWidth(m_ShootControlTitle) >> 1), yTextPos, m_ShootControlTitle, Color.Red, Vector2.One);
			
				// From here on, label positions are fixed screen coordinates lined up by hand with
				// the two images above, so moving an image means moving these numbers too.
				xTextPos = 164;
				yTextPos = 555;
				TextureFont.WriteText(xTextPos, yTextPos, m_MovLeftRight, Color.White, Vector2.One * 0.75f);

				xTextPos += 461;
				yTextPos = 555;
				TextureFont.WriteText(xTextPos, yTextPos, m_MovJump, Color.White, Vector2.One * 0.75f);

				// xTextPos changes relative to its last value: 164 + 461 = 625 for the jump label,
				// 625 + 471 = 1096 here, then 1096 - 400 = 696 for the previous-weapon label.
				xTextPos += 471;
				yTextPos = 338;
				TextureFont.WriteText(xTextPos, yTextPos, m_ShootNextWpn, Color.White, Vector2.One * 0.75f);

				xTextPos -= 400;
				yTextPos = 338;
				TextureFont.WriteText(xTextPos, yTextPos, m_ShootPrevWpn, Color.White, Vector2.One * 0.75f);

				xTextPos = 975;
				yTextPos = 372;
				TextureFont.WriteText(xTextPos, yTextPos, m_ShootTrigger, Color.White, Vector2.One * 0.75f);

				xTextPos = 770;
				yTextPos = 664;
				TextureFont.WriteText(xTextPos, yTextPos, m_ShootAim, Color.White, Vector2.One * 0.75f);

				xTextPos = 800;
				yTextPos = 664 + TextureFont.Height;
				// The vertical and horizontal aim lines sit at x 800, slightly right of the aim
				// label at 770. Each starts one TextureFont.Height below a fixed y, and the second
				// fixed y is 23 pixels lower than the first.
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextAimControlV, Color.White, Vector2.One * 0.75f);

				xTextPos = 800;
				yTextPos = 687 + TextureFont.Height;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextAimControlH, Color.White, Vector2.One * 0.75f);
			}
			else
			{
				Texture2D texMov = Game1.Menus[33];
				Texture2D texShoot = Game1.Menus[34];
				Vector2 texMovPos = new Vector2(150, Game1.ViewportHeight * 0.5f - 70);
				batch.Draw(texMov, texMovPos, Color.White);
				Vector2 texShootPos = new Vector2(850, Game1.ViewportHeight * 0.5f - 50);
				batch.Draw(texShoot, texShootPos, Color.White);


				// texMov's width is also read here, to centre the movement title.
				yTextPos += TextureFont.Height + 10;
				TextureFont.WriteText((int)texMovPos.X + (texMov.Width >> 1) - (TextureFont.GetTextWidth(m_MovControlTitle) >> 1), yTextPos, m_MovControlTitle, Color.Red, Vector2.One);
				TextureFont.WriteText((int)texShootPos.X + (texShoot.Width >> 1) - (TextureFont.GetTextWidth(m_ShootControlTitle) >> 1), yTextPos, m_ShootControlTitle, Color.Red, Vector2.One);
				
				xTextPos = 200;
				yTextPos = 350;
				// Each binding row writes the action label, then the bound key 370 pixels to the
				// right and 5 pixels higher, using Fonts[0] rather than TextureFont.
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_KeyMapWalkLeft + ":", Color.White, Vector2.One);
				Keys key = Game1.Instance.PersistentData.KeyMapWalkLeft;
				// Keys.None shows the dictionary's none text; any other key shows its enum name
				// from ToString.
				string keyText = (key == Keys.None) ? TextDict.TXT_KeyMapNone : key.ToString();
				// The key text is drawn twice: black first, then white 2 pixels up and left. The
				// later draw lands on top, so the black copy shows as a shadow, and the order of
				// these two calls decides which copy is in front.
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5), Color.Black);
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5) - new Vector2(2, 2), Color.White);
				yTextPos += 36;
			
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_KeyMapWalkRight + ":", Color.White, Vector2.One);
				key = Game1.Instance.PersistentData.KeyMapWalkRight;
				keyText = (key == Keys.None) ? TextDict.TXT_KeyMapNone : key.ToString();
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5), Color.Black);
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5) - new Vector2(2, 2), Color.White);
				yTextPos += 36;

				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_KeyMapJump + ":", Color.White, Vector2.One);
				key = Game1.Instance.PersistentData.KeyMapJump;
				keyText = (key == Keys.None) ? TextDict.TXT_KeyMapNone : key.ToString();
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5), Color.Black);
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5) - new Vector2(2, 2), Color.White);
				yTextPos += 36;

				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_KeyMapGrabBarricade + ":", Color.White, Vector2.One);
				key = Game1.Instance.PersistentData.KeyMapGrabBarricade;
				keyText = (key == Keys.None) ? TextDict.TXT_KeyMapNone : key.ToString();
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5), Color.Black);
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5) - new Vector2(2, 2), Color.White);
				yTextPos += 36;

				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_KeyMapLaserGuide + ":", Color.White, Vector2.One);
				key = Game1.Instance.PersistentData.KeyMapLaserGuide;
				keyText = (key == Keys.None) ? TextDict.TXT_KeyMapNone : key.ToString();
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5), Color.Black);
				batch.DrawString(Game1.Fonts[0], keyText, new Vector2(xTextPos + 370, yTextPos - 5) - new Vector2(2, 2), Color.White);
				// Rows are 36 pixels apart; the last one adds 84 instead, leaving a gap before the
				// footnote.
				yTextPos += 84;

				// The footnote gets a leading asterisk and is wrapped at 450 pixels. Its lines
				// step by a fixed 32 pixels rather than TextureFont.Height, because they are drawn
				// at 0.75 scale.
				List<string> noteText = TextureFont.SplitText("*" + TextDict.TXT_Tooltip09, 450);
				foreach (string text in noteText)
				{
					TextureFont.WriteText(xTextPos, yTextPos, text, Color.White, Vector2.One * 0.75f);
					yTextPos += 32;
				}

				xTextPos = 765;
				yTextPos = 465;

				TextureFont.WriteText(xTextPos, yTextPos, m_ShootTrigger, Color.White, Vector2.One * 0.75f);

				xTextPos = 940;
				yTextPos = 360;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextChangeWeaponControl, Color.White, Vector2.One * 0.75f);

				xTextPos = 820;
				yTextPos = 670;

				Vector2 controlPos = new Vector2(xTextPos, yTextPos);
				SpriteDef sprDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Crosshair01);
				// The crosshair is drawn with its sprite pivot as origin at controlPos, and its
				// label starts 48 pixels to the right and 8 pixels higher.
				batch.Draw(sprDef.texture, controlPos, sprDef.srcRect, Color.White, 0, sprDef.pivot, 1, SpriteEffects.None, 0);
				TextureFont.WriteText((int)controlPos.X + 48, (int)controlPos.Y - 8, TextDict.TXT_TextAimMousePointer, Color.White, Vector2.One * 0.75f);
			}
		}

		/// <summary>
		/// Draws the shared parts first (title, wrapped description, one image and three trajectory
		/// labels), then a gamepad or keyboard control image with its labels. Only the description
		/// follows a running y; everything after it uses fixed positions.
		/// </summary>
		public static void DrawThrowingObjects(SpriteBatch batch)
		{
			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_ThrowingObjects, Color.Lime, Vector2.One * 1.25f);

			int xTextPos = 164;
			int yTextPos = 172;

			List<String> descList = TextureFont.SplitText(TextDict.TXT_ThrowingObjectsDesc, Game1.ViewportWidth - xTextPos * 2);
			foreach (String desc in descList)
			{
				TextureFont.WriteText(xTextPos, yTextPos, desc, Color.White, Vector2.One);
				// Description lines step by the font height plus 3 pixels.
				yTextPos += TextureFont.Height + 3;
			}

			var texNadeThrow = Game1.Menus[24];

			// The image's top-left sits 42.5% down the viewport. Both control images below use the
			// same fraction, lifted 20 pixels, so the two pictures stay roughly level on any
			// viewport height.
			Vector2 texMelPos = new Vector2(850, Game1.ViewportHeight * 0.425f);
			batch.Draw(texNadeThrow, texMelPos, Color.White);

			xTextPos = 970;
			yTextPos = 600;
			TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectory, Color.White, Vector2.One);

			xTextPos = 1015;
			yTextPos = 465;
			TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectoryForce, Color.White, Vector2.One * 0.75f);

			xTextPos = 1170;
			yTextPos = 430;
			TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectoryAngle, Color.White, Vector2.One * 0.75f);

			if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
			{
				Texture2D texThrowingControl = Game1.Menus[23];
				Vector2 texThrowPos = new Vector2(250, Game1.ViewportHeight * 0.425f - 20);
				batch.Draw(texThrowingControl, texThrowPos, Color.White);

				xTextPos = 600;
				yTextPos = 590;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextThrowControl, Color.White, Vector2.One * 0.75f);

				xTextPos = 350;
				yTextPos = 625;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextAimControl, Color.White, Vector2.One * 0.75f);

				xTextPos = 370;
				yTextPos = 649;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextAimControlV, Color.White, Vector2.One * 0.75f);

				xTextPos = 370;
				yTextPos = 672;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextAimControlH, Color.White, Vector2.One * 0.75f);

				xTextPos = 200;
				yTextPos = 325;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextDecForceControl, Color.White, Vector2.One * 0.75f);

				xTextPos = 500;
				yTextPos = 325;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextIncForceControl, Color.White, Vector2.One * 0.75f);
			}	
			else
			{
				Texture2D texThrowingControl = Game1.Menus[35];
				Vector2 texThrowPos = new Vector2(350, Game1.ViewportHeight * 0.425f - 20);
				batch.Draw(texThrowingControl, texThrowPos, Color.White);

				xTextPos = 280;
				yTextPos = 460;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextThrowControl, Color.White, Vector2.One * 0.75f);

				xTextPos = 240;
				yTextPos = 585;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectoryControl, Color.White, Vector2.One);

				xTextPos = 260;
				yTextPos = 620;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectoryControlV, Color.White, Vector2.One * 0.75f);

				xTextPos = 260;
				yTextPos = 645;
				TextureFont.WriteText(xTextPos, yTextPos, TextDict.TXT_TextTrajectoryControlH, Color.White, Vector2.One * 0.75f);
			}			
		}

		/// <summary>
		/// Draws one zombie entry from a TZombieTable row: name as title, the image picked by
		/// data.ZombieImage, wrapped description and a coloured threat-level word.
		/// </summary>
		public static void DrawZombieInfo(TZombieTable data, SpriteBatch batch)
		{
			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, data.Name, Color.Lime, Vector2.One * 1.25f);

			Vector2 texZombiePos = new Vector2(300, Game1.ViewportHeight * 0.625f) + data.ImageOffset;
			// The origin is the image's bottom centre, so texZombiePos marks where that bottom
			// centre lands; ImageOffset shifts each image individually. The image is mirrored
			// horizontally.
			batch.Draw(Game1.Menus[data.ZombieImage], texZombiePos, null, Color.White, 0, new Vector2(Game1.Menus[data.ZombieImage].Width >> 1, Game1.Menus[data.ZombieImage].Height), 1.0f, SpriteEffects.FlipHorizontally, 0);
		
			int posY = 220;
			List<String> descList = TextureFont.SplitText(data.ZombieDesc, 800);
			foreach (String desc in descList)
			{			
				TextureFont.WriteText(575, posY, desc, Color.White, Vector2.One);
				posY += TextureFont.Height + 7;
			}

			// A 32-pixel gap separates the description from the threat-level line.
			posY += 32;
			TextureFont.WriteText(575, posY, TextDict.TXT_ZombieThreatLevel, Color.White, Vector2.One);
			// The level word starts 10 pixels after the label's measured width, so it follows the
			// label whatever its translated length.
			int levelW = 575 + 10 + TextureFont.GetTextWidth(TextDict.TXT_ZombieThreatLevel);

			// Four separate checks cover levels 0 to 3; any other value writes the label with no
			// level word after it.
			if (data.ZombieThreatLevel == 0)
				TextureFont.WriteText(levelW, posY, TextDict.TXT_ZombieThreatLevelLow, new Color(0, 200, 0), Vector2.One);
			if (data.ZombieThreatLevel == 1)
				TextureFont.WriteText(levelW, posY, TextDict.TXT_ZombieThreatLevelModerate, new Color(200, 100, 0), Vector2.One);
			if (data.ZombieThreatLevel == 2)
				TextureFont.WriteText(levelW, posY, TextDict.TXT_ZombieThreatLevelHigh, new Color(200, 0, 0), Vector2.One);
			if (data.ZombieThreatLevel == 3)
				TextureFont.WriteText(levelW, posY, TextDict.TXT_ZombieThreatLevelExtreme, Color.Red, Vector2.One);
		}

		public static void DrawSurvivorsInfo(SpriteBatch batch)
		{
			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_Survivors, Color.Lime, Vector2.One * 1.25f);

			int xLeft = 575;
			int yPos = 220;

			List<String> descList = TextureFont.SplitText(TextDict.TXT_SurvivorsDesc, 800);
			foreach (String desc in descList)
			{
				TextureFont.WriteText(xLeft, yPos, desc, Color.White, Vector2.One);
				yPos += TextureFont.Height + 7;
			}

			Vector2 texZombiePos = new Vector2(330, Game1.ViewportHeight * 0.625f);
			// The image is anchored at its bottom centre like the zombie images, but is not
			// mirrored.
			batch.Draw(Game1.Menus[25], texZombiePos, null, Color.White, 0, new Vector2(Game1.Menus[25].Width >> 1, Game1.Menus[25].Height), 1.0f, SpriteEffects.None, 0);
		}

		/// <summary>
		/// Draws one weapon entry: name, reward sprite, ammo icon and count, the key that equips
		/// it, and a wrapped description that barricade weapons replace with their own text and
		/// extra images.
		/// </summary>
		public static void DrawWeaponInfo(TWeaponTable data, SpriteBatch batch)
		{
			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, data.Instance.Name, Color.Lime, Vector2.One * 1.25f);
			
			SpriteDef sprDef = Game1.Instance.SpriteDict.GetSprDef(data.Instance.RewardSpr);
			batch.Draw(sprDef.texture, new Vector2(270, 256), sprDef.srcRect, Color.White, 0, sprDef.pivot, 1, SpriteEffects.None, 0);

			// The same ammo icon is drawn black at 1.37 scale, then white at 1.25 scale, both
			// around the source rectangle's centre. The larger black copy shows as an outline
			// around the white one.
			batch.Draw(Game1.MiscTextures[0], new Vector2(270, 400), data.Instance.WeaponAmmoSrcRect, Color.Black, 0, new Vector2(data.Instance.WeaponAmmoSrcRect.Width >> 1, data.Instance.WeaponAmmoSrcRect.Height >> 1), 1.37f, SpriteEffects.None, 0);
			batch.Draw(Game1.MiscTextures[0], new Vector2(270, 400), data.Instance.WeaponAmmoSrcRect, Color.White, 0, new Vector2(data.Instance.WeaponAmmoSrcRect.Width >> 1, data.Instance.WeaponAmmoSrcRect.Height >> 1), 1.25f, SpriteEffects.None, 0);

			TextureFont.WriteText(190, 470, TextDict.TXT_WeaponAmmo, Color.Red, Vector2.One);
			// A negative Ammo shows the infinite text. Otherwise the count shown is DefaultAmmo
			// times the game's multiplier, truncated by the int cast: 30 * 1.5 = 45, and 33 * 0.9
			// = 29.7 shows 29.
			if (data.Instance.Ammo < 0)
			{
				TextureFont.WriteText(190 + TextureFont.GetTextWidth(TextDict.TXT_WeaponAmmo) + 32, 470, TextDict.TXT_WeaponAmmoInfinite, Color.White, Vector2.One);
			}
			else
			{
				int ammo = (int)(data.Instance.DefaultAmmo * Game1.Instance.WeaponAmmoMultiplier);
				TextureFont.WriteText(190 + TextureFont.GetTextWidth(TextDict.TXT_WeaponAmmo) + 32, 470, ammo.ToString(), Color.White, Vector2.One);
			}

			// Searches WeaponTable for the entry whose Instance equals data.Instance under ==;
			// only the first match is used, and with no match no equip-key line is drawn.
			for (int i = 0; i < Game1.Instance.WeaponTable.Count; i++)
			{
				if (data.Instance == Game1.Instance.WeaponTable[i].Instance) 
				{
					TextureFont.WriteText(190, 470 + 38, TextDict.TXT_WeaponEquipKey, Color.White, Vector2.One);

					// The table index i is reused to index KeyMapWeapons, so that array's order
					// must match WeaponTable's order.
					string keyText = TextDict.GeKeyText(Game1.Instance.PersistentData.KeyMapWeapons[i]);
					int keyPosX = 190 + TextureFont.GetTextWidth(TextDict.TXT_WeaponEquipKey) + 16;
					// Same shadow technique as the key bindings: black 2 pixels right and down
					// from the white text.
					batch.DrawString(Game1.Fonts[0], keyText, new Vector2(keyPosX + 2, 470 + 38 - 4), Color.Black);
					batch.DrawString(Game1.Fonts[0], keyText, new Vector2(keyPosX, 470 + 38 - 6), Color.White);
					break;
				}
			}

			bool barricade = data.Instance is WeaponBarricade;
			int xLeft = 535;
			int yPos = 220;

			// For barricades, string.Format fills the dictionary text with the grab key's Keys
			// enum name, so an unbound key appears as "None" here rather than the dictionary's
			// none text.
			List<String> descList = TextureFont.SplitText((barricade) ? string.Format(TextDict.TXT_WeaponBarricadeDescKey, Game1.Instance.PersistentData.KeyMapGrabBarricade.ToString())  : data.Description, 840);
			foreach (String desc in descList)
			{
				TextureFont.WriteText(xLeft, yPos, desc, Color.White, Vector2.One);
				yPos += TextureFont.Height + 8;
			}

			if (barricade)
			{
				// Only the gamepad layout gets the button icon at its fixed spot.
				if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
					Game1.Instance.DrawButtonY(new Vector2(1224, 302), 0.5f, Color.White, batch);

				SpriteDef bricadeSprite = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.BarricadeImg01);
				batch.Draw(bricadeSprite.texture, new Vector2(750, 440), bricadeSprite.srcRect, Color.White, 0, bricadeSprite.pivot, 1, SpriteEffects.None, 0);
				TextureFont.WriteText(790, 455, TextDict.TXT_BarricadeHealth, Color.White, Vector2.One * 0.75f);

				// The second barricade text starts at a fixed y 540 rather than continuing from
				// the first description's yPos.
				yPos = 540;
				descList = TextureFont.SplitText(TextDict.TXT_WeaponBarricadeDesc2, 840);
				foreach (String desc in descList)
				{
					TextureFont.WriteText(xLeft, yPos, desc, Color.White, Vector2.One);
					yPos += TextureFont.Height + 7;
				}
			}
		}

		/// <summary>
		/// Draws the title and one image whose bottom centre sits at the horizontal middle, 82.5%
		/// down the viewport.
		/// </summary>
		public static void DrawOtherGames(SpriteBatch batch)
		{
			TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_OtherGames, Color.Lime, Vector2.One * 1.25f);

			int posX = Game1.ViewportWidth >> 1;
			float posY = Game1.ViewportHeight * 0.825f;

			batch.Draw(Game1.Menus[32], new Vector2(posX, posY), null, Color.White, 0, new Vector2(Game1.Menus[32].Width>>1, Game1.Menus[32].Height), 1, SpriteEffects.None, 0);
		}
	}
	
}
