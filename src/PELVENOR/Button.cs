/*
 * A clickable menu element. Update tests the cursor against buttonRect, switches the text colour
 * on hover, and on a fresh left press raises Click and plays the click sound at the passed volume.
 * Draw uses one of three layouts: half scale when small, mirrored when left, otherwise normal. It
 * draws the texture at position and places the text relative to buttonRect, so both must be set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace PELVENOR
{
    class Button
    {
        public Texture2D texture;
        public Color colour = new Color(255, 255, 255, 255);
        public Rectangle buttonRect;
        public event EventHandler Click;
        public SpriteFont font;
        public SoundEffect click;
        public float volume;
        public bool small;

        private bool hovering;
        public Color penColour;
        public Vector2 position;
        public string Text;
        public bool left;

        public void Update(GameTime gameTime, MouseState previousMouseState, MouseState currentMouseState, float Soundvolume)
        {
            // A 1 by 1 rectangle at the cursor turns the intersection test into a
            // point-in-rectangle check.
            var mouseRect = new Rectangle(currentMouseState.X, currentMouseState.Y, 1, 1);
            volume = Soundvolume;
            if (mouseRect.Intersects(buttonRect))
            {
                hovering = true;
                penColour = Color.Purple;
            }
            else
            {
                hovering = false;
                penColour = Color.Black;
            }
            // Requiring released last frame and pressed now fires once per press, not on every
            // frame the button is held.
            if (hovering && previousMouseState.LeftButton == ButtonState.Released && currentMouseState.LeftButton == ButtonState.Pressed)
            {
                Click?.Invoke(this, new EventArgs());
                Console.WriteLine("click");
                // click must be assigned before the first click, since Play is called on it
                // directly.
                click.Play(1 * volume, 0, 0);
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {

            if (small)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, Vector2.Zero, 0.5f,
                    SpriteEffects.None, 0f);
                // The text is centred horizontally on the rect: with X 100, width 200 and text 80
                // wide, it starts at 200 - 40 = 160.
                Vector2 Position = new Vector2((buttonRect.X + buttonRect.Width / 2) - (font.MeasureString(Text).X / 2),
                    (buttonRect.Y + buttonRect.Height / 2.7f) - (font.MeasureString(Text).Y - 10));
                spriteBatch.DrawString(font, Text, Position, penColour,0.15f,new Vector2(0,0),0.5f, SpriteEffects.None, 0);
            }
            else if (!left)
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, Vector2.Zero, 0.9f,
                   SpriteEffects.None, 0f);
                // Here only a third of the text width is subtracted, so the text starts right of
                // the exact centre; with the numbers above it starts near 173.
                Vector2 Position = new Vector2((buttonRect.X + buttonRect.Width / 2) - (font.MeasureString(Text).X / 3),
                    (buttonRect.Y + buttonRect.Height / 2) - (font.MeasureString(Text).Y - 10));
                spriteBatch.DrawString(font, Text, Position, penColour, 0.15f, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(texture, position, null, Color.White, 0f, Vector2.Zero, 0.9f,
                  SpriteEffects.FlipHorizontally, 0f);
                Vector2 Position = new Vector2((buttonRect.X + buttonRect.Width / 2) - (font.MeasureString(Text).X / 2),
                    (buttonRect.Y + buttonRect.Height / 2 )- (font.MeasureString(Text).Y - 30));
                // This layout tilts the text the other way, by -0.1 radians, and places it 20
                // pixels lower than the normal layout.
                spriteBatch.DrawString(font, Text, Position, penColour, -0.1f, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
            }
        }
    }
}
