/*
 * Serializable pair of spawn-pointer arrays that the Unity inspector can edit.
 */
using UnityEngine;

[System.Serializable] public class CallArray
{
	public LevelManager.LevelSpawnPointer[] enemy_position;
	public LevelManager.LevelSpawnPointer[] addcall_position;
}
