namespace Robot_Platformer.Level.Sprites.ParticleControls
{
    /// <summary>
    /// The first five values match the order of the names array in GT.LoadStep, which builds
    /// particleTex from it.
    /// </summary>
    public enum particleType
    {
        POW, BOOM, KABOOM, SMACK, EXPLOSION_FIRE, EXPLOSION_BULLET, EXPLOSION_HEART, EXPLOSION_DEAD, EXPLOSION_HIT, EXPLOSION_LIGHTNING
    }
}
