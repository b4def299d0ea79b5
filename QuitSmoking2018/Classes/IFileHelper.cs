/*
 * Resolves a bare file name to a full local file path.
 */
namespace QuitSmoking2018.Classes
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
