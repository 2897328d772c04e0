/*
 * Image encodings accepted by ImageSaver; Jpeg is the only one.
 */
namespace CalreLor.Libraries.ImageProcessing
{
    public enum ImageProcessingFormat
    {
        Jpeg
    }
}
