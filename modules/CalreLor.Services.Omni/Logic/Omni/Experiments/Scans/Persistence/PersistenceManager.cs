/*
 * Implements IPersistenceManager, taken from Files.Interfaces, with an empty class body.
 */
using CalreLor.Logic.Omni.Files.Interfaces;

namespace CalreLor.Logic.Omni.Experiments.Scans.Persistence
{
    public class PersistenceManager : IPersistenceManager
    {
    }
}
