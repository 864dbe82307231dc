using UnityEngine;

/// <summary>
/// Marks an object whose transform can be recorded into a .ghost file. Each one registers its id
/// in GhostObject's registry, so a loaded recording can rebuild the object from a live copy.
/// </summary>
public class Ghostable : MonoBehaviour {

	public string id;
	public bool isSkinned;
	public bool isBone;
	public Ghostable[] bones;
	public int boneCount;
	public string[] materialsPath;
	public MeshRenderer meshRender;
	public SkinnedMeshRenderer skinnedMeshRender;

	void Start ()
	{
		GhostObject ghostObject = GetComponent<GhostObject> ();
		if (ghostObject == null) {
			ghostObject = gameObject.AddComponent<GhostObject> ();
		}
		ghostObject.Init (id);
	}

	/// <summary>
	/// Rebuilds a recorded object: a copy of the live object registered under this id, or, when
	/// none is live, a blank placeholder carrying the id and the saved materials.
	/// </summary>
	public static GameObject InstantiateSavedMesh (string id, string[] materialsPath, bool isSkinned)
	{
		foreach (GhostObject registered in GhostObject.GhostObjects) {
			if (registered != null && registered.ghostId == id) {
				return Instantiate (registered.gameObject);
			}
		}

		GameObject placeholder = new GameObject (id);
		Ghostable ghostable = placeholder.AddComponent<Ghostable> ();
		ghostable.id = id;
		ghostable.isSkinned = isSkinned;
		ghostable.materialsPath = materialsPath;
		Renderer meshRenderer;
		if (isSkinned) {
			ghostable.skinnedMeshRender = placeholder.AddComponent<SkinnedMeshRenderer> ();
			meshRenderer = ghostable.skinnedMeshRender;
		} else {
			ghostable.meshRender = placeholder.AddComponent<MeshRenderer> ();
			meshRenderer = ghostable.meshRender;
		}
		if (materialsPath.Length > 0) {
			meshRenderer.material = Resources.Load<Material> (materialsPath [0]);
		}
		return placeholder;
	}
}
