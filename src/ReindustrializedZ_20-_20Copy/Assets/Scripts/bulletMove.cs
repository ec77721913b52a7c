using UnityEngine;
using UnityEngine.UI;

public class bulletMove : MonoBehaviour
{
    public int bulletSpeed;
    public GameObject pointPickupPrefab;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        // Moves bulletSpeed units per second along the bullet's own forward axis.
        transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
