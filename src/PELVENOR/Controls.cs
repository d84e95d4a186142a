/*
 * A plain holder for four movement key bindings and a mouse state, with no behaviour of its own.
 */
using Microsoft.Xna.Framework.Input;

namespace PELVENOR
{
    public class Controls
    {
        public Keys Up { get; set; }
        public Keys Down { get; set; }
        public Keys Left { get; set; }
        public Keys Right { get; set; }

        public MouseState Mouse { get; set; }
    }
}
