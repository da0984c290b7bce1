/*
 * Holds the game's on-screen text as public static string fields grouped by screen, and turns
 * keyboard keys into display labels. The fields are static and not readonly, so any code can
 * reassign one at run time, and every later read sees the new value, including the one inside
 * GeKeyText. Some strings contain composite-format items such as {0} or {0,1} and read correctly
 * only after String.Format fills them in; the rest are used as they stand. Long texts are joined
 * from several literals with +, which adds no spaces, so word breaks depend on the space written
 * at the end of each piece.
 */
using Microsoft.Xna.Framework.Input;
namespace ZombieP
{
    /// <summary>
    /// Not declared static, so it can be instantiated, but every member is static and is reached
    /// through the type name, as the intro screen does with TextDict.TXT_HistoryText1.
    /// </summary>
    public class TextDict
    {
        //Menu
        public static string TXT_Accept = "Accept";
        public static string TXT_Cancel = "Cancel";
        /// <summary>
        /// A field is read when a caller asks for it. Reassigning one changes later reads but not
        /// text already copied out, such as the lines the intro screen splits once per page in
        /// GotoStage.
        /// </summary>
        public static string TXT_PressStart = "Press Start";
        public static string TXT_PlayGame = "Play Game";
        public static string TXT_PlayDemo = "Play Demo";
        public static string TXT_Options = "Options";
        public static string TXT_Score = "Score";
        public static string TXT_Notebook = "Notebook";
        public static string TXT_Credits = "Credits";
        public static string TXT_Exit = "Exit";
        /// <summary>
        /// Both option sub-menu labels are single words; TXT_InputOptions reads Controls, the same
        /// word TXT_Tooltip10 uses for that screen.
        /// </summary>
        public static string TXT_AudioOptions = "Audio";
        public static string TXT_InputOptions = "Controls";

        //Level
        public static string TXT_Continue = "Continue";
        public static string TXT_NewGame = "New Game";
        public static string TXT_HowToPlay = "How To Play";
        /// <summary>
        /// Plain labels with no placeholders; the notebook chapter titles further down repeat these
        /// words with a chapter number in front.
        /// </summary>
        public static string TXT_Weapons = "Weapons";
        public static string TXT_Zombies = "Zombies";
        public static string TXT_Back = "Back";
        public static string TXT_Select = "Select";
        /// <summary>
        /// Each of the three death messages ends with three periods, not a single ellipsis
        /// character.
        /// </summary>
        public static string TXT_DeadZombie = "Now you are a zombie...";
        public static string TXT_DeadNormal = "You are dead...";
        public static string TXT_DeadSurvivor = "A survivor has died...";
        /// <summary>
        /// A full phrase, separate from the question TXT_ExitToMainMenuWarning below; changing one
        /// leaves the other as it is.
        /// </summary>
        public static string TXT_ExitMainMenu = "Exit to Main Menu";
        public static string TXT_LevelScoreStat = "Level Score";
        public static string TXT_TotalScoreStat = "Total Score";
        public static string TXT_LevelCompleted = "Level Completed";
        public static string TXT_WeaponUnlocked = "Weapon unlocked!";
        /// <summary>
        /// {0,1} means argument 0, right-aligned in a field at least one character wide.
        /// String.Format(TXT_ZoneCleared, 3) gives "Zone 3  cleared" and keeps the two spaces
        /// before the last word. A width of 1 pads only an empty argument, which becomes one space.
        /// </summary>
        public static string TXT_ZoneCleared = "Zone {0,1}  cleared";

        /// <summary>
        /// Two literals joined with +; the first ends with "your " so the result reads as one
        /// sentence with single spaces.
        /// </summary>
        public static string TXT_NoProfileWarning = "You are not signed into a gamer profile so your "+
                 "progress will not be saved. Continue?";
        public static string TXT_RestartLevelWarning = "Restart current level?";
        public static string TXT_ExitToMainMenuWarning = "Exit to main menu?";
        /// <summary>
        /// Each warning is a whole question and carries its own question mark.
        /// </summary>
        public static string TXT_NewGameWarning = "If you start a new game your progress will be lost. Are you sure?";
        /// <summary>
        /// The leading and trailing spaces keep this piece apart from the values joined on either
        /// side, so "5" + TXT_ZombiesIn + "Zone 2" gives "5 Zombies in Zone 2". TXT_SurvivorsIn
        /// works the same way.
        /// </summary>
        public static string TXT_ZombiesIn = " Zombies in ";
        public static string TXT_SurvivorsIn = " Survivors in ";

        public static string TXT_ResumeGame = "Resume Game";
        public static string TXT_RestartLevel = "Restart Level";
        /// <summary>
        /// Needs two format arguments: String.Format(TXT_EliminatedZombies, 7, 30) gives
        /// "Eliminated zombies: 7 / 30". With only one argument, String.Format throws a
        /// FormatException because index 1 has no value.
        /// </summary>
        public static string TXT_EliminatedZombies = "Eliminated zombies: {0,1} / {1,1}";
    
        //GameStoreScreen
        public static string TXT_Purchase = "Purchase";
        public static string TXT_PurchaseFullVersion = "Purchase The Full Version";
        public static string TXT_NoPurchasePrivileges = "You need a LIVE profile with purchase permissions "+
                 "to get the full version.";
        /// <summary>
        /// The paired apostrophes around the title are two ' characters in a C# string, not an
        /// escaped double quote, so they show as two single quotes. TXT_CreditsThanksForPlaying
        /// uses the same pairs.
        /// </summary>
        public static string TXT_ThankPurchase = "Thanks for purchasing ''Zombies ruined my day''!";

        //GameScreen
        public static string TXT_SelectDifficulty = "Select difficulty";
        /// <summary>
        /// (+) and (-) are plain text; String.Format treats only braces as special, so this string
        /// can go through it unchanged.
        /// </summary>
        public static string TXT_DifficultyEasyDesc = "(+)Weapon damage, ammo, Barricade strength (-)Score";
        public static string TXT_DifficultyNormalDesc = "Normal settings";
        public static string TXT_DifficultyEasy = "Easy";
        public static string TXT_DifficultyNormal = "Normal";

        //AudioOptionsScreen
        public static string TXT_MusicVolume = "Music Volume:";
        public static string TXT_EffectsVolume = "Effects Volume:";
        public static string TXT_AudioMsg01 = "Use Left/Right to change volume";

        //InputOptionsScreen
        public static string TXT_KeyMapWalkLeft = "Walk Left";
        public static string TXT_KeyMapWalkRight = "Walk Right";
        /// <summary>
        /// TXT_KeyMapJump and TXT_TextJumpControl hold the same word but are separate fields, so
        /// editing one does not change the other.
        /// </summary>
        public static string TXT_KeyMapJump = "Jump";
        public static string TXT_KeyMapGrabBarricade = "Grab Barricade";
        public static string TXT_KeyMapLaserGuide = "Laser Guide On/Off";

        /// <summary>
        /// LT / RT is literal text; nothing is substituted into it.
        /// </summary>
        public static string TXT_LaunchForceTip = "Force: LT / RT";
        public static string TXT_KeyMapMsg01 = "Press ENTER to change key";
        /// <summary>
        /// The bracketed prompts keep a space inside each bracket. TXT_KeyMapNone is also the label
        /// GeKeyText returns for Keys.None.
        /// </summary>
        public static string TXT_KeyMapMsg02 = "[ Press new key... ]";
        public static string TXT_KeyMapNone = "[ None ]";
        public static string TXT_KeyMapResetDefaults = "Reset to defaults";

        //HowToPlayScreen()
        public static string TXT_TitleObjective = "Objective";
        public static string TXT_DescObjective = "Eliminate all the zombies before they bite you!";

        /// <summary>
        /// Movement and shooting section titles come first, then one label per control.
        /// TXT_TextControlLeftRight covers both directions, while the next two name one direction
        /// each.
        /// </summary>
        public static string TXT_TitleMovControls = "Movement controls";
        public static string TXT_TitleShootControls = "Shooting controls";
        public static string TXT_TextControlLeftRight = "Move left/right";
        public static string TXT_TextControlLeft = "Move left";
        public static string TXT_TextControlRight = "Move right";
        public static string TXT_TextJumpControl = "Jump";
        public static string TXT_TextNextWeaponControl = "Next weapon";
        public static string TXT_TextPrevWeaponControl = "Previous weapon";
        /// <summary>
        /// Ends with an asterisk, and the two aim axis lines below begin with one.
        /// </summary>
        public static string TXT_TextChangeWeaponControl = "Change weapon*";
        public static string TXT_TextAimControl = "Aim control:";
        /// <summary>
        /// TXT_TextAimControlV and TXT_TextTrajectoryControlV hold identical text in separate
        /// fields. In the horizontal pair, the trajectory line adds " / force".
        /// </summary>
        public static string TXT_TextAimControlH = "*Horizontal axis - Change direction";
        public static string TXT_TextAimControlV = "*Vertical axis - Change angle";
        public static string TXT_TextShootControl = "Shoot";
        public static string TXT_TextTrajectoryControl = "Trajectory control:";
        public static string TXT_TextTrajectoryControlV = "*Vertical axis - Change angle";
        public static string TXT_TextTrajectoryControlH = "*Horizontal axis - Change direction / force";
        public static string TXT_TextAimMousePointer = "Use mouse pointer to aim";

        public static string TXT_ThrowingObjects = "Throwing objects";
        /// <summary>
        /// Three literals, the first two ending in a space, so the joined paragraph has single
        /// spaces between sentences.
        /// </summary>
        public static string TXT_ThrowingObjectsDesc = "Barricades, grenades and mines can be thrown. "+
            "When these weapons are equipped the trajectory is shown. It's possible to modify the force "+
            "and angle parameters of the trajectory.";
        public static string TXT_TextThrowControl = "Throw";
        public static string TXT_TextIncForceControl = "Increase force";
        public static string TXT_TextDecForceControl = "Decrease force";
        public static string TXT_TextTrajectory = "Trajectory";
        /// <summary>
        /// The angle and force words are lowercase, unlike the capitalised labels around them.
        /// </summary>
        public static string TXT_TextTrajectoryAngle = "angle";
        public static string TXT_TextTrajectoryForce = "force";
        
        //NotebookScreen
        public static string TXT_ChapterHowToPlay = "Chapter 1: How to play";
        public static string TXT_ChapterWeapons = "Chapter 2: Weapons";
        public static string TXT_ChapterZombies = "Chapter 3: Zombies";
        public static string TXT_ChapterSurvivors = "Chapter 4: Survivors";

        public static string TXT_NotebookDesc = "Your notebook contains useful information about all the "+
                                                "things you'll be discovering throughout the game.";
        public static string TXT_OtherGames = "Other Games";

        public static string TXT_Survivors = "Survivors";
        public static string TXT_SurvivorsDesc = "You'll find some people that have survived. Don't let "+
                    "them die! Use barricades to protect survivors and under no circumstances "+
                    "let the zombies bite them.";

        /// <summary>
        /// TXT_ZombieLocked and TXT_WeaponLocked hold the same text in two fields, so either list's
        /// locked label can change on its own.
        /// </summary>
        public static string TXT_ZombieLocked = "-Locked-";

        public static string TXT_ZombieBase = "Simple Zombie";
        public static string TXT_ZombieSoldier = "Soldier Zombie";
        public static string TXT_ZombieWorker = "Worker Zombie";
        public static string TXT_ZombiePunk = "Punk Zombie";
        public static string TXT_ZombieRambo = "Rambo Zombie";
        public static string TXT_ZombieSwat = "Swat Zombie";
        public static string TXT_ZombieBumperCar = "Zombie on a bumper car";
        public static string TXT_ZombieWorm = "Horrible zombie worm";
        public static string TXT_ZombieHelicopter = "Helicopter full of zombies";
        public static string TXT_ZombieClown = "Nightmare clown";
        /// <summary>
        /// The threat label ends with a colon; the four level words below have no punctuation of
        /// their own.
        /// </summary>
        public static string TXT_ZombieThreatLevel = "Threat level:";
        public static string TXT_ZombieThreatLevelLow = "Low";
        public static string TXT_ZombieThreatLevelModerate = "Moderate";
        public static string TXT_ZombieThreatLevelHigh = "High";
        public static string TXT_ZombieThreatLevelExtreme = "Extreme";

        /// <summary>
        /// Built from four literals, each but the last ending in a space so the words don't run
        /// together. The other descriptions below follow the same rule.
        /// </summary>
        public static string TXT_ZombieBaseDesc = "There are a lot of zombies of this kind. They're "+
                                 "everywhere, they're the bodies of people who were working when the "+
                                 "infection began. They're not that dangerous but you'll need to be "+
                                 "careful not to find yourself surrounded by them.";

        public static string TXT_ZombieSoldierDesc = "The soldiers sent to control the situation were "+
                                 "also exposed to the infection and they turned into zombies. They're "+
                                 "quite tough and drop valuable ammunition boxes when eliminated. It's "+
                                 "important to quickly target and eliminate them.";

        public static string TXT_ZombieWorkerDesc = "Construction workers were attacked and they're "+
                                 "zombies now. They're hard to kill because the helmet offers them "+
                                 "protection. This type of zombie drops barricades when eliminated.";

        public static string TXT_ZombiePunkDesc = "A punk music festival was taking place when it all "+
                                 "started. Many of the participants became infected. It is very difficult to "+
                                 "shoot these zombies because they don't stop jumping. With quite a bit "+
                                 "of skill it is possible to pass under them. This kind of zombies can "+
                                 "jump over barricades.";

        public static string TXT_ZombieRamboDesc = "Not even the toughest soldiers escaped from the zombie "+
                                 "attack. These zombies carry heavy weaponry that once in your hands, "+
                                 "will become extremely useful to exterminate loads of zombies.";

        public static string TXT_ZombieSwatDesc = "To combat the zombies a SWAT team was sent but "+
                                 "they have now become armoured zombies! To eliminate them you must "+
                                 "attack their weak point.";

        public static string TXT_ZombieBumperCarDesc = "People were enjoying the bumper cars at the funfair "+
                                 "when the incident began. These zombies are extremely tough. They can "+
                                 "run over other zombies or even barricades. The best option is to jump "+
                                 "over them.";

        public static string TXT_ZombieWormDesc = "A terrible monster from the sewers depths. This enormous "+
                                 "worm spits a very toxic poison that can kill you straightaway! Don't get "+
                                 "too close to it! The best option to defeat this creature seems to be grenades.";

        /// <summary>
        /// The shortest description, made of just two literals, the first ending after "zombies. ".
        /// </summary>
        public static string TXT_ZombieHelicopterDesc = "A helicopter out of control and full of zombies. "+
                                 "Where the hell is my rocket launcher?";

        public static string TXT_ZombieClownDesc = "A monster from hell. It's unclear whether it's a human "+
                                 "being or a big animal. This monster uses gas-filled balloons to fly and "+
                                 "spit poison on his victims. Hum... it looks like I'm gonna need "+
                                 "grenades, many grenades!";

        public static string TXT_WeaponLocked = "-Locked-";

        public static string TXT_WeaponPistol = "Pistol";
        public static string TXT_WeaponUzi = "Uzi";
        public static string TXT_WeaponGrenade = "Grenade";
        public static string TXT_WeaponBarricade = "Barricade";
        public static string TXT_WeaponShotgun = "Shotgun";
        /// <summary>
        /// The displayed name is the abbreviation RPG, while the field name spells out the weapon.
        /// </summary>
        public static string TXT_WeaponRocketLauncher = "RPG";
        public static string TXT_WeaponGatling = "Gatling";
        public static string TXT_WeaponMine = "Mine";
        /// <summary>
        /// TXT_WeaponAmmo ends with a colon; TXT_WeaponAmmoInfinite is a separate word that is not
        /// part of that string.
        /// </summary>
        public static string TXT_WeaponAmmo = "Ammo:";
        public static string TXT_WeaponAmmoInfinite = "Infinite";

        public static string TXT_WeaponPistolDesc = "This is a light weapon, not very effective though. "+
            "It can get you out of trouble if you don't have anything else but you better get "+
            "another weapon as soon as you can!";
        public static string TXT_WeaponUziDesc = "Not a bad weapon, but definitely not the most powerful "+
                                    "in the world either. Good rate of fire and capacity. "+
                                    "Soldier zombies drop this weapon quite often.";

        public static string TXT_WeaponGrenadeDesc = "Clearly the best option to stop large groups of "+
                                 "zombies. Must be handled carefully to avoid blowing yourself away. "+
                                 "Soldier zombies drop this weapon.";

        /// <summary>
        /// This version has a run of spaces after "Press" and no format item. The Key variant below
        /// puts {0} in that place instead.
        /// </summary>
        public static string TXT_WeaponBarricadeDesc = "A barricade will keep a zombie at bay. They're "+
                                        "essential to survive. To get a barricade locate and "+
                                        "eliminate a worker zombie. Press          to grab a barricade "+
                                        "that's standing on the floor.";

        /// <summary>
        /// Needs one format argument. String.Format(TXT_WeaponBarricadeDescKey, GeKeyText(Keys.E))
        /// gives "... Press  E  to grab ...", keeping the two spaces on each side from the literal.
        /// Any other brace added here has to be doubled, or String.Format throws.
        /// </summary>
        public static string TXT_WeaponBarricadeDescKey="A barricade will keep a zombie at bay. They're "+
                                        "essential to survive. To get a barricade locate and "+
                                        "eliminate a worker zombie. Press  {0}  to grab a barricade "+
                                        "that's standing on the floor.";

        public static string TXT_WeaponShotgunDesc = "A very effective weapon against zombies. It doesn't "+
                                        "have a high rate of fire but it's very powerful. Soldier "+
                                        "zombies drop this weapon.";

        public static string TXT_WeaponRocketLauncherDesc = "No flying object or group of zombies can resist "+
                                        "the destructive power of this weapon. It's not recommended for "+
                                        "short range shoot. Only Rambo zombies carry this weapon.";

        public static string TXT_WeaponGatlingDesc = "My favorite weapon. Get this weapon armed with enough "+
                                        "ammunition and you'll be safe during zombie's apocalypse. "+
                                        "Only Rambo zombies drop this weapon.";

        public static string TXT_WeaponMineDesc = "The best choice to stop any kind of armored zombies, "+
                                        "but once they have been placed... be careful where you step! "+
                                        "Soldier zombies drop this weapon.";

        public static string TXT_BarricadeHealth = "Barricade strength";

        /// <summary>
        /// A second barricade text, separate from TXT_WeaponBarricadeDesc; it is the only
        /// description here with a word in upper case.
        /// </summary>
        public static string TXT_WeaponBarricadeDesc2 = "You can use barricades to block the zombies. "+
                                        "IMPORTANT: a barricade loses strength each time it's hit by "+
                                        "a zombie. When a barricade loses all its strength it "+
                                        "disappears. Watch out! Punk zombies can jump barricades.";

        public static string TXT_WeaponEquipKey = "Equip key:";

        /// <summary>
        /// The tip title ends with a colon. The ten tips are fields numbered 01 to 10 with no
        /// placeholders, so a caller names each field directly.
        /// </summary>
        public static string TXT_TooltipTitle = "Tip:";
        public static string TXT_Tooltip01 = "Don't waste ammo.";
        public static string TXT_Tooltip02 = "With some training you will be able to jump over a zombie.";
        public static string TXT_Tooltip03 = "Manipulate explosives with care.";
        public static string TXT_Tooltip04 = "A barricade will keep zombies at a bay, "+
                                            "but remember, punk zombies can jump over barricades.";
        public static string TXT_Tooltip05 = "Remember to look into the notebook from time to time.";
        public static string TXT_Tooltip06 = "Locate and eliminate soldier zombies to get some ammo.";
        public static string TXT_Tooltip07 = "Don't let the survivors die.";
        public static string TXT_Tooltip08 = "Don't try the rocket jump.";
        public static string TXT_Tooltip09 = "Each weapon has a key to quickly equip.";
        /// <summary>
        /// The upper-case OPTIONS &gt;&gt; CONTROLS is literal text, and &gt;&gt; means nothing to
        /// String.Format.
        /// </summary>
        public static string TXT_Tooltip10 = "You can customize the controls on the OPTIONS >> CONTROLS screen.";
        
        //Level messages
        public static string TXT_Level01Msg1 = "Press left/right shoulders to change current weapon.";
        public static string TXT_Level01Msg1X = "Scroll mouse wheel or press right mouse button to change current weapon.";

        /// <summary>
        /// The level 18 hint is two literals joined after "passengers. ".
        /// </summary>
        public static string TXT_Level18Msg1 = "The cabins of the wheel support only two passengers. "+
            "Red light indicates overweight and after a while the cabin will break and the zombies will fall.";

        //Zombie multikill
        public static string TXT_ZombieMultikillText01 = "Good job!";
        /// <summary>
        /// Part of five multikill words numbered 01 to 05; only the last one has no exclamation
        /// mark.
        /// </summary>
        public static string TXT_ZombieMultikillText02 = "Slaughter!";
        public static string TXT_ZombieMultikillText03 = "Brutal!";
        public static string TXT_ZombieMultikillText04 = "Eradication!";
        public static string TXT_ZombieMultikillText05 = "The Reaper";

        //Score Screen
        public static string TXT_ScoreOption1 = "Your score";
        public static string TXT_ScoreOption2 = "Local scoreboards";
        
        /// <summary>
        /// Six ranking phrases numbered 01 to 06, each a complete sentence with no placeholders.
        /// </summary>
        public static string TXT_ScoreDesc01 = "You're just a snack for zombies";
        public static string TXT_ScoreDesc02 = "You're a baby in diapers";
        public static string TXT_ScoreDesc03 = "You're a scared man";
        public static string TXT_ScoreDesc04 = "You're a survivor";
        public static string TXT_ScoreDesc05 = "You're a zombie exterminator";
        public static string TXT_ScoreDesc06 = "Dead reckoning";

        /// <summary>
        /// {0,1} again: String.Format(TXT_YourScore, 1500) gives "Your score: 1500".
        /// </summary>
        public static string TXT_YourScore = "Your score: {0,1}";
        public static string TXT_EliminationsStats = "Elimination Stats:";
        public static string TXT_Total = "Total";

        public static string TXT_Highscores="Highscores";
        public static string TXT_Name = "Name";
        public static string TXT_Date = "Date";
        /// <summary>
        /// Plain {0} and {1} with no width: String.Format(TXT_Page, 2, 5) gives "Page 2 / 5".
        /// </summary>
        public static string TXT_Page = "Page {0} / {1}";
        public static string TXT_PagePrevHelp = "Up: Previous page";
        public static string TXT_PageNextHelp = "Down: Next page";

        //Game Intro messages
        public static string TXT_HistoryText1=
            "Finally, after a long time, I've got a date with Carrie. She's the one for me. "+
            "I can't believe that -just today- a zombie infection has begun!";

        /// <summary>
        /// The intro screen splits TXT_HistoryText1 and this text with SplitText at 800 for its two
        /// story pages; texts 3 and 4 are not read there.
        /// </summary>
        public static string TXT_HistoryText2=
            "Ok, I won't surrender without fighting. I'll rescue her. "+
            "My first date with Carrie can't end before even started!";

        /// <summary>
        /// Texts 3 and 4 follow the same two-literal pattern, each first piece ending with a space.
        /// </summary>
        public static string TXT_HistoryText3=
            "It seems to be no one left alive in the building. "+
            "I'll go up to the roof. This place is full of zombies. Carrie! Where are you?";

        public static string TXT_HistoryText4=
            "It's getting late and I can't find Carrie. Perhaps survivors have taken shelter at the fair "+
            "but it looks terrifying...";

        //Game ending
        public static string TXT_EndSpeech1 = "What a nightmare!";
        public static string TXT_EndSpeech2 = "Carrie?";
        public static string TXT_EndSpeech3 = "Yes?";
        public static string TXT_EndSpeech4 = "Will you marry me?";
        public static string TXT_EndSpeech5 = "...";

        public static string TXT_TheEnd = "The End";

        //Credits
        //Design, Art and Programming
        public static string TXT_CreditsTitle01 = "Design, Art and Programming";
        public static string TXT_CreditsTitle02 = "Audio";
        public static string TXT_CreditsTitle03 = "Special Thanks";
        
        public static string TXT_CreditsAudioText = "All audio samples in this game are from the free sound project (www.freesound.org)";
        public static string TXT_CreditsAudioAuthors = "Audio Authors:";

        public static string TXT_CreditsThanksForPlaying = "Thanks for playing ''Zombies ruined my day''";

        public static string TXT_CreditsEndText = "It has been hard to make this game, but also funny. I hope you enjoy it.";

        //Special thanks
        public static string TXT_CreditsVeldetor = "Veldetor";

        public static string TXT_CreditsEvaSuri = "Ana & Lia for their love and patience";
        public static string TXT_CreditsFamily = "My family for always supporting me";
        public static string TXT_CreditsCyborg = "Mark Stone (Tinker) for his valuable help";

        public static string TXT_CreditsDJChronos = "Paul Brenner (Orbit)";
        public static string TXT_CreditsDJChronosA = "Bell rise samples for the menu music";

        public static string TXT_CreditsFlick3r = "Synthwave7";
        public static string TXT_CreditsFlick3rA = "End game music";

        public static string TXT_CreditsCGEffex = "FxCrafter";
        public static string TXT_CreditsCGEffexA = "Ricochet metal samples";
        /// <summary>
        /// This entry has four role fields, A to D, more than any other credit here.
        /// </summary>
        public static string TXT_CreditsCGEffexB = "Concrete block hit samples for player land";
        public static string TXT_CreditsCGEffexC = "Dinosaur loud roar for the clown monster";
        public static string TXT_CreditsCGEffexD = "Cartoon boing for the player's jump";

        public static string TXT_CreditsVosvoy = "Brumko";
        public static string TXT_CreditsVosvoyA = "Zombie voices sample";
        public static string TXT_CreditsVosvoyB = "Glock reload sample for weapon change";

	    /// <summary>
	    /// From here the lines are indented with tabs instead of spaces, which has no effect on the
	    /// strings.
	    /// </summary>
	    public static string TXT_CreditsKantouth = "mirolu";
	    public static string TXT_CreditsKantouthA = "Gatling samples";
	
	    public static string TXT_CreditsInferno = "blazer";
	    public static string TXT_CreditsInfernoA = "rocket launcher samples";
	
	    public static string TXT_CreditsFreqMan = "Henry Walsh (ToneGuy)";
	    public static string TXT_CreditsFreqManA = "Concrete block samples for barricades";
	
	    public static string TXT_CreditsKoops = "Treml";
	    public static string TXT_CreditsKoopsA = "Zombie bite samples";
	
	    public static string TXT_CreditsRakurka = "pobrenka";
	    public static string TXT_CreditsRakurkaA = "Scenario bullet ricochet samples";

	    public static string TXT_CreditsGezortenplotz = "zibbelwump";
	    public static string TXT_CreditsGezortenplotzA = "Desert eagle sample";
	
	    public static string TXT_CreditsMattG = "Tom_K";
	    public static string TXT_CreditsMattGA = "M240 sample for the uzi";
	
	    public static string TXT_CreditsNthompson = "jharlow";
	    public static string TXT_CreditsNthompsonA = "Explosion sample";
	
	    public static string TXT_CreditsBenboncan = "Quillmor";
	    public static string TXT_CreditsBenboncanA = "Inceptiomatic sample for the zombie warning";
	    public static string TXT_CreditsBenboncanB = "Wood on rollers sample for the rollercoaster";
	
	    public static string TXT_CreditsRobinhood76 = "Archer82";
	    public static string TXT_CreditsRobinhood76A = "Door slam sample";
	    public static string TXT_CreditsRobinhood76B = "Woman shout sample";
	
	    public static string TXT_CreditsSteveygos93 = "petegun88";
	    public static string TXT_CreditsSteveygos93A = "Gunshot sample";
	
	    public static string TXT_CreditsNarrBaumComplex = "OddTreeSystem";
	    public static string TXT_CreditsNarrBaumComplexA = "Pickup ammo sample";
	
	    public static string TXT_CreditsSlothrop = "walkbyer";
	    public static string TXT_CreditsSlothropA = "Footsteps sample";
	
	    public static string TXT_CreditsAustPaul = "north_leo";
	    public static string TXT_CreditsAustPaulA = "Jungle footsteps sample";

	    public static string TXT_CreditsStijn = "bram";
	    public static string TXT_CreditsStijnA = "Crate sample";
	
	    public static string TXT_CreditsFonogeno = "sonivo";
	    public static string TXT_CreditsFonogenoA = "Elevator doors sample";
	
	    public static string TXT_CreditsThanvannispen = "Erik de Vries ter Haar (erikdevries)";
	    public static string TXT_CreditsThanvannispenA = "Women cry sample";
	
	    public static string TXT_CreditsAcclivity = "hillside of freesound.org";
	    public static string TXT_CreditsAcclivityA = "Male cry sample";
	
	    public static string TXT_CreditsSnowflakes = "frostbits";
	    public static string TXT_CreditsSnowflakesA =  "Whip sample";
	
	    public static string TXT_CreditsSuperex1110 = "Hyperon2020";
	    public static string TXT_CreditsSuperex1110A = "Door bump sample";
	
	    public static string TXT_CreditsPogotron = "Bouncetek";
	    public static string TXT_CreditsPogotronA = "Swishes sample";
	
	    public static string TXT_Credits3bagbrew = "5jugsips";
	    public static string TXT_Credits3bagbrewA = "Jaw harp sample";
	
	    public static string TXT_CreditsTimbre = "Resona";
	    public static string TXT_CreditsTimbreA = "Growl sample for the monster clown";
	
	    public static string TXT_CreditsCJ4096 = "KT2048";
	    public static string TXT_CreditsCJ4096A = "Bell sample for the elevator";
	
	    public static string TXT_CreditsAnechoix = "reverbix";
	    public static string TXT_CreditsAnechoixA = "Squish sample";
	
	    public static string TXT_CreditsSynaMax = "Tono-Pro";
	    public static string TXT_CreditsSynaMaxA = "Alien scream sample for the monster worm";
	
	    public static string TXT_CreditsWillHiccups = "BillSneezes";
	    public static string TXT_CreditsWillHiccupsA = "Blood hit samples";
	
	    public static string TXT_CreditsFigowitz = "Plumberg";
	    public static string TXT_CreditsFigowitzA = "Robinson flying loop";
	
	    public static string TXT_CreditsChipfork = "wirespoon";
	    public static string TXT_CreditsChipforkA = "Spark sample for bumper car";
	
	    public static string TXT_CreditsThecheeseman = "loafking";
	    public static string TXT_CreditsThecheesemanA = "Hurt sample";
	
	    public static string TXT_CreditsFloatingTree = "drifting leaf";
	    public static string TXT_CreditsFloatingTreeA = "wet stone walking sample";
	
	    public static string TXT_CreditsAmpul = "VOLTR";
	    public static string TXT_CreditsAmpulA = "Drill sample for the bumper car engine sound";
	
	    public static string TXT_CreditsSebastianlund = "oliverstrand";
	    public static string TXT_CreditsSebastianlundA = "Watermill sample for the ferris wheel";
	
        /// <summary>
        /// The pattern is reversed here: the name-style field holds the role title and the A field
        /// holds the person.
        /// </summary>
        public static string TXT_CreditsTesting = "Testing";
        public static string TXT_CreditsTestingA = "Laura Mendez";

        /// <summary>
        /// The storage texts come in pairs, a short one and a long one, matched by name:
        /// StorageDeviceDisc with StorageDeviceDisconnected, NoStorageDeviceSel with
        /// NoStorageDeviceSelected, and StorageDeviceIOError with StorageDeviceIOErrorDesc.
        /// </summary>
        public static string TXT_StorageDeviceDisc="Storage Device Disconnected";
        /// <summary>
        /// The \n\n escapes are two newline characters, which leave a blank line between the
        /// request and the closing note.
        /// </summary>
        public static string TXT_StorageDeviceDisconnected="The active storage device has been disconnected. "+
            "Please connect the storage device and select the Choose Storage Device option.\n\n"+
            "Note that if there is only one Storage Device available then that device will be automatically selected.";
        /// <summary>
        /// Two button labels numbered Btn0 and Btn1.
        /// </summary>
        public static string TXT_StorageDeviceDiscBtn0 = "Choose Storage Device";
        public static string TXT_StorageDeviceDiscBtn1 = "Disable Autosave";
        public static string TXT_NoStorageDeviceSel = "No Storage Device Selected";
        public static string TXT_NoStorageDeviceSelected = "No storage device was selected. A storage device is "+
            "required to save your progress.";
        public static string TXT_StorageDeviceIOError="Storage Device IO Error";
        public static string TXT_StorageDeviceIOErrorDesc="An error has occurred while saving data. "+
            "Please select the Choose Storage Device option to change the current "+
            "storage device and retry operation or Disable Autosave to cancel.";

        /// <summary>
        /// Maps a key to its label. Keys.None gives TXT_KeyMapNone as it stands at call time, the
        /// number-row keys D0 to D9 give the bare digit, and any other key gives its enum name:
        /// Keys.A gives "A" and Keys.LeftShift gives "LeftShift".
        /// </summary>
        public static string GeKeyText(Keys key)
        {
            switch(key)
            {
                case Keys.None:
                    return TXT_KeyMapNone;
                // Number-row keys need their own cases because their enum names carry a D prefix:
                // Keys.D5.ToString() is "D5", and this switch turns it into "5". Number-pad keys
                // are not listed, so Keys.NumPad5 falls to the default and shows "NumPad5".
                case Keys.D0:
                    return "0";
                case Keys.D1:
                    return "1";
                case Keys.D2:
                    return "2";
                case Keys.D3:
                    return "3";
                case Keys.D4:
                    return "4";
                case Keys.D5:
                    return "5";
                case Keys.D6:
                    return "6";
                case Keys.D7:
                    return "7";
                case Keys.D8:
                    return "8";
                case Keys.D9:
                    return "9";
                // Enum ToString returns the member's name, or the number as text if no member
                // matches, so this branch always returns a non-empty string.
                default:
                    return key.ToString();
            }
         
        }
    }
}
