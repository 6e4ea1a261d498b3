/*
 * Player state enum with eight values, starting with STAND at 0.
 */
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.BrickControls;

namespace Robot_Platformer.Level.Sprites.Players
{
    enum states { STAND, RUN, JUMP, FLY, CRAWL, LADDER, LIGHTNING, DEAD }
}
