/*
 * Names the static method that draws a setting as a trackball; the attribute stores only that name
 * for the inspector to resolve.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// This attribute lets you control how a setting is displayed in the inspector
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the static method used to draw the trackball.
        /// </summary>
        public readonly string method;

        /// <summary>
        /// Creates a new <see cref="TrackballAttribute"/> instance.
        /// </summary>
        /// <param name="method">The name of the static method used to draw the trackball</param>
        public TrackballAttribute(string method)
        {
            // The method is referenced by a string, so renaming it is not caught at compile time.
            this.method = method;
        }
    }
}
