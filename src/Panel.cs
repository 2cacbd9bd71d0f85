/// <summary>
/// Forty-four panel identifiers; Hidden is member 0, so default(Panel) and an unset field both read
/// as Hidden. Values follow declaration order, so inserting a member mid-list shifts every later
/// number wherever values are kept as integers.
/// </summary>
public enum Panel
{
    Hidden,

    LoadSaveFromCloudQuestion,

    RawMaterials,

    Mailbox,

    Map,

    AllWorkers,

    ExplanationOfPerks,

    RecruitmentDepartment,

    Dismiss,

    Transfer,

    Training,

    AllCars,

    UpgradesOfCar,

    SelectTask,

    TaskSelected,

    WaitingForNewTask,

    DailyLogin,

    Achievements,

    Bonuses,

    BuyingCrystals,

    PrestigeState,

    PrestigeOffer,

    BuildStand,

    UpgradeStand,

    UpgradeParking,

    UpgradeStorehouse,

    Settings,

    Bankruptcy,

    ReportProblem,

    ReportProblemResult,

    SaveGameCloudInformation,

    LeavingGame,

    NoInternetConnection,

    ProblemWithServer,

    PowerupInfo,

    Merchant,

    Congratulations,

    OfflineIncome,

    SceneLoading,

    WaitingForServerResponse,

    ProblemWithAccount,

    RedeemCode,

    QuickUpgrades,

    PiggyBank,
}
