/// <summary>
/// Three problem kinds, used by name: WrongDateAndToken, TokenInVersion102 and ParkingCars.
/// </summary>
public enum Problem
{
    WrongDateAndToken,
    TokenInVersion102,
    ParkingCars
}
