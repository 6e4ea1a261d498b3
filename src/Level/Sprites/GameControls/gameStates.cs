/*
 * Enum of the game's run state: still running, lost or won.
 */
namespace Robot_Platformer.Level.Sprites.GameControls
{
    public enum gameStates
    {
        RUNNING, LOOSE, WIN
    }
}
