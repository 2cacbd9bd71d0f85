public enum SubassemblyState
{
    NotProduced,
    Moving,
    Upgrading,
    Done,
    Dismantled,
    ExceedingPifa,
    OtherError
}
