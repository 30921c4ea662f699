/*
 * Chase camera positioned only when CUpdate is called, since it has no Update of its own. Each
 * call eases its yaw and height toward the target's, then sits distance behind the target along
 * that yaw at the eased height and looks at the target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	[SerializeField] private Transform target;
	[SerializeField] private float rotationDamping;
	[SerializeField] private float heightDamping;
	[SerializeField] private float distance = 10.0f;
	[SerializeField] private float height = 5.0f;
	
	void Start() {
		
	}
	
	public void CUpdate()
	{
		
		if (!target) return;
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// The damping times deltaTime is the fraction of the gap closed. Damping 3 at 60 frames
		// per second closes 0.05 per frame. Both lerps clamp fractions above 1, so large damping
		// snaps.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		transform.position = target.position;
		// At yaw 0 and distance 10 the camera sits 10 units behind the target on -z.
		transform.position -= currentRotation * Vector3.forward * distance;
		// The height from the target's position is replaced by the eased height.
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		transform.LookAt(target);
	}
}
