/*
 * Holds the object still for two seconds, then slides it toward negative local z at five units per
 * second until it hits a Wall and is destroyed.
 */
using UnityEngine;

public class instructionsMove : MonoBehaviour {
    private bool moveEnabled;
    int speed = 5;

    // Use this for initialization
    void Start () {
        InvokeRepeating("EnableMove", 2.0f, 10.0f);
    }

    // Update is called once per frame
    void Update () {
        if (moveEnabled)
        {
            transform.Translate(Vector3.back * speed * Time.deltaTime);
        }
    }

    void EnableMove()
    {
        moveEnabled = true;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
