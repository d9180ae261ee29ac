/*
 * Attaches a lower bound to a float setting; as a PropertyAttribute it only carries the value and
 * does not clamp anything itself.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// This attribute defines a lower bound value for a setting.
    /// </summary>
    /// <remarks>
    /// This attribute is only used in Post-Processing Behaviours.
    /// </remarks>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The lower bound.
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Creates a new <see cref="MinAttribute"/> instance.
        /// </summary>
        /// <param name="min">The lower bound.</param>
        public MinAttribute(float min)
        {
            // The bound is fixed at construction and read back through the readonly field.
            this.min = min;
        }
    }
}
