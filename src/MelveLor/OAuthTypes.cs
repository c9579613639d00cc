/*
 * Lists OAuth operations with default values, from None as 0 to CheckOAuth as 4.
 */
namespace MelveLor
{
    public enum OAuthTypes
    {
        None,
        Login,
        Connect,
        Disconnect,
        CheckOAuth
    }
}
