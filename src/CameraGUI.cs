using UnityEngine;

/// <summary>
/// Test camera. It counts nodes and players at load and spawns AI where the player clicks Ground.
/// </summary>
public class CameraGUI : MonoBehaviour
{
    public int x;
    public int y;
    public bool stats;
    public GameObject AI;
    public string nextScene = string.Empty;

    public void Awake()
    {
        GameObject[] allNodes = GameObject.FindGameObjectsWithTag("Node");
        foreach (GameObject node in allNodes)
            x++;

        GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in allPlayers)
            y++;

    }

    public void Update()
    {
        // change this if you want to spawn on a different key or the device doesn't have the defaults key.
        if (Input.GetButtonUp("Fire1"))
        {
            // Needs a Camera component on this object.
            Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "Ground")
                {
                    //Spawn an AI at the clicked location.
                    Instantiate(AI, hit.point, hit.transform.rotation);
                    // y starts as the Player count at load and then counts each spawn.
                    y++;
                }

            }
        }
    }

    // This creates our GUI.
    private void OnGUI()
    {
        //This creates the NextScene Button to allow you to move on to a different scene.
        if (GUI.Button(new Rect(Screen.width / 128, 5, 125, 20), "Next Scene"))
        {
            // nextScene must name a scene in the build. It defaults to empty.
            Application.LoadLevel(nextScene);
        }
        if(stats){
            if (GUI.Button(new Rect(Screen.width / 128, 35, 200, 20), "# if nodes = " + x))
            {
                //Just give the stats of how many Nodes are in the scene.
            }
            if (GUI.Button(new Rect(Screen.width / 128, 65, 200, 20), "# if AI = " + y))
            {
                //Just give the stats of how many AI are in the scene.
            }
            if (GUI.Button(new Rect(Screen.width / 128, 95, 200, 20), "Left click to spawn more AI"))
            {
                //This button is just a "DUMMY" to let you know what you need to do to spawn more AI. :)
            }
        }
    }
}
