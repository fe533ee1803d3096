/*
 * Spawns pedestrians at trigger points named "point_man" that lie farther than 10 units away,
 * using the man array as a slot table where 0 marks a free slot. FixedUpdate cycles timer from 0
 * to 31, and OnTriggerStay spawns only while timer is above 30.
 */
using UnityEngine;

public class Res_Man : MonoBehaviour
{
    public int[] man;
    private int timer;
    private float lifeDistance = 10;
    private void Start()
    {
        lifeDistance = 10f;
        timer = 0;
        for (int i = 0; i < man.Length; i++)
        {
            man[i] = 0;
        }
    }
    private void FixedUpdate()
    {
        if (timer > 30)
        {
            timer = 0;
        }
        else
        {
            timer++;
        }

    }
    private void OnTriggerStay(Collider other)
    {
        if (timer > 30 && other.name == "point_man")
        {
            Vector3 direction = other.transform.position - transform.position;
            float distance = direction.magnitude;
            if (distance > lifeDistance)
            {
                // Each spawned pedestrian takes the first free slot, gets its index in i and marks
                // it 1, so the array length caps the number alive.
                for (int i = 0; i < man.Length; i++)
                {
                    if (man[i] == 0)
                    {
                        // Random.Range(1, 4) yields 1 to 3, selecting prefab "Man/Ai" plus that
                        // number.
                        int model = Random.Range(1, 4);
                        GameObject newMan = (GameObject)Instantiate(Resources.Load("Man/Ai" + model, typeof(GameObject)));
                        newMan.name = "ai_man";
                        newMan.transform.position = new Vector3(Random.Range(other.transform.position.x - 1, other.transform.position.x + 1), transform.position.y, Random.Range(other.transform.position.z - 1, other.transform.position.z + 1));
                        newMan.transform.eulerAngles = new Vector3(0f, Random.Range(0f, 360f), 0f);
                        Ai_Man ai_Man = newMan.GetComponent<Ai_Man>();
                        ai_Man.res_Man = gameObject.GetComponent<Res_Man>();
                        ai_Man.i = i;
                        man[i] = 1;
                        // The break limits each callback to one spawn.
                        break;
                    }
                }
            }
        }
    }
}
