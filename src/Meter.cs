/*
 * Drives an eight-step sprite gauge on the object named "Meter" from
 * LevelManager.Instance.levelmode. About every 0.1 scaled seconds it moves one step up in TURBO
 * and one step down in NORMAL or SKID. Each step finds the current sprite among speed0–speed7 and
 * swaps it for its neighbour, so the gauge stays within that range.
 */
using UnityEngine;

public class Meter : MonoBehaviour {
	public Sprite speed0;
	public Sprite speed1;
	public Sprite speed2;
	public Sprite speed3;
	public Sprite speed4;
	public Sprite speed5;
	public Sprite speed6;
	public Sprite speed7;
	/// <summary>
	/// Accumulates scaled seconds between steps and resets to 0 after each one, so a long frame
	/// still gives only one step. It keeps counting through mode changes.
	/// </summary>
	float timed = 0;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// NORMAL and SKID both lower the gauge. The two branches are the same, so a change between
		// them doesn't restart the timer.
		if (LevelManager.Instance.levelmode == LevelManager.LevelMode.NORMAL) {
			timed += Time.deltaTime;
			if(timed > 0.1f) {
				decreaseMeter();
				timed = 0;
			}
		} else if(LevelManager.Instance.levelmode == LevelManager.LevelMode.SKID) {
			timed += Time.deltaTime;
			if(timed > 0.1f) {
				decreaseMeter();
				timed = 0;
			}
		} else if(LevelManager.Instance.levelmode == LevelManager.LevelMode.TURBO) {
			timed += Time.deltaTime;
			if(timed > 0.1f) {
				increaseMeter();
				timed = 0;
			}
		}
	}

	/// <summary>
	/// The checks go from speed6 downward, so a sprite raised in this call isn't matched again.
	/// speed7 stays at the top, and an unknown sprite is left unchanged.
	/// </summary>
	void increaseMeter() {
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed6) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed7;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed5) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed6;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed4) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed5;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed3) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed4;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed2) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed3;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed1) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed2;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed0) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed1;
		}

	}

	void decreaseMeter() {
		// The checks go from speed1 upward, so each call moves just one step down. A sprite that
		// is none of speed0–speed7 never changes.
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed1) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed0;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed2) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed1;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed3) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed2;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed4) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed3;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed5) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed4;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed6) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed5;
		}
		if(GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite==speed7) {
			GameObject.Find ("Meter").GetComponent<SpriteRenderer>().sprite=speed6;
		}
		
	}
}
