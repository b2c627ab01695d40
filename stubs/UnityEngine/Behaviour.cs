// Stand-in for UnityEngine.Behaviour: the enabled flag, which sends OnEnable and OnDisable.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if(_enabled == value) return;
				_enabled = value;
				if(gameObject != null && gameObject.activeInHierarchy && awoken) Engine.UpdateEnabledState(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }

		internal bool enabledRaw { get { return _enabled; } set { _enabled = value; } }
	}
}
