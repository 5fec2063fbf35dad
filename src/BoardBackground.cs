using UnityEngine;

public class BoardBackground : MonoBehaviour {
	
	public Camera backgroundCamera;
	public float Percentage = 1.0f;
	public float WidthPercentage = 1.0f;

	// Use this for initialization
	void Start () {
		Vector3 scale;
		scale.y = Percentage * backgroundCamera.orthographicSize * 2;
		scale.x = backgroundCamera.orthographicSize * 2 * Screen.width / Screen.height * WidthPercentage;
		scale.z = 1.0f;
		transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
