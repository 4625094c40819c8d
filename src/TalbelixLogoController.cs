/*
 * Timed splash screen. Over totalScreenTime seconds it scales the title card up from a fraction of
 * its size and feeds progress and noise values to its shader each physics step. When time runs out
 * it sets an achievement and changes the state to the title screen.
 */
using UnityEngine;

public class TalbelixLogoController : BaseScreen 
{
	public GameObject TitleCard;
	public GameObject MainMenuContainerObject;
	
	private float currentTime;	
	private Material childLogoMaterial;

    private bool isMovingToTitleScreen = false;
    public float totalScreenTime = 7.5f;
    public float scalePercent = 0.9f;

	void Awake()
	{
		currentTime = totalScreenTime;	
		childLogoMaterial = TitleCard.renderer.material;

		
		if(SingletonBase<DebugWorldHelper>.Instance.bootChallengeLevel != string.Empty)
		{
			_HideOnInitialize = true;
		}

        // The tween lasts one second longer than the screen: 8.5 seconds with the default of 7.5.
        iTween.ScaleFrom(TitleCard.gameObject, iTween.Hash("scale", TitleCard.transform.localScale * scalePercent, "time", (totalScreenTime+1.0f), "easetype", iTween.EaseType.linear));
	}

    void Start()
    {        
        SingletonBase<SFXManager>.Instance.PlaySound("LogoSound");
    }

	void FixedUpdate()
	{
		if(currentTime > 0)
		{
			// Progress runs from 0 to 1; with a total of 7.5 and 3.75 left, it is 0.5.
			var percent = 1.0f - (currentTime/totalScreenTime);
			
			childLogoMaterial.SetFloat("_NormalizedTime", percent);
			childLogoMaterial.SetFloat("_RandomValue", UnityEngine.Random.value);
			
			currentTime -= Time.deltaTime;
			
			if(currentTime < 0)
			{
				ChangeToTitleScreen();
			}
		}
	}
	
	private void ChangeToTitleScreen()
	{
        // Guard so the achievement and the state change happen only once.
        if (!isMovingToTitleScreen)
        {
            AchievementsController.SetAchievement(AchievementName.ClearingTheBacklog);
            AchievementsController.StoreStats();

            StateManager.ChangeState<TitleScreen>();

            isMovingToTitleScreen = true;
        }
	}
}
