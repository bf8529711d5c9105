using UnityEngine;

/// <summary>
/// While movenabled, moves the object towards target at a fixed speed, and stops on arrival.
/// </summary>
public class movetotarget : MonoBehaviour {

	public Transform target;
	public bool movenabled = false;
	public float speed = 20f;

	void Update () {
		if (movenabled) {
			transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
			if (transform.position == target.position)
				movenabled = false;
		}
	}
}
