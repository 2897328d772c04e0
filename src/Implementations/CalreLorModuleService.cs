/*
 * Returns the fixed set of module assemblies, each loaded by its simple name.
 */
using System.Collections.Generic;
using System.Reflection;
using CalreLor.Services.Common;

namespace CalreLor.SolvaRen.Implementations
{
    /// <inheritdoc cref="ICalreLorModuleService"/>
    public class CalreLorModuleService : ICalreLorModuleService
    {
        /// <inheritdoc cref="ICalreLorModuleService.GetModuleAssemblies"/>
        public IEnumerable<Assembly> GetModuleAssemblies()
        {
            // Builds a new list on each call; Assembly.Load throws when a name cannot be resolved,
            // so no partial list results.
            return new List<Assembly>
            {
                Assembly.Load("CalreLor.Services.Common"),
                Assembly.Load("CalreLor.Services.Lux"),
                Assembly.Load("CalreLor.Services.CellCounter"),
                Assembly.Load("CalreLor.Services.Omni")
            };
        }
    }
}
