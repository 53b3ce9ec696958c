/*
 * Visibility levels for a published file: public 0, friends-only 1, private 2.
 */
namespace Syriren.Engine.Steam
{
    public enum ERemoteStoragePublishedFileVisibility
    {
        k_ERemoteStoragePublishedFileVisibilityPublic = 0,
        k_ERemoteStoragePublishedFileVisibilityFriendsOnly = 1,
        k_ERemoteStoragePublishedFileVisibilityPrivate = 2
    }
}
