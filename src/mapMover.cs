/*
 * Pans the map transform by the first touch's per-frame delta while the left mouse button is held,
 * clamping x and y to the limit ranges and fixing z at 11. Nothing runs unless this object's x is
 * exactly 10000.
 */
using UnityEngine;

public class mapMover : MonoBehaviour
{
	public Transform mapObject;

	private Transform thisTrans;

	public float[] xLimit;

	public float[] yLimit;

	private bool canMove;

	public float movementSpeed;

	private Vector3 movement;

	private Vector3 lastMouse;

    public bool onlyX;

    private void Start()
	{
		thisTrans = base.transform;
		Debug.Log("attached to" + base.gameObject.name);
	}
	
	private void Update()
	{
		if (thisTrans.position.x != 10000f)
		{
			return;
		}
		if (Input.touchCount > 0)
		{
			movement = Input.GetTouch(0).deltaPosition;
		}
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			canMove = true;
		}
		if (Input.GetKeyUp(KeyCode.Mouse0))
		{
			canMove = false;
		}
		// movement is only reassigned while a touch exists, so it keeps its last delta.
		if (movement.magnitude >= 1f && canMove)
		{
			Vector3 a = this.mapObject.transform.position + movement * this.movementSpeed * Time.deltaTime;
			// Each limit array needs two entries, min then max; with xLimit [-5, 5], a.x of 12
			// becomes 5.
			float x = Mathf.Clamp(a.x, this.xLimit[0], this.xLimit[1]);
			float y = Mathf.Clamp(a.y, this.yLimit[0], this.yLimit[1]);
			
            if (!onlyX)
			    this.mapObject.position = new Vector3(x, y, 11f);
            else
                this.mapObject.position = new Vector3(x, this.mapObject.position.y, 11f);
		}
	}

	private void LateUpdate()
	{
		lastMouse = Input.mousePosition;
	}
}
