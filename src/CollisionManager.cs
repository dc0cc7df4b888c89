/*
 * Swaps the player ship to a wreck with effects. On the first call only, showWreck also fires an
 * explosion and sound, writes "END" to global string slot 130, stops the ship and hides the
 * shield. It then arms a 1.5 second timer, and when that timer runs out Update swaps the explosion
 * for a flame effect.
 */
using UnityEngine;

public class CollisionManager : MonoBehaviour {

    public gDataSystem dataSystem;
	public gStringMemory stringMemory;
	public ExplosionEffects explode;
	public SoundManager sound;
    
    #region privateBuffer
    private SpaceShipMovement shipM;
    private GameObject playerShip;
    private GameObject shield;

	private bool once;
	private float delay;

    #endregion


	void Awake () 
	{
		checkCollide();
		shipM = GetComponent<SpaceShipMovement>();
        shield = GameObject.FindWithTag("ShieldMesh");
		switchRenderer("ShipWreck", false);
		switchRenderer("HullMesh", true);
		once = true;
	}
	private void Update()
	{
		if (delay > 0f)
		{
			// Once the timer runs out, delay is set to -1 so the flame swap is done once and the
			// timer stays idle.
			delay -= 1 * Time.deltaTime;
			if (delay <= 0)
			{
				delay = -1f;
				explode.exStop("BigExplosion");
				explode.exStart("FlameEffect");
				sound.aPlay("FlameEffect");
			}
		}
	}


	public void showWreck()
	{
		switchRenderer("HullMesh", false);
		switchRenderer("ShipWreck", true);
		if (once)
		{
			once = false;
			sound.aPlay("Bomb25");
			explode.exStart("BigExplosion");
			stringMemory.iGlobalStringSet("END", 130);
			shipM.HideCone();
			shipM.movementSpeed = 0f;
			shield.SetActive(false);
			delay = 1.5f;

		}
	}
	/// <summary>
	/// Searches every MeshRenderer in the scene but switches only the first one whose tag matches,
	/// because of the break. A missing tag changes nothing.
	/// </summary>
	private void switchRenderer(string nameTag, bool enable)
	{
        MeshRenderer[] EnemyM = FindObjectsOfType<MeshRenderer>();
        foreach (MeshRenderer m in EnemyM)
        {
            if (m.tag == nameTag)
            {
                m.enabled = enable;
                break;
            }
        }
    }

    private void checkCollide()
    {
        EnemySpaceShipAi.RegisterObject(this.gameObject, this.gameObject.name, this.gameObject.transform.localScale);
    }
}
