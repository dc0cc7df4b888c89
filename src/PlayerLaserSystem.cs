/*
 * Draws one laser beam with a LineRenderer and a Light, and casts the ray that decides whether it
 * hit. CastRay and CastRayDirection record the hit point and normal for PlayerCombatSystem. They
 * then draw the beam either to the hit or for maxDistance along the line toward the tagged reticle
 * object. The canFire flag and the shotEffect coroutine keep each beam visible for laserOffTime
 * seconds and block a new shot until then.
 */
using UnityEngine;
using System.Collections;

public class PlayerLaserSystem : MonoBehaviour 
{
	/// <summary>
	/// contactPoint and contactNormal are written only on a successful cast and are left unchanged
	/// on a miss.
	/// </summary>
	[HideInInspector]
	public Vector3 contactPoint;
	[HideInInspector]
	public Vector3 contactNormal;

	[Header("Laser - Parameters")]
	[Space]
	[SerializeField]
	private float laserOffTime = 0.5f;
	[SerializeField]
	private float maxDistance = 5000f;

	private LineRenderer linerend;
	private Light laserLight;
	private GameObject laserRectal;
	private Transform laserRectalT;

	private bool canFire;
		
	void Awake()
	{
		linerend = GetComponent<LineRenderer>();
		laserLight = GetComponent<Light>();

		linerend.enabled = false;
		laserLight.enabled = false;

		canFire = true;

		laserRectal = GameObject.FindGameObjectWithTag("RedLaserRectal");
		laserRectalT = laserRectal.GetComponent<Transform>().transform;

		// Places the reticle maxDistance units along z from this object's position, assigned as
		// its local position.
		Vector3 lTemp = this.transform.position;
		lTemp.z += maxDistance;
		laserRectalT.localPosition = lTemp;
	}

	public void FireLaser()
	{
		if (canFire)
		{
			Vector3 temp = this.transform.position + (laserRectalT.position - this.transform.position).normalized * maxDistance;

			linerend.SetPosition(0, this.transform.position);
			linerend.SetPosition(1, temp);

			linerend.enabled = true;
			laserLight.enabled = true;

			canFire = false;
			StartCoroutine(shotEffect());
		}
	}

	/// <summary>
	/// Re-arms the beam when the component is disabled, so a shot cut off before shotEffect
	/// finishes can't leave canFire false.
	/// </summary>
	void OnDisable()
	{
		turnOffLaser();
	}

	void turnOffLaser()
	{
		linerend.enabled = false;
		laserLight.enabled = false;
		canFire = true;
	}

	public void FireLaser(Vector3 targetPosition)
	{
		if (canFire)
		{
			linerend.SetPosition(0, this.transform.position);
			linerend.SetPosition(1, targetPosition);

			linerend.enabled = true;
			laserLight.enabled = true;

			canFire = false;
			StartCoroutine(shotEffect());
		}
	}

	IEnumerator shotEffect()
	{
		yield return new WaitForSeconds(laserOffTime);

		linerend.enabled = false;
		laserLight.enabled = false;

		canFire = true;
	}

	public bool CastRay()
	{
		RaycastHit hit;
		Ray ray = new Ray(this.transform.position, this.transform.up);
		
		// Raycast reports only the nearest collider, so a Player-tagged collider in front counts
		// as a miss rather than being passed through.
		if (Physics.Raycast(ray, out hit, maxDistance) && !hit.collider.CompareTag("Player"))
		{
			contactNormal = hit.normal;
			contactPoint = hit.point;
			FireLaser(contactPoint);
			return true;
		}

		FireLaser();

		return false;
	}

	public bool CastRayDirection(Vector3 targetPos)
	{
		RaycastHit hit;
		// The direction need not be normalized, since Ray normalizes it.
		Vector3 direction = (targetPos - this.transform.position);
		Ray ray = new Ray(this.transform.position , direction);

		if (Physics.Raycast(ray, out hit, maxDistance) && !hit.collider.CompareTag("Player"))
		{
			contactNormal = hit.normal;
			contactPoint = hit.point;
			FireLaser(contactPoint);
			return true;
		}

		FireLaser();

		return false;
	}


}
