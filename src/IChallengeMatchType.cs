/// <summary>
/// The rule that decides when a challenge run is complete: reaching the finish line in obstacles,
/// hitting every target in targets.
/// </summary>
public interface IChallengeMatchType
{
	/// <summary>
	/// Called every frame of the run.
	/// </summary>
	void CheckGameConditions();

	/// <summary>
	/// Hooks the rule up to the loaded level; onFinished is called once the run is complete.
	/// </summary>
	void Initialize(System.Action onFinished);
}
