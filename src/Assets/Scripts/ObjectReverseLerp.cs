using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectReverseLerp : MonoBehaviour
{
    private Vector3 pos;
    bool isTimeUp;
    // Start is called before the first frame update
    void Start()
    {
        // The target is the "Cube_" object named after the parent, so a parent must be set before
        // Start.
        pos = GameObject.Find("Cube_" + transform.parent.name).transform.position;
        StartCoroutine(waitforTimeUp());
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTimeUp)
            transform.position = Vector3.Lerp(transform.position, pos, 0.1f);
    }

    IEnumerator waitforTimeUp()
    {
        yield return new WaitForSeconds(2f);
        isTimeUp = true;
    }


}
