/*
 * Sends a configurable SendMessage to this object when conditions pass or fail. An empty message
 * name turns that notification off.
 */
using UnityEngine;

public class ConditionalMessageSender : Conditional 
{
	public string metMessage = "OnConditionsMet";
	public string notMetMessage = "OnConditionsNotMet";

	protected override void ConditionsMet ()
	{
		base.ConditionsMet ();

		if( metMessage != string.Empty )
			SendMessage( metMessage );
	}

	protected override void ConditionsNotMet ()
	{
		base.ConditionsNotMet ();

		if( notMetMessage != string.Empty )
			SendMessage( notMetMessage );
	}
}
