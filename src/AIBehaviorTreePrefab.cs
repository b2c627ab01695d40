using UnityEngine;
using BTree;

/// <summary>
/// Loads up a behavior tree prefab and parents it. Used for hostiles.
/// </summary>
public class AIBehaviorTreePrefab : MonoBehaviour
{
    public GameObject behaviorTree;

    //for AI Behavior tree prefabs that are specifically tied to their target
    private void Start()
    {
        if (behaviorTree)
        {
            GameObject treeObject = Instantiate(behaviorTree, transform.position, Quaternion.identity) as GameObject;
            // Parented so the tree follows the unit and is destroyed with it.
            treeObject.transform.parent = transform;
            BehaviorTreeRoot bTreeRoot = treeObject.GetComponent<BehaviorTreeRoot>();
            if (bTreeRoot)
            {
                // aiTransform must be set before Run so the tree acts on this unit.
                bTreeRoot.aiTransform = transform;
                bTreeRoot.Run();
                // The tree stops when the unit dies.
                GameUnit unit = GetComponent<GameUnit>();
                if (unit)
                    unit.deathEvent += bTreeRoot.Stop;
            }
            else
                Debug.LogWarning(name + ": the behavior tree prefab doesn't have a behavior tree root");
        }
    }    
}
