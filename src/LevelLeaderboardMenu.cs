/*
 * Runs the leaderboard screen. Show fades the widget in and calls Refresh, which either shows an
 * offline graphic or restarts a named coroutine. That coroutine clears the rows, registers
 * GenerateMenu as the high-score callback and requests data for the current view. When scores
 * arrive, GenerateMenu clones one row per entry through the menu generator and highlights the
 * local user's row. While the screen is showing, Update reads left and right input to cycle among
 * three views and reload.
 */
using UnityEngine;
using System.Collections;

public class LevelLeaderboardMenu : MonoBehaviour
{
	[SerializeField]
	private MenuItemLinker _MenuLinker = null;
	[SerializeField]
	protected MenuGenerator _MenuGenerator = null;
	private UIWidget _WidgetContainer;
	private bool _IsShowing = false;

	[SerializeField]
	private GameObject loadingGraphic = null;
	[SerializeField]
	private GameObject offlineGraphic = null;
	[SerializeField]
	private LeaderboardNavigation _Navigation = null;

	/// <summary>
	/// Coroutines are started and stopped by this name because StopCoroutine with a string only
	/// stops coroutines that were started with the same string.
	/// </summary>
	private string _GenerateMenuCoroutineName = "StartMenuGeneration";

	/// <summary>
	/// This value is kept between shows, so reopening the menu returns to the last view chosen.
	/// </summary>
	private LeaderboardViewType leaderboardView = LeaderboardViewType.GlobalPersonalRank;	//The current view being viewed

	public bool IsShowing
	{
		get
		{
			return _IsShowing;
		}
		set
		{
			_IsShowing = value;
		}
	}

	private void Awake()
	{
		_WidgetContainer = GetComponent<UIWidget>();
	}

	private IEnumerator DelayedRefresh()
	{
		yield return new WaitForSeconds( 1 );
		Refresh();
	}

	public void Refresh()
	{
		if(StarwhalUser.IsOnline())
		{
			offlineGraphic.SetActive( false );
			// Stopping first leaves only one generation pending when Refresh runs again within the
			// 0.25s wait.
			StopCoroutine(_GenerateMenuCoroutineName);
			StartCoroutine(_GenerateMenuCoroutineName);
		}
		else
		{
			_MenuGenerator.ClearPreviousItems();
			offlineGraphic.SetActive( true );
		}
	}

	private void SetAlpha(float _alpha)
	{
		_WidgetContainer.alpha = _alpha;
	}

	public void Show()
	{
		//Show the nav
		_Navigation.Show();
		//Reset the view
		_Navigation.LeaderboardViewChanged( leaderboardView );

		// Turns on input polling in Update. The navigation above is handed the stored view, not a
		// default one.
		_IsShowing = true;

		StartCoroutine(DelayedFadeIn());

		Refresh();
	}

	private IEnumerator DelayedFadeIn()
	{
		yield return new WaitForEndOfFrame();
		// Waits until the end of the frame, then tweens alpha from 0 to 1 over 0.25s through
		// SetAlpha, which iTween calls by name.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "SetAlpha"));
	}


	public void Hide()
	{
		_IsShowing = false;

		// Stops every iTween on this object, including a fade-in still running, before forcing
		// alpha to 0.
		iTween.Stop(gameObject);

		SetAlpha(0);
	}

	private void ClearPreviousItems()
	{
		if(_MenuGenerator == null)
		{
			return;
		}

		_MenuGenerator.ClearPreviousItems();
	}

	private void ShowLoadingGraphic()
	{
		if(loadingGraphic == null)
		{
			return;
		}

		loadingGraphic.SetActive(true);

	}

	private void HideLoadingGraphic()
	{
		if(loadingGraphic == null)
		{
			return;
		}

		loadingGraphic.SetActive(false);
	}

	private IEnumerator StartMenuGeneration()
	{

		// The short delay lets rapid view changes cancel this coroutine before any request is
		// sent.
		yield return new WaitForSeconds(0.25f);

		ShowLoadingGraphic();
		ClearPreviousItems();

		// Connect the action for the data coming back
		Leaderboard.RegisterHighscoreRecievedAction( GenerateMenu );

		// Get the leaderboard data
		Leaderboard.GetLeaderboardData( leaderboardView );
	}

	private void GenerateMenu()
	{
		// Reads the shared score array filled by the request. A null array yields no rows, because
		// the generator returns early, but the loading graphic is still hidden.
		HighScoreData[] highScoreValues = Leaderboard.Highscores;
		_MenuGenerator.Generate<HighScoreData>(highScoreValues, OnItemGenerated, OnMenuGenerated);

		HideLoadingGraphic();
	}

	private void OnMenuGenerated()
	{
		// doesnt need to do much here.
	}

	private void OnItemGenerated(GameObject generatedItem, HighScoreData highScoreInfo)
	{
		LeaderboardMenuItem leaderboardMenuItem = generatedItem.GetComponent<LeaderboardMenuItem>();
		leaderboardMenuItem.SetLeaderboardInfo(highScoreInfo);

		// Compares the row's stored user ID with the local user's ID.
		if(leaderboardMenuItem.UserID == SteamUser.GetThisUserID() )
		{
			leaderboardMenuItem.SetAsHighlighted();
		}
	}

	private void Update()
	{
		if(!_IsShowing)
		{
			return;
		}

		// Only the first controller with a left or right press acts, and on any one controller a
		// right press wins over a left press.
		foreach(IPlayerControl controller in PlayerControlManager.ActivePlayerControls)
		{
			if(controller.CheckLeaderboardRight() )
			{
				ChangeLeaderboardView( KeyCode.RightArrow );
				break;
			}
			if(controller.CheckLeaderboardLeft() )
			{
				ChangeLeaderboardView( KeyCode.LeftArrow );
				break;
			}
		}
	}

	//Change the view the leaderboard is showing
	private void ChangeLeaderboardView(KeyCode direction)
	{
		//Stop the current corouteine
		StopCoroutine(_GenerateMenuCoroutineName);

		//Move the number left or right
		switch(leaderboardView)
		{
			// Right cycles GlobalPersonalRank to GlobalTop to Friends and back, and left goes the
			// other way, so a left press from GlobalPersonalRank gives Friends.
			case LeaderboardViewType.GlobalPersonalRank:
				leaderboardView = direction == KeyCode.LeftArrow ? LeaderboardViewType.Friends : LeaderboardViewType.GlobalTop;
				break;
			case LeaderboardViewType.Friends:
				leaderboardView = direction == KeyCode.LeftArrow ? LeaderboardViewType.GlobalTop : LeaderboardViewType.GlobalPersonalRank;
				break;
			case LeaderboardViewType.GlobalTop:
				leaderboardView = direction == KeyCode.LeftArrow ? LeaderboardViewType.GlobalPersonalRank : LeaderboardViewType.Friends;
				break;
		}

		// When offline, the navigation label still updates but no request is made.
		_Navigation.LeaderboardViewChanged( leaderboardView );

		//Generate the menu
		if( StarwhalUser.IsOnline() )
		{
			//Restart the corouteine
			StartCoroutine(_GenerateMenuCoroutineName);

		}
	}
}
