/*
 * Declares an empty interface, implemented by PersistenceManager in Experiments.Scans.Persistence.
 */
namespace CalreLor.Logic.Omni.Files.Interfaces
{
    public interface IPersistenceManager
    {
    }
}
