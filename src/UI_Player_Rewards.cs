/*
 * Blinks a reward marker and keeps it under the player ship until GameEngine.player_reward_end.
 * Update hides it at -500 on five frames and restores its start position on the sixth, while
 * LateUpdate, running later in the same frame, sets it 5 units below the ship whenever the ship is
 * alive. When time is up it clears the shared active flag and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Player_Rewards : MonoBehaviour {
	[HideInInspector]
	public Transform rewardTransform;
		
	public int counter = 0;
	
	public float start_x = 0;
	public float start_y = 0;
		
	public void Awake() {	
		rewardTransform=transform;
		start_x=rewardTransform.position.x;
		start_y=rewardTransform.position.y;
	}
	
	public void Update() {
		counter++;
		
		// The counter runs 1 to 5 in the hidden branch; on 6 it resets to 0 and the start position
		// is restored.
		if (counter > 5) {
			counter=0;
			
			Vector3 temp_pos = rewardTransform.position;
			temp_pos.x = start_x;
			rewardTransform.position = temp_pos;
			
			Vector3 temp_pos2 = rewardTransform.position;
			temp_pos2.y = start_y;
			rewardTransform.position = temp_pos2;
		} else {
			Vector3 temp_pos = rewardTransform.position;
			temp_pos.x = -500;
			rewardTransform.position = temp_pos;
			
			Vector3 temp_pos2 = rewardTransform.position;
			temp_pos2.y = -500;
			rewardTransform.position = temp_pos2;
		}
		
		if (Time.time >= GameEngine.player_reward_end) {
			// The shared flag is cleared before destroying so GameEngine sees the reward as
			// finished.
			GameEngine.player_reward_active=0;
			
			Destroy(gameObject);
		}
	}
	
	public void LateUpdate() {
		if (GameEngine.player_ship_alive != 0 && GameEngine.shipTransform)
			rewardTransform.position = GameEngine.shipTransform.position + new Vector3(0,-5,0);
	}
}
