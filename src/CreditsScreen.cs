/*
 * Scrolls the credits panel upward at moveSpeed units per second, starting from the position
 * recorded at Start. It returns to the title screen once the panel's local height passes
 * maxPosition. Each Enter puts the panel back and restarts the scroll.
 */
using UnityEngine;

public class CreditsScreen :  BaseMenuScreen
{
	[SerializeField]
	private GameObject creditsPanel;
	
	[SerializeField]
	private float moveSpeed;
	[SerializeField]
	private float maxPosition = 1400f;
	
	private Vector3 originalPosition;
	private bool isMoving;
	
	// Use this for initialization
	void Start ()
	{
		originalPosition = creditsPanel.transform.localPosition;
	}

	public override void Enter()
	{
		base.Enter ();
		creditsPanel.transform.localPosition = originalPosition;
		isMoving = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( isMoving == false )
		{
			return;
		}
		
		creditsPanel.transform.position += new Vector3(0, moveSpeed * Time.deltaTime ,0);
		
		if(creditsPanel.transform.localPosition.y > maxPosition)
		{
			// Cleared before the state change so the title screen is requested only once.
			isMoving = false;
			stateManager.ChangeState<TitleScreen>();
		}
	}
}
