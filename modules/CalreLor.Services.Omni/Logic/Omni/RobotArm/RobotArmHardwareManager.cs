/*
 * Implements IRobotArmHardwareManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.RobotArm
{
    public class RobotArmHardwareManager : IRobotArmHardwareManager
    {
    }
}
