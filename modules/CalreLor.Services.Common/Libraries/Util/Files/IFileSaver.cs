/*
 * Declares the IFileSaver interface, which has no members.
 */
namespace CalreLor.Libraries.Util.Files
{
    public interface IFileSaver
    {
    }
}
