/*
 * When the assigned tree collider is hit, each spawn position that holds a unit gets a Rigidbody
 * if it lacks one. OnStart adds a HitMessageRelay to the collider's object and subscribes
 * OnTreeHit to its hits.
 */
using UnityEngine;


	public class FruitBearer : SpawnGroup {

		public Collider treeHitCollider;

		protected override void OnStart() {
			if(treeHitCollider) {
				var hitRelay = treeHitCollider.gameObject.AddComponent<HitMessageRelay>();
				
				// Setup a listener to receive hits
				hitRelay.transformHit += OnTreeHit;
			}
		}

		void OnTreeHit(HitMessage hit) {

			foreach(var positionInfo in spawnPositions) {
				if(positionInfo.relatedUnit) {
					MakeFruitFall(positionInfo.relatedUnit.transform);
				}
			}
		}

		void MakeFruitFall(Transform fruit) {

			var rigidbody = fruit.gameObject.GetComponent<Rigidbody>();

			if(rigidbody == null) {
				print("adding a rigid");
				rigidbody = fruit.gameObject.AddComponent<Rigidbody>();
				// Rotation and X/Z position are frozen, so the fruit can only move straight up or
				// down.
				rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			}
		}
		}
