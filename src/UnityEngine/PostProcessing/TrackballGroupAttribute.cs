namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// This attribute lets you define a grouping for multiple trackballs
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute { }
}
