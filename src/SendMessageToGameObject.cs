using UnityEngine;

public class SendMessageToGameObject : MonoBehaviour, IAction {
	public GameObject targetGameObject;
	public string message;
	public SendMessageOptions options;
	public bool sendUpwards;

	public bool DoAction(object o) {
		// Target resolution order: inspector target, then a GameObject passed as the argument,
		// then this object.
		GameObject g = targetGameObject;

		if(g == null) {
			g = o as GameObject;
			if(g == null) {
				g = gameObject;
			}
		}

		SendTheMessage(g);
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
