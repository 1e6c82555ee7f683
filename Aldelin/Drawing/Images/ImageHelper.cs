/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Aldelin.Drawing.Images
{
    class ImageHelper
    {
    }
}
