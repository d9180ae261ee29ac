/*
 * Caches one Material per shader name: the first Get finds the shader and builds a material, later
 * calls return that same instance, and Dispose destroys them all and empties the cache.
 */
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : System.IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // Nothing is added to the cache when the shader is missing, so a later Get for the
                // same name searches again.
                if (shader == null)
                    throw new System.ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the text after the last slash, so "Hidden/Post FX/Blur"
                // gives "PostFX - Blur". With no slash, LastIndexOf returns -1 and the whole name
                // is kept.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // The materials carry DontSave, so Unity neither saves them nor unloads them as
                // unused assets; this loop is what frees them.
                GraphicsUtils.Destroy(enumerator.Current.Value);
            }

            m_Materials.Clear();
        }
    }
}
