/*
 * Moves an active pickup toward negative z each game frame under a speed set by SetSpeed. It shows
 * particles and a trail while active, and parks itself at gamepool once it passes
 * LevelManager.disablerPoint or the game ends.
 */
using UnityEngine;

public class PowerUp : GameElement
{
	public CharacterController controller;
	public ParticleSystem system;
	public TrailRenderer trail;
	public float speedAcceleration;
	Vector3 linearVector;
	
	void Start()
	{
		Deactivate();
	}
	
	void Update()
	{
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			if(isActive)
			{
				if(system != null)
					system.enableEmission = true;
				
				if(trail != null)
					trail.enabled = true;
				
	    		// Once the pickup is past disablerPoint, it is parked and skips this frame's move.
	    		if(transform.position.z < LevelManager.disablerPoint)
				{ 
					Deactivate(); 
					return; 	
				}
				
			   	// The move is rebuilt every frame, so gravity acts as a fixed drop rate rather
			   	// than a growing velocity. With speedAcceleration 20 and deltaTime 0.02, z falls
			   	// by 0.4 this frame.
			   	linearVector = Vector3.zero;
				linearVector.z -= speedAcceleration * Time.deltaTime;
				linearVector.y += Physics.gravity.y * Time.deltaTime;			
				controller.Move(linearVector);  
			}			
		}else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER)
		{
			Deactivate();
		}
	}
	
	public override void SetSpeed(float speed)
	{
		speedAcceleration = speed;
	}

	public override void Activate(Vector3 position)
	{
		transform.position = position;		
		isActive = true;
	}
	
	public override void Deactivate()
	{
		isActive = false;
		if(system != null)
			system.enableEmission = false;
		
		if(trail != null)
			trail.enabled = false;

		transform.position = gamepool;
	}
	
	public override void CallDestroy()
	{
		Deactivate();
	}
}
