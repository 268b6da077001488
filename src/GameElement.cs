using UnityEngine;

/// <summary>
/// An element that LevelManager keeps in a pool: parked at gamepool until activated on the road.
/// </summary>
public abstract class GameElement : MonoBehaviour
{
	public bool isActive;
	public Vector3 gamepool = new Vector3(50, 0, 0);
	
	public abstract void SetSpeed(float speed);
	public abstract void Activate(Vector3 position);
	public abstract void Deactivate();
	public abstract void CallDestroy();
}
