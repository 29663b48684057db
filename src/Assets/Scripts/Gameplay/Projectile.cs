/*
 * Moves a projectile toward its assigned enemy each frame and damages the enemy on contact. The
 * projectile destroys itself after a hit or once its target is gone.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Transform enemyTransform;






    public float damage, speed;




    void Start()
    {
        
    }

    void Update()
    {

        // Runs before Attack so a lost target destroys the projectile first; Destroy takes effect
        // later in the frame, so Attack still runs and returns on its own null check.
        CheckEnemyTransform();
        Attack();

    }

    public void Attack()
    {
        if (enemyTransform == null)
        {
            
            return;
        }
        
        // MoveTowards limits each step to speed times frame time and never overshoots, so speed 5
        // at 0.02 s moves 0.1 units.
        transform.position = Vector2.MoveTowards(transform.position, enemyTransform.position, speed*Time.deltaTime);


       
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<EnemyHealth>().TakeDamage(damage);
            Destroy(gameObject);
        }
        
    }

    private void CheckEnemyTransform()
    {
        if(enemyTransform == null)
        {
            Destroy(gameObject);
            return;
        }
    }
}
