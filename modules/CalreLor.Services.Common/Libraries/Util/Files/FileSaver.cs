/*
 * Declares FileSaver, the class implementing IFileSaver, with an empty body.
 */
namespace CalreLor.Libraries.Util.Files
{
    public class FileSaver : IFileSaver
    {
    }
}
