/*
 * Lists social platforms, with None as 0 and FaceBook as 1.
 */
namespace MelveLor
{
    public enum SocialPlatforms
    {
        None = 0,
        FaceBook = 1
    }
}
