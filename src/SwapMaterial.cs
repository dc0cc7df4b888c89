/*
 * Swaps its renderer's shared material for the one at the given index, then enables the renderer.
 */
#region SwapMaterial
using UnityEngine;

public class SwapMaterial : MonoBehaviour
{
	public Material[] material;
	private Renderer rendMat;

	private void Awake()
	{
		rendMat = GetComponent<Renderer>();
	}
    
    public void renderMaterial(int idx)
	{
		rendMat.sharedMaterial = material[idx];
		rendMat.enabled = true;
	}
}
#endregion
