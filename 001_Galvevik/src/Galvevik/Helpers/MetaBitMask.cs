namespace Galvevik
{
    internal static class MetaBitMask
    {
        /// <summary>
        /// Bits of the view model's GlobalMask.
        /// </summary>
        internal enum GlobalMask
        {
            MaskGlobalConfigRead = 1,
        }
    }
}
