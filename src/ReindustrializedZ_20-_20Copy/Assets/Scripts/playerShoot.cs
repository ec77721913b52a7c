/*
 * Fires one bullet per cooldown window while Fire1 is held and the player is alive. It uses tier
 * from playerInventory, and only tier 0 spawns a bullet.
 */
using UnityEngine;
using UnityEngine.UI;
public class playerShoot : MonoBehaviour {
    public float shootSpeed = 10.0f;
    public GameObject bulletPrefab;
    public float offset = 0.2f;
    public int tier = 0;
    int count = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        tier = playerInventory.GetTier();
        if (Input.GetButton("Fire1") && count == 0 && !playerHealth.IsDead())
        {
            ShootBullets(tier);
            count++;
        }
        else if (count > 0 && ++count * Time.deltaTime * shootSpeed >= 1)
        {
            count = 0;
        }
	}

    void ShootBullets(int tier)
    {   if(tier == 0) {
            Instantiate(bulletPrefab, transform.position, transform.rotation);
        }

    }

}
