/*
 * Pulses this object's emission between black and cyan on a cosine with a period of frequency
 * seconds, using its own material instance.
 */
using UnityEngine;

public class PulsatingLight : MonoBehaviour 
{
	public Color StartingColor;
	public Color EndingColor;
	public Color emissionColor;

	public float frequency = 5;
	private Color currentColor;
	float pi;
	private Material myMat;

	void Start()
	{
		pi = 3.1416f;
		currentColor = StartingColor;
		myMat = this.GetComponent<Renderer>().material;
	}

	void FixedUpdate ()
	{
		// Example: frequency 5 gives intensity 1 at 0 s, 0 at 2.5 s and 1 again at 5 s.
		float temp = ( Time.time / frequency) * 2 * pi;
		float intensity = (Mathf.Cos(temp)*0.5f) + 0.5f;

		float g = intensity;
		float b = intensity;

		myMat.SetColor("_EmissionColor", new Color(0, g, b));
	}
}
