/*
 * Lists the reasons a click can fail, each pinned to a fixed integer value.
 */
namespace ChartboostSDK
{
    public enum CBClickError : int
    {
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3,
    }
}
