/*
 * Menu language choices; the last value, Total, equals their count, 3.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Robot_Platformer.Menus
{
    public enum LANGUAGE
    {
        English, Dansk, Français, Total
    }
}
