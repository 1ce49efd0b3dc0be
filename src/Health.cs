/*
 * Lowers life by the damage paired with a matching tag when a trigger is entered, and destroys
 * this object once life drops below zero.
 */
using UnityEngine;

public class Health : MonoBehaviour
{

    public int life = 3;

    public string[] EnemiesThatCanDamage;

    public int[] RespectiveEnemyDamage;

    public GameObject Owner;

    void OnTriggerEnter2D(Collider2D collision)
    {
        bool CanDamage = false;
        int DamageTaken = 0;
        for (int i = 0; i < EnemiesThatCanDamage.Length; i++)
        {
            if (collision.gameObject.tag == EnemiesThatCanDamage[i])
            {
                CanDamage = true;
                DamageTaken = RespectiveEnemyDamage[i];
            }
        }

        if (CanDamage)
        {
            life = life - DamageTaken;
        }

        // Destruction needs life below zero: with life 3 and damage 1, the fourth hit destroys it.
        if(life < 0)
        {
            Destroy(gameObject);
        }
    }
}
