using UnityEngine;

public class TempCameraLookAt : MonoBehaviour {
	private float Theta_X;
		
	public Transform target;	
	private float radius;
	private Vector3 lookAtVector;
	public Transform Bus;
	private Camera camera;
	
	// Use this for initialization
	void Start () {
	camera = transform.GetComponent<Camera>();
	radius = (transform.position - Bus.position).magnitude;
	}
		
	// Update is called once per frame
	void Update () {
	transform.LookAt(target);
	}
}
