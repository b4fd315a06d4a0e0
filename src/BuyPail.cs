/*
 * Passes its productId to the store event handler when pressed.
 */
using UnityEngine;
using Soomla.Store.KitiCatSoomla;

public class BuyPail : MonoBehaviour {
	public string productId;
	void OnMouseDown_Anim()
	{
		KitiCatStoreEventer.instance.StartEvent(productId);
	}
}
