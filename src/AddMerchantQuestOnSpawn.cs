/*
 * Asks the merchant quest master for a quest at start, then removes itself.
 */
using UnityEngine;

public class AddMerchantQuestOnSpawn : MonoBehaviour
{
	void Start()
	{
		MerchantQuestMaster.instance.GetQuest(gameObject);
		Destroy(this);
	}
}
