/*
 * Draws a line between two level nodes and hides it while either end is locked. LevelMap uses
 * GetOtherConnection to find the neighbour to unlock.
 */
using UnityEngine;

public class LevelToLevelConnection : MonoBehaviour {

    public LevelMap level1;
    public LevelMap level2;

	void Start () {
        AdjustLine();

        // This runs in Start, after the scene's Awake calls have settled each node's status.
        if (level1.status == LevelMapStatus.LOCKED || level2.status == LevelMapStatus.LOCKED)
        {
            gameObject.SetActive(false);
        }
        
	}

    public LevelMap GetOtherConnection( LevelMap me)
    {
        // Any argument other than level1, including null, gets level1 back.
        return me == level1 ? level2 : level1;
    }

    public void AdjustLine()
    {
        if (level1 != null && level2 != null)
        {
            Vector3 v = transform.localScale;
            // Stretches the line's local x to the distance between the nodes, so the mesh must be
            // one unit long along x.
            v.x = Vector3.Distance(level1.transform.position, level2.transform.position);
            transform.localScale = v;

            transform.rotation = Quaternion.LookRotation(level1.transform.position - level2.transform.position, Vector3.down);
            
            // Turns the looked-at axis so that the stretched x axis lies along the link.
            transform.Rotate(new Vector3(90, 90, 180));

            // Centres the line between the nodes and lifts it 0.3 units on y.
            transform.position = Vector3.Lerp(level1.transform.position, level2.transform.position, .5f);

            transform.position += new Vector3(0, .3f, 0);

        }
    }
}
