using UnityEngine;

public class Gun : MonoBehaviour
{
	public float normalView = 60;
	public float zoomView = 20;

	/// <summary>
	/// Narrows the main camera's view to the scope, or widens it back to normal.
	/// </summary>
	public void Zoom (bool zoomIn)
	{
		Camera.main.fieldOfView = zoomIn ? zoomView : normalView;
	}
}
