/*
 * Declares ImageProcessingService, implementing IImageProcessingService, with an empty body.
 */
namespace CalreLor.Libraries.ImageProcessing.ImageCorrection
{
    public class ImageProcessingService : IImageProcessingService
    {
    }
}
