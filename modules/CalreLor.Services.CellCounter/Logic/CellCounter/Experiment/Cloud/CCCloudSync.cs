/*
 * Declares CCCloudSync, the class implementing ICCCloudSync, with an empty body.
 */
namespace CalreLor.Logic.CellCounter.Experiment.Cloud
{
    public class CCCloudSync : ICCCloudSync
    {
    }
}
