using UnityEngine;

/// <summary>
/// Scrolls the chain of road pieces at roadspeed. A piece that drops off behind point_end is laid again
/// one road_space_constant ahead of the head and becomes the new head, so the road never runs out.
/// </summary>
public class RoadController : MonoBehaviour
{
	public static float roadspeed;
	public static float point_end = -90;
	
	public RoadElement[] roads;
	RoadElement head;
	
	public static void SetSpeed(float speed)
	{
		roadspeed = speed;
	}
	
	void Start()
	{
		head = roads[0];
		head.Activate(head.transform.position, roads[1]);
		for(int i = 1; i < roads.Length; i++)
			roads[i].Activate(roads[i - 1], i + 1 < roads.Length ? roads[i + 1] : null);
		roads[1].UpdateFromAttach(false);
	}
	
	void Update()
	{
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			head.UpdateSelf();
			foreach(RoadElement road in roads)
			{
				if(!road.isActive)
				{
					road.Activate(head.transform.position + new Vector3(0, 0, road.road_space_constant), head);
					head.Activate(road, head.attacher);
					head = road;
				}
			}
		}
	}
}
