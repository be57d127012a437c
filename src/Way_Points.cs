using System;
using UnityEngine;
public class Way_Points : MonoBehaviour {

    public Transform objectToMoveTowards;
    public PathWay path;

    public float speed;		//the objects speed.
    public float turnSpeed; 	//the objects turning speed.

    public int currentNodeIndex;							//index of current node the patrolling object is traveling towards
    private Transform currentNodeTrasform = null;		//current node transform object so we want to store it once in awake and don't call it in update

    public bool isCustomStart;
    private bool follow = true;

    void Start() {
        follow = false;
        Debug.Log("TrainWayPointFollow starts");

        //if starting from a custom point, the start node is taken from objectToMoveTowards
        if (isCustomStart) {
            setCustomStartNode(objectToMoveTowards.gameObject);
        }
        else {
            currentNodeTrasform = path.nodes[currentNodeIndex].transform;
        }
        objectToMoveTowards = currentNodeTrasform;
    }

    void Update()
    {
       
        if (this.gameObject.name.Equals("LION")
            || this.gameObject.name.Equals("BEAR")
            || this.gameObject.name.Equals("HIPPOPOTAMUS"))
        {

            this.gameObject.animation.Play("run");
        }
        if (this.gameObject.name.Equals("Deer new2"))
        {

            this.gameObject.animation.Play("RunLoop");
        }
        if (this.gameObject.name.Equals("Deer new2"))
        {

            this.gameObject.animation.Play("RunLoop");
        }
        if (this.gameObject.name.Equals("Wolf"))
        {
            this.gameObject.animation.Play("Run");
        }



		if (follow){
			var rotation = Quaternion.LookRotation(objectToMoveTowards.position - transform.position);
			var slerpValue = Mathf.Clamp01(turnSpeed * Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, slerpValue);
			
			var moveValue = Mathf.Clamp01(speed * Time.deltaTime);
		    transform.position += transform.forward * moveValue;
			Debug.DrawLine(transform.position, objectToMoveTowards.position, Color.cyan);//object in 3d scene
			checkAndChangeNextNode(); 
		}
	}

    //check distance between object and node, if it is lessthan given thershhold, change next node index and update objectToMoveTowards
    void checkAndChangeNextNode()
    {
        Vector3 distance = transform.position - path.nodes[currentNodeIndex].transform.position;
        Debug.Log("Distance: " + distance.magnitude + "current node idexx:" + currentNodeIndex + " node from distance is calcvulted" + path.nodes[currentNodeIndex].transform.name);
        if (distance.magnitude < 1 && currentNodeIndex < path.nodes.Length - 1)//1 is thershhold
        {
            currentNodeIndex++;
            objectToMoveTowards = path.nodes[currentNodeIndex];
        }
        // we're at the end,loop to beginning
        else if (distance.magnitude < 1 && path.isCircular)
        {
            currentNodeIndex = 0;
            objectToMoveTowards = path.nodes[currentNodeIndex];
            currentNodeTrasform = path.nodes[currentNodeIndex].transform;

        }
    }

    public void setNewPath(PathWay path_)
    {
        Debug.Log("setting New Path for" + gameObject.name);
        this.path = path_;
        currentNodeIndex = 0;
        objectToMoveTowards = path.nodes[currentNodeIndex];
        currentNodeTrasform = path.nodes[currentNodeIndex].transform;

        //starting setting point is critical
        follow = false;

    }
    public void setCustomStartNode(GameObject customStartNode)
    {
        Debug.Log("setting new path with custom node");
        for (int i = 0; i < path.nodes.Length; i++)
        {
            if (customStartNode.name == path.nodes[i].name)
            {
                Debug.Log("---->customNodeIndex:" + i);
                //set this as starting point
                currentNodeIndex = i;
                objectToMoveTowards = path.nodes[i];
                currentNodeTrasform = objectToMoveTowards.transform;
                break;
            }
        }
        follow = true;
    }
}
