/*
 * Gives an object health. OnDamage subtracts the damage, and at zero or below marks the object
 * dead and sends OnDie with info.prejudicial; Update then destroys the object destroyTime seconds
 * later. ChangeDestroyTime also restarts that countdown if the object is already dead, and damage
 * after death is ignored.
 */
using UnityEngine;

public class Dynamic : MonoBehaviour
{
	public float health = 100.0f;
	public float destroyTime = 1.0f;
	
	private bool dead;
	private bool destroying;
	private float destroyTimer;
	
	public bool IsDead()
	{
		return dead;
	}
	
	void OnDamage(DamageInfo info)
	{
		if( dead ) return;
		
		health -= info.damage;
		if( health <= 0.0f )
		{
			dead = true;
			destroyTimer = destroyTime;
			SendMessage("OnDie", info.prejudicial, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void ChangeDestroyTime(float t)
	{
		destroyTime = t;
		if( dead ) 
			destroyTimer = t;
	}
	
	void Update()
	{
		if( !dead || destroying ) return;
		
		destroyTimer -= Time.deltaTime;
		if( destroyTimer <= 0.0f )
		{
			destroying = true;
			DestroyObject(gameObject);
		}
	}
}
