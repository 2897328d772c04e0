/*
 * Declares an empty interface; OmniCloudApi implements it and adds only its constructor.
 */
namespace CalreLor.Logic.Omni.Cloud
{
    public interface IOmniCloudApi
    {
    }
}
