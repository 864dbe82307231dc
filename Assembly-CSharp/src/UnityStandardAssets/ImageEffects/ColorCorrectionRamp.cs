/*
 * Camera image effect that passes textureRamp to the shader as _RampTex and blits every rendered
 * frame through the base class's material into the destination.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Color Adjustments/Color Correction (Ramp)")]
    public class ColorCorrectionRamp : ImageEffectBase
    {	
		public Texture textureRamp;

        // Called by the camera to apply the image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination) {
			material.SetTexture ("_RampTex", textureRamp);
			Graphics.Blit (source, destination, material);
		}
	}
}
