using UnityEngine;

public class UIDragInput : MonoBehaviour
{
	public bool isDragging { get; private set; }

	public Collider dragCollider;

	void OnDragStart()
	{
		isDragging = true;
	}

	void OnDragEnd()
	{
		isDragging = false;
	}

	void Awake()
	{
		dragCollider = GetComponent<Collider>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	// Use this for initialization
	void Start () {
	
	}
}
