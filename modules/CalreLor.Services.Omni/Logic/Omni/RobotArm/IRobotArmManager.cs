/*
 * Declares an empty interface, implemented by RobotArmManager without any members.
 */
namespace CalreLor.Logic.Omni.RobotArm
{
    public interface IRobotArmManager
    {
    }
}
