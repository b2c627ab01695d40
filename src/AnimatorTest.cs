using UnityEngine;

public class AnimatorTest : MonoBehaviour {
	public Animator animator;
	public CharacterController cc;
	public float speed = 3.0f;
	public float hp = 10.0f;
	public float rotateSpeed = 3.0f;
	// Use this for initialization
	void Start ()
	{
		cc = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Clamped to 0 to 100 before reaching the animator's Speed parameter.
		speed = Mathf.Clamp(speed, 0, 100);
		animator.SetFloat("Speed", speed);
	}
}
