using UnityEngine;

public class ShapeTest : MonoBehaviour {

	
	public Shape myCircle;
	
	// Use this for initialization
	void Start () {
		
		 // Assigns a Circle to a Shape field and checks a point exactly on its radius 5 edge.
		 Circle c = new Circle();
		 c.radius = 5f;
		 
		 myCircle = c;
		 
		 
		 if (myCircle.InBounds(new Vector2 (0f, 5f)))
		 {
		 	print("in bounds");
		 }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
