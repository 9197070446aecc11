using UnityEngine;

public class ScrollingTest : MonoBehaviour
{
public int materialIndex = 0;
public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
public string textureName = "_MainTex";

Vector2 uvOffset = Vector2.zero;

void Start()
{
    // The offset starts at 1 and only ever decreases.
    uvOffset=new Vector2(1.0f,0.0f); // dont do it on every frame update, only do it once..
}

void LateUpdate()
{
	// Scrolling stops once the offset drops below 0.01, about one second at the default rate.
	if(uvOffset.x >= 0.01f)
    uvOffset -= ( uvAnimationRate*Time.deltaTime );
    if( GetComponent<Renderer>().enabled )
    {
        GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
    }
}
}
