/// <summary>
/// Names twenty-five achievement categories, from taps and currencies to workers, cars, buildings,
/// days and salary; values run 0 to 24 in declaration order.
/// </summary>
public enum AchievementType
{
    Tap,

    Money,

    Crystals,

    Achievement,

    Fans,

    Prestige,

    DailyLogin,

    Task,

    SellCar,

    PowerUp,

    JoinCompany,

    Chat,

    IdealWorker,

    IdealCar,

    DismissWorker,

    EmployWorker,

    ProductionLine,

    BuildCar,

    Storehouse,

    Stand,

    Parking,

    CompanyTask,

    TrainingOfWorker,

    Days,

    Salary,
}
