/// <summary>
/// Three current stats, each paired with a max field; nothing here clamps them.
/// </summary>
public struct Characteristics
{
    public int accuracy;

    public int speed;

    public int strength;

    public int maxAccuracy;

    public int maxSpeed;

    public int maxStrength;
}
