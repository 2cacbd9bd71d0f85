/// <summary>
/// Consent state; Unset is value 0, so an unset field reads Unset.
/// </summary>
public enum GDPRConsent
{

    Unset,

    Accept,

    Deny,
}
