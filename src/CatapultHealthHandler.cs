/*
 * Drives a health bar placed under an AI catapult. Each unpaused frame it turns the bar toward the
 * main camera. It also shrinks the child named Fill in width, position and texture mapping to
 * match the catapult's health fraction.
 */
using UnityEngine;

public class CatapultHealthhandler : MonoBehaviour {

	Renderer Fillrenderer;
	Catapult_AI aiCatapult;
	Transform Fill;
	Vector3 FillInitialScale;
	Vector3 FillInitialPosition;
	// Use this for initialization
	void Start () 
	{
		foreach(Transform child in transform)
		{
			if(child.name.Contains("Fill"))
			{

				Fillrenderer = child.gameObject.GetComponent<Renderer>();
			}
		}
		// Fill must be a direct child named exactly Fill. Its starting scale and position are the
		// full-health baseline used every frame.
		Fill = transform.Find ("Fill");
		FillInitialScale = Fill.localScale;
		FillInitialPosition = Fill.localPosition;
		aiCatapult = transform.parent.GetComponent<Catapult_AI>();
	}

	// Update is called once per frame
	void Update () 
	{
		if (GameStateManager.GetInstance ().IsGamePaused())
			return;
		FaceTowardsCamera ();
		// With health 0.5 and a starting x scale of 2, the width becomes 1.
		Fill.localScale = new Vector3 (FillInitialScale.x * aiCatapult.GetHealthInUnitValues (), FillInitialScale.y * 1.0f, FillInitialScale.z * 1.0f);
		// Moves the bar along x by four times the width lost, 4 units in that example.
		Fill.localPosition = new Vector3 (FillInitialPosition.x + (FillInitialScale.x - Fill.localScale.x) * 4.0f, FillInitialPosition.y * 1.0f, FillInitialPosition.z * 1.0f);

		// Offset and scale together show the right-hand share of the texture equal to health; at
		// 0.25 health the visible slice is u 0.75 to 1.
		Fill.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2(1.0f - aiCatapult.GetHealthInUnitValues(),0);
		Fill.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (aiCatapult.GetHealthInUnitValues (), 1.0f);
    }

    void FaceTowardsCamera () {


		// Looks along the camera's backward direction with the camera's up vector, so the bar
		// stays parallel to the screen.
		transform.LookAt (transform.position + Camera.main.transform.rotation * Vector3.back,
		                                    Camera.main.transform.rotation * Vector3.up);
	}
}
