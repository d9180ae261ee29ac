/*
 * Graphics helpers of the post-processing package; Destroy frees an object the package created,
 * such as a MaterialFactory material, and ignores one that is already gone.
 */
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        /// <summary>
        /// Destroys obj at the end of the frame, as Object.Destroy does.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Object.Destroy(obj);
        }
    }
}
