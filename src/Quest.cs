/*
 * Conditional quest that, when completed, runs every IAction on its object, records completion and
 * plays a sound. Repeatability decides how completion is stored and read back: by id for
 * NotRepeatable, by the quest's virtual position for RepeatableElsewhere, and not at all for
 * Repeatable.
 */
using UnityEngine;

public class Quest : Conditional 
{
	public int id;
	public string questName;
	
	
	public enum QuestRepeatability
	{
		NotRepeatable, RepeatableElsewhere, Repeatable
	}
	public QuestRepeatability repeatability = QuestRepeatability.RepeatableElsewhere;
	
	
	public TextAsset questText;
	
	public bool deleteOnCompletion = true;
	
	/// <summary>
	/// Returns false with no effect when conditions fail. Actions receive null. With
	/// deleteOnCompletion only this component is destroyed, not its object.
	/// </summary>
	public bool CompleteQuest()
	{
		if (CheckConditions())
		{
			IAction[] actions = gameObject.GetInterfaces<IAction>();
			foreach (IAction action in actions)
			{
				action.DoAction(null);
			}

			SaveQuestComplete();
			SoundMaster.PlayAtLoc(SoundMaster.instance.questCompleteSound, Vector3.zero);
			
			if (deleteOnCompletion)
			{
				Destroy(this);
			}
			return true;
		}
		return false;
	}
	
	protected override bool CheckInternalConditions(object o)
	{
		return isQuestAvailable;
	}
	
	
	private void SaveQuestComplete()
	{
		if (repeatability == QuestRepeatability.NotRepeatable)
		{
			SaveFlags.instance.SaveIntToList("QuestComplete", id);
		}
		else if (repeatability == QuestRepeatability.RepeatableElsewhere)
		{
			StaticPositionalSaveMaster.instance.AddPosition("QuestComplete", transform.GetVirtualPosition());
		}
	}
	
	
	/// <summary>
	/// A RepeatableElsewhere quest is blocked only where a completion was recorded at its own
	/// position, so the same quest at another position stays open.
	/// </summary>
	public bool isQuestAvailable
	{
		// For convenience/encapsulation
		get
		{
			if (repeatability == QuestRepeatability.Repeatable)
			{
				return true;
			}
			if (repeatability == QuestRepeatability.RepeatableElsewhere)
			{
				if (StaticPositionalSaveMaster.instance.HasPosition("QuestComplete", transform.GetVirtualPosition()))
				{
					return false;
				}
			}
			else
			{
				
				if (SaveFlags.instance.ListContainsInt("QuestComplete", id))
				{
					return false;
				}
			}
			return true;
		}
	}
}
