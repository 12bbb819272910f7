/*
 * Singleton that samples drag input from DragService each frame, zeroing it while input is
 * disabled, and sets the fire flag from the auto-fire setting. Static properties expose these
 * values to gameplay code.
 */
using UnityEngine;

public class InputService : SingletonBehaviour<InputService>
{
	public bool isEnabled = true;

	public static bool fire { get { return Instance.fireValue; } }
	public static Vector2 dragOffset { get { return Instance.dragOffsetValue; } }
	public static bool isDragging { get { return Instance.isEnabled && DragService.Instance.isDragging; } }
	public static bool enableAutoFire 
	{
		get
		{
			return Instance.enableAutoFireValue;
		}
		set
		{
			Instance.enableAutoFireValue = value;
		}
	}

	Vector2 dragOffsetValue 		{ get; set; }
	bool fireValue 					{ get; set; }
	bool enableAutoFireValue 		{ get; set; } 

	protected override void SingletonAwake () 
	{
		fireValue = false;
		enableAutoFire = false;
	}

	void Start () 
	{
		
	}

	void ReadDrag()
	{
		if(isEnabled == true && DragService.Instance.isDragging)
		{
			dragOffsetValue = DragService.Instance.dragOffset;	
		}
		else
		{
			dragOffsetValue = Vector2.zero;
		}
	}
	
	void Update () 
	{
		ReadDrag();
		// Fire simply mirrors auto-fire, so firing is on whenever auto-fire is enabled, as the
		// title state does.
		Instance.fireValue = enableAutoFireValue;
	}
}
