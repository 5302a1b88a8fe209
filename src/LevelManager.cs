using UnityEngine;

/// <summary>
/// Counts the quests completed in each phase of the level.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager levelManager;
	public int currentPhase;
	public int[] phaseQuestsCompleted;
	// How many quests each phase has.
	public int[] phaseQuestsCount;
	public GameObject successParticleHolder;

	void Awake()
	{
		levelManager = this;
	}

	public bool CheckIfPhaseIsFinished()
	{
		return phaseQuestsCompleted[currentPhase] >= phaseQuestsCount[currentPhase];
	}
}
