/*
 * Holds two shared static green colours, a darker and a lighter shade, for worm blood.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class GameGlobals
    {
        public GameGlobals()
        {
        }

        public static Color WormBloodColor1 = new Color( 0.15f, 0.5f, 0.15f );
        public static Color WormBloodColor2 = new Color( 0.3f, 0.75f, 0.3f );


    }
}
