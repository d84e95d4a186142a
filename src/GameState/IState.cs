/*
 * Contract for a game screen: one-time setup, content loading through a ContentManager, a
 * per-frame update with mouse states, and SpriteBatch drawing.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace PELVENOR.GameState
{
    interface IState
    {
        void Initialize();
        void LoadContent(ContentManager content);
        void Update(GameTime gameTime, float deltaTime, MouseState currentMouseState, MouseState previousMouseState, Game1.GameState state);
        void Draw(SpriteBatch sprite);
    }
}
