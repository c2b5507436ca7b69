using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks a GameObject in a scene.
/// </summary>
public class sceneForPopup : MonoBehaviour {
	void Awake () {
	}
	// Use this for initialization
	void Start () {
	}
}
