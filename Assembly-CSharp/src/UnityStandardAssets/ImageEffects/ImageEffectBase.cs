using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("")]
    public class ImageEffectBase : MonoBehaviour
    {
        // Provides a shader property that is set in the inspector and a material instantiated from the shader
        public Shader shader;
        private Material m_Material;

        protected virtual void Start()
        {
            // Disable the image effect if the shader can't
            // run on the users graphics card
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
                return;
            }

            // A missing or unsupported shader disables the effect, so no material is built from
            // it.
            if (!shader || !shader.isSupported)
                enabled = false;
        }

        protected Material material
        {
            get
            {
                // Created on first use. HideAndDontSave keeps it out of the hierarchy and out of
                // saved scenes.
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        /// <summary>
        /// Destroyed on disable. The getter creates a fresh material the next time it is needed.
        /// </summary>
        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }
    }
}
