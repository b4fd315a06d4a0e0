/*
 * Shows the stored fish total, read once at start, plus the fish collected in this run, refreshed
 * every frame.
 */
using UnityEngine;

public class PauseTotalFishes : MonoBehaviour 
{
	private TextMesh textMesh; 
	private int fishes; 
	
	
	private void Start() 
	{
		textMesh = gameObject.GetComponent<TextMesh>();
		fishes = AttrMgr.instance.GetFishes(); 		
	}
	
	private void Update()
	{
		textMesh.text = "Total Fishes: " + (fishes + GameScore.instance.fishes).ToString(); 
	}
}
