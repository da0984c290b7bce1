/*
 * Base for frame-driven visual effects: Update advances by the frame delta and returns whether the
 * effect keeps running, and Draw renders it relative to the view position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace ZombieP
{
    public abstract class FXEffect
    {
        public abstract bool Update(float fDeltaTime);
        public abstract void Draw(SpriteBatch batch, Vector2 ViewLocation);

        public virtual bool IsBraneStaining()
        {
            return false;
        }
    }
}
