/*
 * Tints all listed renderers and flashes their "_Color1" white for 0.1 seconds. OnEnable and the
 * end of each flash set "_Color1" back to grey 0.6.
 */
using System.Collections;
using UnityEngine;
public class MaterialFlash : MonoBehaviour {
	public MeshRenderer[] myRender;
	public SkinnedMeshRenderer[] skinRender;
	/// <summary>
	/// This flag is true while FlashChange runs, so Flash calls made during that time do nothing.
	/// </summary>
	private bool _isFlash = false;
	void OnEnable(){
		// This is cleared on enable, so a flash cut off by deactivation cannot block later ones.
		_isFlash=false;
		for(int i=0;i<skinRender.Length;i++){
			skinRender[i].material.SetColor("_Color1",new Color(0.6f,.6f,.6f,1f));		}
		for(int i=0;i<myRender.Length;i++){
			myRender[i].material.SetColor("_Color1",new Color(0.6f,.6f,.6f,1f));		
		}
	}

	private Color[] color = new Color[]{
		Color.white,
		Color.red,
		Color.blue,
		Color.green,
		Color.magenta,
	};
	
	/// <summary>
	/// colorIndex must be 0 to 4; for example, 1 sets "_Color" to red.
	/// </summary>
	public void ChangeColor(int colorIndex)
	{
		for(int i=0;i<skinRender.Length;i++){
			skinRender[i].material.SetColor("_Color",color[colorIndex]);
		}
		for(int i=0;i<myRender.Length;i++){
			myRender[i].material.SetColor("_Color",color[colorIndex]);		
		}
	}
	
	public void Flash(){
		if(!_isFlash){
			_isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	
	IEnumerator FlashChange(){
		for(int i=0;i<skinRender.Length;i++){
			skinRender[i].material.SetColor("_Color1",Color.white);
		}
		for(int i=0;i<myRender.Length;i++){
			myRender[i].material.SetColor("_Color1",Color.white);		
		}
		yield return new WaitForSeconds(0.1f);


		for(int i=0;i<skinRender.Length;i++){
			skinRender[i].material.SetColor("_Color1",new Color(0.6f,.6f,.6f,1f));		}
		for(int i=0;i<myRender.Length;i++){
			myRender[i].material.SetColor("_Color1",new Color(0.6f,.6f,.6f,1f));		
		}



		_isFlash = false;
	}
}
