/*
 * Exposes an icon renderer and title text; both methods are empty.
 */
using UnityEngine;
using Privador;

public class inGameAchivementBlock : MonoBehaviour
{
	public Renderer iconRender;
	public TextMesh titleText;
	
	private void Starts()
	{

	}
	private void Updates()
	{

	}
}
