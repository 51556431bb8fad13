/*
 * Returns the length in bytes of the file at the given path.
 */
namespace LanveRen
{
	using System.IO;

    public class FILE_CLASS
    {
        public long size(string path)
        {
            FileInfo fi = new FileInfo(path);
            return fi.Length;
        }
    }
}
