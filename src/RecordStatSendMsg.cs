/*
 * Animation event relay: tells the RecordCol child, through EndAnim2, that the animation has
 * ended.
 */
using UnityEngine;

public class RecordStatSendMsg : MonoBehaviour 
{
	private void EndAnim()
	{
		GameObject bar = transform.FindChild("RecordCol").gameObject;
		bar.SendMessage("EndAnim2");
	}
}
