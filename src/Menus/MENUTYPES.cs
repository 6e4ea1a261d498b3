/*
 * Menu screen identifiers; the closing total value equals the count of screens before it, 10.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Robot_Platformer.Menus
{
    public enum MENUTYPES { INTRO, START, MAIN, NROFPLAYERS, PLAYGAME, OPTION, EXIT, CREDITS, CONTROL, PAUSE_TOMAINMENU, total }
}
