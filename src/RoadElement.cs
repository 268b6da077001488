/*
 * Road pieces form a chain in which each one follows the piece it is attached to. The head moves
 * itself in UpdateSelf, and each attacher is placed behind its attached piece through recursive
 * UpdateFromAttach calls.
 */
using UnityEngine;

public class RoadElement : MonoBehaviour 
{
	public bool isActive;
	
	public MeshRenderer mesh;
	
	public float road_space_constant;
	
	public RoadElement attached;
	public RoadElement attacher;
		
	public void Activate(Vector3 position, RoadElement oattach)
	{
		attached = null;
		attacher = oattach;
		transform.localPosition = position;
		isActive = true;
		mesh.enabled = true;
	}
	
	/// <summary>
	/// Unlike the other overload, this one sets no position and does not enable the mesh; the next
	/// UpdateFromAttach places the piece.
	/// </summary>
	public void Activate(RoadElement attached, RoadElement oattach)
	{
		this.attached = attached;
		attacher = oattach;
		isActive = true;
	}
	
	public void UpdateFromAttach(bool isGameRunning)
	{
		// Needs attached to be set. With attached at z 10 and road_space_constant 4, this piece
		// lands at z 6.
		transform.localPosition = attached.transform.position + new Vector3(0, 0, -road_space_constant);
		
		if(attacher != null && attacher.isActive)
		   attacher.UpdateFromAttach(isGameRunning); 
		
		if(isGameRunning)
		{
			// A piece past point_end is deactivated only after its own attachers have been
			// updated.
			if(transform.position.z < RoadController.point_end)
				Deactivate();
		}		
	}
	
	public void UpdateSelf()
	{
		transform.localPosition -= new Vector3(0, 0, RoadController.roadspeed * Time.deltaTime);
		
		if(attacher != null)
		   attacher.UpdateFromAttach(true); 
	}
	
	public void Deactivate()
	{
		isActive = false;	
		
		// Clears the back link on the piece ahead so that piece stops driving this one.
		if(attached)
		   attached.NullAttacher();	
		
		attached = null;
		attacher = null;
		transform.position = new Vector3(-150, 0, 0);
		mesh.enabled = false;
	}
	
	public void NullAttacher()
	{
		attacher = null;
	}
}
