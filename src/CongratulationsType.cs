/// <summary>
/// Four congratulation cases; WholeProductionLine is value 0, the default.
/// </summary>
public enum CongratulationsType
{
    WholeProductionLine,

    CompanyWasEstablished,

    ReceivedMoneyAndCrystals,

    ReceivedCrystals,
}
