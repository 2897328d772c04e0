/*
 * Declares an empty interface, implemented by RobotArmHardwareManager without any members.
 */
namespace CalreLor.Logic.Omni.RobotArm
{
    public interface IRobotArmHardwareManager
    {
    }
}
