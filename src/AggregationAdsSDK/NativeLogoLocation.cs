/*
 * Corners where a native ad logo can sit. The values start at 1, so default(NativeLogoLocation),
 * which is 0, matches no named corner.
 */
namespace AggregationAdsSDK
{
    public enum NativeLogoLocation
    {
        /// <summary>
        /// NativeLogo Top Left
        /// </summary>
        NativeLogoTopLeft = 1,
        /// <summary>
        /// NativeLogo Top Right
        /// </summary>
        NativeLogoTopRight = 2,
        /// <summary>
        /// NativeLogo Bottom Left
        /// </summary>
        NativeLogoBottomLeft = 3,
        /// <summary>
        /// NativeLogo Bottom Right
        /// </summary>
        NativeLogoBottomRight = 4
    }
}
