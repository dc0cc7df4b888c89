using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin : MonoBehaviour
{
	// The farthest the camera can get from the origin before it needs to be reset
	public float threshold = 1000.0f;

	// An array of all relevant RigidBody objects (like the camera, the ship, enemies, etc). These
	// are the objects the position of which we'll be resettting when the camera is too far from the world origin
	private UnityEngine.Object[] RBObjects;

	// Keep track of the previous camera position to calculate a new camera direction
	private Vector3 prevV;
	private Vector3 cameraPosition;

	private void FixedUpdate()
	{
		cameraPosition = transform.position;
		cameraPosition.y = 0;

		//Are we too far away from the world origin?
		// Since we just check if the magnitude is too large and then reset the world origin right then and there, we
		// are guarenteed never to get too far from it
		if (cameraPosition.magnitude > threshold)
		{
			foreach (GameObject g in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
			{
				Vector3 direction = Vector3.Lerp(prevV, cameraPosition, 90);
				g.transform.position -= direction;
				prevV = cameraPosition;
			}
		}
	}
}
#region FloatingOrigin
#endregion
