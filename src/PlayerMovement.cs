/*
 * Moves the ship by the drag: the ship keeps its offset from where it stood when the drag began,
 * scaled by the control sensitivity option and a speed mod, and stays on the screen.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	// one factor for each ControlSensitivity, lowest first
	public float[] sensitivities = { 0.5f, 0.75f, 1f, 1.5f, 2f };

	private float sensitivity = 1f;
	private float speedMod = 1f;
	private Vector3? dragStart;

	void Awake()
	{
		OptionsService.onControlSenstivityChanged += OptionsService_onControlSenstivityChanged;
		OptionsService_onControlSenstivityChanged(OptionsService.GetControlSensitivity());
	}

	void OnDestroy()
	{
		OptionsService.onControlSenstivityChanged -= OptionsService_onControlSenstivityChanged;
	}

	void OptionsService_onControlSenstivityChanged(ControlSensitivity value)
	{
		sensitivity = sensitivities[(int)value];
	}

	public void SetSpeedMod(float mod)
	{
		speedMod = mod;
	}

	public void ClearSpeedMod()
	{
		speedMod = 1f;
	}

	void Update()
	{
		if(!InputService.isDragging)
		{
			dragStart = null;
			return;
		}

		if(dragStart == null)
		{
			dragStart = transform.position;
		}

		Vector2 offset = InputService.dragOffset * sensitivity * speedMod;
		GameContext.current.currDragDistance = offset.magnitude;

		Rect screen = SpawnController.bounds;
		Vector3 target = dragStart.Value + (Vector3)offset;
		transform.position = new Vector3(Mathf.Clamp(target.x, screen.xMin, screen.xMax), Mathf.Clamp(target.y, screen.yMin, screen.yMax), target.z);
	}
}
