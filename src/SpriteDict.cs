/*
 * Builds a lookup of sprite rectangles cut from shared texture atlases, addressed by integer
 * index. The public static fields of SpriteDict name the indices, and the constructor appends one
 * SpriteDef per index in the same order, so each field's value must equal its entry's list
 * position. Each SpriteDef stores its atlas texture, its source rectangle and a pixel pivot
 * derived from fractional coordinates. GetSprDef is the only read path and returns the entry at an
 * index.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class SpriteDict
    {
        /// <summary>
        /// These are plain public static ints, not const or readonly, so any code can reassign
        /// them. The values run from 0 to 85 without gaps, and each must match the position where
        /// the constructor adds its SpriteDef.
        /// </summary>
        public static int Flare01 = 0;
        public static int BulletCase01 = 1;
        public static int BulletTrail01 = 2;
        public static int BulletTrail02 = 3;
        public static int BulletTrail03 = 4;
        public static int ExplosionDecal01 = 5;
        public static int SpawnerElevator01Frame = 6;
        public static int SpawnerElevator01Background = 7;
        public static int SpawnerElevator01DoorLeft = 8;
        public static int SpawnerElevator01DoorRight = 9;
        public static int SpawnerElevator01PanelInactive = 10;
        public static int SpawnerElevator01PanelActive = 11;
        public static int Skull01 = 12;
        public static int Bone01 = 13;
        public static int BulletCase02 = 14;
        public static int Rocket01 = 15;
        public static int RocketFlare01 = 16;
        public static int RocketTrail01 = 17;
        public static int Smoke01 = 18;
        public static int BulletTrailParticle01 = 19;
        public static int FerriWheel01 = 20;
        public static int FerriWheelBase01 = 21;
        public static int FerriWheelCabin01 = 22;
        public static int FerriWheelCabin02 = 23;
        public static int FerriWheelCabin03 = 24;
        public static int FerriWheelLightWarning01 = 25;
        public static int FerriWheelLightWarning02 = 26;
        public static int FerriWheelLightWarning03 = 27;
        public static int RollerCoasterWheel01 = 28;
        public static int RollerCoasterCar01 = 29;
        public static int WindowDoor01 = 30;
        public static int WoodDoor01 = 31;
        public static int WoodDoor02 = 32;
        public static int WoodDoorFrame01 = 33;
        public static int WindowFrame01 = 34;
        public static int BumperCarsLights1 = 35;
        public static int BumperCarsLights2 = 36;
        public static int PanelLight01 = 37;
        public static int PanelLight02 = 38;
        public static int BumperCar01 = 39;
        public static int Spark01 = 40;
        public static int Balloon01 = 41;
        public static int Balloon02 = 42;
        public static int Balloon03 = 43;
        public static int Balloon04 = 44;
        public static int Balloon05 = 45;
        public static int BalloonCord01 = 46;
        public static int BalloonCord02 = 47;
        public static int MsgBoxBorderTopLeft01 = 48;
        public static int MsgBoxBorderBottomLeft01 = 49;
        public static int MsgBoxBorderTopRight01 = 50;
        public static int MsgBoxBorderBottomRight01 = 51;
        public static int MsgBoxBorderHorizontal01 = 52;
        public static int MsgBoxBorderVertical01 = 53;
        public static int MsgBoxIcon01 = 54;
        public static int MsgBoxIconPause01 = 55;
        public static int Cloud01 = 56;
        public static int Cloud02 = 57;
        public static int Gravestone01 = 58;
        public static int ZombieShadow01 = 59;
        public static int ZombieShadow02 = 60;
        public static int Ribbon01 = 61;

        /// <summary>
        /// The weapon icons take the seven indices 62 to 68, while PistolWeapon01 sits apart at 74.
        /// </summary>
        public static int UziWeapon01 = 62;
        public static int GrenadeWeapon01 = 63;
        public static int ShotgunWeapon01 = 64;
        public static int BarricadeWeapon01 = 65;
        public static int MineWeapon01 = 66;
        public static int GatlingWeapon01 = 67;
        public static int RocketLauncherWeapon01 = 68;

        public static int ButtonFrameLeft = 69;
        public static int ButtonFrameRight = 70;
        public static int ButtonFrameBody = 71;

        public static int MenuSplatter01 = 72;
        public static int MenuSplatter02 = 73;

        public static int PistolWeapon01 = 74;
        public static int BarricadeImg01 = 75;

        public static int MsgBoxIconTooltip01 = 76;
        public static int GraveQuestion = 77;

        public static int Crosshair01 = 78;

        public static int KeyEnter = 79;
        public static int KeyEsc = 80;
        public static int KeyGrab = 81;

        public static int LaserDot = 82;
        public static int GrenadeThrow = 83;

        public static int FerriWheelLightWarningMark = 84;

        public static int DemoMark01 = 85;

        /// <summary>
        /// Filled only by the constructor, with 86 entries; each index's SpriteDef is its position
        /// in this list.
        /// </summary>
        protected List<SpriteDef> m_sprites;

        public SpriteDict()
        {
            // Reads Game1.MiscTextures, SpawnerTextures and ZombieTemplates while building, so
            // those arrays must already be filled when a SpriteDict is created. Each SpriteDef
            // keeps a reference to the atlas texture, so many entries share one Texture2D.
            m_sprites = new List<SpriteDef>();
            // Entries must stay in index order. To add a sprite, append it at the end and give its
            // field the next free value, 86; removing or reordering an entry shifts every later
            // index.
            m_sprites.Add(new SpriteDef(0, 409, 128, 71, 0.117f, 0.507f, Game1.MiscTextures[0])); //0
            m_sprites.Add(new SpriteDef(0, 525, 10, 4, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(0, 516, 256, 1, 0f, 0f, Game1.MiscTextures[0]));
            // BulletTrail02 and BulletTrail03 use the same 256×1 rectangle at (0, 512) on the same
            // texture, so they draw identically; BulletTrail01 takes the strip at y 516.
            m_sprites.Add(new SpriteDef(0, 512, 256, 1, 0f, 0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(0, 512, 256, 1, 0f, 0f, Game1.MiscTextures[0]));
            // A pivot of (0.5, 0.75) on 235×213 gives (117.5, 159.75).
            m_sprites.Add(new SpriteDef(285, 102, 235, 213, 0.5f, 0.75f, Game1.MiscTextures[0]));
            // Fractions of (0.5, 1.0) put the pivot at the bottom centre of the rectangle, so
            // 183×170 gives (91.5, 170).
            m_sprites.Add(new SpriteDef(0, 0, 183, 170, 0.5f, 1.0f, Game1.SpawnerTextures[0]));  //6
            m_sprites.Add(new SpriteDef(197, 0, 173, 163, 0.5f, 1.0f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(376, 0, 92, 164, 1.0f, 1.0f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(472, 0, 92, 164, 1.0f, 1.0f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(568, 0, 28, 48, 0.5f, 0.5f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(569, 55, 41, 59, 0.5f, 0.5f, Game1.SpawnerTextures[0]));

            m_sprites.Add(new SpriteDef(293, 0, 60, 54, 0.5f, 0.5f, Game1.ZombieTemplates[1]));  //12
            m_sprites.Add(new SpriteDef(358, 0, 33, 50, 0.5f, 0.5f, Game1.ZombieTemplates[1]));

            m_sprites.Add(new SpriteDef(12, 525, 21, 8, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(26, 375, 26, 18, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(0, 0, 64, 64, 0.5f, 0.5f, Game1.MiscTextures[12]));
            m_sprites.Add(new SpriteDef(130, 409, 25, 23, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(504, 0, 109, 93, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(143, 271, 19, 7, 0.5f, 0.5f, Game1.MiscTextures[0]));

            m_sprites.Add(new SpriteDef(0, 0, 1141, 1141, 0.5f, 0.5f, Game1.SpawnerTextures[1])); //20
            m_sprites.Add(new SpriteDef(1134, 0, 800, 680, 0.5f, 1.0f, Game1.SpawnerTextures[1]));
            // A pivot y of 0.076 on these 171-high cabins lands about 13 pixels from the top (171
            // × 0.076 = 12.996).
            m_sprites.Add(new SpriteDef(1857, 485, 146, 171, 0.5f, 0.076f, Game1.SpawnerTextures[1]));
            m_sprites.Add(new SpriteDef(1697, 485, 146, 171, 0.5f, 0.076f, Game1.SpawnerTextures[1]));
            m_sprites.Add(new SpriteDef(1527, 485, 146, 171, 0.5f, 0.076f, Game1.SpawnerTextures[1]));
            m_sprites.Add(new SpriteDef(1429, 683, 20, 20, 0.5f, 0.5f, Game1.SpawnerTextures[1]));
            m_sprites.Add(new SpriteDef(1638, 686, 34, 33, 0.5f, 0.5f, Game1.SpawnerTextures[1]));
            m_sprites.Add(new SpriteDef(1598, 686, 34, 33, 0.5f, 0.5f, Game1.SpawnerTextures[1]));

            m_sprites.Add(new SpriteDef(0, 0, 36, 36, 0.5f, 0.5f, Game1.SpawnerTextures[2])); //28
            m_sprites.Add(new SpriteDef(38, 0, 154, 90, 0.5f, 0.5f, Game1.SpawnerTextures[2]));

            m_sprites.Add(new SpriteDef(200, 432, 37, 112, 0.5f, 0.5f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(247, 433, 121, 160, 0.5f, 1f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(372, 433, 34, 163, 0.5f, 1f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(434, 427, 136, 169, 0.0f, 0.0f, Game1.SpawnerTextures[0]));

            m_sprites.Add(new SpriteDef(626, 0, 139, 204, 0.0f, 0.0f, Game1.SpawnerTextures[0]));  //34
            m_sprites.Add(new SpriteDef(596, 216, 274, 132, 0.0f, 0.0f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(596, 358, 267, 132, 0.0f, 0.0f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(0, 622, 40, 38, 0.5f, 0.5f, Game1.SpawnerTextures[0]));
            m_sprites.Add(new SpriteDef(42, 622, 40, 40, 0.5f, 0.5f, Game1.SpawnerTextures[0]));

            // The bumper car is cut from ZombieTemplates[9], and its pivot (0.5, 1.0) on 192×202
            // gives (96, 202).
            m_sprites.Add(new SpriteDef(0, 0, 192, 202, 0.5f, 1.0f, Game1.ZombieTemplates[9]));    //39
            m_sprites.Add(new SpriteDef(54, 340, 27, 27, 0.5f, 0.5f, Game1.MiscTextures[0]));

            // All five balloons are 92×133 with the same fractions, so each pivot is about (47.9,
            // 122.0): 92 × 0.521 = 47.932 and 133 × 0.917 = 121.961.
            m_sprites.Add(new SpriteDef(744, 0, 92, 133, 0.521f, 0.917f, Game1.ZombieTemplates[10]));   //41
            m_sprites.Add(new SpriteDef(744, 135, 92, 133, 0.521f, 0.917f, Game1.ZombieTemplates[10]));
            m_sprites.Add(new SpriteDef(838, 0, 92, 133, 0.521f, 0.917f, Game1.ZombieTemplates[10]));
            m_sprites.Add(new SpriteDef(838, 135, 92, 133, 0.521f, 0.917f, Game1.ZombieTemplates[10]));
            m_sprites.Add(new SpriteDef(650, 176, 92, 133, 0.521f, 0.917f, Game1.ZombieTemplates[10]));

            // The cords are 198×3 with pivot (0, 0.5), which is (0, 1.5): the left end, centred
            // vertically.
            m_sprites.Add(new SpriteDef(0, 602, 198, 3, 0.0f, 0.5f, Game1.ZombieTemplates[10]));   //46
            m_sprites.Add(new SpriteDef(0, 607, 198, 3, 0.0f, 0.5f, Game1.ZombieTemplates[10]));

            // These fractions come out near whole pixels: 83 × 0.3373494 ≈ 28 and 84 × 0.3452381 ≈
            // 29.
            m_sprites.Add(new SpriteDef(527, 174, 83, 84, 0.3373494f, 0.3452381f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(527, 261, 94, 94, 0.4148936f, 0.5744681f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(624, 195, 93, 127, 0.5913978f, 0.3700787f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(721, 195, 85, 120, 0.6352941f, 0.45f, Game1.MiscTextures[0]));
            // The horizontal and vertical border strips (29×7 and 7×20) both pivot at their
            // top-left corner, (0, 0).
            m_sprites.Add(new SpriteDef(812, 195, 29, 7, 0f, 0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(809, 208, 7, 20, 0f, 0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(819, 205, 99, 119, 0.7575758f, 0f, Game1.MiscTextures[0]));  //54
            m_sprites.Add(new SpriteDef(624, 325, 176, 179, 0.5f, 0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(246, 318, 278, 122, 0f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(265, 450, 251, 118, 0f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(549, 358, 72, 97, 0.5f, 1f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(0, 211, 198, 22, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(25, 234, 213, 35, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(818, 0, 192, 192, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(0, 823, 106, 112, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(111, 823, 56, 67, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(172, 777, 180, 154, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(357, 777, 76, 96, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(438, 777, 78, 77, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(357, 877, 208, 145, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(525, 737, 197, 135, 0.5f, 0.5f, Game1.MiscTextures[0]));
            // Of the button frame pieces, the left cap pivots on its right edge (1, 0.5), and the
            // right cap and body pivot on their left edge (0, 0.5). All three are centred at 26 of
            // their 52 pixels of height.
            m_sprites.Add(new SpriteDef(538, 460, 83, 52, 1f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(539, 517, 73, 52, 0f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(624, 509, 112, 52, 0f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(527, 574, 160, 144, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(806, 330, 167, 228, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(269, 934, 83, 89, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(743, 509, 52, 64, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(802, 564, 128, 175, 0.5f, 0.0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(693, 577, 86, 111, 0.5f, 1.0f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(168, 271, 74, 74, 0.5f, 0.5f, Game1.MiscTextures[0]));
            // KeyEnter, KeyEsc and KeyGrab are cut side by side from the top row of
            // MiscTextures[18], at x 0, 106 and 156.
            m_sprites.Add(new SpriteDef(0, 0, 102, 46, 0.5f, 0.5f, Game1.MiscTextures[18]));
            m_sprites.Add(new SpriteDef(106, 0, 46, 46, 0.5f, 0.5f, Game1.MiscTextures[18]));
            m_sprites.Add(new SpriteDef(156, 0, 46, 46, 0.5f, 0.5f, Game1.MiscTextures[18]));
            m_sprites.Add(new SpriteDef(693, 577, 13, 13, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(570, 877, 92, 65, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(169, 349, 29, 33, 0.5f, 0.5f, Game1.MiscTextures[0]));
            m_sprites.Add(new SpriteDef(732, 747, 131, 100, 0.5f, 0.5f, Game1.MiscTextures[0]));

        }

        /// <summary>
        /// Indexes the list directly with no range check of its own, so an index outside 0 to 85
        /// throws ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        public SpriteDef GetSprDef(int index)
        {
            return m_sprites[index]; 
        }
    }

    /// <summary>
    /// One sprite cut from an atlas: the texture reference, the source rectangle within it, and a
    /// pivot in pixels measured from the rectangle's top-left corner.
    /// </summary>
    public class SpriteDef
    {
        public Texture2D texture;
        public Rectangle srcRect;
        public Vector2 pivot;

        public SpriteDef(int x, int y, int w, int h, float px, float py, Texture2D t)
        {
            srcRect = new Rectangle(x, y, w, h);
            // The fractions are scaled by the rectangle size, so Flare01 at 128×71 with (0.117,
            // 0.507) gives (14.976, 35.997). The result is not rounded, so a pivot can fall
            // between pixels.
            pivot = new Vector2(w * px, h * py);

            texture = t;
        }

        
    }
}
