using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks between Waypoint nodes, picking at random among each node's possibleNodes. It can pause at
/// action nodes.
/// </summary>
public class AI : MonoBehaviour
{
    // Create a reference for prefab to be instantiated
    public GameObject ragdoll;

    // A reference for creating a RNG in an array of nodes
    private GameObject[] possibleNodes;

    //For swith animation
    public int stateAnim;

    //For the node you are attempting to move towards.
    public GameObject curNode;
    private GameObject tempNode;
    private Transform trTrain4;

    //Use to keep AI from "backtracking" toward a previous node
    private GameObject preNode;

    //Used so that a pathway can be randomly selected
    private GameObject newNode;

    //This tells the game if an AI is going to do an actions, such as an animation,
    public bool doesActions;

    // Don't backtrack... :)
    public bool dontBackTrack;

    public GameObject exitObj;
    private bool exit;
    private Animator animator;
    private Vector3 tempPos;
    private Transform myTr;
    public string Action = "Idle_Combat_Shoulders";
    public string Walk = "Move_Walk225";
    public string Run = "Move_Sprint450";
    public float speed = 0.04f;
    public float damping = 6.0f;
    public bool doesAnimations = true;
    private float randomDistCur;
    private float distMoveToS = 9;
    private float[] randDistNode = { 0.2f, 0.4f, 0.6f, 0.8f };

    // Use this for initialization
    void Start()
    {
        StartC();
    }

    void StartC()
    {
        // Setup runs only once. Later, Activate restores the saved start position and start node
        // instead.
        if (tempNode != null) return;
        tempPos = transform.position;
        myTr = transform;
        trTrain4 = GameObject.Find("Train4").transform;
        exit = false;
        //Finds the starting node
        if (tempNode == null) curNode = FindStartNode();
        tempNode = curNode;
        if (curNode == null) Debug.LogError("curNode==NULL");
        animator = GetComponent<Animator>();
        // Each walker gets a random stop distance from randDistNode, so walkers don't all halt at
        // the same point.
        randomDistCur = randDistNode[Random.Range(0, randDistNode.Length)];
    }

    public void Activate()
    {
        if (gameObject.activeSelf) return;
        distMoveToS = 9;
        if (tempNode != null)
        {
            curNode = tempNode;
            transform.position = tempPos;
        }
        else
            StartC();
        gameObject.SetActive(true);
    }

    public void DeActivate()
    {
        gameObject.SetActive(false);
    }

    //Called at intervals and synchronized with the physics engine.
    public void FixedUpdate()
    {
        if (doesAnimations)
        {
            // speed 0 and 1 are the exact values DoAction sets. Other speeds leave the animator as
            // it is.
            if (speed == 0)
            {
                if (curNode != exitObj)
                {
                    animator.speed = 1.0f;
                    animator.SetInteger("switch", 0);
                }
            }
            else if (speed == 1f)
            {
                if (curNode != exitObj)
                {
                    animator.speed = 0.7f;
                    animator.SetInteger("switch", 1);
                }
            }
            else if (speed >= 6.0)
            {
            }
        }
        //If there is no current node, fall back to the starting node.
        if (curNode == null)
        {
            curNode = tempNode;
        }
        Quaternion rotation = Quaternion.LookRotation(curNode.transform.position - myTr.position);
        // damping times deltaTime is the slerp fraction, so turning is gradual.
        myTr.rotation = Quaternion.Slerp(myTr.rotation, rotation, Time.deltaTime * damping);

        if (Vector3.Distance(curNode.transform.position, myTr.position) > randomDistCur)
        {
            if (curNode != exitObj)
            {
                myTr.Translate(Vector3.forward * speed * Time.deltaTime);
            }
            else
            {
                // Within distMoveToS of trTrain4 the walker moves at speed 2. The range then grows
                // to 30 so it keeps going.
                if (Vector3.Distance(myTr.position, trTrain4.position) < distMoveToS)
                {
                    animator.speed = 1f;
                    speed = 2f;
                    myTr.Translate(Vector3.forward * speed * Time.deltaTime);
                    animator.SetInteger("switch", 1);
                    stateAnim = 1;
                    distMoveToS = 30;
                }
                else
                {
                    stateAnim = 0;
                    animator.SetInteger("switch", 0);
                }
            }
        }
        else
        {
            // Actions happen only at nodes whose Waypoint has actionNode set.
            if (doesActions && curNode.GetComponent<Waypoint>().actionNode)
                StartCoroutine(DoAction());

            curNode = FindNewNode();
            // Cleared so the next FindNewNode starts a fresh pick.
            newNode = null;
        }
        if (curNode == null)
        {
            return;
        }
    }

    //Finds a new node.
    public GameObject FindNewNode()
    {
        int tries = 10;
        possibleNodes = curNode.GetComponent<Waypoint>().possibleNodes;
        // Up to 10 random picks. With dontBackTrack the previous node is rejected, and if every
        // pick hits it the result is null. FixedUpdate then falls back to tempNode.
        while (newNode == null && tries-- > 0)
        {
            // get a randomNode
            newNode = possibleNodes[Random.Range(0, possibleNodes.Length)];
            if (dontBackTrack && newNode == preNode)
                newNode = null;
        }
        preNode = curNode;
        return newNode;
    }

    //Finds a node close to the AI to start from.
    public GameObject FindStartNode()
    {
        // Returns the last tagged "Node" found within 5 units, in search order. If none is found,
        // it returns this object itself.
        GameObject start = gameObject;
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
        float min = 5f;
        Vector3 AIPos = transform.position;
        for (int i = 0; i < nodes.Length; i++)
        {
            float d = Vector3.Distance(nodes[i].transform.position, AIPos);
            if (d < min)
                start = nodes[i];
        }
        return start;
    }

    IEnumerator DoAction()
    {
        speed = 0;
        randomDistCur = randDistNode[Random.Range(0, randDistNode.Length)];
        // The integer Random.Range(5, 5) returns 5, so the pause is always 5 scaled seconds.
        yield return new WaitForSeconds(Random.Range(5, 5));
        speed = 1f;
    }
}
