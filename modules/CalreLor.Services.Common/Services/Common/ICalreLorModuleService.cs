using System.Collections.Generic;
using System.Reflection;

namespace CalreLor.Services.Common
{
    /// <summary>
    /// Gives the assemblies of the device modules.
    /// </summary>
    public interface ICalreLorModuleService
    {
        IEnumerable<Assembly> GetModuleAssemblies();
    }
}
