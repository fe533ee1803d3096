using UnityEngine;

/// <summary>
/// Spawns traffic cars at "point_car" triggers and destroys tagged cars more than 140 units away.
/// Both jobs share one counter that fires about every 51 fixed steps.
/// </summary>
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
        this.cop = 0;
        this.lifeDistance = 25;
        timer = 0;
        for (int i = 0; i < car.Length; i++)
        {
            car[i] = 0;
        }
    }
    private void FixedUpdate()
    {
        // Spawning in OnTriggerStay needs timer above 50. That holds from the step that raises it
        // to 51 until the next FixedUpdate sweep resets it.
        if (timer > 50)
        {
            timer = 0;
            for (int i = 0; i < aicaars.Length; i++)
            {
                if (aicaars[i]!= null && Vector3.Distance(aicaars[i].transform.position, transform.position) > 140)
                {
                    Object.Destroy(aicaars[i]);
                }
            }
            // Destroy is deferred to the end of the frame, so this fresh list can still hold the
            // cars just destroyed.
            aicaars = null;
            aicaars = GameObject.FindGameObjectsWithTag("tagcar");
        }
        else
        {
            timer++;
        }

    }
    private void OnTriggerStay(Collider col)
    {
        if (timer > 50 && col.name == "point_car" && Random.Range(0, 4) == 2)
        {
            Vector3 direction = col.transform.position - transform.position;
            float distance = direction.magnitude;
            // Cars only appear at points more than 25 units from this object, the value set in
            // Start.
            if (distance > this.lifeDistance)
            {
                aicaars = null;
                aicaars = GameObject.FindGameObjectsWithTag("tagcar");
                if (aicaars.Length < this.maxaicars)
                {
                    bCreate = true;
                    // No spawn if any car is within 10 units of the point. Pushing i past Length
                    // ends the loop early.
                    for (int i = 0; i < aicaars.Length; i++)
                    {
                        if (Vector3.Distance(aicaars[i].transform.position, col.transform.position) < 10)
                        {
                            i = aicaars.Length + 1;
                            bCreate = false;
                        }
                    }
                    if (bCreate)
                    {
                        // The integer Random.Range(1, 8) gives 1 to 7, so the prefab is Car_Ai1 to
                        // Car_Ai7.
                        int num = (int)Mathf.Round((float)Random.Range(1, 8));
                        if (num > 6)
                        {
                            num = 7;
                        }
                        GameObject gameObject2 = (GameObject)Instantiate((GameObject)Resources.Load("Car/Car_Ai" + num, typeof(GameObject)));
                        gameObject2.name = ("Car_player1");
                        gameObject2.transform.position = new Vector3(Random.Range(col.transform.position.x - 0.5f, col.transform.position.x + 0.5f), transform.position.y,Random.Range(col.transform.position.z - 0.5f, col.transform.position.z + 0.5f));
                        gameObject2.transform.eulerAngles = new Vector3(0f, Random.Range(0f, 360f),0f);
                        Point_car component = col.gameObject.GetComponent<Point_car>();
                        Ai_Car component2 = gameObject2.GetComponent<Ai_Car>();
                        component2.res_Car = gameObject.GetComponent<Res_Car>();
                        // The index is the car count before this spawn.
                        component2.i = aicaars.Length;
                        component2.target = new Vector3(component.next.transform.position.x, transform.position.y, component.next.transform.position.z);
                    }
                }
            }
        }
    }
}
