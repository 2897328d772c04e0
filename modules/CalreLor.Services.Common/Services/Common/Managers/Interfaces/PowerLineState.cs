/*
 * The two power line states reported by IPowerLineStateManager.
 */
namespace CalreLor.Services.Common.Managers.Interfaces
{
    public enum PowerLineState
    {
        Online,
        Offline
    }
}
