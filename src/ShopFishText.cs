/*
 * Shows the stored fish count, read again from AttrMgr every frame so purchases appear at once.
 */
using UnityEngine;

public class ShopFishText : MonoBehaviour 
{
	private TextMesh textMesh; 
	
	private void Start() 
	{
		textMesh = GetComponent<TextMesh>();
	}

	private void Update()
	{
		int fishes = AttrMgr.instance.GetFishes(); 	
		textMesh.text = fishes.ToString(); 		
	}
}
