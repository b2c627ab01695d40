/*
 * Once a second, checks the player's floor. Only when a non-null floor differs from the last one
 * does it start its events on a Boat-tagged floor or end them on any other floor.
 */
using UnityEngine;
using System.Collections;

public class PlayerOnBoatEventStarter : EventStarter {

	private Transform _lastFloor;

	protected override void Start() {
		base.Start();
		StartCoroutine(CheckPlayerGround());
	}

	IEnumerator CheckPlayerGround() {
		while (true) {
			Transform floor = Player.playerMovement.floorTransform;
			if (floor && floor != _lastFloor) {
				if (floor.tag == "Boat") {
					StartEvents();
				} else {
					EndEvents();
				}
				_lastFloor = floor;
			}

			yield return new WaitForSeconds(1);
		}
	}
}
