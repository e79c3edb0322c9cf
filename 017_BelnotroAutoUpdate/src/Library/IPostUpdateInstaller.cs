/*
 * Contract for post-update steps: PostUpdateManager calls Install only after NeedsInstall returns
 * true.
 */
namespace Belnotro.AutoUpdate.Library
{
    public interface IPostUpdateInstaller
    {
        bool NeedsInstall();
        void Install();
    }
}
