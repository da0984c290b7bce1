/*
 * Runs a scrolling credits screen. The constructor stacks title images, text blocks and one sprite
 * into a list, placing each entry below the one before it by that entry's GetOffset height. Update
 * moves the entries up, ten times faster while down is held, and drops each one once it is far
 * above the screen. When the sprite reaches its stop height, it stays there and the entries after
 * it stop moving. The time it spends stopped starts a bumper car loop: drive right, wait, drive
 * left, wait, repeat. An engine cue fades in while the car drives, fades out while it waits, and
 * sparks appear at random intervals.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    public class CreditsScreen : Screen
    {
        /// <summary>
        /// Seconds added up while the stop-at-height entry is held in place; it is read only to
        /// leave bumper car state 0 once it passes 0.1.
        /// </summary>
        protected float m_fStopTime = 0;
        /// <summary>
        /// Counts up while the car drives; after it passes 2 it is reset to a random value in [0,
        /// 1.75), so sparks come about 0.25 to 2 seconds apart.
        /// </summary>
        protected float m_fSparksTime = 0;

        /// <summary>
        /// Wait timer for states 2 and 4; every state change sets it back to zero.
        /// </summary>
        protected float m_fBumperCarTime = 0;
        /// <summary>
        /// 0 waits for the credits to stop, 1 drives right, 2 waits off the right edge, 3 drives
        /// left, 4 waits off the left edge and then goes back to 1.
        /// </summary>
        protected int m_BumperCarState = 0;

        /// <summary>
        /// Kept in layout order, because Update stops moving every entry that comes after one held
        /// at its stop height.
        /// </summary>
        protected List<TCreditData> m_Credits;

        protected ZombieBumperCar m_BumperCar;
        /// <summary>
        /// Spark effects; each is removed when its Update returns false, and all are cleared when
        /// the screen ends.
        /// </summary>
        protected List<FXEffect> m_Effects;

        /// <summary>
        /// Created on the first entry into a driving state and kept through later waits, where it
        /// is only faded; it is stopped and set to null when the screen ends.
        /// </summary>
        protected Cue m_EngineSound;
        /// <summary>
        /// Rises by 0.15 per second while driving and falls by 0.25 per second otherwise, clamped
        /// to 0..0.9; from 0 it takes 6 seconds to reach 0.9.
        /// </summary>
        protected float m_fEngineVolume;

        /// <summary>
        /// Base credit entry: a position that Update moves up and Draw draws at, plus an optional
        /// height where scrolling holds it.
        /// </summary>
        public class TCreditData
        {
            public TCreditData(Vector2 loc)
            {
                location = loc;
                bStopAtHeight = false;
            }

            public bool bStopAtHeight;
            public Vector2 location;
            public float fStopHeight;

            /// <summary>
            /// Vertical space the entry takes; the constructor adds it to the running position to
            /// place the next entry. It is zero here, so an entry of this base type would share its
            /// position with the next one.
            /// </summary>
            public virtual Vector2 GetOffset()
            {
                return Vector2.Zero;
            }

            /// <summary>
            /// Update only holds the entry once bStop is true and its Y drops below fValue.
            /// </summary>
            public void StopAtHeight(bool bStop, float fValue)
            {
                bStopAtHeight = bStop;
                fStopHeight = fValue;
            }
        }

        /// <summary>
        /// Image entry, drawn centered on its location at the given scale.
        /// </summary>
        public class TCreditDataTitle : TCreditData
        {
            public TCreditDataTitle(Vector2 loc, Texture2D tex, float s)
                : base(loc)
            {
                texture = tex;
                scale = s;
            }

            public float scale;
            public Texture2D texture;

            /// <summary>
            /// Reserves three quarters of the scaled height; for example, a texture 200 high at
            /// scale 0.75 moves the next entry down 112.5.
            /// </summary>
            public override Vector2 GetOffset()
            {
                return new Vector2(0, (texture.Height * scale) * 0.75f);
            }
        }

        /// <summary>
        /// Red title plus lines; lines and colors are parallel lists that AddText keeps the same
        /// length, and Draw indexes colors by line position.
        /// </summary>
        public class TCreditDataText : TCreditData
        {
            public TCreditDataText(Vector2 loc, string _title)
                : base(loc)
            {
                title = _title;
                lines = new List<string>();
                colors = new List<Color>();
            }

            public string title;
            public List<string> lines;
            public List<Color> colors;

            public void AddText(string text)
            {
                AddText(text, Color.White);
            }

            public void AddText(string text, Color color)
            {
                lines.Add(text);
                colors.Add(color);
            }

            /// <summary>
            /// Matches Draw: the title row takes font height plus 16, each line takes font height
            /// plus 8, and 64 pads before the next block. With a font height of 20 and 3 lines that
            /// is 36 + 84 + 64 = 184.
            /// </summary>
            public override Vector2 GetOffset()
            {
                Vector2 off = new Vector2(0, TextureFont.Height + 16);

                off += new Vector2(0, lines.Count * (TextureFont.Height + 8) + 64);

                return off;
            }
        }

        /// <summary>
        /// Entry that draws one sprite definition's source rectangle, centered on its location.
        /// </summary>
        public class TCreditDataSprite : TCreditData
        {
            public TCreditDataSprite(Vector2 loc, SpriteDef def, float s)
                : base(loc)
            {
                Sprite = def;
                scale = s;
            }

            public float scale;
            public SpriteDef Sprite;

            /// <summary>
            /// Same three-quarter rule as the title entry, using the source rectangle's height.
            /// </summary>
            public override Vector2 GetOffset()
            {
                return new Vector2(0, (Sprite.srcRect.Height * scale) * 0.75f);
            }
        }

        /// <summary>
        /// With bZeroOffset true the first entry starts 128 below the bottom of the viewport,
        /// otherwise at Y 600. The layout is worked out only here: start collects each entry's
        /// GetOffset, so changing a block's line count or an image's scale moves every later entry.
        /// </summary>
        public CreditsScreen(bool bZeroOffset)
        {
            m_bClosed = false;
            ResetInputStatus();

            m_Effects = new List<FXEffect>();

            m_BumperCar = new ZombieBumperCar();
            m_BumperCar.ShowHealth = false;
            m_BumperCar.NavigationEnabled = false;
            m_BumperCar.PlayTalkSound = false;

            // State 0 only resets the timers; it doesn't place the car or start the engine cue.
            SetBumperCarState(0);  

            // Every entry is centered horizontally on half the viewport width.
            Vector2 start = new Vector2(Game1.ViewportWidth >> 1, bZeroOffset ? Game1.ViewportHeight + 128.0f : 600);
            
            m_Credits = new List<TCreditData>();
            TCreditDataTitle title1 = new TCreditDataTitle(start, Game1.Menus[4], 0.75f);
            m_Credits.Add(title1);
            start += title1.GetOffset();

            TCreditDataTitle title2 = new TCreditDataTitle(start, Game1.Menus[36], 1.0f);
            m_Credits.Add(title2);
            start += title2.GetOffset();

            // Pulls the next text block 16 up, closer to the title above it.
            start -= new Vector2(0, 16);

            TCreditDataText urlData = new TCreditDataText(start, "");
            urlData.AddText("www.veldetorgames.example");

            m_Credits.Add(urlData);
            start += urlData.GetOffset();

            TCreditDataText designerData = new TCreditDataText(start, TextDict.TXT_CreditsTitle01);
            designerData.AddText(TextDict.TXT_CreditsVeldetor);
            m_Credits.Add(designerData);
            start += designerData.GetOffset();

            TCreditDataText testingData = new TCreditDataText(start, TextDict.TXT_CreditsTesting);
            testingData.AddText(TextDict.TXT_CreditsTestingA);
            m_Credits.Add(testingData);
            start += testingData.GetOffset();

            TCreditDataText musicData = new TCreditDataText(start, TextDict.TXT_CreditsTitle02);

            //add the credits audio description
            List<string> lines = TextureFont.SplitText(TextDict.TXT_CreditsAudioText, 800);
            // The wrapped description lines are added as white lines, using a wrap width of 800.
            foreach (string line in lines)
                musicData.AddText(line);
            // Empty strings act as spacer lines; each one still counts as a full line in
            // GetOffset.
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsAudioAuthors);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsDJChronos);
            // Each name line is followed by one or more gray lines and then an empty spacer.
            musicData.AddText(TextDict.TXT_CreditsDJChronosA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsFlick3r);
            musicData.AddText(TextDict.TXT_CreditsFlick3rA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsCGEffex);
            musicData.AddText(TextDict.TXT_CreditsCGEffexA, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsCGEffexB, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsCGEffexC, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsCGEffexD, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsVosvoy);
            musicData.AddText(TextDict.TXT_CreditsVosvoyA, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsVosvoyB, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsKantouth);
            musicData.AddText(TextDict.TXT_CreditsKantouthA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsInferno);
            musicData.AddText(TextDict.TXT_CreditsInfernoA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsFreqMan);
            musicData.AddText(TextDict.TXT_CreditsFreqManA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsKoops);
            musicData.AddText(TextDict.TXT_CreditsKoopsA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsRakurka);
            musicData.AddText(TextDict.TXT_CreditsRakurkaA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsGezortenplotz);
            musicData.AddText(TextDict.TXT_CreditsGezortenplotzA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsMattG);
            musicData.AddText(TextDict.TXT_CreditsMattGA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsNthompson);
            musicData.AddText(TextDict.TXT_CreditsNthompsonA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsBenboncan);
            musicData.AddText(TextDict.TXT_CreditsBenboncanA, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsBenboncanB, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsRobinhood76);
            musicData.AddText(TextDict.TXT_CreditsRobinhood76A, Color.Gray);
            musicData.AddText(TextDict.TXT_CreditsRobinhood76B, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSteveygos93);
            musicData.AddText(TextDict.TXT_CreditsSteveygos93A, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsNarrBaumComplex);
            musicData.AddText(TextDict.TXT_CreditsNarrBaumComplexA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSlothrop);
            musicData.AddText(TextDict.TXT_CreditsSlothropA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsAustPaul);
            musicData.AddText(TextDict.TXT_CreditsAustPaulA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsStijn);
            musicData.AddText(TextDict.TXT_CreditsStijnA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsFonogeno);
            musicData.AddText(TextDict.TXT_CreditsFonogenoA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsThanvannispen);
            musicData.AddText(TextDict.TXT_CreditsThanvannispenA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsAcclivity);
            musicData.AddText(TextDict.TXT_CreditsAcclivityA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSnowflakes);
            musicData.AddText(TextDict.TXT_CreditsSnowflakesA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSuperex1110);
            musicData.AddText(TextDict.TXT_CreditsSuperex1110A, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsPogotron);
            musicData.AddText(TextDict.TXT_CreditsPogotronA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_Credits3bagbrew);
            musicData.AddText(TextDict.TXT_Credits3bagbrewA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsTimbre);
            musicData.AddText(TextDict.TXT_CreditsTimbreA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsCJ4096);
            musicData.AddText(TextDict.TXT_CreditsCJ4096A, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsAnechoix);
            musicData.AddText(TextDict.TXT_CreditsAnechoixA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSynaMax);
            musicData.AddText(TextDict.TXT_CreditsSynaMaxA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsWillHiccups);
            musicData.AddText(TextDict.TXT_CreditsWillHiccupsA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsFigowitz);
            musicData.AddText(TextDict.TXT_CreditsFigowitzA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsChipfork);
            musicData.AddText(TextDict.TXT_CreditsChipforkA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsThecheeseman);
            musicData.AddText(TextDict.TXT_CreditsThecheesemanA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsFloatingTree);
            musicData.AddText(TextDict.TXT_CreditsFloatingTreeA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsAmpul);
            musicData.AddText(TextDict.TXT_CreditsAmpulA, Color.Gray);
            musicData.AddText("");

            musicData.AddText(TextDict.TXT_CreditsSebastianlund);
            musicData.AddText(TextDict.TXT_CreditsSebastianlundA, Color.Gray);
            musicData.AddText("");

            // Its location was fixed when it was created, but GetOffset is called only now, so the
            // space it reserves counts every line added above.
            m_Credits.Add(musicData);
            start += musicData.GetOffset();

            TCreditDataText spxData = new TCreditDataText(start, TextDict.TXT_CreditsTitle03);
            spxData.AddText(TextDict.TXT_CreditsEvaSuri);
            spxData.AddText(TextDict.TXT_CreditsFamily);
            spxData.AddText(TextDict.TXT_CreditsCyborg);

            m_Credits.Add(spxData);
            start += spxData.GetOffset();

            // Extra 96 of space before the sprite.
            start += new Vector2(0, 96.0f);

            SpriteDef spriteDef = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxIconTooltip01);
            // The sprite is drawn centered on its location, so this moves it a quarter of its
            // source width left of the center line.
            TCreditDataSprite msData = new TCreditDataSprite(start - new Vector2(spriteDef.srcRect.Width * 0.25f, 0), spriteDef, 1f);
            // Holds at Y 200. From then on this entry stops Update's loop each frame, and the time
            // it stays held starts the bumper car.
            msData.StopAtHeight(true, 200);

            m_Credits.Add(msData);
            start += msData.GetOffset();

            // Placed below the sprite; once the sprite is held, Update never reaches this entry
            // again, so it stays where it is.
            TCreditDataText textData = new TCreditDataText(start, TextDict.TXT_CreditsThanksForPlaying);

            lines = TextureFont.SplitText(TextDict.TXT_CreditsEndText, 800);
            foreach (string line in lines)
                textData.AddText(line);

            m_Credits.Add(textData);
            start += textData.GetOffset();
        }

        /// <summary>
        /// Returns false once the base Update returns false; before that it clears the effects and
        /// stops the engine cue.
        /// </summary>
        public override bool Update(float fDeltaTime)
        {
            // Scroll speed in units per second: 35, or 350 while down is held.
            float spd = 35;

            if (Game1.Instance.InputMethod == Game1.EInputMethod.KEYB_MOUSE)
            {
                KeyboardState keyState = Keyboard.GetState();
                if (keyState.IsKeyDown(Keys.Down))
                    spd *= 10.0f;
            }
            else
            {
                // On a gamepad, the d-pad or either stick pushed below -0.5 on Y speeds up
                // scrolling in the same way.
                GamePadState gamepadState = GamePad.GetState(Game1.Instance.ControllingPlayer);
                if (gamepadState.IsButtonDown(Buttons.DPadDown))
                    spd *= 10.0f;
                else if (gamepadState.ThumbSticks.Right.Y < -0.5f || gamepadState.ThumbSticks.Left.Y < -0.5f)
                    spd *= 10.0f;
            }

            // The index only advances when nothing is removed, so RemoveAt doesn't skip the next
            // entry.
            for (int i = 0; i < m_Credits.Count; )
            {
                TCreditData data = m_Credits[i];
                data.location -= new Vector2(0, spd * fDeltaTime);

                // Holds the entry at its stop height and breaks, so no later entry moves this
                // frame or is checked for removal; m_fStopTime grows by the frame time every frame
                // this happens.
                if (data.bStopAtHeight && data.location.Y < data.fStopHeight)
                {
                    m_fStopTime += fDeltaTime;
                    data.location.Y = data.fStopHeight;
                    break;
                }

                // Removes an entry once its location plus GetOffset is above Y -1024; for example,
                // a text block with offset 184 is removed when location.Y < -1208.
                if ((m_Credits[i].location + data.GetOffset()).Y < -1024)
                    m_Credits.RemoveAt(i);
                else
                    ++i;
            }
            
            //if credits rolled past sprite and stopped
            if (m_BumperCarState == 0)
            {
                //if credits wait 1/10 of a second the go to the right state
                if (m_fStopTime > 0.1f)
                    SetBumperCarState(1);
            }
            else if (m_BumperCarState == 1)
            {
                // Flipped is true while moving right. Starting from X -512 at 90 per second, the
                // car passes viewport width plus 128 after (width + 640) / 90 seconds, about 21
                // for a width of 1280.
                m_BumperCar.Flipped = true;
                m_BumperCar.Update(fDeltaTime);
                m_BumperCar.Location += new Vector2(90 * fDeltaTime, 0);

                if (m_BumperCar.Location.X > Game1.ViewportWidth + 128)
                    SetBumperCarState(2);
            }
            else if (m_BumperCarState == 2)
            {
                    // Waits at least 2 seconds and until the engine has faded to 0.1 or less; from
                    // 0.9 that fade takes 3.2 seconds at 0.25 per second, so that case waits 3.2.
                    m_fBumperCarTime += fDeltaTime;

                    if (m_fBumperCarTime >= 2 && m_fEngineVolume <= 0.1f)
                        SetBumperCarState(3);
            }
            else if (m_BumperCarState == 3)
            {
                // Drives left at the same speed from viewport width plus 512 until it passes X
                // -128.
                m_BumperCar.Flipped = false;
                m_BumperCar.Update(fDeltaTime);
                m_BumperCar.Location -= new Vector2(90 * fDeltaTime, 0);

                if (m_BumperCar.Location.X < -128)
                    SetBumperCarState(4);
            }
            else if (m_BumperCarState == 4)
            {
                // Waits only 2 seconds, without checking the volume; from 0.9 the volume falls to
                // 0.4 before state 1 starts raising it again.
                m_fBumperCarTime += fDeltaTime;

                if (m_fBumperCarTime >= 2)
                    SetBumperCarState(1);
            }

            if (m_BumperCarState == 1 || m_BumperCarState == 3)
            {
                // Both driving states raise the engine volume and count toward the next spark.
                m_fEngineVolume = MathHelper.Clamp(m_fEngineVolume + fDeltaTime * 0.15f, 0.0f, 0.9f);
                m_EngineSound.SetVariable("Volume", m_fEngineVolume);

                m_fSparksTime += fDeltaTime;

                if (m_fSparksTime > 2.0f)
                {
                    // The random reset makes the gap to the next spark vary instead of always
                    // being 2 seconds.
                    m_fSparksTime = (float)Game1.Instance.Rand.NextDouble() * 1.75f;
                    
                    // The offset is in the car body's local space and is turned into a world
                    // point, so sparks follow the car whichever way it faces; points outside the
                    // viewport width get no spark or sound.
                    Vector2 spawnOffset = new Vector2(163, 4);
                    Vector2 sparkLocation = m_BumperCar.m_BumperCar.LocalToWorld(spawnOffset);

                    if (sparkLocation.X > 0 && sparkLocation.X < Game1.ViewportWidth)
                    {
                        Game1.Instance.Audio.PlayCue("Spark");
                        // The spark effect is given the local offset and the car body, and the
                        // impact effect is given the world point.
                        m_Effects.Add(new SparkEffect(spawnOffset, m_BumperCar.m_BumperCar, 3, 15, MathUtils.CreateColor(Color.Cyan, 0.5f)));
                        m_Effects.Add(new BullectImpactEffect(15, sparkLocation, new Vector2(0, -1), 3, Color.LightCyan, 1.0f, 200.0f, 300.0f, 3.0f));
                    }
                }
            }
            else
            {
                // Checked because before the first drive no cue exists yet.
                if (m_EngineSound != null)
                {
                    m_fEngineVolume = MathHelper.Clamp(m_fEngineVolume - fDeltaTime * 0.25f, 0.0f, 0.9f);
                    m_EngineSound.SetVariable("Volume", MathHelper.Clamp(m_fEngineVolume, 0.0f, 0.9f));
                }
            }

            // An effect stays while its Update returns true; this uses the same index pattern as
            // the credit loop.
            for (int i = 0; i < m_Effects.Count; )
                if (m_Effects[i].Update(fDeltaTime))
                    ++i;
                else
                    m_Effects.RemoveAt(i);
            
            // c is true when the base Update returns false; the effects are then dropped and the
            // engine cue is stopped at once, not faded, and false goes back to the caller.
            bool c = !base.Update(fDeltaTime);

            if (c)
            {
                m_Effects.Clear();

                if (m_EngineSound != null)
                {
                    m_EngineSound.Stop(AudioStopOptions.Immediate);
                    m_EngineSound = null;
                }
            }

            return !c;
        }

        public override void Draw(SpriteBatch batch)
        {
            // Draws the black fade first, then the entries, the car, the effects and the back
            // button on top.
            Game1.Instance.DrawFade(Color.Black, batch);

            foreach (TCreditData c in m_Credits)
            {
                // The three entry types are siblings, so the order of these checks doesn't matter;
                // an entry of the plain base type draws nothing.
                if (c is TCreditDataTitle)
                {
                    TCreditDataTitle title = ((TCreditDataTitle)c);  
                    // The origin at the texture center makes location the image's center, which is
                    // why GetOffset measures from it.
                    batch.Draw(title.texture, c.location, null, Color.White, 0, new Vector2(title.texture.Width >> 1, title.texture.Height >> 1), title.scale, 0, 0);
                }
                else if (c is TCreditDataSprite)
                {
                    TCreditDataSprite ms = ((TCreditDataSprite)c);
                    batch.Draw(ms.Sprite.texture, c.location, ms.Sprite.srcRect, Color.White, 0, new Vector2(ms.Sprite.srcRect.Width >> 1, ms.Sprite.srcRect.Height >> 1), ms.scale, 0, 0);
                }
                else if (c is TCreditDataText)
                {
                    TCreditDataText text = ((TCreditDataText)c);
                    Vector2 loc = text.location;
                    // Draws the title in red at the location, then each line below it, stepping by
                    // the same amounts GetOffset uses.
                    TextureFont.WriteTextCentered((int)loc.X, (int)loc.Y, text.title, Color.Red, Vector2.One);
                    loc.Y += TextureFont.Height + 16;

                    int i = 0;
                    foreach (string line in text.lines)
                    {
                        TextureFont.WriteTextCentered((int)loc.X, (int)loc.Y, line, text.colors[i], Vector2.One);
                        loc.Y += TextureFont.Height + 8;
                        i++;
                    }
                }
            }

            // The car is drawn only while driving, so it is hidden during the waits even though it
            // keeps its position.
            if (m_BumperCarState == 1 || m_BumperCarState == 3)
                m_BumperCar.Draw(batch, Vector2.Zero);

            foreach (FXEffect fx in m_Effects)
                fx.Draw(batch, Vector2.Zero);

            DrawBackButton(batch);
        }

        /// <summary>
        /// Marks the screen closed, opens the main menu, and reports the press as handled.
        /// </summary>
        public override bool OnBackPressed()
        {
            m_bClosed = true;
            Game1.Instance.OpenScreen(new MainMenuScreen(true));
            return true;
        }

        /// <summary>
        /// Every call zeroes both timers. States 1 and 3 place the car 512 outside the left or
        /// right edge at Y 700. The engine cue is created and started at volume 0 only when none
        /// exists, so later trips reuse it at whatever volume it has.
        /// </summary>
        private void SetBumperCarState(int state)
        {
            m_BumperCarState = state;
            m_fSparksTime = 0.0f;

            m_fBumperCarTime = 0.0f;

            if (state == 1)
                m_BumperCar.Location = new Vector2(-512, 700);
            else if (state == 3)
                m_BumperCar.Location = new Vector2(Game1.ViewportWidth + 512, 700);

            if (state == 1 || state == 3)
            {
                if (m_EngineSound == null)
                {
                    m_fEngineVolume = 0.0f;
                    m_EngineSound = Game1.Instance.Audio.GetCue("BumperCarEngine");
                    m_EngineSound.SetVariable("Volume", m_fEngineVolume);
                    m_EngineSound.Play();
                }
            }
        }
    }
}
