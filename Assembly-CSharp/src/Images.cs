/*
 * Holds the textures and the GUISkin that the logger's on-screen interface draws, as plain public
 * fields with no behavior of their own. Because the class is Serializable, an Images field on a
 * Unity component is saved and edited inline in the Inspector.
 */
using System;

using UnityEngine;


#region Classes in this class

//the images used for LOGGER
[Serializable]
public class Images
{
    /// <summary>
    /// Each field is null until it is assigned in the Inspector or by code.
    /// </summary>
    public Texture2D clearImage = null;
    public Texture2D collapseImage = null;
    public Texture2D clearOnNewSceneImage = null;
    public Texture2D showTimeImage = null;
    public Texture2D showSceneImage = null;
    public Texture2D userImage = null;
    public Texture2D showMemoryImage = null;
    public Texture2D softwareImage = null;
    public Texture2D dateImage = null;
    public Texture2D showFpsImage = null;
    public Texture2D showGraphImage = null;
    public Texture2D graphImage = null;
    public Texture2D infoImage = null;
    public Texture2D searchImage = null;
    public Texture2D closeImage = null;
    public Texture2D buildFromImage = null;
    public Texture2D systemInfoImage = null;
    public Texture2D graphicsInfoImage = null;
    public Texture2D backImage = null;
    public Texture2D cameraImage = null;
    public Texture2D logImage = null;
    public Texture2D warningImage = null;
    public Texture2D errorImage = null;
    public Texture2D barImage = null;
    public Texture2D button_activeImage = null;
    public Texture2D even_logImage = null;
    public Texture2D odd_logImage = null;
    public Texture2D selectedImage = null;
    /// <summary>
    /// Skin for the logger's scroll views, kept alongside the textures.
    /// </summary>
    public GUISkin reporterScrollerSkin = null;
}
#endregion
