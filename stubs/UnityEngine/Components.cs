// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the scripts use.
// They keep their state (camera, colliders, rigidbody, audio, animation, animator, renderers,
// materials); nothing is rendered, heard or simulated beyond moving a rigidbody by its velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.tag != "MainCamera" || go.asset || !go.activeInHierarchy) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>Perspective view: screen pixels and a distance in front of the camera to a world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Always a perspective view over the full screen. Unity also handles orthographic
			// cameras and the camera's pixel rect, and neither exists in this stub.
			float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((2f * p.x / Screen.width - 1f) * halfWidth, (2f * p.y / Screen.height - 1f) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider { }

	public class Collision { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		/// <summary>A force over one physics step on a body of mass 1: the velocity changes by force * fixedDeltaTime.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public class Light : Behaviour { }

	public class AudioListener : Behaviour { }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// Unity has no public AudioClip constructor; clips come from assets or from
		/// AudioClip.Create. Here a clip is only a name and a length, with no samples.
		/// </summary>
		public AudioClip(string name = "", float length = 0f)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f, pitch = 1f;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public int playCount { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop or Pause is called, whereas in Unity it turns false once
		/// a non-looping clip ends. Pause here acts the same as Stop, and there is no UnPause.
		/// </summary>
		public void Play() { isPlaying = true; playCount++; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			playCount++;
			Debug.Log("PlayOneShot " + (oneShot != null ? oneShot.name : "null") + " on " + name);
		}
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public int layer;
		public AnimationBlendMode blendMode;
		public WrapMode wrapMode;
		public bool enabled;
		public float weight, speed = 1f, normalizedTime;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<string> clips = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> states;
		public string playing { get; private set; }

		public void AddClip(AnimationClip newClip, string newName)
		{
			if (!clips.Contains(newName)) clips.Add(newName);
			if (clip == null) clip = newClip;
			if (clip != null && clip.name == "") clip.name = newName;
		}

		public AnimationState this[string stateName]
		{
			get
			{
				if (!clips.Contains(stateName)) return null;
				if (states == null) states = new Dictionary<string, AnimationState>();
				AnimationState state;
				if (!states.TryGetValue(stateName, out state)) states[stateName] = state = new AnimationState { name = stateName };
				return state;
			}
		}

		public bool isPlaying { get { return playing != null; } }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			state.enabled = true;
			playing = animation;
			return true;
		}

		/// <summary>
		/// No fade: CrossFade plays the state at once. Unity blends over 0.3 seconds by default and
		/// fades out the other states on the layer.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Stop(string animation)
		{
			AnimationState state = this[animation];
			if (state != null) state.enabled = false;
			if (playing == animation) playing = null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<AvatarIKGoal, float> weights = new Dictionary<AvatarIKGoal, float>();
		readonly Dictionary<AvatarIKGoal, Vector3> goals = new Dictionary<AvatarIKGoal, Vector3>();

		public void SetBool(string parameter, bool value) { bools[parameter] = value; }
		public bool GetBool(string parameter) { bool v; return bools.TryGetValue(parameter, out v) && v; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { weights[goal] = value; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { float v; return weights.TryGetValue(goal, out v) ? v : 0f; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { goals[goal] = position; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return goals.TryGetValue(goal, out v) ? v : Vector3.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		/// <summary>As in Unity, the first read gives the renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (sharedMaterial == null) sharedMaterial = new Material { instance = true };
				else if (!sharedMaterial.instance) sharedMaterial = new Material(sharedMaterial);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always true here; in Unity it depends on the graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Shader shader;
		internal bool instance;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		internal Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			shader = source.shader;
			instance = true;
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : new Vector2(0f, 0f); }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1f, 1f); }
	}

	public static class Graphics
	{
		/// <summary>Nothing is drawn here: the material that would render the image is only handed over.</summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}
}
