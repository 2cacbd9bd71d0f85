/*
 * Rotates the object's local Z angle by -1.25 degrees every frame.
 */
using UnityEngine;

public class AnimationRotation : MonoBehaviour {
	
	private void Update() {
		float rotationStep = -1.25f;
		this.transform.localEulerAngles += new UnityEngine.Vector3(0f, 0f, rotationStep);
	}
	
}
