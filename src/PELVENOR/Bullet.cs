/*
 * A projectile that advances along direction at speed on every Update. Once it leaves the 800 by
 * 1000 area, or inGame is cleared, it hands its hit count to the owning Shotgun through AddCombo
 * and removes itself from the shared bullet list. Shotgun clones a template Bullet and sets
 * position, direction, pierce and shotgun before adding it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace PELVENOR
{
    class Bullet : ICloneable
    {
        Texture2D texture;
        public Rectangle rect;
        public Vector2 position;
        public Vector2 direction;
        public Shotgun shotgun;
        public bool pierce;
        public float rotation;
        public bool inGame;
        public int score;
        float deltaTime;
        public float speed = 500;

        public float TextureWidth
        {
            get
            {
                return texture.Width;
            }
        }
        public float TextureHeight
        {
            get
            {
                return texture.Height;
            }
        }
        public Bullet(Texture2D texture)
        {
            this.texture = texture;
        }
        public void Update(float deltaTime, Vector2 position, List<Bullet> bullets)
        {
            this.deltaTime = deltaTime;
            // rect is first set from the passed gun position, but Move then sets it again from the
            // bullet's own position, so after Update it sits on the bullet.
            rect.X = (int)position.X;
            rect.Y = (int)position.Y;

            Move();
            if (inGame == false)
            {
                RemoveBullet(bullets);
            }
        }
        public void Draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(texture, position, null, Color.White, 1.57f + rotation, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }
        public void RemoveBullet(List<Bullet> bullets)
        {
            // score is this bullet's hit count; a negative value makes AddCombo bank and clear the
            // combo instead of adding to it.
            shotgun.AddCombo(score);
            rect = Rectangle.Empty;
            bullets.Remove(this);          
        }
        public void Move()
        {
            int width = 800;
            int height = 1000;
            //check if they are not in bounds of the screen
            if (position.X > width || position.Y > height || position.X < 0 || position.Y < 0)
            {

                //check if combo must be resetted
                if (pierce == false)
                {                  
                    // A straight shot that missed ends at -1, which banks the combo; one that hit
                    // once ends at 0 and adds nothing.
                    score--;
                    shotgun.comboReset = true;
                }
                // A pierce shot with no hits is forced to -1; one with hits keeps its count.
                if (pierce == true && score < 1)
                {
                    score = -1;
                }
                inGame = false;
            }
            //movement of shot
            position += direction * speed * deltaTime;
            rect.X = (int)position.X;
            rect.Y = (int)position.Y;

        }

        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
