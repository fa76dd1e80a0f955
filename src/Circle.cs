/*
 * Moves its GameObject every frame by Speed scaled by the frame time, in x and y only, and keeps z
 * unchanged.
 */
using UnityEngine;

public class Circle : MonoBehaviour
{
    public Vector3 Speed;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Speed.z is ignored. For example, an x of 2 over a 0.5 s frame moves the object 1 unit.
        var offset = new Vector3(Speed.x * Time.deltaTime, Speed.y * Time.deltaTime, 0);
        MovePosition(offset);
    }

    public void SetPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }

    public void MovePosition(Vector3 offset)
    {
        var pos = this.transform.position;
        this.transform.position = new Vector3(pos.x + offset.x, pos.y + offset.y, pos.z);
    }
}
