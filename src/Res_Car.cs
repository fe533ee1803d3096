/*
 * Spawns AI cars at trigger points named "point_car" that lie farther than lifeDistance from this
 * object, and removes tagged cars that have drifted more than 140 units away. FixedUpdate counts
 * timer up to 51, then culls far cars, refreshes the aicaars list and resets timer to 0.
 * OnTriggerStay acts only while timer is above 50, so spawning happens in the physics steps
 * between timer reaching 51 and the next reset, roughly once every 52 steps.
 */
using UnityEngine;

public class Res_Car : MonoBehaviour
{
    public int[] car;
    public int timer;
    private int cop;
    public Control control;
    public GameObject[] aicaars;
    public int maxaicars;
    private bool bCreate;
    private float lifeDistance = 20;
    private void Start()
    {
        cop = 0;
        // The 25 set here replaces the field's initial 20 before any trigger check runs.
        lifeDistance = 25;
        timer = 0;
        for (int i = 0; i < car.Length; i++)
        {
            car[i] = 0;
        }
    }
    private void FixedUpdate()
    {
        if (timer > 50)
        {
            timer = 0;
            for (int i = 0; i < aicaars.Length; i++)
            {
                // The null check skips entries already destroyed since the last refresh.
                if (aicaars[i]!= null && Vector3.Distance(aicaars[i].transform.position, transform.position) > 140)
                {
                    Object.Destroy(aicaars[i]);
                }
            }
            // The list is rebuilt after culling, so it holds only cars that still exist.
            aicaars = GameObject.FindGameObjectsWithTag("tagcar");
        }
        else
        {
            timer++;
        }

    }
    private void OnTriggerStay(Collider col)
    {
        // Random.Range with int bounds excludes the upper bound, so it returns 0 to 3 and a point
        // passes the check one time in four per callback.
        if (timer > 50 && col.name == "point_car" && Random.Range(0, 4) == 2)
        {
            Vector3 direction = col.transform.position - transform.position;
            float distance = direction.magnitude;
            if (distance > lifeDistance)
            {
                // Counting cars anew here, rather than reusing the cached list, keeps the
                // maxaicars cap correct between refreshes.
                aicaars = GameObject.FindGameObjectsWithTag("tagcar");
                if (aicaars.Length < maxaicars)
                {
                    bCreate = true;
                    for (int i = 0; i < aicaars.Length; i++)
                    {
                        if (Vector3.Distance(aicaars[i].transform.position, col.transform.position) < 10)
                        {
                            // Setting i past the end stops the loop at the first car within 10
                            // units of the point, which blocks the spawn.
                            i = aicaars.Length + 1;
                            bCreate = false;
                        }
                    }
                    if (bCreate)
                    {
                        // Random.Range(1, 8) gives 1 to 7, and the number selects the prefab
                        // loaded from "Car/Car_Ai" plus that number.
                        int model = Random.Range(1, 8);
                        if (model > 6)
                        {
                            model = 7;
                        }
                        GameObject newCar = (GameObject)Instantiate(Resources.Load("Car/Car_Ai" + model, typeof(GameObject)));
                        newCar.name = "Car_player1";
                        // The car lands within 0.5 units of the point on x and z, at this object's
                        // height, facing a random yaw.
                        newCar.transform.position = new Vector3(Random.Range(col.transform.position.x - 0.5f, col.transform.position.x + 0.5f), transform.position.y,Random.Range(col.transform.position.z - 0.5f, col.transform.position.z + 0.5f));
                        newCar.transform.eulerAngles = new Vector3(0f, Random.Range(0f, 360f),0f);
                        Point_car point = col.gameObject.GetComponent<Point_car>();
                        Ai_Car ai_Car = newCar.GetComponent<Ai_Car>();
                        ai_Car.res_Car = gameObject.GetComponent<Res_Car>();
                        ai_Car.i = aicaars.Length;
                        // The car heads for the point's next node, flattened to this object's
                        // height.
                        ai_Car.target = new Vector3(point.next.transform.position.x, transform.position.y, point.next.transform.position.z);
                    }
                }
            }
        }
    }
}
