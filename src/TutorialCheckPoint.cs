/*
 * Trigger placed in the tutorial run: when a Player-tagged collider enters, it reports its state
 * to TutorialRunGameManager and removes itself.
 */
using UnityEngine;

public class TutorialCheckPoint : MonoBehaviour {

	TutorialRunGameManager tutorialRunGameManager;
	public enum CHECK_POINT_STATE{
		NO1_JUMP_TEXT_ACTIVE,
		NO2_FISH_TUTORIAL_START,
		NO3_GET_FISH_TEXT,
		NO3_TEXT_CHANGE_OKE_POINT,
		NO4_TEXT_CHANGE_KAWARABAN_POINT,
		MAKE_KAWARABAN,
		NO5_TEXT_CHANGE_WATER_JUMP,
		NO6_START_WATER_JUMP,
		WATER_CLIER,
		NO7_TEXT_CHANGE_RUN_END,
		NO0_1_SECOND_AIR_JUMP,
		NO10_TUTRIAL_END,
		CLIER_ENEMY
		
		
	}
	public CHECK_POINT_STATE state;
	// Use this for initialization
	void Start () {
		tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager> ();

		hit = false;
	}

	bool hit;

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.tag == "Player") {
			// Destroy takes effect at the end of the frame, so the hit flag keeps a second overlap
			// in the same frame from reporting twice.
			if (hit) {
				return;
			}

			hit = true;
			tutorialRunGameManager.TutorialTextActive (state);

			Destroy (this.gameObject);
		}
	}
}
