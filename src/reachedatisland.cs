/*
 * When an object tagged EnemyTank enters this trigger, reports the level death to the scene's
 * Sniper3DEnemyHandler, stops that object's TrainMovement and disables the scene's
 * EnviromentEndless component.
 */
using UnityEngine;

public class reachedatisland : MonoBehaviour
{

    public GameObject Explosion;
    public Transform ExplosionPosition;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals("EnemyTank"))
        {
            FindObjectOfType<Sniper3DEnemyHandler>().ParaGlidingLevelDeath();
            collision.gameObject.GetComponentInParent<TrainMovement>().Speed = 0;
            FindObjectOfType<EnviromentEndless>().enabled = false;
        }
    }
}
