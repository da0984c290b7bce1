/*
 * Bundles a zombie type with its level, name, screen stage, image index, description and threat
 * level. The constructor takes the image offset as two floats and packs them into a Vector2.
 */
using System;
using ZombieP;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class TZombieTable
    {
        public TZombieTable(int level, string name, int stage, int image, string desc, int threat, float offsetX, float offsetY, Type type)
        {
            Level = level;
            Name = name;
            ScreenStage = stage;
            ZombieImage = image;
            ZombieDesc = desc;
            ZombieThreatLevel = threat;
            ImageOffset = new Vector2(offsetX, offsetY);
            ZombieType = type;
        }

        public int Level;
        public string Name;
        public int ScreenStage;
        public int ZombieImage;
        public string ZombieDesc;
        public int ZombieThreatLevel;
        public Vector2 ImageOffset;
        public Type ZombieType;
    }
}
