/*
 * Keeps one shared array of the ship's mesh renderers and toggles every renderer whose tag
 * matches; CreateRender must run before switchRenderer.
 */
using UnityEngine;

public class RetroRockets : MonoBehaviour 
{
	static MeshRenderer[] ship;

	public static void CreateRender(MeshRenderer[] shipRend)
	{
		// Instatiate from Spaceship Prefab material renderer.
		ship = shipRend;
	}

	public static void switchRenderer(string nameTag, bool enable)
	{
		foreach (MeshRenderer rend in ship)
		{
			// Skips destroyed renderers.
			if (rend != null)
            {
                if (rend.tag == nameTag)
                {
                    rend.enabled = enable;
                }
            }
		}
	}

}
