/*
 * Download kinds: fixed, variable, or both together, with explicit values.
 */
namespace FenneDor.Data.User.Downloader
{
    public enum DownloadType
    {
        Fixed = 0,
        Variable = 1,
        FixedAndVariable = 2
    }
}
