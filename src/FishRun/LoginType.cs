namespace FishRun
{
    /// <summary>
    /// How the account was created. Stored in PlayerPrefs under "LoginTypeKey" by member name and
    /// read back with Enum.Parse, so the names must not change.
    /// </summary>
    public enum LoginType
    {
        TouristLogin,
        PhoneNumberLogin,
    }
}
