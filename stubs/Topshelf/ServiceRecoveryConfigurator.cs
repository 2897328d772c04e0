// Stand-in for the Topshelf service host (no registry here serves it): recovery settings only
// matter to an installed Windows service, so they are accepted and not kept.
namespace Topshelf
{
    public class ServiceRecoveryConfigurator
    {
        public void RestartService(int delayInMinutes)
        {
        }

        public void OnCrashOnly()
        {
        }

        public void SetResetPeriod(int days)
        {
        }
    }
}
