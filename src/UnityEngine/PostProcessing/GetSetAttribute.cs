/*
 * Attaches a property name and a repaint flag to a field; as a PropertyAttribute it holds data
 * only, for Unity's inspector drawing to read.
 */
namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// This attribute lets you control how a setting is displayed in the inspector
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the backing property.
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Is the UI dirty and should it be repainted?
        /// </summary>
        public bool dirty;

        /// <summary>
        /// Creates a new <see cref="GetSetAttribute"/> instance.
        /// </summary>
        /// <param name="name">The name of the backing property</param>
        public GetSetAttribute(string name)
        {
            // The name is fixed at construction, while dirty stays writable so it can be toggled
            // afterwards.
            this.name = name;
        }
    }
}
