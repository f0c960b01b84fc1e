/*
 * Keeps a car's shadow mesh on the ground under its parent Car and hides it when blocked from the
 * camera. Start caches the shadow's offset, renderer, camera and Car, and it must run before
 * Update, which uses them. Each frame two downward rays set the shadow's height and tilt. A ray
 * from the camera then decides visibility and copies the result to the Car's shadow_show.
 */
using System;
using UnityEngine;

/// <summary>
/// Car shadow.
/// </summary>
[System.Serializable]
public class CarShadow : MonoBehaviour
{
    /// <summary>
    /// Local offset taken at Start and reapplied through the parent's rotation each frame, so only
    /// the height comes from the ground.
    /// </summary>
    private Vector3 org_pos;
	private int layerMask;
	GameObject GameCamera;
	MeshRenderer mr;
	public Car mycar;
	// Use this for initialization
	public virtual void Start()
	{
		org_pos = transform.localPosition;
		GameCamera = GameObject.Find("Main_Camera");
		mr = (MeshRenderer)transform.GetComponent(typeof(MeshRenderer));
		mycar = (Car)transform.parent.GetComponent(typeof(Car));
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		Quaternion r;
		Quaternion rL = new Quaternion(), rR = new Quaternion();
		RaycastHit hit;
		float y1 = 0, y2 = 0;
		
		bool c1, c2;
		
		// Layers 8 and 9 serve as both ground and camera blockers.
		layerMask = (1 << 9) | (1 << 8);
		
		c1 = c2 = false;
		
		// Each ray starts one unit up and 0.6 units to one side of the parent, reaching 10 units
		// down.
		if (Physics.Raycast(transform.parent.position + 0.6f * transform.parent.right + Vector3.up, -Vector3.up, out hit, 10.0f, layerMask))
		{
			y1 = hit.point.y;
			rL = Quaternion.LookRotation(hit.normal, -transform.parent.forward);
			c1 = true;
		}
		if (Physics.Raycast(transform.parent.position - 0.6f * transform.parent.right + Vector3.up, -Vector3.up, out hit, 10.0f, layerMask))
		{
			y2 = hit.point.y;
			rR = Quaternion.LookRotation(hit.normal, -transform.parent.forward);
			c2 = true;
		}

		// If either ray misses, the shadow keeps its last position and rotation.
		if (c1)
		{
            if (c2)
            {
                transform.position = transform.parent.position + transform.parent.TransformDirection(org_pos);
                Vector3 v = transform.position;
                // Hits at 1.0 and 1.2 give y = 1.13.
                v.y = 0.5f * (y1 + y2) + 0.03f;
                transform.position = v;
                r = Quaternion.Lerp(rL, rR, 0.5f);
                // Turning 20% of the remaining angle each frame eases the tilt in.
                transform.rotation = Quaternion.Slerp(transform.rotation, r, 0.2f);
            }
		}

		if (GameCamera != null)
		{
			Vector3 vec = transform.position - GameCamera.transform.position;
			if (vec.magnitude > 0.5f)
			{
				// The ray stops 0.5 units short, so hits right at the shadow do not hide it.
				if (Physics.Raycast(GameCamera.transform.position, vec, vec.magnitude - 0.5f, layerMask))
				{
					mr.enabled = false;
					mycar.shadow_show = false;
				}
				else
				{
					mr.enabled = true;
					mycar.shadow_show = true;
				}
			}
		}
	}

    public virtual void OnGUI()
    {
    }

	public virtual void Main()
	{
	}
}
