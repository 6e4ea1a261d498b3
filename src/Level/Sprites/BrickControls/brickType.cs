/*
 * brickType names side combinations, special bricks and the NONE and NOT_PARSED markers;
 * movingBrickColor's TOTAL is 4, its colour count.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Robot_Platformer.Level.Sprites.BrickControls
{
    enum brickType
    {
        LEFT, RIGHT, UP, DOWN, UP_DOWN, LEFT_RIGHT, LEFT_UP, LEFT_DOWN,
        RIGHT_UP, RIGHT_DOWN, LEFT_RIGHT_DOWN, LEFT_RIGHT_UP, UP_DOWN_LEFT,
        UP_DOWN_RIGHT, LEFT_RIGHT_UP_DOWN, FULL, AIR_UP, LIGHTNING, FIRE, NONE, NOT_PARSED
    }
    enum movingBrickColor
    {
        GREEN, RED, PURPLE, YELLOW, TOTAL
    }
}
