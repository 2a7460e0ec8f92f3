using UnityEngine;

public class WorldEffectsManager : Singleton<WorldEffectsManager>
{
    [SerializeField] WorldOrder worldOrder;
    [SerializeField] ParticleColorConfig particleColorConfig;
    [SerializeField] PsychodelicConfig psychodelicConfig;

    public Color GetParticleColor()
    {
        return particleColorConfig.GetColorForParticle(worldOrder.GetWorldType(PlayerSpeedManager.CurrentWorldLevel));
    }

    public Vector2 GetBuildingOffsetSpeed()
    {
        return psychodelicConfig.GetBuildingOffsetSpeed();
    }
}
