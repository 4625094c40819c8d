/*
 * Boot screen that initializes user saving over several frames and then loads the default save.
 * Once the save-loaded callback fires, it initializes options, localization, controls, screen
 * effects, challenge scores and achievements. It then switches the state manager to the next
 * screen one frame later.
 */
using UnityEngine;
using System.Collections;

public class Bootstate : BaseScreen
{
    [SerializeField]
    private OptionsScreen _OptionsScreen;
    
	void Awake ()
    {
        StartCoroutine(CheckSave());
    }

    private IEnumerator CheckSave()
    {
        // Saving is initialized one frame in, and the callback is registered two frames after
        // that. Registration precedes Load, so even a load that finishes at once reaches
        // OnGameSaveLoaded.
        yield return new WaitForEndOfFrame();
        UserSaving.Initialize();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        UserSaving.RegisterOnGameSaveLoaded(OnGameSaveLoaded);
        LoadDefault();
    }

    private void LoadBypassAll()
    {
        UserSaving.GameSaveData = new SaveData();
        OnGameSaveLoaded();
    }

    private static void LoadFreshSave()
    {
        UserSaving.Load(true);
    }

    private static void LoadDefault()
    {
        UserSaving.Load(false);
    }

    private void OnGameSaveLoaded()
    {
        gameObject.SetActive(true);

        // GameOptions is initialized before the options screen and before the effect toggle, which
        // reads GameOptions.AllowScreenEffects.
        GameOptions.Initialize();
        Localization.Initialize();
        _OptionsScreen.Initialize();
        PlayerControlManager.SetupPossiblePlayerControls();
        PostEffectController.SetEffectEnabled(GameOptions.AllowScreenEffects);

        SingletonBase<ChallengeScoreController>.Instance.Initialize();

        SingletonBase<ChallengeScoreController>.Instance.CacheChallengeModeTimes();

        AchievementsController.Initialize();        

        StartCoroutine("DelayedStateChange");
    }

    private IEnumerator DelayedStateChange()
    {
        yield return new WaitForEndOfFrame();
        // Unregistering here means a later save load does not rerun this boot setup.
        UserSaving.UnregisterOnGameSaveLoaded(OnGameSaveLoaded);
        StateManager.ChangeState<TalbelixLogoController>();
    }
}
