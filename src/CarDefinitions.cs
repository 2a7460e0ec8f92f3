/// <summary>
/// Holds the car kinds, one enum value per car.
/// </summary>
public static class CarDefinitions
{
    public enum CarEnum
    {
        Sedan,
        Taxi,
        Muscle,
        Sport
    }
}
