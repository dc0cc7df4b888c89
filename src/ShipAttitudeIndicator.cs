/*
 * Spawns a level marker under this UI element and, each frame, slides it vertically with the
 * ship's height at a fixed x of -335.
 */
using UnityEngine;

public class ShipAttitudeIndicator : MonoBehaviour
{
	[SerializeField]
	private GameObject playerShip,
	GOlevelInd;
	private GameObject solPlaneInd;

	void Start()
	{
		setupGUIElements();
	}

	void Update()
	{
		craftAttitudeIndicator();
	}

	void craftAttitudeIndicator()
	{
		Vector2 pos = playerShip.transform.position;

		// Example: y = 690 gives 1 - 10 = -9; the ±155.5 clamp is reached once y passes about
		// 10798.5 or drops below about -10660.5.
		float dx = 1 - (pos.y/69);

		float topMax = 155.5f;
		float topMin = -155.5f;

		if (dx > topMax)
		{
			dx = topMax;
		}

		if (dx < topMin)
		{
			dx = topMin;
		}

		positionGraph(solPlaneInd, dx, -335f);
	}


	void positionGraph(GameObject recTran, float top, float left)
	{
		RectTransform rect = recTran.GetComponent<RectTransform>();
		rect.transform.localPosition = new Vector2(left, top);
	}

	void setupGUIElements()
	{
		solPlaneInd = Instantiate(GOlevelInd, Vector3.zero, Quaternion.identity);
		solPlaneInd.transform.SetParent(GetComponent<RectTransform>(), false);
		solPlaneInd.SetActive(true);

	}
}
