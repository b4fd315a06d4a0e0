/*
 * Carries a damage amount, the hit position and a source tag that receivers match by substring.
 */
using UnityEngine;

/// <summary>
/// Damage info.
/// </summary>
public class DamageInfo
{
	public float damage;
	public Vector3 position;
	public string prejudicial;
	
	public DamageInfo(float damage, Vector3 position, string prej)
	{
		this.damage = damage;
		this.position = position;
		this.prejudicial = prej;
	}
}
