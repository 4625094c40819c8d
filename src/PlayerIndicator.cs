using UnityEngine;

/// <summary>
/// A marker shown over a player for timeToDisplay seconds, then shrunk and deactivated.
/// </summary>
public class PlayerIndicator : MonoBehaviour
{

	[SerializeField]
	private float timeToDisplay;
	[SerializeField]
	private float lerpSpeed = 0.2f;
	
	private float timeLeftToDisplay;
	
	void Start ()
	{
	
	}
	
	// Each time the marker is shown it stays for timeToDisplay again.
	void OnEnable ()
	{
		timeLeftToDisplay = timeToDisplay;
	}
	
	void Update ()
	{
		// The timer only counts when positive, so a timeToDisplay of 0 or less never hides the marker.
		if(timeLeftToDisplay > 0)
		{
			timeLeftToDisplay -= Time.deltaTime;
			if(timeLeftToDisplay <= 0)
				Hide();
		}		
		// The up axis points from the marker to the camera.
		transform.up = Camera.main.transform.position - transform.position;
	}
	
	public void SetColor(Color _inColor)
	{
		renderer.material.color = _inColor;
	}
	
	public void Show()
	{
		this.gameObject.SetActive(true);
	}
	
	private void Hide()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "time", lerpSpeed, "oncomplete", "OnHideComplete", "easetype", iTween.EaseType.easeInOutExpo));	
	}
	
	private void OnHideComplete()
	{
		// Scale is restored before deactivating so the next Show appears at full size.
		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		this.gameObject.SetActive(false);
	}
}
