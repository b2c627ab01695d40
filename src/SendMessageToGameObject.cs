/*
 * Sends a named Unity message, either to one object or up its hierarchy, and picks the target in
 * order: the assigned object, then the argument if it is a GameObject, then this object.
 */
using UnityEngine;

public class SendMessageToGameObject : MonoBehaviour, IAction {
	public GameObject targetGameObject;
	public string message;
	public SendMessageOptions options;
	public bool sendUpwards;

	public bool DoAction(object o) {
		GameObject target = targetGameObject;

		if(target == null) {
			target = o as GameObject;
			if(target == null) {
				target = gameObject;
			}
		}

		SendTheMessage(target);
		return true;
	}

	void SendTheMessage(GameObject target) {
		if(sendUpwards) {
			target.SendMessageUpwards(message, options);
		}
		else {
			target.SendMessage(message, options);
		}
	}
}
