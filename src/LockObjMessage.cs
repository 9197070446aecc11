/*
 * A mouse click on the object fades the TextMessage in, holds it at full opacity for two seconds,
 * then fades it out. The sequence runs only while activate is set and clears itself once alpha
 * reaches zero.
 */
using UnityEngine;

public class LockObjMessage : MonoBehaviour
{
	public TextMesh TextMessage;
	
	private bool activate = false;
	private float time =  2.0f;
	private float timer = 0.0f;

	// Use this for initialization
	void Start () 
	{
		time    = 2.0f;
		timer    = 0.0f;
		activate = false;
	}
	
	void ChangeAlpha(){
		
		Color temp = TextMessage.color;
	
		// Alpha moves 2 per second, so a fade from 0 takes half a second, and the hold timer
		// starts only once alpha is exactly 1.
		if(temp.a != 1.00 && timer == 0.0f){
			
			temp.a = Mathf.MoveTowards(temp.a, 1.00f,Time.deltaTime * 2.0f);
			
		}else{
			
			timer = timer + Time.deltaTime;
			
			if(timer >= time){
				
				temp.a = Mathf.MoveTowards(temp.a, 0.0f,Time.deltaTime * 2.0f);
				
				if(temp.a == 0.0f){
					
					timer = 0.0f;
					activate = false;
					
				}
				
				
			}
			
			
		}
		
		TextMessage.color = temp;
		
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
		if(activate == true)
		{
			ChangeAlpha();
		}
		
	}
	
	void OnMouseDown()
	{
		activate = true;
		
	}
}
