/*
 * Moves the bullet along its local forward axis at bulletSpeed units per second and removes it
 * when it hits a Wall.
 */
using UnityEngine;

public class playerBulletMove : MonoBehaviour {
    public int bulletSpeed;

    // Update is called once per frame
    void Update () {
        transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);
    }
    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
