/*
 * Declares the IImageProcessingService interface, which has no members.
 */
namespace CalreLor.Libraries.ImageProcessing.ImageCorrection
{
    public interface IImageProcessingService
    {
    }
}
