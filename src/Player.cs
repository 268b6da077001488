using UnityEngine;

/// <summary>
/// The bike. During play it steers between the outer lanes; it crashes into traffic and takes the
/// pickups it rides into. While hidden it ignores what it touches.
/// </summary>
public class Player : MonoBehaviour
{
	public CharacterController controller;
	public MeshRenderer mesh;
	public GameObject popup;
	public float speed;
	bool isActive = true;
	
	void Update()
	{
		// Steering stops outside GAME and during a skid.
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME && LevelManager.Instance.levelmode != LevelManager.LevelMode.SKID)
		{
			float steer = InputManager.Instance.GetAccelerometer();
			if(InputManager.Instance.GetRightPressed()) steer += 1;
			if(InputManager.Instance.GetLeftPressed()) steer -= 1;
			controller.Move(new Vector3(steer * speed * Time.deltaTime, 0, 0));
			// Clamping after Move keeps the bike within the outer lanes, however far a frame's
			// move would take it.
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, LevelManager.Instance.pointer_left, LevelManager.Instance.pointer_right), transform.position.y, transform.position.z);
		}
	}
	
	public void Activate()
	{
		isActive = true;
		mesh.enabled = true;
	}
	
	public void Deactivate()
	{
		isActive = false;
		mesh.enabled = false;
	}
	
	public void PlayCarSound()
	{
		if(Preferences.Instance.musicEnabled)
			audio.Play();
	}
	
	public void StopCarSound()
	{
		audio.Stop();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A hidden bike passes through traffic and leaves pickups where they are.
		if(!isActive) return;
		
		if(other.tag == "Enemy")
		{
			// Traffic hit during a skid is ignored.
			if(LevelManager.Instance.levelmode != LevelManager.LevelMode.SKID)
				LevelManager.Instance.StartCoroutine(LevelManager.Instance.CallGameEnd());
		}else if(other.tag == "Coin")
		{
			LevelManager.Instance.coin_count += 1;
			Take(other, "+1");
		}else if(other.tag == "Sack")
		{
			LevelManager.Instance.coin_count += 10;
			Take(other, "+10");
		}else if(other.tag == "Heart")
		{
			Motobike.life += 1;
			Take(other, "+1");
		}
	}
	
	void Take(Collider other, string valured)
	{
		(Instantiate(popup, other.transform.position, Quaternion.identity) as GameObject).GetComponent<Warner>().SetScreen(other.transform.position, valured);
		// The popup takes the pickup's position before CallDestroy runs.
		other.GetComponent<GameElement>().CallDestroy();
	}
}
