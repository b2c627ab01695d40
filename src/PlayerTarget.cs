/*
 * Tracks one static current target unit with a timeout and shows its name and health bar. Static
 * members reach the GUI through instance, which Awake sets. A target is dropped once KeepTarget
 * has not been called for loseTargetSeconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerTarget : MonoBehaviour
{
	static float _lastTargetTime = 0;
	static GameUnit _target;
	public GUIObject mainGUI;
	public GUIProgressBar progressBar;
	public GUIObject nameLabel;
	
	public static event System.Action<GameUnit> targetChangedEvent;
	
	public static PlayerTarget instance;
	public float loseTargetSeconds = 1.5f;
	
	public static void ClearTarget()
	{
		instance.mainGUI.Hide();
	}
	
	public static void KeepTarget()
	{
		_lastTargetTime = Time.time;
	}
	
	public static GameUnit target
	{
		get { return _target; }
		set
		{
			if(value)
			{
				KeepTarget();
			}
			else
			{
				instance.mainGUI.Hide();
			}
		
			// On a real change, the health subscription moves from the old target to the new one,
			// so the bar only follows the current target.
			if(value != _target)
			{
				if(_target)
				{
					_target.unitStats.GetOnChangeObserver(UnitStat.Health).Unregister(instance.SetHealthBar);
				}
				if(value)
				{
					value.unitStats.GetOnChangeObserver(UnitStat.Health).Register(instance.SetHealthBar);
				}
			
				_target = value;
			
				OnTargetChange();
			
				if(targetChangedEvent != null) targetChangedEvent(_target);	
			}
		}
	}

	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		SaveMaster.instance.loadEvent += ClearTarget;
		StartCoroutine(LooseTargetTimer());
	}

	static void OnTargetChange()
	{
		if(_target)
		{
			instance.nameLabel.text.text = _target.unitName;
			instance.SetHealthBar(_target.unitStats.GetStat(UnitStat.Health));
			instance.mainGUI.Show();
		}
	}

	IEnumerator LooseTargetTimer()
	{
		while(true)
		{
			if(target && Time.time >= _lastTargetTime + loseTargetSeconds)
			{
				target = null;
			}
			// The timeout is checked once a second, so with the default 1.5 seconds a target is
			// dropped between 1.5 and about 2.5 seconds after the last KeepTarget.
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	void SetHealthBar(float health)
	{
		if(_target)
		{
			UnitStats stats = _target.unitStats;
			float max = stats.GetStat(UnitStat.MaxHealth);
			if(max != 0)
			{
				progressBar.percent = health / max;
			}
			else
			{
				progressBar.percent = 0.0f;
			}
		}
	}
}
