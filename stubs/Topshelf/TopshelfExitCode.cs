// Stand-in for the Topshelf service host (no registry here serves it): runs the service in the
// console until Ctrl+C; installing as a Windows service is not possible here.
namespace Topshelf
{
    public enum TopshelfExitCode
    {
        Ok = 0,
        AbnormalExit = 1
    }
}
