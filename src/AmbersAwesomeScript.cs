using UnityEngine;

public class AmbersAwesomeScript : MonoBehaviour {
	

    public Renderer[] otherRenderers;//grab renderers in inspector
    float velocity = 0.01f;


// Use this for initialization
    void Start()
    {
        renderer.material.color = RandomColor();
        for (int i = 0; i < 11; i++)
        {
            print(i);
        }
        for (int i = 0; i < 11; ++i)
        {
            print(i);
        }
    }

// Update is called once per frame
    void Update ()
    {

        // Moves only along x and snaps y and z to zero each frame.
        transform.position = new Vector3(transform.position.x + velocity, 0, 0);
        // Past either edge the direction reverses with a new speed between 0.01 and 0.06 units per
        // frame and a new colour.
        if (transform.position.x > 1)
        {
            velocity = -(Random.Range(.01f, .06f));
            SetAllColors(RandomColor());
        }
        else if (transform.position.x < 0)
        {
            velocity = Random.Range(.01f, .06f);
            SetAllColors(RandomColor());
        }
	}

 void SetAllColors(Color color)//lets us set the color on the whole object at once
    {
        // sharedMaterial changes the asset used by every renderer sharing it, whereas the others
        // get per-object copies.
        renderer.sharedMaterial.color = color;
        foreach (Renderer r in otherRenderers)
        {
            r.material.color = color;
        }
    }

    Color RandomColor()//returns a random color
    {
        float r = Random.value;
        float g = Random.value;
        float b = Random.value;
        return new Color(r, g, b);
    }
}
