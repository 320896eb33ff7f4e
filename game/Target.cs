/*
 * Reports rootObject to any camera with a CameraDetector that is about to render this object, but
 * only while its BoxWalker is moving.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	public GameObject rootObject;

	BoxWalker walker;

	void Start () {
		if (rootObject == null) {
			rootObject = gameObject;
		}
		walker = rootObject.GetComponent<BoxWalker>();
	}

	public void OnWillRenderObject () {
		var detector = Camera.current.GetComponent<CameraDetector>();
		if (detector != null && walker.IsMoving) {
			detector.Detected(rootObject.transform);
		}
	}
}
