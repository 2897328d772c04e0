// Stand-in for the Topshelf service host (no registry here serves it): the names the service
// was configured with.
namespace Topshelf.Runtime
{
    public class HostSettings
    {
        public string ServiceName { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }
    }
}
